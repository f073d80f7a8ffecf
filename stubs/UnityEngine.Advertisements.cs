// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ad is shown. It is ready after
// Initialize, and Show calls the result callback at once with Finished, or Failed when not ready. A
// test's own call may make it not ready (Ready) or give another result (Result).
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool initialized;
        public static bool Ready = true;
        public static ShowResult Result = ShowResult.Finished;

        public static void Initialize(string gameId, bool testMode) => initialized = true;

        public static bool IsReady(string placementId) => initialized && Ready;

        public static void Show(string placementId, ShowOptions options) =>
            options?.resultCallback?.Invoke(IsReady(placementId) ? Result : ShowResult.Failed);

        internal static void Reset()
        {
            initialized = false;
            Ready = true;
            Result = ShowResult.Finished;
        }
    }
}
