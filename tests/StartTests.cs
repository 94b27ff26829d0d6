/*
 * Checks startup state after Host starts the game, including that a saved Mute setting disables
 * the music source.
 */
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void PlayStartsTheGame()
    {
        Assert.NotNull(Func._instance);
        Assert.True(Get<UnityEngine.AudioSource>("Func").enabled);
        Assert.Equal("Tap to Start", Label("_loadScene"));
        Assert.Equal("0", Label("txtCoin1"));
    }

    [Fact]
    public void MuteSettingStartsWithMusicOff()
    {
        // Mute is set after the reset and before Start so it is read when the game starts.
        StandIn.Engine.Reset();
        UnityEngine.PlayerPrefs.SetInt("Mute", 1);
        Host.Start();
        Assert.False(Get<UnityEngine.AudioSource>("Func").enabled);
    }
}
