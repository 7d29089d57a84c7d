/*
 * Shows one home tile's lock and star total for its level range, read from saved data on each
 * Refresh.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FruitGarden
{
    /// <summary>A home page tile for the levels fromLevel to toLevel.</summary>
    public class BigLevel : MonoBehaviour
    {
        public int fromLevel;
        public int toLevel;

        public void Refresh()
        {
            transform.Find("Lock").gameObject.SetActive(fromLevel > InitScript.GetCurrentLevel());

            int stars = 0;
            for (int level = fromLevel; level <= toLevel; level++)
            {
                stars += InitScript.GetStarCount(level);
            }
            // With fromLevel 21 and toLevel 40 this reads the stars earned over 60, three per
            // level.
            transform.Find("Stars").GetComponent<Text>().text = stars + "/" + (toLevel - fromLevel + 1) * 3;
        }
    }
}
