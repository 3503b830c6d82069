/*
 * Spring platform. Its body stretches with the platform's height. When a rigidbody is in contact
 * and the body has squashed to scale 1 or below, the platform pushes that rigidbody upward over
 * four physics steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Test : MonoBehaviour
{
    Collision2D _coli;
    float space;
    public Transform _body;
    Rigidbody2D _rigi;
    float maxY = 1.5f; float minY = 0.5f;
    private void Awake()
    {
        // space is the start height minus 0.6. Starting at y 2 gives a space of 1.4, so the scale
        // is 1.5/1.4 ≈ 1.07 at rest and reaches 1 at y 1.9, which is 0.1 below the start.
        space = transform.localPosition.y + 10f - 10.6f;
        _coli = null;
    }
    private void Update()
    {
        if (_coli != null)
        {
            // A scale at or below 1 means the platform sits low enough to fire; it fires once a
            // contact.
            if (_body.localScale.y <= 1f)
            {
                StartCoroutine(_push(_rigi, Vector3.up, 4, null, 0));
                _coli = null;
            }
        }
        _setSpring();
    }
    private void OnCollisionEnter2D(Collision2D other)
    {
        // Only the latest contact is kept, and leaving any contact clears it.
        _coli = other;
        _rigi = _coli.gameObject.GetComponent<Rigidbody2D>();
    }
    private void OnCollisionExit2D(Collision2D other)
    {
        _coli = null;
        _rigi = null;
    }
    void _setSpring()
    {
        float posY = transform.localPosition.y;
        float sizeY = (posY - minY) / space;
        _body.localScale = new Vector3(1, sizeY, 1);
    }
    public IEnumerator _push(Rigidbody2D _r, Vector3 dir, int count, GameObject destroys, float time)
    {
        yield return new WaitForSeconds(time);
        // The force starts at 500 and shrinks by 2*i after each step, so with a count of 4 the
        // pushes are 500, 500, 498 and 494.
        int x = 500;
        for (int i = 0; i < count; i++)
        {
            // In Unity a destroyed rigidbody compares equal to null, which ends the pushes early.
            if (_r == null)
            {
                break;
            }
            _r.AddForce(dir * x);
            x -= 2 * i;
            yield return new WaitForFixedUpdate();
        }
        if (destroys != null)
        {
            Destroy(destroys);
        }
        yield return null;
    }
}
