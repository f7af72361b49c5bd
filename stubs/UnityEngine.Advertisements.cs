// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that isn't rebuilt here: a video is
// ready while the device reports reachability, and a ready one plays to its end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady() => Application.internetReachability != NetworkReachability.NotReachable;
        public static bool IsReady(string placementId) => IsReady();

        public static void Show(string placementId, ShowOptions options) {
            options.resultCallback?.Invoke(IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}
