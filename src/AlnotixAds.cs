/*
 * Wraps the Appodeal SDK for the game's ads. Start publishes this component as the static instance
 * and initializes the SDK with it as the rewarded-video listener. A caller such as WinLevel passes
 * a handler to RequestInterstitiaAD, which stores it and answers at once with Loaded or
 * FailedToLoad. After ShowInterstitialAD, the SDK's listener events forward Finished, Closed,
 * FailedToLoad and Loaded to that stored handler.
 */
using UnityEngine;
using System;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class AlnotixAds : MonoBehaviour, IRewardedVideoAdListener
{
    static bool loaded;
    WinLevel winLevel;
    public static AlnotixAds instance;
    /// <summary>
    /// Cleared by each request and set by the first show. If a later listener Loaded reply makes
    /// WinLevel call ShowInterstitialAD again, no second show happens.
    /// </summary>
    bool startShow;
    /// <summary>
    /// Starts at 1 and is set to 0 after a Loaded reply; both values pass the &gt;= 0 test in
    /// RequestInterstitiaAD.
    /// </summary>
    int countShows = 1;
    Action<ADSCallBack> callBack;

    string androidAppId = "YOUR_ANDROID_APPODEAL_APP_KEY";
    string iosAppId = "YOUR_IOS_APPODEAL_APP_KEY";
    private string appId
    {
        get
        {
            return androidAppId;
        }
    }

    string androidAdUnitId = "YOUR_ANDROID_AD_UNIT_ID";
    string iosAdUnitId = "YOUR_IOS_AD_UNIT_ID";

    private string adUnitId
    {
        get{
            return androidAdUnitId;
        }
    }

    void Start()
    {
        instance = this;
        ConfigureAds();
    }

    void ConfigureAds()
    {
        Appodeal.disableWriteExternalStoragePermissionCheck();
        Appodeal.setRewardedVideoCallbacks(this);
        Appodeal.disableLocationPermissionCheck();
        Appodeal.initialize(appId, 131);
    }

    public void RequestInterstitiaAD(Action<ADSCallBack> _callBack)
    {
        callBack = _callBack;
        startShow = false;
        if (Appodeal.isLoaded(128) && countShows >= 0)
        {
            _callBack(ADSCallBack.Loaded);
            countShows = 0;
        }
        else
        {
            _callBack(ADSCallBack.FailedToLoad);
        }
    }


    public void ShowInterstitialAD()
    {
        // Each request shows its video once.
        if (!startShow)
        {
            Debug.Log("Command AD Show ");
            Appodeal.show(128);
            startShow = true;
        }
    }



    public void ShowInterstitialNonRewarderAd()
    {
        Debug.Log("Command AD Show ");
        if (Appodeal.isLoaded(3))
        {
            Appodeal.show(3);
        }
    }

    public void onRewardedVideoFinished(double amount, string name)
    {
        if (callBack != null)
        {
            callBack(ADSCallBack.Finished);
            // Dropping the handler after Finished means later events for the same ad reach no
            // handler. Closed keeps the handler, so a close before finishing still lets further
            // events through.
            callBack = null;
        }
    }

    // Called when an ad was closed by user
    public void onRewardedVideoClosed(bool finished)
    {
        if (callBack != null)
        {
            callBack(ADSCallBack.Closed);
        }
    }

    // Called when rewarded video failed to load
    public void onRewardedVideoFailedToLoad()
    {
        if (callBack != null)
        {
            callBack(ADSCallBack.FailedToLoad);
        }
    }

    public void onRewardedVideoLoaded(bool precache)
    {
        if (callBack != null)
        {
            callBack(ADSCallBack.Loaded);
        }
    }

    // Called when rewarded video is actually shown
    public void onRewardedVideoShown()
    {

    }

    // Called when rewarded video expired and can't be shown
    public void onRewardedVideoExpired()
    {
    }
}
