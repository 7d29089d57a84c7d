using UnityEngine;

namespace FruitGarden
{
    /// <summary>The rank page's scroll rect.</summary>
    public class RefreshableScrollRect : MonoBehaviour
    {
    }
}
