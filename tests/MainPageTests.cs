/*
 * Drives the example host through Host.Play and checks what the main page prints: top bar totals,
 * level tiles, the free-coins video limit and countdown, the leaderboard with its connect flow,
 * and the settings, coins and back buttons. Each Play call starts a new host process, so no test
 * sees another's prefs. Prefs set before the first look show at once, while later ones wait for
 * their message.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

public class MainPageTests
{
    const string TopBar = "GameMainPage/TopBarPage/Frame/";
    const string Tiles = "GameMainPage/MiddlePanel/Pages/Home/Scroll View/Viewport/Content/";
    const string Rank = "GameMainPage/MiddlePanel/Pages/Rank/";
    const string Video = "GameMainPage/MiddlePanel/Pages/Video/Frame/";
    /// <summary>
    /// The second row has playerId g3, the same id as Player, so a board loaded after the player
    /// data holds the player's own entry.
    /// </summary>
    const string Board = "[{\"rank\":1,\"score\":\"196\",\"playerId\":\"a\"},{\"rank\":2,\"score\":\"150\",\"playerId\":\"g3\"}]";
    const string Player = "{\"rank\":9,\"score\":\"200\",\"userName\":\"me\",\"playerId\":\"g3\"}";

    [Fact]
    public void StartShowsSavedCoinsStarsAndTiles()
    {
        // Index 4 is the printout of the fifth command, look. The saved stars add up to 3 + 2 = 5,
        // shown against 180 in the top bar and against 60 on the first tile.
        string look = Host.Play("pref Coins 120", "pref Stars1 3", "pref Stars2 2", "pref CurrentLevel 21", "look")[4];
        Assert.Contains("Android AndroidCall.callSDK({\"ID\":7,", look);
        Assert.Contains(TopBar + "Button-coins/Text: 120\n", look);
        Assert.Contains(TopBar + "Button-stars/Text: 5/180\n", look);
        Assert.Contains(Tiles + "BigLevel1/Stars: 5/60\n", look);
        Assert.DoesNotContain(Tiles + "BigLevel2/Lock", look);
        Assert.Contains(Tiles + "BigLevel3/Lock: Locked", look);
        Assert.Contains(Video + "remainTimes: 0/3\n", look);
    }

    [Fact]
    public void MessagesRefreshTheTopBar()
    {
        // Prefs written after the first look stay hidden until their message arrives. output[4]
        // shows the 2 stars after REWARDS_STARS_CHAGED but coins still at 0, and only output[6],
        // after COINS_CHANGE, shows 50.
        string[] output = Host.Play("look", "pref Coins 50", "pref Stars7 2", "send REWARDS_STARS_CHAGED", "look", "send COINS_CHANGE", "look");
        Assert.Contains(TopBar + "Button-stars/Text: 2/180\n", output[4]);
        Assert.Contains(TopBar + "Button-coins/Text: 0\n", output[4]);
        Assert.Contains(TopBar + "Button-coins/Text: 50\n", output[6]);
    }

    [Fact]
    public void WatchingAVideoRewardsCoinsAndStartsTheWait()
    {
        string look = Host.Play("click " + Video + "Button-watch", "look")[1];
        Assert.Contains(TopBar + "Button-coins/Text: 20\n", look);
        Assert.Contains(Video + "remainTimes: 1/3\n", look);
        // The countdown prints as minutes and seconds, and any value from 14:00 to 15:59 passes.
        Assert.Matches(Regex.Escape(Video) + "Button-remain/Text: 1[45]:[0-5][0-9]\n", look);
        Assert.DoesNotContain(Video + "Button-watch", look);
    }

    [Fact]
    public void VideosCountPerDayUpToThree()
    {
        // The day's count is kept under a key ending in the date as yyyyMMdd. Three views saved
        // under yesterday's key leave today at 0/3 with the button enabled.
        string yesterday = Host.Play("pref FreeCoinsVideo" + DateTime.Now.AddDays(-1).ToString("yyyyMMdd") + " 3", "look")[1];
        Assert.Contains(Video + "remainTimes: 0/3\n", yesterday);
        Assert.DoesNotContain("(disabled)", yesterday);
        string today = Host.Play("pref FreeCoinsVideo" + DateTime.Now.ToString("yyyyMMdd") + " 3", "look")[1];
        Assert.Contains(Video + "remainTimes: 3/3\n", today);
        Assert.Contains(Video + "Button-watch: (disabled)", today);
    }

    [Fact]
    public void TheWatchButtonComesBackWhenTheWaitIsOver()
    {
        // The next allowed time is stored as DateTime ticks three seconds ahead. The first look
        // shows at most 00:03, and after waiting five seconds the watch button is back.
        string[] output = Host.Play("pref NextFreeCoinsVideo " + DateTime.Now.AddSeconds(3).Ticks, "look", "wait 5", "look");
        Assert.Matches(Regex.Escape(Video) + "Button-remain/Text: 00:0[0-3]\n", output[1]);
        Assert.DoesNotContain(Video + "Button-watch", output[1]);
        Assert.Contains(Video + "Button-watch/Text: Watch", output[3]);
        Assert.DoesNotContain(Video + "Button-remain", output[3]);
    }

    [Fact]
    public void TheLeaderboardShowsTheRowsAndThePlayer()
    {
        string[] output = Host.Play("pref CurrentLevel 4", "click " + Rank + "UnConnection/Button-connect", "look",
            "send LOAD_PLAYER_LEADERBOARD_HIGH_LEVELS " + Player, "look", "send LOAD_LEADERBOARD_HIGH_LEVELS", "send LOGIN_GOOGLE_PLAY_FAILED", "look");
        // Connect sends SDK call 41 with the level 4, then 402 and 401 for high_level, in that
        // order. Before any data arrives, the player row shows rank 5, named You, with score 3,
        // one less than the level.
        Assert.True(Host.InOrder(output[1], "\"ID\":41,\"intValue\":4,", "\"ID\":402,\"intValue\":0,\"stringValue\":\"high_level\"", "\"ID\":401,\"intValue\":0,\"stringValue\":\"high_level\""));
        Assert.True(Host.InOrder(output[2], "Item1/Score: 196\n", "Item3/Score: 193\n", "Item4/Score: 190\n", "Item5/Rank: 5\n", "Item5/Score: 3\n"));
        Assert.True(Host.InOrder(output[2], "PlayerRankItem/Rank: 5\n", "PlayerRankItem/Name: You\n", "PlayerRankItem/Score: 3\n"));
        string head = Regex.Match(output[2], "PlayerRankItem/Head: .*").Value;
        Assert.Contains(head, output[4]);
        Assert.DoesNotContain("Button-connect", output[2]);
        // output[5] is the board message sent with no text, which only prints a warning. The
        // failed login then brings the connect button back.
        Assert.Contains("Warning: jsonstring is null.", output[5]);
        Assert.Contains(Rank + "UnConnection/Button-connect/Text: Connect", output[7]);
    }

    [Fact]
    public void ThePlayerScoreIsNeverBelowTheCurrentLevelLessOne()
    {
        string[] output = Host.Play("pref CurrentLevel 10", "send LOAD_PLAYER_LEADERBOARD_HIGH_LEVELS " + Player, "look",
            "pref CurrentLevel 20", "send LOAD_LEADERBOARD_HIGH_LEVELS " + Board, "look");
        // The payload says 200, yet at CurrentLevel 10 the player row shows 9. At level 20 the
        // board's g3 row becomes the player's 19, leaving two rows.
        Assert.Contains("PlayerRankItem/Score: 9\n", output[2]);
        Assert.Contains("PlayerRankItem/Score: 19\n", output[5]);
        Assert.True(Host.InOrder(output[5], "Item1/Score: 196\n", "Item2/Score: 19\n"));
        Assert.DoesNotContain("Item3/", output[5]);
    }

    [Fact]
    public void SettingsButtonOpensTheSettingsPage()
    {
        Assert.Contains("SettingsPage/Title: Settings", Host.Play("click " + TopBar + "Button-settings", "look")[1]);
    }

    [Fact]
    public void CoinsButtonClicksAndShowsTheOffer()
    {
        Assert.True(Host.InOrder(Host.Play("click " + TopBar + "Button-coins")[0], "Audio: effect Sounds/click", "Android AndroidCall.showOffer(0, offer)"));
    }

    [Fact]
    public void BackKeyLeavesTheMainPage()
    {
        string[] output = Host.Play("look", "back", "look");
        Assert.Contains("GameMainPage/", output[0]);
        Assert.True(Host.InOrder(output[1], "callSDK({\"ID\":6,", "Audio: effect Sounds/click", "Message ShowHomePage"));
        Assert.DoesNotContain("GameMainPage/", output[2]);
    }
}
