/*
 * Moves the Pages child so that the page at index sits in view, by a 0.3 s tween or at once,
 * keeping y; with the default width 720, index 2 puts Pages at x = -1440.
 */
using DG.Tweening;
using UnityEngine;

namespace FruitGarden
{
    /// <summary>Slides the pages under Pages, a page width apart.</summary>
    public class SliderControl : MonoBehaviour
    {
        public float pageWidth = 720;

        public void ScrollToIndex(int index, bool animate)
        {
            RectTransform pages = transform.Find("Pages") as RectTransform;
            float x = -index * pageWidth;
            if (animate)
            {
                pages.DOAnchorPosX(x, 0.3f);
            }
            else
            {
                pages.anchoredPosition = new Vector2(x, pages.anchoredPosition.y);
            }
        }
    }
}
