/*
 * Highlights this entry's first child as "btnChange" when numPen matches the pen chosen in Func.
 */
using UnityEngine;

public class ShowChoicePen : MonoBehaviour {
    public int numPen;
    // Use this for initialization
    void Start () {
        if (Func._instance.ChoicePen == numPen)
        {
            transform.GetChild(0).GetComponent<UISprite>().spriteName = "btnChange";
        }
    }
}
