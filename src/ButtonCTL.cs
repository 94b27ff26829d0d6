/*
 * Button handlers that load a scene by name, or advance to the next level after a click sound and
 * an interstitial ad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonCTL : MonoBehaviour {
    public void _loadScene(string name)
    {
        SceneManager.LoadScene(name);
    }
    public void _nextLevel()
    {
        Func._instance._buttonSound();
        ShowAdmob.Instance.ShowInterstitial();

        // GamePlayManager.Start reads LevelSelect, so it is incremented before the GamePlay scene
        // is loaded again.
        Func._instance.LevelSelect++;
		AutoFade.LoadLevel("GamePlay", 0.25f, 0, Color.clear);
    }
}
