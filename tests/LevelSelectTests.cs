/*
 * Checks the level-select scene, StageManager: level buttons showing locks, stars and pictures
 * from PlayerPrefs, paging the grid by buttons and by dragging, starting a level, the shop, the
 * mute button and back navigation. Each test reaches the scene by tapping _loadScene from the
 * opening scene or by Load, from GameTest's fresh engine. Paging is measured in world space: the
 * page nearest the centre marker is the current one, and an offset near 0 shows it has snapped
 * into place.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class LevelSelectTests : GameTest
{
    // Child 0 is the lock, child 1 the picture, children 2..4 the stars.
    static GameObject Part(int level, int child) => Host.Find("Level " + level).transform.GetChild(child).gameObject;
    /// <summary>
    /// Gives the lock and the three stars of a level button as four flags, skipping the picture at
    /// child 1.
    /// </summary>
    static bool[] Shown(int level) => Enumerable.Range(0, 5).Where(i => i != 1).Select(i => Part(level, i).activeSelf).ToArray();

    // The page nearest the centre marker, and how far it is off the centre.
    static int Page() => Enumerable.Range(0, 10).OrderBy(i => Mathf.Abs(Off(i))).First();
    /// <summary>
    /// World x distance from a grid page to the centre marker; 0 means that page is snapped to the
    /// centre.
    /// </summary>
    static float Off(int page) => Host.Find("Grid").transform.GetChild(page).position.x - Host.Find("centre").transform.position.x;

    [Fact]
    public void LevelSelectShowsTheLevels()
    {
        PlayerPrefs.SetInt("Coin", 40);
        Run("tap _loadScene");
        Assert.Equal("StageManager", Engine.SceneName);
        // With nothing saved, level 2 shows neither lock nor stars, while level 3 shows its lock.
        Assert.Equal(new[] { false, false, false, false }, Shown(2));
        Assert.Equal(new[] { true, false, false, false }, Shown(3));
        Assert.Equal("Level59", Part(59, 1).GetComponent<UI2DSprite>().sprite2D.name);
        Assert.Equal("0", Label("sumStar"));
        Assert.Equal("40", Label("txtCoin"));
        Assert.Equal("select", Label("select"));
    }

    [Fact]
    public void PagingMovesBetweenPages()
    {
        Run("tap _loadScene", "tap _nextGird");
        Assert.Equal(1, Page());
        // A 300-pixel drag to the left moves one page on and settles it exactly on the centre.
        Run("drag 700,360 400,360");
        Assert.Equal(2, Page());
        Assert.Equal(0, Off(2), 2);
        Run("tap _preGird");
        Assert.Equal(1, Page());
    }

    [Fact]
    public void TappingALevelStartsIt()
    {
        Run("tap _loadScene", "tap Level 2", "wait 0.5");
        Assert.Equal("GamePlay", Engine.SceneName);
        Assert.Equal(2, Func._instance.LevelSelect);
    }

    [Fact]
    public void StoreOpensAndBackLeaves()
    {
        Run("tap _loadScene", "tap _showStore", "wait 1");
        Assert.True(Active("BG"));
        Assert.Equal(0, Y("pnlShop"));
        // The first back closes the open shop, parking it at y=-773 and hiding BG; the second
        // leaves for Play.
        Run("back", "wait 0.5");
        Assert.Equal("StageManager", Engine.SceneName);
        Assert.Equal(-773, Y("pnlShop"));
        Assert.False(Active("BG"));
        Run("back", "wait 0.5");
        Assert.Equal("Play", Engine.SceneName);
    }

    [Fact]
    public void MuteTogglesTheMusic()
    {
        Run("tap _loadScene");
        Assert.Equal("unMute", Get<UISprite>("icon").spriteName);
        // Muting saves 1 under Mute, switches the icon and disables the AudioSource on Func; a
        // second tap reverses all three.
        Run("tap _mute");
        Assert.Equal(1, PlayerPrefs.GetInt("Mute"));
        Assert.Equal("Mute", Get<UISprite>("icon").spriteName);
        Assert.False(Get<AudioSource>("Func").enabled);
        Run("tap _mute");
        Assert.Equal(0, PlayerPrefs.GetInt("Mute"));
        Assert.Equal("unMute", Get<UISprite>("icon").spriteName);
        Assert.True(Get<AudioSource>("Func").enabled);
    }

    [Fact]
    public void ButtonsShowSavedLocksAndStars()
    {
        PlayerPrefs.SetInt("Level1", 0);
        PlayerPrefs.SetInt("Level1Star", 3);
        PlayerPrefs.SetInt("Level4", 1);
        PlayerPrefs.SetInt("Level4Star", 2);
        PlayerPrefs.SetInt("Level5Star", 1);
        Load("StageManager");
        // Level 1 is open even with Level1 set to 0; level 5 has a saved star but no unlock key,
        // so it shows both its lock and one star.
        Assert.Equal(new[] { false, true, true, true }, Shown(1));
        Assert.Equal(new[] { false, true, true, false }, Shown(4));
        Assert.Equal(new[] { true, true, false, false }, Shown(5));
        Assert.Equal("Level4", Part(4, 1).GetComponent<UI2DSprite>().sprite2D.name);
        // The total counts every saved star, locked levels included: 3 + 2 + 1 = 6.
        Assert.Equal("6", Label("sumStar"));
        // A locked button has its collider turned off, so it cannot be tapped.
        Assert.False(Get<BoxCollider>("Level 5").enabled);
        Assert.True(Get<BoxCollider>("Level 1").enabled);
    }

    [Fact]
    public void ScrollOpensOnThePageOfTheCurrentLevel()
    {
        // Pages hold six levels: level n opens on page (n - 1) / 6, so 6 is on page 0, 7 on page
        // 1, 54 on page 8 and 59 on page 9.
        foreach ((int level, int page) in new[] { (6, 0), (7, 1), (54, 8), (59, 9) })
        {
            Load("StageManager", level);
            Assert.Equal(page, Page());
            Assert.Equal(0, Off(page), 2);
        }
    }

    [Fact]
    public void DragSnapsByLengthAndStopsAtTheEnds()
    {
        Run("tap _loadScene", "drag 700,360 400,360");
        Assert.Equal(1, Page());
        // A 100-pixel drag is too short to turn the page, and the grid springs back to page 1.
        Run("drag 700,360 600,360");
        Assert.Equal(0, Off(1), 2);
        Run("drag 400,360 700,360");
        Assert.Equal(0, Page());
        // Dragging past the first page raises no exception and leaves page 0 centred; the same
        // holds past page 9.
        Assert.DoesNotContain("Exception", Output(() => Run("drag 400,360 700,360")));
        Assert.Equal(0, Off(0), 2);
        Load("StageManager", 59);
        Assert.DoesNotContain("Exception", Output(() => Run("drag 700,360 400,360")));
        Assert.Equal(0, Off(9), 2);
    }

    [Fact]
    public void NextAndPreviousStopAtTheEnds()
    {
        Run("tap _loadScene");
        Assert.DoesNotContain("Exception", Output(() => Run("tap _preGird")));
        Assert.Equal(0, Page());
        Load("StageManager", 59);
        Assert.DoesNotContain("Exception", Output(() => Run("tap _nextGird")));
        Assert.Equal(9, Page());
    }

    [Fact]
    public void LockedLevelDoesNotRespond()
    {
        Run("tap _loadScene");
        // Host.Run returns its report, which says the locked level 3 button does not respond, and
        // no level starts.
        Assert.Contains("does not respond", Host.Run("tap Level 3"));
        Run("wait 0.5");
        Assert.Equal("StageManager", Engine.SceneName);
        Assert.Equal(0, Func._instance.LevelSelect);
    }

    [Fact]
    public void CloseShopSlidesTheShopBack()
    {
        Run("tap _loadScene", "tap _showStore", "wait 1", "tap _closeShop");
        Assert.Equal(-773, Y("pnlShop"));
        Assert.False(Active("BG"));
        Run("back", "wait 0.5");
        Assert.Equal("Play", Engine.SceneName);
    }

    [Fact]
    public void SavedMuteIsShownWhenTheSceneStarts()
    {
        // A saved mute shows on the icon as soon as the scene starts.
        PlayerPrefs.SetInt("Mute", 1);
        Load("StageManager");
        Assert.Equal("Mute", Get<UISprite>("icon").spriteName);
    }
}
