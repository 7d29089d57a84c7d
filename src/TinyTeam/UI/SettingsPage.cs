/*
 * A page with TTUIPage's default behaviour, built as Normal, DoNothing and no collider.
 */
namespace TinyTeam.UI
{
    public class SettingsPage : TTUIPage
    {
        public SettingsPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None) { }
    }
}
