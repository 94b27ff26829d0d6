/*
 * Shows, moves and hides a small preview camera (the first child) together with its image,
 * swapping it with the mission frame.
 */
using UnityEngine;

public class MiniCam : MonoBehaviour {

    private Transform _minCam;
    public Transform _image;
    public GameObject _khungMission;

    void Start () {
        // The other methods use _minCam, so Start must run before any of them is called.
        _minCam = transform.GetChild(0);
    }
	public void _minCamActive()
    {
        _minCam.gameObject.SetActive(true);
        _image.gameObject.SetActive(true);
        _khungMission.SetActive(false); 
    }
    public void _minCamMove(Vector3 posi)
    {
        // Only x and y follow the target; z stays at -200 so the camera keeps the same depth.
        _minCam.transform.localPosition = new Vector3(posi.x, posi.y, -200);
    }
    public void _minCamHide()
    {
        _minCam.gameObject.SetActive(false);
        _image.gameObject.SetActive(false);
        _khungMission.SetActive(true);
    }
}
