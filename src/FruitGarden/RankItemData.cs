using System.Collections.Generic;
using System.Linq;

namespace FruitGarden
{
    /// <summary>A leaderboard entry.</summary>
    public class RankItemData
    {
        public int rank;
        public string score;
        public string imageUrl;
        public string userName;
        public string playerId;

        /// <summary>
        /// Puts the player into the list: in place of the entry with its id, or as a new entry when
        /// its score beats the lowest one; then highest score first, ranks renumbered from 1.
        /// </summary>
        public static List<RankItemData> CombineData(List<RankItemData> list, RankItemData player)
        {
            if (null == player)
            {
                return list;
            }

            List<RankItemData> combined = new List<RankItemData>(list);
            int index = combined.FindIndex(item => item.playerId == player.playerId);
            if (index >= 0)
            {
                combined[index] = player;
            }
            else if (combined.Exists(item => int.Parse(item.score) < int.Parse(player.score)))
            {
                combined.Add(player);
            }

            combined = combined.OrderByDescending(item => int.Parse(item.score)).ToList();
            for (int i = 0; i < combined.Count; i++)
            {
                combined[i].rank = i + 1;
            }
            return combined;
        }
    }
}
