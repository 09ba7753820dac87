// Stand-in for the Appodeal Android SDK: there is no ad network here. Every ad type asked for at
// initialisation counts as loaded; a full-screen ad pauses the application as a phone does while it
// shows, a rewarded video always plays to its end, and the permission request is granted.
using UnityEngine;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Android
{
    public class AndroidAppodealClient : IAppodealAdsClient
    {
        const int PERMISSION_GRANTED = 0;
        int loaded;
        IBannerAdListener bannerListener;
        IRewardedVideoAdListener rewardedListener;

        public void initialize(string appKey, int adTypes)
        {
            loaded = adTypes;
            Debug.Log("Appodeal stand-in: initialised for ad types " + adTypes);
        }

        public bool isLoaded(int adTypes)
        {
            return (loaded & adTypes) != 0;
        }

        public bool show(int adTypes)
        {
            if (!isLoaded(adTypes))
            {
                return false;
            }
            Debug.Log("Appodeal stand-in: shows ad types " + adTypes);
            if (adTypes == AppoDealController.BANNER_BOTTOM)
            {
                bannerListener?.onBannerLoaded();
                bannerListener?.onBannerShown();
                return true;
            }
            Engine.ApplicationPause(true);
            if (adTypes == AppoDealController.REWARDED_VIDEO)
            {
                rewardedListener?.onRewardedVideoFinished();
            }
            Engine.ApplicationPause(false);
            return true;
        }

        public void setBannerCallbacks(IBannerAdListener listener)
        {
            bannerListener = listener;
        }

        public void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
        {
            rewardedListener = listener;
        }

        public void requestAndroidMPermissions(IPermissionGrantedListener listener)
        {
            listener.writeExternalStorageResponse(PERMISSION_GRANTED);
            listener.accessCoarseLocationResponse(PERMISSION_GRANTED);
        }
    }
}
