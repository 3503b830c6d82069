/*
 * Places the current level's hint prefab, if Resources has one, as a child of this object at its
 * local origin and at unit scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintLoad : MonoBehaviour {

	void Start () {
        if (Resources.Load("Hint/Hint" + (Func._instance.LevelSelect)) == null)
        {
            return;
        }
        GameObject ob = Instantiate(Resources.Load("Hint/Hint" + (Func._instance.LevelSelect)) as GameObject);
        ob.transform.SetParent(transform);
        ob.transform.localPosition = Vector3.zero;
        ob.transform.localScale = Vector3.one;
	}

}
