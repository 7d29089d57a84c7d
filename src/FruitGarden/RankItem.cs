/*
 * Writes a leaderboard entry into a row by finding its Rank, Score, Name and Head children by name
 * on each call; the name can also be set alone, and the avatar only through SetImageSprite.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FruitGarden
{
    /// <summary>A leaderboard row.</summary>
    public class RankItem : MonoBehaviour
    {
        public void SetData(RankItemData data)
        {
            transform.Find("Rank").GetComponent<Text>().text = data.rank.ToString();
            transform.Find("Score").GetComponent<Text>().text = data.score;
            SetPlayerName(data.userName);
        }

        public void SetPlayerName(string playerName)
        {
            transform.Find("Name").GetComponent<Text>().text = playerName;
        }

        public void SetImageSprite(Sprite sprite)
        {
            transform.Find("Head").GetComponent<Image>().sprite = sprite;
        }
    }
}
