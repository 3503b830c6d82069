// Stand-in for Unity's time, input, camera, screen, saved settings, logging and immediate-mode GUI (not
// the engine): the host sets the input and reads the labels.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float time { get; internal set; }
        /// <summary>
        /// Unity's deltaTime is the measured length of the last frame; in this stub every frame is
        /// a fixed 0.02 s times timeScale.
        /// </summary>
        public static float deltaTime { get { return 0.02f * timeScale; } }
        public static float unscaledDeltaTime { get { return 0.02f; } }
    }

    public enum KeyCode
    {
        Escape
    }

    /// <summary>"Down" and "Up" are true only in the frame of the change.</summary>
    public static class Input
    {
        static bool _mouse, _mouseBefore;
        static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>(), _keysBefore = new HashSet<KeyCode>();

        /// <summary>Host: where the pointer is, in screen pixels.</summary>
        public static Vector3 mousePosition { get; set; }

        /// <summary>Host: the left button pressed or released.</summary>
        public static void SetMouseButton(bool down)
        {
            _mouse = down;
        }

        /// <summary>Host: a key pressed or released.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
            {
                _keys.Add(key);
            }
            else
            {
                _keys.Remove(key);
            }
        }

        /// <summary>
        /// The button argument is ignored here, so one pointer state answers for every button,
        /// unlike Unity, which tracks buttons 0, 1 and 2 apart.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return _mouse && !_mouseBefore; }
        public static bool GetMouseButton(int button) { return _mouse; }
        public static bool GetMouseButtonUp(int button) { return !_mouse && _mouseBefore; }
        public static bool GetKeyDown(KeyCode key) { return _keys.Contains(key) && !_keysBefore.Contains(key); }
        public static bool GetKey(KeyCode key) { return _keys.Contains(key); }

        internal static void EndFrame()
        {
            _mouseBefore = _mouse;
            _keysBefore.Clear();
            _keysBefore.UnionWith(_keys);
        }

        internal static void Reset()
        {
            _mouse = false;
            _keys.Clear();
            EndFrame();
            mousePosition = Vector3.zero;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The active camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null)
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        /// <summary>One screen pixel is one world unit; the screen's centre falls on the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + position.x - Screen.width / 2f, p.y + position.y - Screen.height / 2f, 0);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 in this stub, where Unity reports the real window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue)
        {
            return _values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { _values[key] = value; }
        public static void SetFloat(string key, float value) { _values[key] = value; }
        public static void SetString(string key, string value) { _values[key] = value; }
        public static bool HasKey(string key) { return _values.ContainsKey(key); }
        public static void DeleteAll() { _values.Clear(); }
    }

    public enum SystemLanguage
    {
        English
    }

    public static class Application
    {
        /// <summary>
        /// Always English here; Unity reports the operating system's language.
        /// </summary>
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

        /// <summary>No browser here: the address is logged.</summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public enum TextAnchor
    {
        UpperLeft
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>Host: the labels of the last frame.</summary>
        public static readonly List<string> labels = new List<string>();

        /// <summary>
        /// Only the text is kept in this stub: position and style are ignored and nothing is drawn,
        /// unlike Unity.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style)
        {
            labels.Add(text);
        }
    }
}
