/*
 * Handles the Back key and the shop panel on the stage screen. Func._instance.NowPnlShow is the
 * shared record of whether the shop is open.
 */
using UnityEngine;

public class LevelStageCTL : MonoBehaviour {
	
	public GameObject _bG, _pnlStore;
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Back closes the shop when it is open and otherwise loads the Play scene with a 0.25
            // second fade. The button sound plays in both cases.
            if (Func._instance.NowPnlShow == "Shop")
            {
                Func._instance.NowPnlShow = string.Empty;
                _bG.SetActive(false);
                TweenPosition tw = _pnlStore.GetComponent<TweenPosition>();
                tw.ResetToBeginning();
            }
            else
            {
				Debug.Log ("yeah");
                AutoFade.LoadLevel("Play", 0.25f, 0, Color.clear);
            }
			Func._instance._buttonSound ();
        }
	}
	
    public void _closeShop()
	{
        _bG.SetActive(false);
        TweenPosition tw=_pnlStore.GetComponent<TweenPosition>();
        tw.ResetToBeginning();
        Func._instance._buttonSound();
        Func._instance.NowPnlShow = string.Empty;
    }
    public void _showStore()
    {
        _bG.SetActive(true);
        // Enabling the TweenPosition and then resetting it replays the slide-in from its start.
        // _closeShop only resets it.
        _pnlStore.GetComponent<TweenPosition>().enabled = true;
        _pnlStore.GetComponent<TweenPosition>().ResetToBeginning();
        Func._instance._buttonSound();
        Func._instance.NowPnlShow = "Shop";
    }
}
