/*
 * Runs one level of play. Start resets the shared per-level state in Func, fills the labels and
 * loads the level's time limit from TimeData. FixedUpdate counts that limit down and accumulates
 * elapsed time. _setStarWin turns the remaining time into a star rating once the level is won.
 */
using UnityEngine;

public class GamePlayManager : MonoBehaviour {

    public GameObject _txtQuest;
    public GameObject _showTime;
    public GameObject _txtLevel;
    public GameObject _txtTimeBest;
    public static int _setStar;
    private float time;
    private float _timeDF;

    public UILabel hint;
    public UILabel Yes;
    public UILabel No;


    void Start () {
        Func._instance._giamAm(0.75f);
        Func._instance.IsCheck = false;
        _text();
        UILabel txt = _txtQuest.GetComponent<UILabel>();
        _txtLevel.GetComponent<UILabel>().text = Func._instance.LevelSelect.ToString();
        _setStar = 0;
        // These session values carry over between levels on the shared Func object, so they are
        // cleared before each round.
        Func._instance.CountLine = 0;
        Func._instance.Time = 0;
        _showQuest(txt);
        UILabel tim = _showTime.GetComponent<UILabel>();
        _setTime();
        // The full limit is kept so the star thresholds can compare the time left against it.
        _timeDF = time;
        tim.text = time.ToString();
        // A stored best of 0 means the level has never been completed.
        if(Func._instance._getTimeTheBest(Func._instance.LevelSelect) == 0)
            _txtTimeBest.GetComponent<UILabel>().text = "0";
        else
        _txtTimeBest.GetComponent<UILabel>().text = Func._instance._getTimeTheBest(Func._instance.LevelSelect).ToString("0.#");
    }
    void _text()
    {
        hint.text = GameLanguage.gameTexts.getText("Hintlbl");
        Yes.text = GameLanguage.gameTexts.getText("Yes");
        No.text = GameLanguage.gameTexts.getText("No");

	}
	void FixedUpdate () {
        // The countdown runs only after IsCheck is set elsewhere, while the elapsed Func.Time
        // below runs from the start of the level.
        if(!Func._instance.IsWin && Func._instance.IsCheck)
        time -= Time.deltaTime;
        // The label freezes at its last non-negative value once time runs out, while the countdown
        // itself goes negative.
        if(time >= 0 && !Func._instance.IsWin)
        _showTime.GetComponent<UILabel>().text = time.ToString("0.#");
        if (!Func._instance.IsWin)
            Func._instance.Time += Time.deltaTime;
    }
    void _showQuest(UILabel txt)
    {
        txt.text = GameLanguage.gameTexts.getText("Mission" + Func._instance.LevelSelect);
    }
    void _setTime()
    {
        time = TimeData.Time[Func._instance.LevelSelect];
    }
    public void _setStarWin()
    {
        // With a 30 s limit, more than 10 s left gives 3 stars, 0 to 10 s gives 2, and an overrun
        // gives 1. If the level is not won, _setStar keeps the 0 set in Start.
        if (time > _timeDF / 3 && Func._instance.IsWin)
            _setStar = 3;
        else if (time <= _timeDF / 3 && time >= 0 && Func._instance.IsWin)
            _setStar = 2;
        else if (time < 0 && Func._instance.IsWin)
            _setStar = 1;
    }
}
