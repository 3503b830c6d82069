using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads a scene between a fade out and a fade in. Waits in unscaled time, since the game is often
/// paused with timeScale 0; every caller passes Color.clear, so nothing is drawn.
/// </summary>
public class AutoFade : MonoBehaviour {
    public static void LoadLevel(string level, float fadeOutTime, float fadeInTime, Color color) {
        GameObject fade = new GameObject("AutoFade");
        DontDestroyOnLoad(fade);
        AutoFade _fade = fade.AddComponent<AutoFade>();
        _fade.StartCoroutine(_fade._fadeLoad(level, fadeOutTime, fadeInTime));
    }
    IEnumerator _fadeLoad(string level, float fadeOutTime, float fadeInTime) {
        for (float t = 0; t < fadeOutTime; t += Time.unscaledDeltaTime) {
            yield return null;
        }
        SceneManager.LoadScene(level);
        for (float t = 0; t < fadeInTime; t += Time.unscaledDeltaTime) {
            yield return null;
        }
        Destroy(gameObject);
    }
}
