/*
 * Sets up and toggles the stage screen's mute button. The sprite on its first child shows "unMute"
 * when IsMute is 0 and "Mute" otherwise.
 */
using UnityEngine;

public class StageCTL : MonoBehaviour
{
    public GameObject _btnMute;

    private void Start()
    {
        Func._instance._giamAm(1f);
        if (Func._instance.IsMute == 0)
        {
            _btnMute.transform.GetChild(0).GetComponent<UISprite>().spriteName = "unMute";
        }
        else
        {
            _btnMute.transform.GetChild(0).GetComponent<UISprite>().spriteName = "Mute";
        }
    }
    /// <summary>
    /// Flips IsMute between 0 and 1, updates the icon, then has Func apply the new sound state.
    /// </summary>
    public void _mute()
    {
        if (Func._instance.IsMute == 0)
        {
            Func._instance.IsMute = 1;
            _btnMute.transform.GetChild(0).GetComponent<UISprite>().spriteName = "Mute";
        }
        else
        {
            Func._instance.IsMute = 0;
            _btnMute.transform.GetChild(0).GetComponent<UISprite>().spriteName = "unMute";
        }
        Func._instance._onOffSound();
    }
}
