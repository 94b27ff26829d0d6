/*
 * A language button that highlights itself when its Language is active. When clicked, it switches
 * the game language and refreshes the localized texts on the menu, shop and pen buttons.
 */
using UnityEngine;

public class btnLanguage : MonoBehaviour {
    public string Language;
    public MainMenuCTL _main;
    public ShopCTL _shop;
    public Sprite _chang, defaultimg;

    public Transform _penPnl;

    // Use this for initialization
    void Start () {
		if(Func._instance.Language == Language)
        {
            transform.GetChild(0).GetComponent<UI2DSprite>().sprite2D = _chang;
        }
	}

    public void _changeLanguage()
    {
        // Clearing the cached texts makes the next gameTexts access reload them for the new
        // Language.
        GameLanguage._gameTexts = null;
        // Func.Language must be set before gameTexts is read on the next line.
        Func._instance.Language = Language;
        _main._tapToStart.text = GameLanguage.gameTexts.getText("Taptostart");

        _shop._text();

        // Every child of _penPnl must carry a btnPen, and each one redraws its price and its Use
        // or Buy label.
        for(int i=0;i<_penPnl.childCount;i++)
        {
            _penPnl.GetChild(i).GetComponent<btnPen>()._setData();
        }
        // Resets each sibling button's first child to defaultimg, then highlights this one.
        for (int i = 0; i < transform.parent.childCount; i++)
        {
            if (transform.parent.GetChild(i) != transform)
            {
                transform.parent.GetChild(i).GetChild(0).GetComponent<UI2DSprite>().sprite2D = defaultimg;
            }
        }
        transform.GetChild(0).GetComponent<UI2DSprite>().sprite2D = _chang;
    }
}
