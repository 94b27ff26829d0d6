/*
 * Builds the level-select screen from _levelList and saved PlayerPrefs progress. Awake creates
 * _numTranParent grid pages under _tran. Start then instantiates one button per list entry, six
 * per page, and sets each button's lock state, stars and thumbnail. It also totals the stars shown
 * in _sumStar, then writes every tagged button's unlock flag back to PlayerPrefs. The pages must
 * exist before _fillList runs, because it parents buttons to _tran.GetChild(g).
 */
using UnityEngine;
using System.Collections.Generic;
public class LevelMNGNgui : MonoBehaviour {
	
	[System.Serializable]
	public class _buttonCTl{
		public int _numLevel;
		public int _unlock;
		public bool _isLock;
	}
	
	public GameObject _sumStar;
	public GameObject _txtCoin;
    public int _numTranParent;
    public GameObject _gird1;
    public Transform _tran;
    public GameObject _button;
    public GameObject _gb;
    public List<_buttonCTl> _levelList;
    private GameObject newButton;
    private ButtonNgui button;
    /// <summary>
    /// g is the index of the current grid page and b is the count of buttons already placed on it;
    /// both start at 0 and carry across the whole _fillList loop.
    /// </summary>
    private int g, b;
    public UILabel _select;
    public UILabel _level;
    /// <summary>
    /// Running in Awake guarantees the pages exist before Start. _levelList must not hold more than
    /// six entries per page, that is six times _numTranParent.
    /// </summary>
    void Awake(){
        _createGird();
    }
    void Start()
    {
        if (Func._instance == null)
        {
            _gb.SetActive(true);
        }
        // Levels 1 and 2 are always marked unlocked, and this happens before _fillList reads the
        // "Level"+n keys.
        PlayerPrefs.SetInt("Level1", 1);
        PlayerPrefs.SetInt("Level2", 1);
        _fillList();
        Time.timeScale = 1;
        _text();
        _txtCoin.GetComponent<UILabel>().text = Func._instance.Coin.ToString();
    }
    /// <summary>
    /// Running total of saved stars over all levels, shown in _sumStar.
    /// </summary>
    int allsum;
    void _text(){
        _select.text=GameLanguage.gameTexts.getText("Select");
        _level.text=GameLanguage.gameTexts.getText("Level");
    }
    void _fillList(){
        foreach (_buttonCTl tmp in _levelList) {
            newButton = Instantiate(_button);
            button = newButton.GetComponent<ButtonNgui>();
            // Level numbers are 1-based list positions, so the first entry is level 1 and uses the
            // keys "Level1" and "Level1Star".
            button.numLevel = _levelList.IndexOf(tmp) + 1;
            newButton.name = "Level " + (_levelList.IndexOf(tmp) + 1);
            // After the sixth button on a page, b resets and g advances. For example, buttons 1–6
            // go to page 0 and button 7 starts page 1.
            if (b < 6)
            {
                newButton.transform.SetParent(_tran.GetChild(g));
                b++;
            }
            if (b == 6)
            {
                b = 0;
                g++;
            }
            if (newButton != null)
            {
                newButton.transform.localScale = Vector3.one;
                // A saved flag of 1 overrides the inspector values and hides the lock image.
                // Otherwise _isLock from the inspector stays, and it decides whether the collider,
                // and so clicking, is enabled.
                if (PlayerPrefs.GetInt("Level" + button.numLevel) == 1)
                {
                    tmp._unlock = 1;
                    tmp._isLock = true;
                    button._unlockImage.SetActive(false);
                }
                button._unlock = tmp._unlock;
                button.GetComponent<BoxCollider>().enabled = tmp._isLock;
                // A saved count of 1, 2 or 3 turns on that many star objects; any other value
                // leaves the prefab's stars as they are.
                if (PlayerPrefs.GetInt("Level" + button.numLevel + "Star") == 1)
                {
                    button._star1.SetActive(true);
                }
                else if (PlayerPrefs.GetInt("Level" + button.numLevel + "Star") == 2)
                {
                    button._star1.SetActive(true);
                    button._star2.SetActive(true);
                }
                else if (PlayerPrefs.GetInt("Level" + button.numLevel + "Star") == 3)
                {
                    button._star1.SetActive(true);
                    button._star2.SetActive(true);
                    button._star3.SetActive(true);
                }
                
                // Unstarred levels use _ResourceTex. Starred levels use _tex when that entry is
                // non-null and fall back to _ResourceTex otherwise. Both arrays are indexed by the
                // 1-based level number, so each needs at least Count+1 slots.
                if (PlayerPrefs.GetInt("Level" + button.numLevel + "Star") == 0)
                {
                    UI2DSprite tmp1 = button.gameObject.transform.GetChild(1).GetComponent<UI2DSprite>();
                    tmp1.sprite2D = Func._instance._ResourceTex[button.numLevel];
                }
                else
                {
                    UI2DSprite tmp1 = button.gameObject.transform.GetChild(1).GetComponent<UI2DSprite>();
                    if (Func._instance._tex[button.numLevel] != null)
                        tmp1.sprite2D = Func._instance._tex[button.numLevel];
                    else
                        tmp1.sprite2D = Func._instance._ResourceTex[button.numLevel];
                }
                allsum += PlayerPrefs.GetInt("Level" + button.numLevel + "Star");
                // The label is rewritten on every pass, so it ends up showing the full sum.
                _sumStar.GetComponent<UILabel>().text = allsum.ToString();
            }
        }
		_saveAll();
    }
    void _saveAll(){
        // Only objects carrying the LevelButton tag are saved; each one's _unlock is written under
        // "Level"+numLevel.
        GameObject[] LVButton = GameObject.FindGameObjectsWithTag("LevelButton");
        foreach (GameObject tmp in LVButton)
        {
            ButtonNgui tmp1 = tmp.GetComponent<ButtonNgui>();
            PlayerPrefs.SetInt("Level" + tmp1.numLevel, tmp1._unlock);
        }
    }
    /// <summary>
    /// Pages are named "Level0", "Level1" and so on, in creation order.
    /// </summary>
    void _createGird(){
        for(int i=0;i<_numTranParent;i++){
            GameObject _gird = Instantiate(_gird1);
            _gird.transform.SetParent(_tran);
            _gird.transform.localScale=Vector3.one;
            _gird.name = "Level" + i;
        }
    }
    /// <summary>
    /// Writes 1 to the "Level"+n key for every entry in the list. The buttons only reflect this the
    /// next time _fillList runs.
    /// </summary>
    void _unlock()
    {
        foreach (_buttonCTl tmp in _levelList)
        {
            PlayerPrefs.SetInt("Level"+(_levelList.IndexOf(tmp)+1).ToString(), 1);
        }
    }
}
