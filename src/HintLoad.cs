/*
 * Puts the current level's hint prefab from Resources under this object, or does nothing if the
 * level has none.
 */
using UnityEngine;

public class HintLoad : MonoBehaviour {

    void Start()
    {
        if (Resources.Load("Hint/Hint" + Func._instance.LevelSelect) == null)
            return;
        GameObject go = Instantiate(Resources.Load("Hint/Hint" + Func._instance.LevelSelect) as GameObject);
        go.transform.SetParent(transform);
        // Placing it at the parent's origin with unit scale keeps it from inheriting offsets from
        // the prefab or from reparenting.
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }
}
