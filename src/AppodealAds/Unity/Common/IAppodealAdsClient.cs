namespace AppodealAds.Unity.Common {
	/// <summary>
	/// The ad plugin's calls for one platform; adTypes is a set of AppoDealController's ad type flags.
	/// </summary>
	public interface IAppodealAdsClient
	{
		void initialize(string appKey, int adTypes);
		bool show(int adTypes);
		bool isLoaded(int adTypes);
		void setBannerCallbacks(IBannerAdListener listener);
		void setRewardedVideoCallbacks(IRewardedVideoAdListener listener);
		void requestAndroidMPermissions(IPermissionGrantedListener listener);
	}
}
