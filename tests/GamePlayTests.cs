/*
 * Plays the main flow end to end through Host commands: reaching a level from the level select,
 * turning a stroke into a physics body, level objects acting, winning, the win panel's payouts and
 * buttons, the hint and ad panels, and the timed AllFunc coroutines. Each test runs on GameTest's
 * fresh engine. The helpers here load a level, draw the standard stroke and play a level to its
 * win panel, and the rule tests in the other part of this partial class reuse them. Results are
 * read from labels, positions, components, PlayerPrefs and printed output.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public partial class GamePlayTests : GameTest
{
    /// <summary>
    /// Local position as text, used to tell whether a sliding panel is open at (0, 0, 0) or parked
    /// below the screen.
    /// </summary>
    static string At(string name) => Host.Find(name).transform.localPosition.ToString();
    // A stroke from world (0,y) to (60,y) in steps of 20.
    static void Stroke(int y = 140) => Run($"drag 640,{360 + y} 660,{360 + y} 680,{360 + y} 700,{360 + y}");

    /// <summary>
    /// Draws the standard stroke, waits the given seconds, meets both goals (line on Ground, ball
    /// in Zone), then waits 2.5 s, more than the one-second hold a win needs; a longer wait uses
    /// more of the level's time and lowers the stars.
    /// </summary>
    static void Win(int level, float wait = 0)
    {
        Load("GamePlay", level);
        Stroke();
        Run("wait " + wait, "hit Ground Line", "hit Zone Ball(Clone)", "wait 2.5");
    }

    [Fact]
    public void LevelLoadsFromLevelSelect()
    {
        // A saved best of 12.34 s is shown with one decimal as 12.3.
        PlayerPrefs.SetFloat("TimeBest1", 12.34f);
        Run("tap _loadScene", "tap Level 1", "wait 1");
        Assert.Equal("GamePlay", Engine.SceneName);
        Assert.Equal("LevelHolder", Host.Find("Level 1(Clone)").transform.parent.name);
        foreach (string o in new[] { "Ball(Clone)", "Wall(Clone)", "UnDraw(Clone)", "MagnetPlus(Clone)" }) Assert.True(Active(o), o);
        // Level 1's hint is placed under HintLoad; level 2 gets none.
        Assert.Equal("HintLoad", Host.Find("Hint1(Clone)").transform.parent.name);
        Assert.Equal("Make the line hit to ground", Label("txtQuest"));
        Assert.Equal("1", Label("txtLevel"));
        // Level 1 gives 20 s on its timer, level 2 15 s.
        Assert.Equal("20", Label("txtTime"));
        Assert.Equal("12.3", Label("txtTimeBest"));
        Load("GamePlay", 2);
        Assert.False(Active("Hint2(Clone)"));
        Assert.Equal("15", Label("txtTime"));
    }

    [Fact]
    public void StrokeBecomesBodyWithMassFromLength()
    {
        Load("GamePlay", 1);
        Stroke();
        Rigidbody2D body = Get<Rigidbody2D>("Line");
        Assert.Equal("LinePhysics", body.transform.parent.name);
        Assert.False(body.isKinematic);
        // The 60-unit standard stroke weighs 0.6 with the pen in use at start.
        Assert.Equal(0.6f, body.mass, 3);
        Assert.Equal("1", Label("lineShow"));
    }

    [Fact]
    public void LevelObjectsAct()
    {
        Load("GamePlay", 1);
        // A spike removes the ball; after 1.1 s a new ball has appeared under Spawner and the
        // count reads 2.
        Run("hit Spike Ball(Clone)");
        Assert.False(Active("Ball(Clone)"));
        Run("wait 1.1");
        Assert.Equal("2", Get<Text>("count").text);
        Assert.Equal("Spawner", Host.Find("Ball(Clone)").transform.parent.name);
        // Water scrolls its texture, moving uvRect.x below 0, and MagnetPlus and MagnetMinus move
        // in opposite x directions.
        Assert.True(Get<RawImage>("Water").uvRect.x < 0);
        Assert.True(Get<Rigidbody2D>("MagnetPlus(Clone)").velocity.x > 0);
        Assert.True(Get<Rigidbody2D>("MagnetMinus(Clone)").velocity.x < 0);
    }

    [Fact]
    public void LineOnGroundAndBallInZoneWinAfterASecond()
    {
        Load("GamePlay", 1);
        Stroke();
        Run("hit Ground Line", "wait 1.1");
        Assert.False(Active("pnlWin"));
        // The win comes between 0.9 and 1.1 s after the second goal is met, so the hold counts
        // from when both goals hold.
        Run("hit Zone Ball(Clone)", "wait 0.9");
        Assert.False(Active("pnlWin"));
        Run("wait 0.2");
        Assert.True(Active("pnlWin"));
    }

    [Fact]
    public void WinPanelPaysStarsSavesTimeAndUnlocks()
    {
        // A first, undelayed win of level 1 earns three stars and 30 coins, saves the stars and
        // best time, and unlocks level 2 by setting Level2 to 1.
        Win(1);
        Assert.True(Active("star3"));
        Assert.Equal("30", Label("coinAfterGame"));
        Assert.Equal(30, Func._instance.Coin);
        Assert.Equal(3, PlayerPrefs.GetInt("Level1Star"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level2"));
        Assert.Equal(Func._instance.Time, PlayerPrefs.GetFloat("TimeBest1"));
        // The 0.# format shows the win time with at most one decimal.
        Assert.Equal(Func._instance.Time.ToString("0.#"), Label("txtTimeWin"));
        Assert.Equal("x 50% coins", Label("x50"));
    }

    [Fact]
    public void NextLevelAndLeaveButtons()
    {
        Win(1);
        // Winning pauses the game by setting timeScale to 0.
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Interstitial ad shown", Output(() => Run("tap _nextLevel", "wait 0.5")));
        Assert.Equal("GamePlay", Engine.SceneName);
        Assert.Equal("2", Label("txtLevel"));
        Stroke();
        // _loadScene2 reloads the level, clearing the line count to 0; _loadScene returns to
        // StageManager.
        Run("tap _loadScene2");
        Assert.Equal("0", Label("lineShow"));
        Run("tap _loadScene");
        Assert.Equal("StageManager", Engine.SceneName);
    }

    [Fact]
    public void HintByRewardedAdThenVideoLink()
    {
        Load("GamePlay", 1);
        // The ad panel slides to (0,0,0) and pauses time.
        Run("tap _showPnlAds", "wait 1");
        Assert.Equal("(0, 0, 0)", At("pnlADs"));
        Assert.Equal(0, Time.timeScale);
        // The first accepted ad opens the hint panel with the hint line and asks about the
        // solution video.
        Run("tap _yesAds", "wait 1");
        Assert.Equal("(0, 0, 0)", At("pnlHint"));
        Assert.True(Active("LineHint"));
        Assert.Equal("Do you want to watch the solution video?", Label("hint"));
        Run("tap _closeHint", "tap _showPnlAds", "wait 1");
        string link = "Application.OpenURL https://www.youtube.com/hint/level1";
        // Once the hint has been seen, accepting the ad opens the level's video and closes the
        // panel; after that the hint button opens the video directly.
        Assert.Contains(link, Output(() => Run("tap _yesAds")));
        Assert.Equal("(0, -732, 0)", At("pnlADs"));
        Assert.Contains(link, Output(() => Run("tap _showPnlAds")));
    }

    [Fact]
    public void AdsSkippedWhenRemovedAndSpacedByTimer()
    {
        ShowAdmob ads = ShowAdmob.Instance;
        // ADS set to 1 stops both the banner and the interstitial.
        PlayerPrefs.SetInt("ADS", 1);
        Assert.DoesNotContain("Banner ad shown", Output(ads.SetAdmobGoogle));
        Assert.DoesNotContain("Interstitial ad shown", Output(ads.ShowInterstitial));
        PlayerPrefs.SetInt("ADS", 0);
        Assert.Contains("Banner ad shown", Output(ads.SetAdmobGoogle));
        Assert.Contains("Interstitial ad shown", Output(ads.ShowInterstitial));
        // An interstitial just shown blocks another at 29 s but not at 31 s, so they are spaced by
        // a timer between those times.
        Run("wait 29");
        Assert.DoesNotContain("Interstitial ad shown", Output(ads.ShowInterstitial));
        Run("wait 2");
        Assert.Contains("Interstitial ad shown", Output(ads.ShowInterstitial));
    }

    [Fact]
    public void AllFuncHelpers()
    {
        // The helpers run as coroutines on any MonoBehaviour; MainMenuCTL is one found in the
        // opening scene.
        MonoBehaviour m = Get<MainMenuCTL>("MainMenuCTL");
        GameObject shown = new GameObject("shown"), hidden = new GameObject("hidden"), parent = new GameObject("parent"), pnl = new GameObject("pnl");
        shown.SetActive(false);
        pnl.SetActive(false);
        TweenScale tween = pnl.AddComponent<TweenScale>();
        tween.from = Vector3.zero;
        tween.duration = 0.2f;
        tween.enabled = false;
        m.StartCoroutine(AllFunc._showDelay(0.5f, shown.transform));
        m.StartCoroutine(AllFunc._delayHide(0.5f, hidden.transform));
        // The Vector2 (2, 2) becomes a local scale of (2, 2, 0) on the loaded Hint1 clone.
        m.StartCoroutine(AllFunc._showObjFromResources(0.5f, "Hint/Hint1", parent.transform, new Vector2(2, 2)));
        m.StartCoroutine(AllFunc._showTime(0.5f, pnl.transform));
        // At 0.4 s no helper has acted; by 0.6 s each has, after its 0.5 s delay.
        Run("wait 0.4");
        Assert.False(shown.activeSelf);
        Assert.True(hidden.activeSelf);
        Assert.Equal(0, parent.transform.childCount);
        Assert.False(pnl.activeSelf);
        Run("wait 0.2");
        Assert.True(shown.activeSelf);
        Assert.False(hidden.activeSelf);
        Assert.Equal("Hint1(Clone)", parent.transform.GetChild(0).name);
        Assert.Equal("(2, 2, 0)", parent.transform.GetChild(0).localScale.ToString());
        // _showTime activates the panel and enables its TweenScale, which grows it from zero to
        // (1,1,1) within the tween's 0.2 s.
        Assert.True(pnl.activeSelf && tween.enabled);
        Run("wait 0.3");
        Assert.Equal("(1, 1, 1)", pnl.transform.localScale.ToString());
    }
}
