// Stand-in for the Unity Ads service (not its code): no ad is fetched or shown. Two stand-in
// settings say whether an ad is ready and how a shown ad ends.
using System;

namespace UnityEngine.Advertisements {

    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement {

        /// <summary>
        /// Stand-in setting: whether an ad is ready to show.
        /// </summary>
        public static bool ready = true;

        /// <summary>
        /// Stand-in setting: how every shown ad ends.
        /// </summary>
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady() => ready;

        public static bool IsReady(string placementId) => ready;

        public static void Show() {
            Show("video", null);
        }

        /// <summary>
        /// Prints the placement and hands the callback the result the stand-in setting names.
        /// </summary>
        public static void Show(string placementId, ShowOptions options) {
            Console.WriteLine("Ad shown: " + placementId);
            options?.resultCallback?.Invoke(result);
        }
    }
}
