using System.Collections.Generic;
using UnityEngine;

namespace FruitGarden
{
    public class LoopScrollView : MonoBehaviour
    {
        /// <summary>The rows show the entries in order; rows without an entry are hidden.</summary>
        public void Data(List<RankItemData> list)
        {
            RankItem[] rows = GetComponentsInChildren<RankItem>(true);
            for (int i = 0; i < rows.Length; i++)
            {
                rows[i].gameObject.SetActive(i < list.Count);
                if (i < list.Count)
                {
                    rows[i].SetData(list[i]);
                }
            }
        }
    }
}
