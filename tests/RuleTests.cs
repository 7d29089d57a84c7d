/*
 * Unit checks of pieces the pages use: how RankItemData.CombineData places the player among board
 * rows, how SliderControl moves its Pages child, and how a page's hide step fades a frame.
 * Engine.Run is called between checks so the animated steps can be seen partway through and at the
 * end.
 */
using System.Collections.Generic;
using FruitGarden;
using TinyTeam.UI;
using UnityEngine;
using Xunit;

public class RuleTests
{
    /// <summary>
    /// Exposes the protected onHide so the fade can be called directly.
    /// </summary>
    class Page : GamePage
    {
        public Page() : base(UIType.Normal, UIMode.DoNothing, UICollider.None) { }

        public void Fade(RectTransform frame, System.Action callback)
        {
            onHide(frame, callback);
        }
    }

    static List<RankItemData> Board()
    {
        return new List<RankItemData>
        {
            new RankItemData { score = "196", playerId = "a" },
            new RankItemData { score = "195", playerId = "b" },
            new RankItemData { score = "194", playerId = "c" }
        };
    }

    [Fact]
    public void CombineDataRanksThePlayerAmongTheEntries()
    {
        List<RankItemData> board = Board();
        Assert.Same(board, RankItemData.CombineData(board, null));

        // A player already on the board moves to the top as the same object, replacing its old
        // row, and the ranks are renumbered 1 to 3.
        RankItemData inList = new RankItemData { score = "300", playerId = "c" };
        List<RankItemData> combined = RankItemData.CombineData(Board(), inList);
        Assert.Equal(new[] { "c", "a", "b" }, combined.ConvertAll(item => item.playerId));
        Assert.Same(inList, combined[0]);
        Assert.Equal(new[] { 1, 2, 3 }, combined.ConvertAll(item => item.rank));

        // A new player tied at 195 goes after the existing 195 row, gets rank 3 and grows the list
        // to four. Tied with the last row at 194, the player is not added.
        RankItemData joining = new RankItemData { score = "195", playerId = "p" };
        combined = RankItemData.CombineData(Board(), joining);
        Assert.Equal(new[] { "a", "b", "p", "c" }, combined.ConvertAll(item => item.playerId));
        Assert.Equal(3, joining.rank);

        Assert.Equal(3, RankItemData.CombineData(Board(), new RankItemData { score = "194", playerId = "p" }).Count);
    }

    [Fact]
    public void TheSliderPutsThePageInView()
    {
        GameObject panel = new GameObject("MiddlePanel");
        RectTransform pages = (RectTransform)new GameObject("Pages").transform;
        pages.SetParent(panel.transform);
        SliderControl slider = panel.AddComponent<SliderControl>();

        // Index 1 sits at -720 and index 2 at -1440. The jump happens at once, but the animated
        // move holds still until 0.4 seconds of engine time have passed.
        slider.ScrollToIndex(1, false);
        Assert.Equal(-720, pages.anchoredPosition.x);
        slider.ScrollToIndex(2, true);
        Assert.Equal(-720, pages.anchoredPosition.x);
        Engine.Run(0.4);
        Assert.Equal(-1440, pages.anchoredPosition.x);
    }

    [Fact]
    public void HidingFadesOnlyAFrameWithACanvasGroup()
    {
        bool done = false;
        // Without a CanvasGroup the callback runs at once. With one, it runs only after the fade
        // and sees alpha 0, and the alpha is set back to 1 afterwards.
        new Page().Fade((RectTransform)new GameObject("Frame").transform, () => done = true);
        Assert.True(done);

        GameObject frame = new GameObject("Frame");
        CanvasGroup group = frame.AddComponent<CanvasGroup>();
        float alphaWhenDone = -1;
        new Page().Fade((RectTransform)frame.transform, () => alphaWhenDone = group.alpha);
        Engine.Run(0.1);
        Assert.Equal(-1, alphaWhenDone);
        Engine.Run(0.3);
        Assert.Equal(0, alphaWhenDone);
        Assert.Equal(1, group.alpha);
    }
}
