using UnityEngine;
using UnityEngine.UI;

public class WaveWater : MonoBehaviour
{
    public float _speed;
    RawImage _img;
    // Start is called before the first frame update
    void Start()
    {
        _img = GetComponent<RawImage>();
    }

    // Update is called once per frame
    void Update()
    {
        Rect uvRect = _img.uvRect;
        // Scrolls at _speed UV units per second; uvRect.x keeps decreasing with no wrap-around.
        uvRect.x -= _speed * Time.deltaTime;
        _img.uvRect = uvRect;
    }
}
