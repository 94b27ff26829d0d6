using UnityEngine;

/// <summary>
/// Has no behaviour of its own; only the tags that MagnetBall searches for act on the scene.
/// </summary>
public class MagnetTru : MonoBehaviour {

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
