/*
 * Trigger zone that recolors any object whose tag appears in _other to _color and retags it as
 * _changeTag.
 */
using UnityEngine;

public class ChangeBall : MonoBehaviour
{
    public string[] _other;
    public Color _color;
    public string _changeTag;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        for (int i = 0; i < _other.Length; i++)
        {
            // After retagging, later entries only match again if _changeTag is also listed in
            // _other.
            if(other.gameObject.tag == _other[i])
            {
                other.transform.GetComponent<SpriteRenderer>().color = _color;
                other.tag = _changeTag;

            }
        }
    }
}
