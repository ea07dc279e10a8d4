// Stand-ins for two ad services, Unity Ads (UnityEngine.Advertisements) and Google Mobile Ads
// (GoogleMobileAds.Api); ads are not rebuilt and nothing is fetched or shown. Unity Ads is ready and its Show
// reports Finished. A Google ad's LoadAd raises OnAdLoaded and makes IsLoaded true; Show raises OnAdOpening then
// OnAdClosed, and the ad must be loaded again before the next Show.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }
	public class ShowOptions { public Action<ShowResult> resultCallback; }

	public static class Advertisement
	{
		public static bool ready = true;
		public static bool IsReady(string placementId) => ready;
		public static void Show(string placementId, ShowOptions options) => options.resultCallback(ShowResult.Finished);
	}
}

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top }
	public enum Gender { Male }
	public class AdSize { public static readonly AdSize SmartBanner = new AdSize(); }
	public class AdFailedToLoadEventArgs : EventArgs { public string Message; }
	public class Reward : EventArgs { public string Type; public double Amount; }

	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";
		public class Builder
		{
			public Builder AddTestDevice(string deviceId) => this;
			public Builder AddKeyword(string keyword) => this;
			public Builder SetGender(Gender gender) => this;
			public Builder SetBirthday(DateTime birthday) => this;
			public Builder TagForChildDirectedTreatment(bool tag) => this;
			public Builder AddExtra(string key, string value) => this;
			public AdRequest Build() => new AdRequest();
		}
	}

	/// <summary>What the three kinds of ad share.</summary>
	public class AdService
	{
		bool loaded;
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public void LoadAd(AdRequest request) { loaded = true; OnAdLoaded?.Invoke(this, EventArgs.Empty); }
		public bool IsLoaded() => loaded;
		public void Show() { loaded = false; OnAdOpening?.Invoke(this, EventArgs.Empty); OnAdClosed?.Invoke(this, EventArgs.Empty); }
	}

	public class BannerView : AdService { public BannerView(string adUnitId, AdSize adSize, AdPosition position) { } }
	public class InterstitialAd : AdService { public InterstitialAd(string adUnitId) { } }

	public class RewardBasedVideoAd : AdService
	{
		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;
		public void LoadAd(AdRequest request, string adUnitId) => LoadAd(request);
	}
}
