/*
 * Shows the chosen pen's sprite, for example ChoicePen 2 selects "pen2".
 */
using UnityEngine;

public class PenShow : MonoBehaviour {

	void Start () {
        GetComponent<UISprite>().spriteName = "pen"+ Func._instance.ChoicePen;
	}


}
