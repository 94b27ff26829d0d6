/*
 * A shop entry for one pen. It shows the price, buys the pen when coins suffice, selects a pen
 * already owned, and flashes the coin labels when funds are short. Ownership is stored in
 * PlayerPrefs as "Pen" plus the number, where 1 means owned; the selected pen is kept in
 * Func._instance.ChoicePen. Other entries are found through the "PenC" tag and coin labels through
 * the "txtCoin" tag.
 */
using UnityEngine;

public class btnPen : MonoBehaviour {
    public int _numPen;

    public UISprite imgPen;

    public GameObject _text;

    /// <summary>
    /// The price is stored as text and must parse as an integer, or int.Parse throws in click.
    /// </summary>
    public string _gia;
    public bool _isBuy;
	// Use this for initialization
	void Start () {
        // Pen 0 is marked owned before the labels are drawn.
        PlayerPrefs.SetInt("Pen0", 1);
        _setData();
	}

    public void click()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a pen never bought counts as not
        // owned. Example: with 120 coins, a price of "100" takes this branch and leaves 20.
        if (Func._instance.Coin >= int.Parse(_gia) && PlayerPrefs.GetInt("Pen" + _numPen.ToString()) == 0)
        {
            Func._instance.Coin -= int.Parse(_gia);
            
            

            GameObject[] penC = GameObject.FindGameObjectsWithTag("PenC");

            // Each other "PenC" entry is reset to the plain frame with a Use or Buy label based on
            // its ownership. The statements after the if mark this entry as selected and run on
            // every iteration.
            for (int i = 0; i < penC.Length; i++)
            {
                if (penC[i].gameObject != gameObject)
                {
                    penC[i].gameObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = "btnSelect";

                    if (PlayerPrefs.GetInt("Pen" + penC[i].GetComponent<btnPen>()._numPen) == 1)
                    {
                        penC[i].gameObject.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = GameLanguage.gameTexts.getText("Use");
                    }
                    else
                    {
                        penC[i].gameObject.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = GameLanguage.gameTexts.getText("Buy");
                    }
                    
                    penC[i].GetComponent<UISprite>().spriteName = "KhungPen";
                }
                
                gameObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = "btnChange";
                gameObject.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = GameLanguage.gameTexts.getText("Using");
                GetComponent<UISprite>().spriteName = "imgChoice";
                // Saving 1 here records the purchase, and setting ChoicePen makes this pen the one
                // in use.
                PlayerPrefs.SetInt("Pen" + _numPen.ToString(), 1);
                Func._instance.ChoicePen = _numPen;
                if (GameObject.FindGameObjectWithTag("imgPen") != null)
                {
                    GameObject po = GameObject.FindGameObjectWithTag("imgPen");
                    // The preview sprite name is "pen" plus the number, so ChoicePen 3 gives
                    // "pen3".
                    po.GetComponent<UISprite>().spriteName = "pen"+Func._instance.ChoicePen;
                }
            }
            // Every "txtCoin" label is updated to show the reduced balance.
            GameObject[] txtCoin = GameObject.FindGameObjectsWithTag("txtCoin");
            for (int i = 0; i < txtCoin.Length; i++)
            {
                txtCoin[i].GetComponent<UILabel>().text = Func._instance.Coin.ToString();
            }
        }
        else if (PlayerPrefs.GetInt("Pen" + _numPen.ToString()) == 0)
        {
            // When the pen is not owned and coins are too few, each coin label that has a
            // TweenScale turns red and pulses. _delay runs when the tween finishes and restores
            // the colour.
            GameObject[] txtCoin = GameObject.FindGameObjectsWithTag("txtCoin");
            for (int i = 0; i < txtCoin.Length; i++)
            {
                if (txtCoin[i].GetComponent<TweenScale>() != null)
                {
                    txtCoin[i].GetComponent<TweenScale>().ResetToBeginning();
                    txtCoin[i].GetComponent<TweenScale>().enabled = true;
                    txtCoin[i].GetComponent<UILabel>().color = Color.red;
                    txtCoin[i].GetComponent<TweenScale>().SetOnFinished(_delay);
                }
            }
        }
        else if (PlayerPrefs.GetInt("Pen" + _numPen.ToString()) == 1)
        {
            // For a pen already owned, the same selection steps run without spending coins.
            GameObject[] penC = GameObject.FindGameObjectsWithTag("PenC");

            for (int i = 0; i < penC.Length; i++)
            {
                if (penC[i].gameObject != gameObject)
                {
                    penC[i].gameObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = "btnSelect";

                    if (PlayerPrefs.GetInt("Pen" + penC[i].GetComponent<btnPen>()._numPen) == 1)
                    {
                        penC[i].gameObject.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = GameLanguage.gameTexts.getText("Use");
                    }
                    else
                    {
                        penC[i].gameObject.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = GameLanguage.gameTexts.getText("Buy");
                    }

                    penC[i].GetComponent<UISprite>().spriteName = "KhungPen";
                }

                gameObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = "btnChange";
                gameObject.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = GameLanguage.gameTexts.getText("Using");
                GetComponent<UISprite>().spriteName = "imgChoice";
                PlayerPrefs.SetInt("Pen" + _numPen.ToString(), 1);
                Func._instance.ChoicePen = _numPen;
                if (GameObject.FindGameObjectWithTag("imgPen") != null)
                {
                    GameObject po = GameObject.FindGameObjectWithTag("imgPen");
                    po.GetComponent<UISprite>().spriteName = "pen" + Func._instance.ChoicePen;
                }
            }
        }
        Func._instance._buttonSound();
    }
    /// <summary>
    /// Resets every tweened coin label to a fixed RGB colour.
    /// </summary>
    public void _delay()
    {
        GameObject[] txtCoin = GameObject.FindGameObjectsWithTag("txtCoin");
        for (int i = 0; i < txtCoin.Length; i++)
        {
            if (txtCoin[i].GetComponent<TweenScale>() != null)
            {
                txtCoin[i].GetComponent<UILabel>().color = new Color32(34,69,95,255);
            }
        }
    }
    

    public void _setData()
    {
        // Pen 0 shows the localized "Free" text and hides the second child of _text. Other pens
        // show _gia.
        if (_numPen == 0)
        {
            _text.transform.GetChild(0).GetComponent<UILabel>().text = GameLanguage.gameTexts.getText("Free");
            _text.transform.GetChild(1).gameObject.SetActive(false);
        }
        else
        {
            _text.transform.GetChild(0).GetComponent<UILabel>().text = _gia;
        }

        if(PlayerPrefs.GetInt("Pen" + _numPen.ToString()) == 1)
        {
            gameObject.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = GameLanguage.gameTexts.getText("Use");
        }
        else
        {
            gameObject.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = GameLanguage.gameTexts.getText("Buy");
        }

        // The selected pen replaces the Use or Buy label with "Using" and switches to its
        // highlight sprites.
        if(Func._instance.ChoicePen == _numPen)
        {
            gameObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = "btnChange";
            gameObject.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = GameLanguage.gameTexts.getText("Using");
            GetComponent<UISprite>().spriteName = "imgChoice";
        }
    }
}
