/*
 * Exercises finer gameplay rules by driving the scene with Host commands (drag, tap, wait, hit,
 * part, back) on the fresh engine GameTest sets up, then reading labels, objects, components and
 * saved prefs. It covers stars from time left, win-panel payouts and best times, how a drawn
 * stroke is trimmed, weighed and given a collider, goals that can be undone or blocked, and
 * closing popups before leaving the scene. A screen point (640 + x, 360 + y) is world (x, y) here.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public partial class GamePlayTests
{
    /// <summary>
    /// Gives the last vertex of the named UILine as text, so a test can see where a stroke really
    /// ended after the game trimmed or stopped it.
    /// </summary>
    static string Last(string line)
    {
        UILine l = Get<UILine>(line);
        return l.GetPosition(l.numPositions - 1).ToString();
    }

    /// <summary>
    /// True when a PolygonCollider2D covers the world point, which lets a test probe the shape of
    /// the collider built from a stroke.
    /// </summary>
    static bool Polygon(float x, float y) => Physics2D.OverlapPointAll(new Vector2(x, y)).Any(c => c is PolygonCollider2D);

    [Fact]
    public void StarsFromTimeLeftAfterTheFirstStroke()
    {
        Load("GamePlay", 20);
        // The label still reads 3 after a second with nothing drawn, because the countdown waits
        // for the first stroke.
        Run("wait 1");
        Assert.Equal("3", Label("txtTime"));
        Stroke();
        Run("wait 1");
        Assert.InRange(float.Parse(Label("txtTime")), 1.5f, 2.1f);
        // Here the goals are met about 1.7 s after the stroke and three stars show; Win(20, 2.9)
        // gives two and Win(20, 3.2) one, so stars fall as more of the time is used.
        Run("wait 0.7", "hit Ground Line", "hit Zone Ball(Clone)", "wait 2.5");
        Assert.True(Active("star3"));
        Win(20, 2.9f);
        Assert.True(Active("star2"));
        Assert.False(Active("star3"));
        Win(20, 3.2f);
        Assert.True(Active("star1"));
        Assert.False(Active("star2"));
    }

    [Fact]
    public void WinPanelRules()
    {
        // With one star and a 100 s best already saved, the win pays only for the two new stars:
        // 20 coins, against 30 for three stars from none.
        PlayerPrefs.SetInt("Level1Star", 1);
        PlayerPrefs.SetFloat("TimeBest1", 100);
        Win(1);
        Assert.Equal("20", Label("coinAfterGame"));
        Assert.Equal(Func._instance.Time, PlayerPrefs.GetFloat("TimeBest1"));
        // x2Coin adds half the payout (20 to 30), pays it into Coin and is hidden afterwards.
        Run("tap x2Coin");
        Assert.Equal("30", Label("coinAfterGame"));
        Assert.Equal(30, Func._instance.Coin);
        Assert.False(Active("x2Coin"));
        Assert.Contains("NativeShare.ShareScreenshotWithText(Congratulations", Output(() => Run("tap _share")));
        // A saved best of 0.001 s beats this run and is kept; with three stars already saved the
        // replay pays 0 and offers no x2Coin.
        PlayerPrefs.SetFloat("TimeBest1", 0.001f);
        Win(1, 0.2f);
        Assert.Equal("0", Label("coinAfterGame"));
        Assert.False(Active("x2Coin"));
        Assert.Equal(30, Func._instance.Coin);
        Assert.Equal(0.001f, PlayerPrefs.GetFloat("TimeBest1"));
        Assert.True(Active("_nextLevel"));
        Win(59);
        Assert.False(Active("_nextLevel"));
    }

    [Fact]
    public void StrokeRules()
    {
        Load("GamePlay", 1);
        // Four samples from world (0,140) to (10,140) leave three vertices ending at x=6, so not
        // every pointer sample becomes a vertex.
        Run("drag 640,500 643,500 646,500 650,500");
        Assert.Equal(3, Get<UILine>("Line").numPositions);
        Assert.Equal("(6, 140)", Last("Line"));
        // The pointer goes from x=150 to x=250 along y=0, but the stroke stops at x=184.8.
        Run("drag 790,360 810,360 830,360 850,360 870,360 890,360");
        Assert.Equal("(184.8, 0)", Last("Line#2"));
        Run("drag 790,300 810,300 830,300 850,300 870,300 890,360 890,380 890,400");
        Assert.Equal("(184.8, -45)", Last("Line#3"));
        // A drag starting at world (-300,-150) draws nothing: no Line#4 appears and the line count
        // stays 3.
        Run("drag 340,210 340,300 340,320 340,340");
        Assert.False(Active("Line#4"));
        Assert.Equal("3", Label("lineShow"));
        // A single tap still makes a stroke, Line#4, weighing 0.5.
        Run("drag 640,600");
        Assert.Equal(0.5f, Get<Rigidbody2D>("Line#4").mass, 3);
        // The collider of the y=0 stroke reaches between 4 and 6 units either side of the line and
        // does not extend back to x=100, before its start.
        Assert.True(Polygon(178, 4) && Polygon(160, -4));
        Assert.False(Polygon(178, 6) || Polygon(100, 0));
        // Against 0.6 for the same 60-unit stroke with the starting pen, pens 1 to 3 weigh 1.2, 2
        // and 2.5 times as much; they are drawn at y = -40, -80 and -120.
        float[] mass = { 0.72f, 1.2f, 1.5f };
        for (int pen = 1; pen <= 3; pen++)
        {
            Func._instance.ChoicePen = pen;
            Stroke(-40 * pen);
            Assert.Equal(mass[pen - 1], Get<Rigidbody2D>("Line#" + (4 + pen)).mass, 3);
        }
        Assert.Equal(5, Host.Find("Line#5").GetComponent<LineRenderer>().positionCount);
        Assert.Equal(180, Host.Find("Line#7").transform.GetChild(0).eulerAngles.z, 1);
        // Moving LinePhysics does not move the no-draw area: the same drag still makes no line.
        Host.Find("LinePhysics").transform.position = new Vector3(150, 0, 0);
        Run("drag 340,210 340,300 340,320 340,340");
        Assert.False(Active("Line#8"));
    }

    [Fact]
    public void GoalsTakenBackBlockedAndDuplicated()
    {
        // A duplicated goal under a child of the level: each copy must be met.
        GameObject level = (GameObject)Resources.Load("Stage/Level 1"), cup = new GameObject("Cup");
        cup.AddComponent<BoxCollider2D>();
        MissonCon goal = cup.AddComponent<MissonCon>();
        goal._type = MissonCon.MissionType.Touch;
        goal._other = "Ball";
        cup.transform.SetParent(level.transform.GetChild(1), false);
        Object.Instantiate(cup).transform.SetParent(cup.transform.parent);
        Engine.Prefab(level);
        Load("GamePlay", 1);
        Stroke();
        // Touching the same cup twice does not count for its copy, so with Cup(Clone) untouched
        // there is no win after 1.5 s.
        Run("hit Zone Ball(Clone)", "hit Ground Line", "hit Cup Ball(Clone)", "hit Cup Ball(Clone)", "wait 1.5");
        Assert.False(Active("pnlWin"));
        // With every goal met, the ball leaving Zone undoes that goal before the one-second hold
        // ends, and no win follows.
        Run("hit Cup(Clone) Ball(Clone)", "wait 0.5", "part Zone Ball(Clone)", "wait 1");
        Assert.False(Active("pnlWin"));
        // Re-entering Zone starts the hold again, and 1.1 s later the win panel shows.
        Run("hit Zone Ball(Clone)", "wait 1.1");
        Assert.True(Active("pnlWin"));
        Load("GamePlay", 1);
        Stroke();
        // The ball touching Water first keeps the win away even though every goal is met
        // afterwards.
        Run("hit Water Ball(Clone)", "hit Zone Ball(Clone)", "hit Ground Line", "hit Cup Ball(Clone)", "hit Cup(Clone) Ball(Clone)", "wait 1.5");
        Assert.False(Active("pnlWin"));
    }

    [Fact]
    public void StorePopupCloseOutsideAndBack()
    {
        Load("GamePlay", 1);
        // An open store sits at local (0,0,0) and disables LinePhysics, so nothing can be drawn
        // behind it.
        Run("tap _showPnlStore", "wait 1");
        Assert.Equal("(0, 0, 0)", At("pnlStore"));
        Assert.False(Get<LinePhysics>("LinePhysics").enabled);
        // Escape closes the store, parking it at y=-773, and the scene stays GamePlay; only with
        // no popup open does back leave for StageManager.
        Engine.Key(KeyCode.Escape, true);
        Engine.Frame();
        Engine.Frame();
        Engine.Key(KeyCode.Escape, false);
        Run("wait 1");
        Assert.Equal("(0, -773, 0)", At("pnlStore"));
        Assert.Equal("GamePlay", Engine.SceneName);
        Stroke();
        Assert.Equal("1", Label("lineShow"));
        // Tapping outside the ads panel closes it to y=-732 and hides the outside catcher.
        Run("tap _showPnlAds", "wait 1", "tap _closOutside");
        Assert.Equal("(0, -732, 0)", At("pnlADs"));
        Assert.False(Active("_closOutside"));
        Run("back", "wait 0.5");
        Assert.Equal("StageManager", Engine.SceneName);
        Load("GamePlay", 1);
        // Closing the store by its button also turns LinePhysics back on.
        Run("tap _showPnlStore", "wait 1", "tap _closePnlStore");
        Assert.Equal("(0, -773, 0)", At("pnlStore"));
        Assert.True(Get<LinePhysics>("LinePhysics").enabled);
        Run("back", "wait 0.5");
        Assert.Equal("StageManager", Engine.SceneName);
    }
}
