// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ad network is reached. No ad
// is ever ready unless a test's own SetReady makes one so; Show then calls back at once with the
// result that call gave, and the ad is used up.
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
        public System.Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        private static bool mReady;
        private static ShowResult mReadyResult;

        public static bool isInitialized { get; private set; }

        /// <summary>
        /// Shows run to their end inside Show, so no ad is ever showing between calls.
        /// </summary>
        public static bool isShowing { get { return false; } }

        public static void Initialize(string _GameID, bool _TestMode)
        {
            isInitialized = true;
        }

        /// <summary>
        /// An ad is ready only once initialized and after SetReady.
        /// </summary>
        public static bool IsReady()
        {
            return isInitialized && mReady;
        }

        /// <summary>
        /// Plays the ready ad and calls back with the result SetReady gave; with no ready ad it
        /// calls back Failed.
        /// </summary>
        public static void Show(string _ZoneID, ShowOptions _Options)
        {
            ShowResult lResult = ShowResult.Failed;
            if (IsReady())
            {
                mReady = false;
                lResult = mReadyResult;
            }

            if (_Options != null && _Options.resultCallback != null)
                _Options.resultCallback(lResult);
        }

        /// <summary>
        /// For tests: one ad becomes ready; showing it ends with _Result.
        /// </summary>
        public static void SetReady(ShowResult _Result)
        {
            mReady = true;
            mReadyResult = _Result;
        }

        /// <summary>
        /// For the host and tests: not initialized, no ad ready.
        /// </summary>
        public static void Reset()
        {
            isInitialized = false;
            mReady = false;
        }
    }
}
