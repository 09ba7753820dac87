/*
 * Keeps one ad client for the whole run. The first copy initialises it for interstitials, bottom
 * banners and rewarded videos and registers itself for the client's callbacks; copies made by
 * later scene loads destroy themselves. Other scripts ask it to show a banner, check for a
 * rewarded video, or show the best ad loaded. A finished rewarded video hands play back to
 * ContinueManager.
 */
using UnityEngine;
using AppodealAds.Unity;
using AppodealAds.Unity.Common;

/// <summary>
/// Shows the ads through the platform's ad client and hands the rewarded video's end to the
/// continue offer. Kept across scenes like GameController.
/// </summary>
public class AppoDealController : MonoBehaviour, IBannerAdListener, IRewardedVideoAdListener, IPermissionGrantedListener
{
    /// <summary>
    /// Distinct bits, so types combine with | and one client call can name several.
    /// </summary>
    public const int INTERSTITIAL = 1;
    public const int BANNER_BOTTOM = 2;
    public const int REWARDED_VIDEO = 4;

    public static AppoDealController control;
    public string appKey;
    private IAppodealAdsClient client;

    void Awake()
    {
        if (control == null)
        {
            DontDestroyOnLoad(gameObject);
            control = this;
            client = AppodealAdsClientFactory.GetAppodealAdsClient();
            // 1 | 2 | 4 = 7 asks for all three types.
            client.initialize(appKey, INTERSTITIAL | BANNER_BOTTOM | REWARDED_VIDEO);
            client.setBannerCallbacks(this);
            client.setRewardedVideoCallbacks(this);
            client.requestAndroidMPermissions(this);
        }
        else if (control != this)
        {
            // Each scene load builds a new controller object; destroying the whole object removes
            // the duplicate along with it.
            Destroy(gameObject);
        }
    }

    public void showBanner()
    {
        client.show(BANNER_BOTTOM);
    }

    public bool IsRewardReady()
    {
        return client.isLoaded(REWARDED_VIDEO);
    }

    /// <summary>
    /// The rewarded video first; an interstitial only when no video is loaded.
    /// </summary>
    public void ShowByPriority()
    {
        // If neither is loaded, nothing is shown and the call does nothing.
        if (client.isLoaded(REWARDED_VIDEO))
        {
            client.show(REWARDED_VIDEO);
        }
        else if (client.isLoaded(INTERSTITIAL))
        {
            client.show(INTERSTITIAL);
        }
    }

    public void onRewardedVideoFinished()
    {
        // Only the rewarded video's end releases the game; an interstitial gives no reward.
        ContinueManager.manager.ReleaseGame();
    }

    public void onBannerLoaded()
    {
        Debug.Log("Banner loaded");
    }

    public void onBannerFailedToLoad()
    {
        Debug.Log("Banner failed to load");
    }

    public void onBannerShown()
    {
        Debug.Log("Banner shown");
    }

    public void onBannerClicked()
    {
        Debug.Log("Banner clicked");
    }

    public void writeExternalStorageResponse(int result)
    {
        Debug.Log("writeExternalStorageResponse " + result);
    }

    public void accessCoarseLocationResponse(int result)
    {
        Debug.Log("accessCoarseLocationResponse " + result);
    }
}
