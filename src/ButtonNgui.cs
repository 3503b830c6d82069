/*
 * Level-select button state: the level number, its unlock flag, and the preview, lock and star
 * objects that the level menu sets when it builds the grid.
 */
using UnityEngine;
using Firebase.Analytics;
using System;

public class ButtonNgui : MonoBehaviour
{
    public int numLevel;
    public int _unlock;
    public UISprite _image;
    public GameObject _unlockImage;
    public GameObject _star1;
    public GameObject _star2;
    public GameObject _star3;

    // Use this for initialization
    void Start()
    {
    }
    /// <summary>
    /// Logs the screen to Firebase Analytics, fades into the GamePlay scene over 0.25 s, stores
    /// numLevel as the shared selected level and plays the button sound.
    /// </summary>
    void LoadLevel()
    {
        FirebaseAnalytics.SetCurrentScreen("GamePlay Level " + numLevel, "UnityPlayerActivity");
        AutoFade.LoadLevel("GamePlay", 0.25f, 0, Color.clear);
        Func._instance.LevelSelect = numLevel;
        Func._instance._buttonSound();
    }
}
