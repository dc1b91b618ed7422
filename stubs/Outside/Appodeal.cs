// Stand-in for the Appodeal ad SDK (not its code): a plain ad service with no network. Ads of the
// initialized types are always ready, a rewarded video plays at once through the listener, and
// only a test may make it report no fill.
using AppodealAds.Unity.Common;
using UnityEngine;

namespace AppodealAds.Unity.Common
{
    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded(bool precache);
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoFinished(double amount, string name);
        void onRewardedVideoClosed(bool finished);
        void onRewardedVideoExpired();
    }
}

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int REWARDED_VIDEO = 128;

        static int initializedTypes;
        static IRewardedVideoAdListener listener;

        /// <summary>
        /// Set by a test only: no ad is ready.
        /// </summary>
        public static bool NoFill;

        /// <summary>
        /// How many interstitials and rewarded videos were shown.
        /// </summary>
        public static int InterstitialsShown, RewardedVideosShown;

        public static void disableWriteExternalStoragePermissionCheck() { }
        public static void disableLocationPermissionCheck() { }
        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener rewardedVideoListener) => listener = rewardedVideoListener;
        public static void initialize(string appKey, int adTypes) => initializedTypes |= adTypes;

        public static bool isLoaded(int adTypes) => !NoFill && (initializedTypes & adTypes) == adTypes;

        public static bool show(int adTypes)
        {
            if (!isLoaded(adTypes))
            {
                return false;
            }
            if (adTypes == REWARDED_VIDEO)
            {
                RewardedVideosShown++;
                Debug.Log("Appodeal: rewarded video shown");
                listener?.onRewardedVideoShown();
                listener?.onRewardedVideoFinished(1, "reward");
                listener?.onRewardedVideoClosed(true);
            }
            else
            {
                InterstitialsShown++;
                Debug.Log("Appodeal: interstitial shown");
            }
            return true;
        }

        internal static void Reset()
        {
            initializedTypes = 0;
            listener = null;
            NoFill = false;
            InterstitialsShown = RewardedVideosShown = 0;
        }
    }
}
