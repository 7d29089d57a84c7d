/*
 * Checks the example host's pause page: which layout opens with and without the ad state, how
 * Restart, back, Retry and Menu fade the page out before the level acts, and whether the sound and
 * music switches persist across pauses. A click made right after pausing does nothing, one made
 * 0.3 seconds later takes effect, and the level acts after about 0.4 more seconds.
 */
using Xunit;

public class PausePageTests
{
    const string Frame = "GamePausePage/Frame/";
    const string Buttons = "GamePausePage/Frame/Buttons/";

    [Fact]
    public void PauseShowsTheLayoutForTheAdState()
    {
        // With SoundEffect 0 the sound switch shows its mute form. Without the ad state, pausing
        // makes no SDK call 10 and opens Frame rather than Frame-ads.
        string[] plain = Host.Play("pref SoundEffect 0", "pause", "look");
        Assert.Contains("Level: paused", plain[1]);
        Assert.DoesNotContain("\"ID\":10,", plain[1]);
        Assert.Contains(Buttons + "Button-Sound-mute/Text", plain[2]);
        Assert.Contains(Buttons + "Button-Music/Text", plain[2]);
        Assert.DoesNotContain(Buttons + "Button-Sound/", plain[2]);
        Assert.DoesNotContain("Frame-ads", plain[2]);

        string[] ads = Host.Play("ad pause", "pause", "look");
        Assert.Contains("\"ID\":10,", ads[1]);
        Assert.Contains("GamePausePage/Frame-ads/Button-Restart", ads[2]);
        Assert.DoesNotContain(Frame, ads[2]);
    }

    [Fact]
    public void ResumeFadesThePageOutThenResumes()
    {
        // output[1] is a click right after pausing, which sends nothing. output[3] is the first
        // click after 0.3 seconds, sending call 11, and the repeat click in output[4] sends
        // nothing more. The level resumes only in output[6], after 0.4 more seconds, and the page
        // is gone by output[7]. The back key at the end resumes the level the same way.
        string[] output = Host.Play("pause", "click " + Frame + "Button-Restart", "wait 0.3", "click " + Frame + "Button-Restart",
            "click " + Frame + "Button-Restart", "look", "wait 0.4", "look", "pause", "wait 0.3", "back", "wait 0.4");
        Assert.DoesNotContain("\"ID\":11,", output[1]);
        Assert.True(Host.InOrder(output[3], "Audio: effect Sounds/click", "\"ID\":11,"));
        Assert.DoesNotContain("\"ID\":11,", output[4]);
        Assert.Contains(Frame, output[5]);
        Assert.DoesNotContain("Level: resumed", output[5]);
        Assert.Contains("Level: resumed", output[6]);
        Assert.DoesNotContain("GamePausePage/", output[7]);
        Assert.Contains("Level: resumed", output[10] + output[11]);
    }

    [Fact]
    public void RetryStartsTheLevelOver()
    {
        string[] output = Host.Play("pause", "wait 0.3", "click " + Buttons + "Button-Retry", "wait 0.4", "look");
        Assert.True(Host.InOrder(output[3], "Level: started over", "Level: resumed"));
        Assert.DoesNotContain("GamePausePage/", output[4]);
    }

    [Fact]
    public void MenuLosesTheLevelThenLeavesIt()
    {
        string[] output = Host.Play("pause", "wait 0.3", "click " + Buttons + "Button-Menu", "wait 0.4", "look");
        // Menu marks the level lost at once, but it leaves the level and starts the menu music
        // only after the fade.
        Assert.Contains("Level: lost", output[2]);
        Assert.DoesNotContain("Level: left", output[2]);
        Assert.True(Host.InOrder(output[3], "Level: left", "Audio: music Sounds/music_menu", "Level: resumed"));
        Assert.Contains("SmallLevelPage/Title: Levels", output[4]);
        Assert.DoesNotContain("GamePausePage/", output[4]);
    }

    [Fact]
    public void SoundAndMusicSwitchesAreKept()
    {
        string[] output = Host.Play("pause", "wait 0.3", "click " + Buttons + "Button-Sound", "look", "click " + Buttons + "Button-Sound-mute",
            "click " + Buttons + "Button-Music", "click " + Buttons + "Button-Music-mute", "click " + Buttons + "Button-Music",
            "click " + Frame + "Button-Restart", "wait 0.4", "pause", "look");
        // Turning sound off plays no click, while turning it back on does. Turning music on starts
        // the gaming track, and the next click stops it. The final look, from a new pause, still
        // shows sound on and music off.
        Assert.DoesNotContain("Sounds/click", output[2]);
        Assert.Contains(Buttons + "Button-Sound-mute/Text", output[3]);
        Assert.Contains("Audio: effect Sounds/click", output[4]);
        Assert.True(Host.InOrder(output[6], "Audio: music Sounds/music_gaming", "Audio: effect Sounds/click"));
        Assert.Contains("Audio: music stopped", output[7]);
        Assert.Contains(Buttons + "Button-Sound/Text", output[11]);
        Assert.Contains(Buttons + "Button-Music-mute/Text", output[11]);
    }

    [Fact]
    public void AdvSwitchPicksTheLayout()
    {
        string[] output = Host.Play("pause", "send AdvSwitch true", "look", "send AdvSwitch false", "look");
        Assert.Contains("GamePausePage/Frame-ads/", output[2]);
        Assert.DoesNotContain(Frame, output[2]);
        Assert.Contains(Frame, output[4]);
        Assert.DoesNotContain("Frame-ads", output[4]);
    }
}
