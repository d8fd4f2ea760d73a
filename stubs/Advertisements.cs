// Stand-in for Unity Ads: no ad network is reached; a video plays to the end at once, or fails if never initialised.
using System;

namespace UnityEngine.Advertisements;

public enum ShowResult { Failed, Skipped, Finished }

public class ShowOptions {
    public Action<ShowResult> resultCallback;
}

public static class Advertisement {
    public static bool isInitialized;

    /// <summary>
    /// Unlike Unity Ads, initialisation completes at once.
    /// </summary>
    public static void Initialize(string gameId) => isInitialized = !string.IsNullOrEmpty(gameId);

    public static void Show(string placementId, ShowOptions options) => options.resultCallback(isInitialized ? ShowResult.Finished : ShowResult.Failed);
}
