// Stand-in for UnityEngine.SceneManagement, UnityEngine.UI, UnityEngine.Events and the namespaces the
// scripts only import (not the engine). A scene load happens at the end of the frame.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        /// <summary>Host: every root object, kept ones included.</summary>
        public GameObject[] GetRootGameObjects()
        {
            return Engine.objects.Where(o => o.transform.parent == null).ToArray();
        }
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        static string _pending;
        static Scene _active;

        /// <summary>Raised once the old scene is gone; the host builds the new one here.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName)
        {
            _pending = sceneName;
        }

        /// <summary>Host: the scene loaded last.</summary>
        public static Scene GetActiveScene()
        {
            return _active;
        }

        /// <summary>Every root object not kept by DontDestroyOnLoad goes, then the new scene is built
        /// and woken.</summary>
        internal static void LoadPending()
        {
            if (_pending == null)
            {
                return;
            }
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.transform.parent == null && !go.kept)
                {
                    Engine.DestroyNow(go);
                }
            }
            _active = new Scene { name = _pending };
            _pending = null;
            Engine.loading = true;
            sceneLoaded?.Invoke(_active, LoadSceneMode.Single);
            Engine.loading = false;
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    Engine.Awaken(go);
                }
            }
            Engine.DestroyPending();
        }

        internal static void Clear()
        {
            sceneLoaded = null;
            _pending = null;
            _active = default;
        }
    }
}

namespace UnityEngine.UI
{
    public class RawImage : MonoBehaviour
    {
        public Rect uvRect = new Rect(0, 0, 1, 1);
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction _calls;

        public void AddListener(UnityAction call)
        {
            _calls += call;
        }

        public void Invoke()
        {
            _calls?.Invoke();
        }
    }
}

namespace UnityEngine.Experimental.UIElements
{
    /// <summary>Placeholder: the scripts only import this namespace.</summary>
    class Placeholder
    {
    }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>Placeholder: the scripts only import this namespace.</summary>
    class Placeholder
    {
    }
}
