/*
 * Static coroutine helpers that wait a given number of seconds of scaled game time before
 * spawning, showing or hiding an object. Because they are static, a caller must start them with
 * StartCoroutine on its own active MonoBehaviour.
 */
using UnityEngine;
using System.Collections;

public class AllFunc : MonoBehaviour {
 public static IEnumerator _showObjFromResources(float time, string nameObj, Transform parent, Vector2 scale)
    {
        //set time to delay
        yield return new WaitForSeconds(time);

        // The prefab is looked up by its path under a Resources folder and instantiated before it
        // is parented and given the requested local scale.
        GameObject go = Instantiate(Resources.Load(nameObj) as GameObject);
        go.transform.SetParent(parent);
        go.transform.localScale = scale;
    }
    public static IEnumerator _delayHide(float time, Transform trans)
    {
        // The object is visible for exactly the delay and is then switched off.
        trans.gameObject.SetActive(true);
        yield return new WaitForSeconds(time);
        trans.gameObject.SetActive(false);
	}
    public static IEnumerator _showDelay(float time, Transform trans)
    {
        yield return new WaitForSeconds(time);
        trans.gameObject.SetActive(true);
    }
    public static IEnumerator _showTime(float time, Transform trans)
    {
        yield return new WaitForSeconds(time);
        trans.gameObject.SetActive(true);
        // Rewinding the tween before enabling it replays the scale animation from its start each
        // time the object is shown.
        trans.GetComponent<TweenScale>().ResetToBeginning();
        trans.GetComponent<TweenScale>().enabled = true;
    }
}
