/*
 * Sets the mute button's sprite from Func._instance.IsMute on start and flips both on each press;
 * an IsMute of 0 shows "unMute".
 */
using UnityEngine;

public class StageCTL : MonoBehaviour {
	
	
	public GameObject _btnMute;	
	void Start () {
		Func._instance._giamAm (1f);
		if (Func._instance.IsMute == 0) {
			_btnMute.transform.GetChild (0).GetComponent<UISprite> ().spriteName = "unMute";
		} else {
			_btnMute.transform.GetChild (0).GetComponent<UISprite> ().spriteName = "Mute";
		}
	}
	
	public void _mute(){
		if (Func._instance.IsMute == 0) {
			Func._instance.IsMute = 1;
			_btnMute.transform.GetChild (0).GetComponent<UISprite> ().spriteName = "Mute";
		} else {
			Func._instance.IsMute = 0;
			_btnMute.transform.GetChild (0).GetComponent<UISprite> ().spriteName = "unMute";
		}
		// Runs after IsMute flips, so Func works from the new value.
		Func._instance._onOffSound ();
	}
}
