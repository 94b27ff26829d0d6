using UnityEngine;

/// <summary>
/// One level button of the level select, filled by LevelMNGNgui. NGUI sends OnClick only while
/// its BoxCollider is enabled, so a locked level does not respond.
/// </summary>
public class ButtonNgui : MonoBehaviour {

    public int numLevel;
    public int _unlock;
    public GameObject _unlockImage;
    public GameObject _star1, _star2, _star3;

    void OnClick()
    {
        Func._instance.LevelSelect = numLevel;
        Func._instance._buttonSound();
        AutoFade.LoadLevel("GamePlay", 0.25f, 0, Color.clear);
    }
}
