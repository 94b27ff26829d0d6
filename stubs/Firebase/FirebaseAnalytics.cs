// Stand-in for Firebase's Firebase.Analytics.FirebaseAnalytics (SDK not available here).
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void SetCurrentScreen(string screenName, string screenClass)
        {
            Debug.Log("FirebaseAnalytics.SetCurrentScreen(" + screenName + ", " + screenClass + ")");
        }
    }
}
