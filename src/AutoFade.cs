using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads a scene between a fade out and a fade in, on real time so it also runs while
/// Time.timeScale is 0. Nothing is drawn here, so the color is not used.
/// </summary>
public class AutoFade : MonoBehaviour {

    public static void LoadLevel(string name, float fadeOut, float fadeIn, Color color)
    {
        GameObject go = new GameObject("AutoFade");
        DontDestroyOnLoad(go);
        AutoFade fade = go.AddComponent<AutoFade>();
        fade.StartCoroutine(fade._fade(name, fadeOut, fadeIn));
    }

    IEnumerator _fade(string name, float fadeOut, float fadeIn)
    {
        yield return new WaitForSecondsRealtime(fadeOut);
        SceneManager.LoadScene(name);
        yield return new WaitForSecondsRealtime(fadeIn);
        Destroy(gameObject);
    }
}
