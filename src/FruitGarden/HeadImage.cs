/*
 * Holds the avatar sprites; the count is the array's length and lookup indexes the array directly.
 */
using UnityEngine;

namespace FruitGarden
{
    /// <summary>The avatar sprites.</summary>
    public class HeadImage : MonoBehaviour
    {
        public Sprite[] sprites;

        public int HeadImageCount
        {
            get { return sprites.Length; }
        }

        public Sprite GetSpriteByIndex(int index)
        {
            return sprites[index];
        }
    }
}
