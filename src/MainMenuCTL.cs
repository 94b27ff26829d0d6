/*
 * Drives the main menu: it shows the coin count and the localized start text, slides the shop and
 * language panels in and out, and grants 30 coins after a rewarded ad. The open panel is tracked
 * in the shared string Func._instance.NowPnlShow, which holds "Shop", "Lan" or an empty string.
 * Both the Escape handler and _closeShop read that string. Ad rewards are queued into the static
 * ExecuteOnMainThread and run later from Update.
 */
using Firebase.Analytics;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class MainMenuCTL : MonoBehaviour {
    public GameObject _pnlShop, pnlLanguage, _BGnone, _animCoin;
    public UILabel _txtCoin1, _txtCoin2, _tapToStart;

    // Use this for initialization
    void Start () {
        FirebaseAnalytics.SetCurrentScreen("MainMenu", "UnityPlayerActivity");
        Func._instance._giamAm(1);
        // Restores normal time, since a level scene can leave Time.timeScale at 0.
        Time.timeScale = 1;
        _txtCoin1.text = Func._instance.Coin+"";

        _tapToStart.text = GameLanguage.gameTexts.getText("Taptostart");


        
    }

    // Update is called once per frame
    void Update () {
        // Escape closes whichever panel is open and hides the _BGnone backdrop. With no panel
        // open, it quits the application.
        if (Input.GetKeyDown(KeyCode.Escape))
        {

            if (Func._instance.NowPnlShow == "Shop")
            {
                _BGnone.SetActive(false);
                TweenPosition tr = _pnlShop.GetComponent<TweenPosition>();
                tr.ResetToBeginning();
                
                Func._instance.NowPnlShow = "";
            }
            else if (Func._instance.NowPnlShow == "Lan")
            {
                _BGnone.SetActive(false);
                TweenPosition tr = pnlLanguage.GetComponent<TweenPosition>();
                tr.ResetToBeginning();

                Func._instance.NowPnlShow = "";
            }
            else
            {
                Application.Quit();
            }

            Func._instance._buttonSound();
            
        }
        // Ad rewards can arrive from another thread, so they are queued and run here on Unity's
        // thread. The lock keeps an enqueue from another thread out of this loop.
        lock (ExecuteOnMainThread)
        while (ExecuteOnMainThread.Count > 0)
        {
            ExecuteOnMainThread.Dequeue().Invoke();
        }
    }

    /// <summary>
    /// The queue is static, so every MainMenuCTL shares it and it outlives the scene. Actions
    /// queued while no instance runs Update wait until one does.
    /// </summary>
    public static Queue<System.Action> ExecuteOnMainThread = new Queue<System.Action>();
    public void _quit()
    {
        Application.Quit();
    }

    public void _showShop()
    {
        _BGnone.SetActive(true);
        TweenPosition tr = _pnlShop.GetComponent<TweenPosition>();
        tr.enabled = true;
        // The shop slides up from 773 units below to the origin. The language panel instead uses
        // the from and to values set on its tween in the scene.
        tr.from = new Vector3(0, -773);
        tr.to = new Vector3(0, 0);
        Func._instance.NowPnlShow = "Shop";

        Func._instance._buttonSound();
    }

    public void _closeShop()
    {
        _BGnone.SetActive(false);

        if(Func._instance.NowPnlShow == "Lan")
        {
            TweenPosition tr = pnlLanguage.GetComponent<TweenPosition>();
            tr.ResetToBeginning();
            
            
        }
        else if (Func._instance.NowPnlShow == "Shop")
        {
            TweenPosition tr = _pnlShop.GetComponent<TweenPosition>();
            tr.ResetToBeginning();
        }
        Func._instance.NowPnlShow = "";
        Func._instance._buttonSound();
    }

    public void _showpnlLanguage()
    {
        _BGnone.SetActive(true);
        TweenPosition tr = pnlLanguage.GetComponent<TweenPosition>();
        tr.enabled = true;
        

        Func._instance.NowPnlShow = "Lan";

        Func._instance._buttonSound();
    }

    public void _congTien()
    {
        Func._instance._buttonSound();

        // The reward callback is handed to ShowAdmob. When it fires, callprocesscongtien queues
        // the coin grant rather than touching the UI directly.
        UnityEvent _onReceiveAddCoin = new UnityEvent();
        _onReceiveAddCoin.AddListener(callprocesscongtien);

        ShowAdmob.Instance.ShowAd(_onReceiveAddCoin);
    }

    public void callprocesscongtien()
    {
        // This lock matches the one in Update. Example: with 100 coins, the queued action sets
        // Coin to 130, sets both labels to "130", and replays the "+30" tween.
        lock (ExecuteOnMainThread)
        ExecuteOnMainThread.Enqueue(() =>
        {
            Func._instance.Coin += 30;
            _txtCoin1.text = Func._instance.Coin + "";
            _txtCoin2.text = Func._instance.Coin + "";
            
            _animCoin.SetActive(true);
            _animCoin.GetComponent<UILabel>().text = "+30";
            _animCoin.GetComponent<TweenPosition>().ResetToBeginning();
            _animCoin.GetComponent<TweenPosition>().enabled = true;
        });
    }

    /// <summary>
    /// Hides the floating "+30" label again.
    /// </summary>
    public void _finishAnim()
    {
        _animCoin.SetActive(false);
    }
    
    public void button1()
    {
        // Opens a store page, then plays the button sound.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.fenvazo.brainlinesphysics");

        Func._instance._buttonSound();
    }
    public void button2()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=1234567890123456789");

        Func._instance._buttonSound();
    }
}
