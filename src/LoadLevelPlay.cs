/*
 * Loads the current level prefab from Resources under _tran at Start and clears the win flag in
 * Func. When no level has been selected yet, it adopts _levelNum as the selection and pauses time.
 */
using UnityEngine;

public class LoadLevelPlay : MonoBehaviour {

    public int _levelNum = 1;

    public Transform _tran;

    public GameObject _gb;

    private bool check = true;

    GameObject level;

	// Use this for initialization
	void Start () {
        // When Func._instance is null, _gb is activated before the lines below read
        // Func._instance.
        if(Func._instance == null)
        {
            _gb.SetActive(true);
        }
        Func._instance.IsWin = false;
        if (Func._instance.LevelSelect == 0)
        {
            Func._instance.LevelSelect = _levelNum;

            // Time is stopped only on this first-entry path. With _levelNum 0, no level is loaded
            // at all.
            Time.timeScale = 0;
            if(_levelNum == 0)
            {
                return;
            }
            // The path is "Stage/Level " plus the number, so a LevelSelect of 3 loads "Stage/Level
            // 3".
            level = Instantiate(Resources.Load("Stage/Level "+ Func._instance.LevelSelect) as GameObject);
            level.transform.SetParent(_tran);
            level.transform.localPosition = Vector3.zero;
            level.transform.localScale = Vector2.one;
            
            
            // Places the level first among _tran's children.
            level.transform.SetAsFirstSibling();
        }
        else
        {
            level = Instantiate(Resources.Load("Stage/Level " + Func._instance.LevelSelect) as GameObject);
            level.transform.SetParent(_tran);
            level.transform.localPosition = Vector3.zero;
            level.transform.localScale = Vector2.one;
            level.transform.SetAsFirstSibling();
        }
	}

}
