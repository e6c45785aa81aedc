/*
 * Serializable Unity Ads wrapper set up from the inspector with per-platform game ids. ini
 * initializes Unity Ads, with test mode on in debug builds. ShowDefaultAd raises adNotShow when no
 * ad is ready; otherwise it raises adShow and shows the default placement, after which
 * HandleShowResult logs the result and raises adClose whether the ad finished, was skipped or
 * failed.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

[Serializable]
public class unityAds
{
    [SerializeField]
    string androidId;
    [SerializeField]
    string IOSId;

    static bool _isLoaded = false;

    public Action adNotShow;
    public Action adShow;
    public Action adClose;

    public void ini()
    {
        // The iOS id is used only on iPhone; every other platform gets the Android id.
        Advertisement.Initialize(Application.platform == RuntimePlatform.IPhonePlayer ? IOSId : androidId, Debug.isDebugBuild);
    }


    /// <summary>
    /// Returns false without showing anything when no ad is ready.
    /// </summary>
    public bool ShowDefaultAd()
    {
        if (!Advertisement.IsReady())
        {
            adNotShow?.Invoke();
            return false;
        }
        else
        {
            adShow?.Invoke();
        }
        var options = new ShowOptions { resultCallback = HandleShowResult };

        Advertisement.Show(options);
        return true;
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }

        adClose?.Invoke();
    }


}
