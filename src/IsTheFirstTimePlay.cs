/*
 * Creates the IsTheFirstTime PlayerPrefs key with value 0 only when it is absent, leaving any
 * stored value untouched.
 */
using UnityEngine;
using UnityEngine.UI;

public class IsTheFirstTimePlay : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        _isGameStartedForTheFirstTime();
    }

    void _isGameStartedForTheFirstTime()
    {
        if (PlayerPrefs.HasKey("IsTheFirstTime") == false)
        {
            PlayerPrefs.SetInt("IsTheFirstTime", 0);
        }
    }

}
