/*
 * Drives the main menu through scripted taps, waits and back presses, then checks panel positions,
 * labels, sprites, saved PlayerPrefs and captured output. Each test starts from the fresh game
 * state GameTest sets up, with zero coins. The helpers below read sprite names and label texts out
 * of the UI hierarchy by object name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Returns the sprite name on child i of the named object; the tab and pen tests use child 0 to
    /// tell the selected button from the others.
    /// </summary>
    static string Child(string name, int i) => Host.Find(name).transform.GetChild(i).GetComponent<UISprite>().spriteName;
    static string Text(string key) => GameLanguage.gameTexts.getText(key);
    /// <summary>
    /// Reads the label two levels under the pen entry numbered n; "#n" picks the nth object with
    /// that clone name.
    /// </summary>
    static string PenText(int n) => Host.Find("click(Clone)#" + n).transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text;

    [Fact]
    public void MenuOpensAndClosesShopAndLanguagePanels()
    {
        // The one-second wait lets the panel finish moving so it sits at 0 when checked; closing
        // moves it back to -773.
        Run("tap _showShop", "wait 1");
        Assert.Equal(0, Y("pnlShop"));
        Assert.True(Active("BGnone"));
        Run("tap _closeShop");
        Assert.Equal(-773, Y("pnlShop"));
        Assert.False(Active("BGnone"));
        Run("tap _showpnlLanguage", "wait 1");
        Assert.Equal(0, Y("pnlLanguage"));
        Run("tap _closeShop2");
        Assert.Equal(-773, Y("pnlLanguage"));
    }

    [Fact]
    public void BackClosesTheOpenPanelOrQuits()
    {
        Run("tap _showShop", "wait 1");
        // With a panel open, back only closes it, so the captured output must not contain the quit
        // call.
        Assert.DoesNotContain("Application.Quit", Output(() => Run("back")));
        Assert.Equal(-773, Y("pnlShop"));
        Run("tap _showpnlLanguage", "wait 1");
        Assert.DoesNotContain("Application.Quit", Output(() => Run("back")));
        Assert.Equal(-773, Y("pnlLanguage"));
        Assert.False(Active("BGnone"));
        // Once no panel is open, the same back press quits.
        Assert.Contains("Application.Quit", Output(() => Run("back")));
    }

    [Fact]
    public void RewardedAdAddsThirtyCoins()
    {
        Assert.Contains("Rewarded video ad shown", Output(() => Run("tap _congTien")));
        Assert.Equal("30", Label("txtCoin1"));
        Assert.Equal("30", Label("txtCoin2"));
        Assert.Equal("+30", Label("animCoin"));
        // The +30 flyer stays visible briefly and is hidden after just over one second.
        Run("wait 1.1");
        Assert.False(Active("animCoin"));
    }

    [Fact]
    public void LinksOpenTheStorePages()
    {
        // Both taps run inside one capture, so one string holds both URLs.
        string s = Output(() => Run("tap button1", "tap button2"));
        Assert.Contains("Application.OpenURL https://play.google.com/store/apps/details?id=", s);
        Assert.Contains("Application.OpenURL https://play.google.com/store/apps/dev?id=", s);
    }

    [Fact]
    public void LanguageButtonChangesTextsAtOnceAndKeepsThem()
    {
        Run("tap _showpnlLanguage", "wait 1", "tap _changeLanguageFrench");
        Assert.Equal("Appuyez pour commencer", Label("_loadScene"));
        Assert.Equal("Pièces", Host.Find("_coin").transform.GetChild(1).GetComponent<UILabel>().text);
        Assert.Equal("En utilisant", PenText(1));
        Assert.Equal("ACHETER", PenText(2));
        // The chosen language's button shows the "chosen" sprite while the others keep "flag".
        Assert.Equal("chosen", Host.Find("_changeLanguageFrench").GetComponentInChildren<UI2DSprite>().sprite2D.name);
        Assert.Equal("flag", Host.Find("_changeLanguage").GetComponentInChildren<UI2DSprite>().sprite2D.name);
        // Reloading the scene must keep the French texts and selection, not fall back to English.
        Load("Play");
        Assert.Equal("Appuyez pour commencer", Label("_loadScene"));
        Assert.Equal("chosen", Host.Find("_changeLanguageFrench").GetComponentInChildren<UI2DSprite>().sprite2D.name);
    }

    [Fact]
    public void EveryUsedTextReadsInAllNineLanguagesAndOthersReadEnglish()
    {
        string[] keys = { "Taptostart", "Coins", "Pen", "Buy", "Use", "Using", "Free", "Select", "Level", "Hintlbl", "Hintlbl2", "Yes", "No", "x50Coin" };
        string[] languages = { "English", "Vietnamese", "Russian", "Chinese", "French", "Portuguese", "Spanish", "Indonesian", "German" };
        foreach (string language in languages)
        {
            // The cached texts are cleared before each switch so the getter reads them for the
            // newly set language.
            GameLanguage._gameTexts = null;
            Func._instance.Language = language;
            // The 14 interface keys plus Mission1 to Mission59 give 73 keys that must be non-blank
            // in every language.
            foreach (string key in keys.Concat(Enumerable.Range(1, 59).Select(i => "Mission" + i)))
                Assert.False(string.IsNullOrWhiteSpace(GameLanguage.gameTexts.getText(key)), language + " " + key);
            foreach (int i in Enumerable.Range(1, 59))
                Assert.DoesNotContain("?", Text("Mission" + i));
        }
        // For these two languages, the mission pairs must differ and the tuple's colour words must
        // appear in missions 23 and 33.
        foreach (var (language, blue, green) in new[] { ("Indonesian", "biru", "hijau"), ("German", "blaue", "grünen") })
        {
            GameLanguage._gameTexts = null;
            Func._instance.Language = language;
            Assert.NotEqual(Text("Mission18"), Text("Mission19"));
            Assert.NotEqual(Text("Mission48"), Text("Mission49"));
            Assert.Contains(blue, Text("Mission23"));
            Assert.Contains(green, Text("Mission33"));
        }
        // Nine distinct start texts mean no listed language reuses another's text.
        Assert.Equal(9, languages.Select(l => { GameLanguage._gameTexts = null; Func._instance.Language = l; return GameLanguage.gameTexts.getText("Taptostart"); }).Distinct().Count());
        GameLanguage._gameTexts = null;
        // A language outside the list falls back to the English text.
        Func._instance.Language = "Japanese";
        Assert.Equal("Tap to Start", GameLanguage.gameTexts.getText("Taptostart"));
    }

    [Fact]
    public void ShopTabsSwitchPanelsAndSprites()
    {
        Run("tap _showShop", "wait 1", "tap _coin");
        Assert.True(Active("pnlCoin"));
        Assert.False(Active("pnlPen"));
        // The active tab shows btnChange2 and the inactive one btnSelect; tapping _pen swaps them.
        Assert.Equal("btnChange2", Child("_coin", 0));
        Assert.Equal("btnSelect", Child("_pen", 0));
        Assert.Equal("BUY", Host.Find("_congTien1").transform.GetChild(1).GetComponent<UILabel>().text);
        Run("tap _pen");
        Assert.True(Active("pnlPen"));
        Assert.False(Active("pnlCoin"));
        Assert.Equal("btnSelect", Child("_coin", 0));
        Assert.Equal("btnChange2", Child("_pen", 0));
    }

    [Fact]
    public void CoinPackAddsCoinsOnlyWhenTheStorePays()
    {
        Run("tap _showShop", "wait 1", "tap _coin");
        // Without payment the store reports OnPurchaseFailed, and both the label and the saved
        // coins stay at 0.
        Assert.Contains("OnPurchaseFailed", Output(() => Run("tap _congTien2")));
        Assert.Equal("0", Label("txtCoin2"));
        Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
        // After PayNextPurchase, the next tap on this pack succeeds and adds 2000 coins.
        StandIn.Store.PayNextPurchase();
        Run("tap _congTien2");
        Assert.Equal(2000, PlayerPrefs.GetInt("Coin"));
        Assert.Equal("2000", Label("txtCoin2"));
        Assert.Equal("2000", Label("txtCoin1"));
        Assert.Equal("2000", Label("animCoin2"));
        Assert.Equal("btnChange", Child("_congTien2", 0));
    }

    [Fact]
    public void BuyingAPenTakesCoinsAndChoosesIt()
    {
        // With 1000 coins, the pen in entry 2 costs 700, leaving 300. Entry n maps to saved pen
        // index n-1, so Pen1 is marked owned and Pen is set to 1.
        Func._instance.Coin = 1000;
        Run("tap _showShop", "wait 1", "tap click(Clone)#2");
        Assert.Equal("300", Label("txtCoin2"));
        Assert.Equal("300", Label("txtCoin1"));
        Assert.Equal("Using", PenText(2));
        Assert.Equal("Use", PenText(1));
        Assert.Equal(1, PlayerPrefs.GetInt("Pen1"));
        Assert.Equal(1, PlayerPrefs.GetInt("Pen"));
        // The gameplay scene reads the saved pen, showing sprite pen1 and marking click2 as
        // selected.
        Load("GamePlay", 1);
        Assert.Equal("pen1", Get<UISprite>("PenShow").spriteName);
        Assert.Equal("btnChange", Child("click2", 0));
        Assert.Equal("btnSelect", Child("click", 0));
    }

    [Fact]
    public void PenWithTooFewCoinsFlashesRedAndOwnedPenIsChosenFree()
    {
        // 999 coins cannot buy entry 4, so Pen3 stays 0 and the coin label flashes red for under
        // 0.4 seconds.
        Func._instance.Coin = 999;
        Run("tap _showShop", "wait 1", "tap click(Clone)#4");
        Assert.Equal(Color.red, Get<UILabel>("txtCoin2").color);
        Assert.Equal(0, PlayerPrefs.GetInt("Pen3"));
        Assert.Equal("BUY", PenText(4));
        Run("wait 0.4");
        Assert.NotEqual(Color.red, Get<UILabel>("txtCoin2").color);
        // Entry 3 is bought for 900, leaving 99. Entry 1 is pen 0, which is already owned, so
        // choosing it costs nothing.
        Run("tap click(Clone)#3", "tap click(Clone)#1");
        Assert.Equal("Using", PenText(1));
        Assert.Equal("Use", PenText(3));
        Assert.Equal(0, PlayerPrefs.GetInt("Pen"));
        Assert.Equal(99, Func._instance.Coin);
    }
}
