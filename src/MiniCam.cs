/*
 * Shows or hides a mini camera, taken as this object's first child, together with _image, and
 * swaps them with _khungMission.
 */
using UnityEngine;

public class MiniCam : MonoBehaviour {
    Transform _minCam;
    public Transform _image;
    public GameObject _khungMission;
    // Use this for initialization
    void Start () {
        _minCam = transform.GetChild(0);
        
	}

    public void _minCamActive() {
        _minCam.gameObject.SetActive(true);
        _image.gameObject.SetActive(true);
        _khungMission.SetActive(false);
    }
    
    public void _minCamMove(Vector3 posi) {
        // Only x and y follow the given point; z stays at -200.
        _minCam.localPosition = new Vector3(posi.x, posi.y, -200);
    }
    public void _minCamHide() {
        _minCam.gameObject.SetActive(false);
        _image.gameObject.SetActive(false);
        _khungMission.SetActive(true);
    }
}
