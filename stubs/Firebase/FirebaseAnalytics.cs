// Stand-in for Firebase Analytics (not the analytics service): the reported screen is logged.
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void SetCurrentScreen(string screenName, string screenClass)
        {
            Debug.Log("Analytics screen: " + screenName + " (" + screenClass + ")");
        }
    }
}
