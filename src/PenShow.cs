/*
 * Shows the chosen pen's sprite, for example pen0 when no pen is stored.
 */
using UnityEngine;

public class PenShow : MonoBehaviour {

	void Start () {
        GetComponent<UISprite>().spriteName = "pen" + Func._instance.ChoicePen;
	}
}
