// Stand-in for the Facebook SDK's Facebook.Unity.FB and its init delegates (SDK not available here).
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        static FB()
        {
            StandIn.Engine.Resetting += () => IsInitialized = false;
        }

        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// Calls onInitComplete at once, ignoring other arguments; the real SDK initializes
        /// asynchronously.
        /// </summary>
        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse)
        {
            Debug.Log("FB.Init");
            IsInitialized = true;
            onInitComplete();
        }

        public static void ActivateApp()
        {
            Debug.Log("FB.ActivateApp");
        }
    }
}
