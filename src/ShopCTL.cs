/*
 * Drives a shop screen with a coin tab and a pen tab. Start builds one pen button per
 * _buttonPenList entry, fills tab and buy-button labels from GameLanguage and shows the current
 * Func._instance.Coin. Each of four coin buttons starts a purchase with product index 0 to 3 and
 * registers an init method as its listener. That method adds a fixed amount to the shared coin
 * total, refreshes both coin labels and replays the floating amount popup.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class ShopCTL : MonoBehaviour {

    /// <summary>
    /// Parent of the tab panels; _pen and _coin choose a panel by child name, so the panels must be
    /// named pnlPen and pnlCoin.
    /// </summary>
    public GameObject _allPnlInShop; 
    /// <summary>
    /// In btnAllInShop index 0 is the coin tab and index 1 the pen tab; in each button child 0
    /// holds the background sprite and child 1 the label. _btnBuyCoin index i is marked after
    /// product index i is credited.
    /// </summary>
    public GameObject[] btnAllInShop, _btnBuyCoin;
    public GameObject _animCoin;
    /// <summary>
    /// _txtCoin1 is optional and is updated only when assigned; _txtCoin2 must always be set.
    /// </summary>
    public UILabel _txtCoin2, _txtCoin1;

    public GameObject _penAvc;
    public GameObject ParentPen;
    public List<_Penimg> _buttonPenList;

    void Start()
    {
        InstancePen();
        _text();
        _txtCoin2.text = Func._instance.Coin.ToString();
    }

    public void _text()
    {
        btnAllInShop[0].transform.GetChild(1).GetComponent<UILabel>().text = GameLanguage.gameTexts.getText("Coins");
        btnAllInShop[1].transform.GetChild(1).GetComponent<UILabel>().text = GameLanguage.gameTexts.getText("Pen");

        for (int i = 0; i< _btnBuyCoin.Length;i++)
        {
            _btnBuyCoin[i].transform.GetChild(1).GetComponent<UILabel>().text = GameLanguage.gameTexts.getText("Buy");
        }
    }

    public void _pen()
    {
        // Shows only the child named pnlPen and hides every other panel under _allPnlInShop.
        for (int i = 0; i < _allPnlInShop.transform.childCount; i++)
        {
            if (_allPnlInShop.transform.GetChild(i).name != "pnlPen")
                _allPnlInShop.transform.GetChild(i).gameObject.SetActive(false);
            else
                _allPnlInShop.transform.GetChild(i).gameObject.SetActive(true);
        }

        // Marks the pen tab with btnChange2 and every other tab with btnSelect.
        for (int i = 0; i < btnAllInShop.Length; i++)
        {
            btnAllInShop[1].transform.GetChild(0).GetComponent<UISprite>().spriteName = "btnChange2";
            if (i != 1)
                btnAllInShop[i].transform.GetChild(0).GetComponent<UISprite>().spriteName = "btnSelect";
        }

        Func._instance._buttonSound();
    }

    public void _coin()
    {
        for (int i = 0; i < _allPnlInShop.transform.childCount; i++)
        {
            if (_allPnlInShop.transform.GetChild(i).name != "pnlCoin")
                _allPnlInShop.transform.GetChild(i).gameObject.SetActive(false);
            else
                _allPnlInShop.transform.GetChild(i).gameObject.SetActive(true);
        }

        for (int i = 0; i < btnAllInShop.Length; i++)
        {
            btnAllInShop[0].transform.GetChild(0).GetComponent<UISprite>().spriteName = "btnChange2";
            if (i != 0)
                btnAllInShop[i].transform.GetChild(0).GetComponent<UISprite>().spriteName = "btnSelect";
        }

        Func._instance._buttonSound();
    }

    public void _changeBGBtn()
    {
        // Resets every buy button to btnSelect, clearing the btnChange marks set by the init
        // methods.
        for (int i = 0; i < _btnBuyCoin.Length; i++)
        {
            _btnBuyCoin[i].transform.GetChild(0).GetComponent<UISprite>().spriteName = "btnSelect";
        }
    }

    public void _congTien1()
    {
        Func._instance._buttonSound();

        // A fresh UnityEvent per click carries no earlier listeners; product index 0 is paired
        // with initcongtien1, which adds 500.
        UnityEngine.Events.UnityEvent Event = new UnityEngine.Events.UnityEvent();
        Event.AddListener(initcongtien1);
        PurchaseInappHandler.mInstance.Purchase(Event, 0);

    }
    public void initcongtien1()
    {
        // Coin is the total shared through Func._instance; for example 1200 becomes 1700, and both
        // labels then show 1700.
        Func._instance.Coin += 500;
        _txtCoin2.text = Func._instance.Coin.ToString();
        if (_txtCoin1 != null)
            _txtCoin1.text = Func._instance.Coin.ToString();
        _animCoin.SetActive(true);
        _animCoin.GetComponent<UILabel>().text = "500";
        // Rewinding before enabling makes the popup play from its start, even if an earlier tween
        // is still running or has finished.
        _animCoin.GetComponent<TweenPosition>().ResetToBeginning();
        _animCoin.GetComponent<TweenPosition>().enabled = true;
        _btnBuyCoin[0].transform.GetChild(0).GetComponent<UISprite>().spriteName = "btnChange";
    }

    public void _congTien2()
    {
        Func._instance._buttonSound();

        UnityEngine.Events.UnityEvent Event = new UnityEngine.Events.UnityEvent();
        Event.AddListener(initcongtien2);
        PurchaseInappHandler.mInstance.Purchase(Event, 1);

    }
    public void initcongtien2()
    {
        Func._instance.Coin += 2000;
        _txtCoin2.text = Func._instance.Coin.ToString();
        if (_txtCoin1 != null)
            _txtCoin1.text = Func._instance.Coin.ToString();
        _animCoin.SetActive(true);
        _animCoin.GetComponent<UILabel>().text = "2000";
        _animCoin.GetComponent<TweenPosition>().ResetToBeginning();
        _animCoin.GetComponent<TweenPosition>().enabled = true;
        _btnBuyCoin[1].transform.GetChild(0).GetComponent<UISprite>().spriteName = "btnChange";
    }
    public void _congTien3()
    {
        Func._instance._buttonSound();

        UnityEngine.Events.UnityEvent Event = new UnityEngine.Events.UnityEvent();
        Event.AddListener(initcongtien3);
        PurchaseInappHandler.mInstance.Purchase(Event, 2);
    }
    public void initcongtien3()
    {
        Func._instance.Coin += 5500;
        _txtCoin2.text = Func._instance.Coin.ToString();
        if (_txtCoin1 != null)
            _txtCoin1.text = Func._instance.Coin.ToString();
        _animCoin.SetActive(true);
        _animCoin.GetComponent<UILabel>().text = "5500";
        _animCoin.GetComponent<TweenPosition>().ResetToBeginning();
        _animCoin.GetComponent<TweenPosition>().enabled = true;
        _btnBuyCoin[2].transform.GetChild(0).GetComponent<UISprite>().spriteName = "btnChange";
    }

    public void _congTien4()
    {
        Func._instance._buttonSound();

        UnityEngine.Events.UnityEvent Event = new UnityEngine.Events.UnityEvent();
        Event.AddListener(initcongtien4);
        PurchaseInappHandler.mInstance.Purchase(Event, 3);
    }
    public void initcongtien4()
    {
        Func._instance.Coin += 10000;
        _txtCoin2.text = Func._instance.Coin.ToString();
        if (_txtCoin1 != null)
            _txtCoin1.text = Func._instance.Coin.ToString();
        _animCoin.SetActive(true);
        _animCoin.GetComponent<UILabel>().text = "10000";
        _animCoin.GetComponent<TweenPosition>().ResetToBeginning();
        _animCoin.GetComponent<TweenPosition>().enabled = true;
        _btnBuyCoin[3].transform.GetChild(0).GetComponent<UISprite>().spriteName = "btnChange";
    }

    public void _finishAnim()
    {
        _animCoin.SetActive(false);
    }

    #region pen
    void InstancePen()
    {
        foreach (_Penimg _pen in _buttonPenList)
        {
            GameObject _penPre = Instantiate(_penAvc);
            btnPen btnPen = _penPre.GetComponent<btnPen>();
            // IndexOf matches by reference, so each distinct entry gets its list position, 0 for
            // the first; the same entry listed twice gets the first index both times.
            btnPen._numPen = _buttonPenList.IndexOf(_pen);

            _penPre.transform.SetParent(ParentPen.transform);
            _penPre.transform.localScale = Vector3.one;
            _penPre.transform.localPosition = ParentPen.transform.localPosition;
            ParentPen.GetComponent<UIGrid>().enabled = true;
            // Child 2 of the pen prefab shows the sprite named pen plus the index, such as pen2
            // for the third entry.
            _penPre.transform.GetChild(2).GetComponent<UISprite>().spriteName = "pen" + (btnPen._numPen).ToString();

            // Only indices 0 to 3 get a price here; a fifth or later entry keeps whatever _gia the
            // prefab holds.
            if (btnPen._numPen == 0)
                btnPen._gia = "0";
            if (btnPen._numPen == 1)
                btnPen._gia = "700";
            if (btnPen._numPen == 2)
                btnPen._gia = "900";
            if (btnPen._numPen == 3)
                btnPen._gia = "1000";
        }
    }

    /// <summary>
    /// Serializable so the list can be edited in the Inspector; InstancePen uses only each entry's
    /// position, not _numImg or _isBuy.
    /// </summary>
    [System.Serializable]
    public class _Penimg
    {
        public int _numImg;
        public bool _isBuy;
    }
    #endregion
}
