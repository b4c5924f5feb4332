// Stand-in for Unity Ads (UnityEngine.Advertisements), used by the game's own CUnityAdsManager:
// always ready; Show calls back at once with Advertisement.NextResult
// (Finished unless a test sets another). Nothing is drawn; shows are logged.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        // Test hook.
        public static ShowResult NextResult = ShowResult.Finished;

        public static void Initialize(string gameId)
        {
        }

        public static bool IsReady()
        {
            return true;
        }

        public static void Show(ShowOptions options)
        {
            Debug.Log("UnityAds: video shown, " + NextResult);
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(NextResult);
            }
        }
    }
}
