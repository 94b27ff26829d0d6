using UnityEngine;

/// <summary>
/// On the level holder (parent of MissionTo). Wins the level when MissionTo has no goal left and
/// shows the win panel after a delay; a goal taken back before then cancels the win.
/// </summary>
public class SetStar : MonoBehaviour {

    public GamePlayManager _gamePlay;
    public Transform _pnlWin;
    public Coroutine _c;

    public void _isWin()
    {
        if (Func._instance.IsWin)
            return;
        Func._instance.IsWin = true;
        _gamePlay._setStarWin();
        _c = StartCoroutine(AllFunc._showTime(1f, _pnlWin));
    }

    public void _noWin()
    {
        if (_c != null)
            StopCoroutine(_c);
        Func._instance.IsWin = false;
    }
}
