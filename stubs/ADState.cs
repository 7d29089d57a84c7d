// Stand-in for the ad SDK's face (FruitGarden.ADState), not rebuilt: no placement has an ad until
// the host or a test loads one; showing a video uses it up.
using System.Collections.Generic;
using UnityEngine;

namespace FruitGarden
{
    public static class ADState
    {
        private static readonly HashSet<string> loaded = new HashSet<string>();

        public static void Load(string placement)
        {
            loaded.Add(placement);
        }

        public static bool hasVideo(string placement)
        {
            return loaded.Contains(placement);
        }

        public static bool hasNative(string placement)
        {
            return loaded.Contains(placement);
        }

        public static void ShowVideo(string placement)
        {
            Debug.Log(loaded.Remove(placement) ? "Ads: video " + placement + " played" : "Ads: no video for " + placement);
        }
    }
}
