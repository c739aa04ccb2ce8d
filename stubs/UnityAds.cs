// Stand-in for Unity Ads (UnityEngine.Advertisements), the ad service: nothing is fetched; each
// ad shown is printed, and the viewer finishes a video unless a test sets ViewerResult.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>How the viewer leaves the next videos; only a test sets it.</summary>
        public static ShowResult ViewerResult = ShowResult.Finished;

        private static bool isInitialized;

        internal static void Forget()
        {
            ViewerResult = ShowResult.Finished;
            isInitialized = false;
        }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized;
        }

        public static void Show(string placementId)
        {
            Show(placementId, null);
        }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = isInitialized ? ViewerResult : ShowResult.Failed;
            Debug.Log("Ad: " + placementId + " " + result);
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(result);
            }
        }

        public static class Banner
        {
            public static void Show(string placementId)
            {
                Debug.Log("Ad: banner shown");
            }

            public static void Hide(bool destroy = false)
            {
                Debug.Log("Ad: banner hidden");
            }
        }
    }
}
