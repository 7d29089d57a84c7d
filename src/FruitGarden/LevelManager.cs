/*
 * Keeps one shared level state whose only field is the pause flag: PauseGame sets it, RestartGame
 * clears it, and Retry, OnGameFailed and EndGame leave it as it is and only log.
 */
using UnityEngine;

namespace FruitGarden
{
    /// <summary>The level being played.</summary>
    public class LevelManager
    {
        public static readonly LevelManager Instance = new LevelManager();

        private bool isPause;

        public void PauseGame()
        {
            isPause = true;
            Debug.Log("Level: paused");
        }

        public bool IsPause()
        {
            return isPause;
        }

        /// <summary>Resumes the level.</summary>
        public void RestartGame()
        {
            isPause = false;
            Debug.Log("Level: resumed");
        }

        public void Retry()
        {
            Debug.Log("Level: started over");
        }

        public void OnGameFailed()
        {
            Debug.Log("Level: lost");
        }

        public void EndGame()
        {
            Debug.Log("Level: left");
        }
    }
}
