/*
 * Controls the in-level popups, an ad offer, a hint panel and a store, which slide in over a
 * shared dark background with TweenPosition. Opening a popup disables LinePhysics on _Line, pauses
 * with Time.timeScale 0 and records its name in Func._instance.NowPnlShow. Closing undoes these
 * and resumes time only if Func._instance.CountLine is not 0. Escape, the close buttons and a tap
 * on the background all close by the NowPnlShow value, and Escape with no popup open loads
 * StageManager. Ad results arrive as actions in a queue that Update drains.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class pnlCTL : MonoBehaviour {

    /// <summary>
    /// Static, so all pnlCTL instances share it, and separate from the queue in pnlWinCTL; actions
    /// added by callprocesshint run here in Update on the main thread.
    /// </summary>
    public static Queue <Action> ExecuteOnMainThread = new Queue<Action>();

    //My Popups
    public GameObject _pnlADs, _pnlBG, _pnlHint, _Line, _pnlStore, _LineHint,_btnX2Coin;

    /// <summary>
    /// _isWatchingADs turns true with the first ad result; a later result sets _isWatchingLink,
    /// after which _showPnlAds opens the level link instead of the panel.
    /// </summary>
    private bool _isWatchingADs, _isWatchingLink;

	/// <summary>
	/// Input.GetKeyDown is true only on the frame Escape goes down, so holding it acts once.
	/// </summary>
	void Update () {
        // The lock covers the whole drain, so an enqueue from another thread waits until pending
        // actions have run; the same thread can still enqueue during an action because C# locks
        // are re-entrant.
        lock (ExecuteOnMainThread)
        while (ExecuteOnMainThread.Count > 0)
        {
            ExecuteOnMainThread.Dequeue().Invoke();
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Func._instance.NowPnlShow == "Ads")
            {
                _pnlBG.SetActive(false);
                TweenPosition adsTween = _pnlADs.GetComponent<TweenPosition>();
                adsTween.ResetToBeginning();
                _Line.GetComponent<LinePhysics>().enabled = true;
                // Time stays stopped when CountLine is 0 and resumes at scale 1 otherwise; the
                // same rule is used wherever a popup closes below.
                if (Func._instance.CountLine == 0)
                    Time.timeScale = 0;
                else
                    Time.timeScale = 1;
                Func._instance.NowPnlShow = string.Empty;
            }
            else if (Func._instance.NowPnlShow == "Hint")
            {
                _pnlBG.SetActive(false);
                TweenPosition hintTween = _pnlHint.GetComponent<TweenPosition>();
                hintTween.ResetToBeginning();

                TweenPosition lineTween = _LineHint.GetComponent<TweenPosition>();
                lineTween.ResetToBeginning();
                _Line.GetComponent<LinePhysics>().enabled = true;

                if (Func._instance.CountLine == 0)
                    Time.timeScale = 0;
                else
                    Time.timeScale = 1;
                Func._instance.NowPnlShow = string.Empty;
            }
            else if(Func._instance.NowPnlShow == "Shop")
            {
                _pnlBG.SetActive(false);
                TweenPosition storeTween = _pnlStore.GetComponent<TweenPosition>();
                storeTween.ResetToBeginning();
                _Line.GetComponent<LinePhysics>().enabled = true;
                if (Func._instance.CountLine == 0)
                    Time.timeScale = 0;
                else
                    Time.timeScale = 1;
                Func._instance.NowPnlShow = string.Empty;
            }
            else
            {
                // With no popup open, Escape leaves the level for the StageManager scene with a
                // 0.25 fade.
                AutoFade.LoadLevel("StageManager", 0.25f, 0, Color.clear);
            }
            Func._instance._buttonSound();
        }
	}

    public void _showPnlAds()
    {
        if (!_isWatchingLink)
        {
            _Line.GetComponent<LinePhysics>().enabled = false;
            Func._instance.NowPnlShow = "Ads";
            Time.timeScale = 0;
            _pnlBG.SetActive(true);
            // The panel is also placed at the tween's start point, y -732, before the tween slides
            // it to 0.
            _pnlADs.transform.localPosition = new Vector3(0, -732, 0);
            TweenPosition tw = _pnlADs.GetComponent<TweenPosition>();
            tw.ResetToBeginning();
            tw.from = new Vector3(0, -732);
            tw.to = new Vector3(0, 0);
            tw.enabled = true;
        }else
        {
            Application.OpenURL("https://" + youtube.Link[Func._instance.LevelSelect - 1]);
        }
        Func._instance._buttonSound();
    }

    public void _closePnlAds()
    {
        Func._instance._buttonSound();

        _pnlBG.SetActive(false);
        TweenPosition tw = _pnlADs.GetComponent<TweenPosition>();
        tw.ResetToBeginning();
        Func._instance.NowPnlShow = string.Empty;
        _Line.GetComponent<LinePhysics>().enabled = true;
        if (Func._instance.CountLine == 0)
            Time.timeScale = 0;
        else
            Time.timeScale = 1;
    }

    public void _yesAds()
    {
        Func._instance._buttonSound();

        UnityEngine.Events.UnityEvent Event = new UnityEngine.Events.UnityEvent();
        Event.AddListener(callprocesshint);
        // callprocesshint is the listener handed to ShowAdmob; it only queues work, so the panel
        // changes happen later in Update.
        ShowAdmob.Instance.ShowAd(Event);
    }
    public void callprocesshint()
    {
        lock (ExecuteOnMainThread)
        ExecuteOnMainThread.Enqueue(() =>
        {
            TweenPosition hintTween = _pnlHint.GetComponent<TweenPosition>();
            TweenPosition adsTween = _pnlADs.GetComponent<TweenPosition>();
            TweenPosition lineTween = _LineHint.GetComponent<TweenPosition>();
            // The first ad result swaps the ad panel for the hint panel sliding in from x 1529,
            // keeping the background and pause; any later result closes the ad panel, resumes and
            // opens the level link.
            if (!_isWatchingADs)
            {
                _isWatchingADs = true;

                hintTween.ResetToBeginning();
                hintTween.enabled = true;
                hintTween.from = new Vector3(1529, 0);
                hintTween.to = new Vector3(0, 0);

                Func._instance.NowPnlShow = "Hint";

                // close Ads Panel
                adsTween.ResetToBeginning();

                _LineHint.SetActive(true);
                lineTween.enabled = true;

                // Needs a GamePlayManager on the same object, whose hint label gets the Hintlbl2
                // text.
                GetComponent<GamePlayManager>().hint.text = GameLanguage.gameTexts.getText("Hintlbl2");

                
            }
            else
            {
                // close Ads Panel
                adsTween.ResetToBeginning();
                _pnlBG.SetActive(false);
                _Line.GetComponent<LinePhysics>().enabled = true;
                _isWatchingLink = true;
                Func._instance.NowPnlShow = string.Empty;
                if (Func._instance.CountLine == 0)
                    Time.timeScale = 0;
                else
                    Time.timeScale = 1;
                Application.OpenURL("https://" + youtube.Link[Func._instance.LevelSelect - 1]);

            }


        });
        
    }
    /// <summary>
    /// Also rewinds the hint line tween that callprocesshint started.
    /// </summary>
    public void _closeHint()
    {
        _pnlBG.SetActive(false);
        TweenPosition hintTween = _pnlHint.GetComponent<TweenPosition>();
        hintTween.ResetToBeginning();
        _Line.GetComponent<LinePhysics>().enabled = true;

        TweenPosition lineTween = _LineHint.GetComponent<TweenPosition>();
        lineTween.ResetToBeginning();
        Func._instance.NowPnlShow = string.Empty;
        if (Func._instance.CountLine == 0)
            Time.timeScale = 0;
        else
            Time.timeScale = 1;
        Func._instance._buttonSound();
    }

    /// <summary>
    /// Tapping the dark background closes whichever popup NowPnlShow names.
    /// </summary>
    public void _closOutside()
    {
        _pnlBG.SetActive(false);
        TweenPosition hintTween = _pnlHint.GetComponent<TweenPosition>();
        TweenPosition adsTween = _pnlADs.GetComponent<TweenPosition>();
        TweenPosition storeTween = _pnlStore.GetComponent<TweenPosition>();

        if (Func._instance.CountLine == 0)
            Time.timeScale = 0;
        else
            Time.timeScale = 1;
        if (Func._instance.NowPnlShow == "Ads")
        {
            adsTween.ResetToBeginning();
        }
        else if (Func._instance.NowPnlShow == "Hint")
        {
            hintTween.ResetToBeginning();
            TweenPosition lineTween = _LineHint.GetComponent<TweenPosition>();
            lineTween.ResetToBeginning();
        }
        else if (Func._instance.NowPnlShow == "Shop")
        {
            storeTween.ResetToBeginning();
        }
        Func._instance.NowPnlShow = string.Empty;
        _Line.GetComponent<LinePhysics>().enabled = true;
        Func._instance._buttonSound();
    }

    /// <summary>
    /// The tween is enabled, rewound, then set to run from y -773 to 0, so the store slides up from
    /// below.
    /// </summary>
    public void _showPnlStore()
    {
        _pnlBG.SetActive(true);
        TweenPosition storeTween = _pnlStore.GetComponent<TweenPosition>();
        storeTween.enabled = true;
        storeTween.ResetToBeginning();
        storeTween.from = new Vector3(0, -773, 0);
        storeTween.to = Vector3.zero;
        Func._instance.NowPnlShow = "Shop";
        _Line.GetComponent<LinePhysics>().enabled = false;
        Time.timeScale = 0;
        Func._instance._buttonSound();
    }

    public void _closePnlStore()
    {
        _pnlBG.SetActive(false);
        TweenPosition storeTween = _pnlStore.GetComponent<TweenPosition>();
        storeTween.ResetToBeginning();
        Func._instance.NowPnlShow = string.Empty;
        _Line.GetComponent<LinePhysics>().enabled = true;
        if (Func._instance.CountLine == 0)
            Time.timeScale = 0;
        else
            Time.timeScale = 1;
        Func._instance._buttonSound();
    }
}
