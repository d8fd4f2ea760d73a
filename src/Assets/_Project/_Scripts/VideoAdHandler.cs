/*
 * Shows a rewarded Unity Ads video and calls the caller's action only when the viewer finishes it.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;

public class VideoAdHandler : MonoBehaviour {

    public static VideoAdHandler instance;

    private Action callBack;

    void OnEnable() {
        // The first handler to be enabled stays the singleton.
        if(instance != null) {
            return;
        }

        instance = this;
    }

    void Start() {
    }

    public void ShowAdvertisement(Action cb) {
        // Each call replaces the stored action, so only the latest request is rewarded.
        callBack = cb;
        if(!Advertisement.isInitialized) {
            Advertisement.Initialize(vg_interstitial.unityAdsid);
        }
        var options = new ShowOptions { resultCallback = OnVideoCompleted };
        Advertisement.Show("rewardedVideo", options);
    }

    private void OnVideoCompleted(ShowResult result) {
        switch(result) {
        // A failure opens the error window when a menu exists; a skipped video gives nothing.
        case ShowResult.Failed:
            if(MenuManager.instance != null) {
                MenuManager.instance.OpenVideoError();
            }
            break;
        case ShowResult.Skipped:
            break;
        case ShowResult.Finished:
            callBack(); 
            break;
        }
    }
}
