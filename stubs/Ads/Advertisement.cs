// A stand-in for the rewarded-video ad service: it is always ready and reports each video as
// watched to its end. Nothing is shown.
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
        /// <summary>The placement last shown.</summary>
        public static string shown;

        public static bool IsReady() => true;

        public static void Show(string placementId, ShowOptions options)
        {
            shown = placementId;
            options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
