/*
 * Wraps PlayerPrefs keys for coins, progress, stars per level, the daily and timed limits on
 * free-coin videos and each player's avatar index; each getter but GetMaxLevel reads the store
 * afresh, and each adder reads, adds and writes back.
 */
using System;
using UnityEngine;

/// <summary>The game's save data, kept in PlayerPrefs.</summary>
public static class InitScript
{
    public const int MaxLevel = 60;

    public static int GetCoinsCount()
    {
        return PlayerPrefs.GetInt("Coins");
    }

    public static void AddCoins(int coins)
    {
        PlayerPrefs.SetInt("Coins", GetCoinsCount() + coins);
    }

    /// <summary>The level to play next.</summary>
    public static int GetCurrentLevel()
    {
        // Before any level is saved the game starts at level 1.
        return PlayerPrefs.GetInt("CurrentLevel", 1);
    }

    public static int GetMaxLevel()
    {
        return MaxLevel;
    }

    public static int GetStarCount(int level)
    {
        return PlayerPrefs.GetInt("Stars" + level);
    }

    /// <summary>Videos watched on that calendar day.</summary>
    public static int GetFreeCoinsVideoTimes(DateTime day)
    {
        // The key ends in the day as yyyyMMdd, so each calendar day counts from 0 again.
        return PlayerPrefs.GetInt("FreeCoinsVideo" + day.ToString("yyyyMMdd"));
    }

    public static void AddFreeCoinsVideoTimes(DateTime day, int times)
    {
        PlayerPrefs.SetInt("FreeCoinsVideo" + day.ToString("yyyyMMdd"), GetFreeCoinsVideoTimes(day) + times);
    }

    /// <summary>When the next video may be watched, in ticks.</summary>
    public static long GetNextCanWatchFreeCoinsTimes()
    {
        // Ticks are stored as a string because they exceed int; with nothing saved this reads 0.
        return long.Parse(PlayerPrefs.GetString("NextFreeCoinsVideo", "0"));
    }

    public static void SetNextCanWatchFreeCoinsTimes(DateTime time)
    {
        PlayerPrefs.SetString("NextFreeCoinsVideo", time.Ticks.ToString());
    }

    public static int GetPlayerHeadImageIndex(string playerId)
    {
        // -1 means no avatar has been saved for that player.
        return PlayerPrefs.GetInt("HeadImage" + playerId, -1);
    }

    public static void SetPlayerHeadImageIndex(string playerId, int index)
    {
        PlayerPrefs.SetInt("HeadImage" + playerId, index);
    }
}
