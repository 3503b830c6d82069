// Stand-in for the Facebook SDK (not the sign-in service): initialising succeeds at once and is logged.
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        public static bool IsInitialized { get; internal set; }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            IsInitialized = true;
            Debug.Log("FB initialized");
            onInitComplete();
        }

        public static void ActivateApp()
        {
            Debug.Log("FB app activated");
        }
    }
}
