/*
 * Draws a smoothed frame time and frames-per-second readout in the top-left corner of the screen.
 */
using UnityEngine;

public class ShowFPS : MonoBehaviour
{
    float deltaTime = 0;

    void Update()
    {
        // Moves the average 10% toward each new unscaled frame time. From 0.020 s, a 0.010 s frame
        // gives 0.019 s.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;

        GUIStyle style = new GUIStyle();

        // Label height and font size are both 4% of screen height, computed with integer math: a
        // height of 1080 gives 43.
        Rect rec = new Rect(0, 0, w, h * 2 / 50);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 50;
        style.normal.textColor = new Color(255, 0.0f, 0.5f, 255);
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rec, text, style);
    }
}
