using UnityEngine;

namespace AppodealAds.Unity.Common {
	/// <summary>
	/// Callbacks for banner ad events, called by the ad plugin.
	/// </summary>
	public interface IBannerAdListener
	{
		void onBannerLoaded();
		void onBannerFailedToLoad();
		void onBannerShown();
		void onBannerClicked();
	}

	/// <summary>
	/// Callback for rewarded video events, called by the ad plugin.
	/// </summary>
	public interface IRewardedVideoAdListener
	{
		void onRewardedVideoFinished();
	}

	/// <summary>
	/// Callbacks carrying the result of runtime permission requests.
	/// </summary>
	public interface IPermissionGrantedListener
	{
		void writeExternalStorageResponse(int result);
		void accessCoarseLocationResponse(int result);
	}
}
