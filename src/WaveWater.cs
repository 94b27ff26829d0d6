/*
 * Scrolls a RawImage's texture sideways by lowering its UV rect's x by _speed per second each
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;
public class WaveWater : MonoBehaviour
{
    public float _speed;
    RawImage _img;
	void Start ()
	{
	    _img = GetComponent<RawImage>();
	}
	

	void Update ()
	{
	    Rect _rect = _img.uvRect;
	    _rect.x -= _speed*Time.deltaTime;
	    _img.uvRect = _rect;
	}
}
