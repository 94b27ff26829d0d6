/*
 * Creates the first-run flag in PlayerPrefs with value 0, leaving any stored value untouched.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class IsTheFirstTimePlay : MonoBehaviour{

    void Start()
    {
        _isGameStartedForTheFirstTime();
    }
    void _isGameStartedForTheFirstTime()
    {
        if (PlayerPrefs.HasKey("IsTheFirstTime") == false)
        {
            PlayerPrefs.SetInt("IsTheFirstTime", 0);
        }
    }
}
