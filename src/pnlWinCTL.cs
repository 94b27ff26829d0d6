/*
 * Runs the level-won screen. Start pauses time, shows the finish time, unlocks the next level in
 * PlayerPrefs, pays coins for newly earned stars and keeps the best time. Stars past the first are
 * shown by _setStar2 and _setStar3, and a watched ad can add half the reward again through a queue
 * that Update drains.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class pnlWinCTL : MonoBehaviour {

    public static Queue<Action> ExecuteOnMainThread = new Queue<Action>();

    public GameObject _line;

    public GameObject _txtTime;

    //For Stars
    public GameObject _star1, _star2, _star3;

    public UILabel _coinAFterGame;
    public UILabel x50;

    //Minicam For displaying the first shot
    public MiniCam _min;

    public SetStar _wwin;

    public GameObject _nextButton;

    void Awake()
    {
        // Done in Awake, so the next button is already hidden before Start runs.
        if(Func._instance.LevelSelect >= 59)
        {
            _nextButton.SetActive(false);
        }
    }

	void Start ()
    {
      
        StopAllCoroutines();
        x50.text = GameLanguage.gameTexts.getText("x50Coin");
        Time.timeScale = 0f;

        _min._minCamHide();
        _line.GetComponent<LinePhysics>().enabled = false;
        _showTime(_txtTime.GetComponent<UILabel>());
        // Unlocks the next level by storing 1 under its key, for example Level6 after winning
        // level 5.
        PlayerPrefs.SetInt("Level" + (Func._instance.LevelSelect + 1).ToString(), 1);
        // Every star count turns on only the first star here; the second and third are left to
        // _setStar2 and _setStar3.
        if (GamePlayManager._setStar == 1)
            _star1.SetActive(true);
        else if (GamePlayManager._setStar == 2)
            _star1.SetActive(true);
        else if (GamePlayManager._setStar == 3)
            _star1.SetActive(true);

        // Coins are paid only for stars beyond the stored best, 10 each: a stored 1 and a new 3
        // give 20, and the stored best becomes 3. Equal or fewer stars pay 0 and hide the ad bonus
        // button.
        if (GamePlayManager._setStar > PlayerPrefs.GetInt("Level" + Func._instance.LevelSelect + "Star"))
        {
            Func._instance.CoinAfterGame = (GamePlayManager._setStar - PlayerPrefs.GetInt("Level" + Func._instance.LevelSelect + "Star")) * 10;
            PlayerPrefs.SetInt("Level" + Func._instance.LevelSelect + "Star", GamePlayManager._setStar);
        }
        else
        {
            x50.gameObject.transform.parent.gameObject.SetActive(false);
            Func._instance.CoinAfterGame = 0;
        }
        _coinAFterGame.text = Func._instance.CoinAfterGame.ToString();
        Func._instance.Coin += Func._instance.CoinAfterGame;

        //saving best time 
        if (Func._instance._getTimeTheBest(Func._instance.LevelSelect) != 0 && Func._instance._getTimeTheBest(Func._instance.LevelSelect) > Func._instance.Time)
        {
            Func._instance._setTimeTheBest(Func._instance.Time, Func._instance.LevelSelect);
        }
        // A stored best of 0 means no time yet, so the first win stores its time; after that only
        // a smaller time replaces it, such as 14.2 replacing 15.
        if (Func._instance._getTimeTheBest(Func._instance.LevelSelect) == 0)
        {
            Func._instance._setTimeTheBest(Func._instance.Time, Func._instance.LevelSelect);
        }


     
    }

    //For playing the win sound at  2 stars and 3 stars
    public void _setStar2()
    {
        if(GamePlayManager._setStar == 2 || GamePlayManager._setStar == 3)
        {
            _star2.SetActive(true);
            Func._instance._StarSound();
        } 
            
    }
    //For win sound and prefab showing at all 3 stars
    public void _setStar3()
    {
        if (GamePlayManager._setStar == 3)
        {
            _star3.SetActive(true);
            Func._instance._StarSound();
        }
           
    }

    //Call from AnimationEvent at pnlWin
    public void _soundEndStar3()
    {
        Func._instance._StarSound();
    }

    private void _showTxt(Text txt)
    {
        txt.text = Func._instance.CountLine.ToString();
    }

    private void _showTime(UILabel txt)
    {
        // Format 0.# keeps at most one decimal: 12.34 shows as 12.3 and 12.0 as 12.
        txt.text = Func._instance.Time.ToString("0.#");
    }

    /// <summary>
    /// Holds the reward read in callprocesscongtien before it is raised.
    /// </summary>
    int _coin;
    public void x2Coin()
    {
        Func._instance._buttonSound();

        UnityEngine.Events.UnityEvent Event = new UnityEngine.Events.UnityEvent();
        Event.AddListener(callprocesscongtien);
        ShowAdmob.Instance.ShowAd(Event);
    }

    private void Update()
    {
        // Same locked drain as in pnlCTL but over this class's own queue; Update still runs while
        // timeScale is 0, so queued bonus work runs on the paused screen.
        lock (ExecuteOnMainThread)
        while (ExecuteOnMainThread.Count > 0)
        {
            ExecuteOnMainThread.Dequeue().Invoke();
        }
    }
    /// <summary>
    /// Adds half the reward again, using integer division. For example, 20 becomes 30, and the 10
    /// added is paid into Coin on top of the 20 already credited in Start. The button is hidden so
    /// the bonus is paid only once per screen.
    /// </summary>
    public void callprocesscongtien()
    {
        lock (ExecuteOnMainThread)
        ExecuteOnMainThread.Enqueue(() =>
        {
            _coin = Func._instance.CoinAfterGame;
            Func._instance.CoinAfterGame += (_coin / 2);
            _coinAFterGame.text = Func._instance.CoinAfterGame.ToString();
            Func._instance.Coin += _coin / 2;
            Func._instance._buttonSound();
            x50.gameObject.transform.parent.gameObject.SetActive(false);
        });
       
    }

    public void _share()
    {
        Func._instance._buttonSound();

        NativeShare _natShare = FindObjectOfType<NativeShare>();
        // Shares only when a NativeShare exists in the scene; otherwise the button just plays its
        // sound.
        if (_natShare != null)
            _natShare.ShareScreenshotWithText("Congratulations ! " + "Brain Lines Physics the new level of success.");
    }
}
