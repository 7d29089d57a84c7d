/*
 * Overrides nothing and passes Normal, DoNothing and no collider to TTUIPage.
 */
namespace TinyTeam.UI
{
    public class SmallLevelPage : TTUIPage
    {
        public SmallLevelPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None) { }
    }
}
