using System;
using UnityEngine;
using UnityEngine.UI;

using GoogleMobileAds.Api;

/// <summary>
/// Wraps Google Mobile Ads banner, interstitial, native express and rewarded video ads. Each
/// Request method replaces the previous ad of its kind.
/// </summary>
public class GoogleMobileAdsDemoScript : Singleton<GoogleMobileAdsDemoScript> {

	private BannerView bannerView;
	private InterstitialAd interstitial;
	private NativeExpressAdView nativeExpressAdView;
	private RewardBasedVideoAd rewardBasedVideo;
	private float deltaTime = 0.0f;

	public void Start()
	{
		// App ID
		string appId = "YOUR_ADMOB_APP_ID";

		// Initialize the Google Mobile Ads SDK.
		MobileAds.Initialize(appId);

		// The rewarded video object is one shared SDK instance, so its handlers are attached once
		// here. Start must run before RequestRewardBasedVideo1 or ShowRewardBasedVideo1.
		rewardBasedVideo = RewardBasedVideoAd.Instance;

		// Called when an ad request has successfully loaded.
		rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
		// Called when an ad request failed to load.
		rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		// Called when an ad is shown.
		rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
		// Called when the ad starts to play.
		rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
		// Called when the user should be rewarded for watching a video.
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		// Called when the ad is closed.
		rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		// Called when the ad click caused the user to leave the application.
		rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

		// The first interstitial, so that the first scene change has one to show.
		RequestInterstitial1();
	}

	public void Update()
	{
		// Calculate simple moving average for time to render screen. 0.1 factor used as smoothing
		// value.
		this.deltaTime += (Time.deltaTime - this.deltaTime) * 0.1f;
	}

	AdRequest CreateAdRequest()
	{
		// A new request is built for every load. The simulator and one device are marked as test
		// devices.
		return new AdRequest.Builder()
			.AddTestDevice(AdRequest.TestDeviceSimulator)       // Simulator.
			.AddTestDevice("YOUR_TEST_DEVICE_ID")  // My test device.
			.AddKeyword("game")
			.SetGender(Gender.Male)
			.SetBirthday(new DateTime(1985, 1, 1))
			.TagForChildDirectedTreatment(false)
			.AddExtra("color_bg", "9B30FF")
			.Build();
	}

	public void RequestBanner1()
	{
		string adUnitId = "YOUR_BANNER_AD_UNIT_ID";

		// Clean up banner ad before creating a new one.
		if (bannerView != null)
		{
			bannerView.Destroy();
		}

		// Create a smart banner at the bottom of the screen.
		bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

		// Register for ad events.
		bannerView.OnAdLoaded += HandleAdLoaded;
		// All handlers only log. No game state reacts to ad events.
		bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
		bannerView.OnAdOpening += HandleAdOpened;
		bannerView.OnAdClosed += HandleAdClosed;
		bannerView.OnAdLeavingApplication += HandleAdLeftApplication;

		// Load a banner ad.
		bannerView.LoadAd(this.CreateAdRequest());
	}

	/// <summary>
	/// Needs RequestBanner1 first, or bannerView is null.
	/// </summary>
	public void DestroyBanner1(){
		bannerView.Destroy();
	}

	/// <summary>
	/// Needs RequestBanner1 first, or bannerView is null.
	/// </summary>
	public void HideBanner1(){
		bannerView.Hide();
	}

	public void RequestInterstitial1()
	{
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

		// Clean up interstitial ad before creating a new one.
		if (interstitial != null)
		{
			// The previous interstitial is destroyed before a new one is created, so only one is
			// held at a time.
			interstitial.Destroy();
		}

		// Create an interstitial.
		interstitial = new InterstitialAd(adUnitId);

		// Register for ad events.
		interstitial.OnAdLoaded += HandleInterstitialLoaded;
		interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.OnAdOpening += HandleInterstitialOpened;
		interstitial.OnAdClosed += HandleInterstitialClosed;
		interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

		// Load an interstitial ad.
		interstitial.LoadAd(this.CreateAdRequest());
	}

	public void RequestNativeExpressAdView1()
	{
		// These ad units are configured to always serve test ads.
		string adUnitId = "ca-app-pub-3940256099942544/1072772517";

		// Clean up the old ad before creating a new one.
		if (nativeExpressAdView != null)
		{
			nativeExpressAdView.Destroy();
		}

		// A 320 by 150 ad shown at the top of the screen.
		nativeExpressAdView = new NativeExpressAdView(
			adUnitId,
			new AdSize(320, 150),
			AdPosition.Top);

		// Register for ad events.
		nativeExpressAdView.OnAdLoaded += HandleNativeExpressAdLoaded;
		nativeExpressAdView.OnAdFailedToLoad += HandleNativeExpresseAdFailedToLoad;
		nativeExpressAdView.OnAdOpening += HandleNativeExpressAdOpened;
		nativeExpressAdView.OnAdClosed += HandleNativeExpressAdClosed;
		nativeExpressAdView.OnAdLeavingApplication += HandleNativeExpressAdLeftApplication;

		// Load a Native Express ad.
		nativeExpressAdView.LoadAd(this.CreateAdRequest());
	}

	public void RequestRewardBasedVideo1()
	{
		// These ad units are configured to always serve test ads.
		string adUnitId = "ca-app-pub-3940256099942544/5224354917";

		// Reuses the shared instance set in Start, so no handlers are added again here.
		rewardBasedVideo.LoadAd(this.CreateAdRequest(), adUnitId);
	}

	public void ShowInterstitial1()
	{
		// Needs RequestInterstitial1 first. When the ad is not loaded, this only logs, and the
		// caller is not told.
		if (interstitial.IsLoaded())
		{
			interstitial.Show();
		}
		else
		{
			MonoBehaviour.print("Interstitial is not ready yet");
		}
	}

	public void ShowRewardBasedVideo1()
	{
		// When the video is not loaded, this only logs, and the caller is not told.
		if (rewardBasedVideo.IsLoaded())
		{
			rewardBasedVideo.Show();
		}
		else
		{
			MonoBehaviour.print("Reward based video ad is not ready yet");
		}
	}

	#region Banner callback handlers

	public void HandleAdLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdLoaded event received");
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);
	}

	public void HandleAdOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdOpened event received");
	}

	public void HandleAdClosed(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdClosed event received");
	}

	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdLeftApplication event received");
	}

	#endregion

	#region Interstitial callback handlers

	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialLoaded event received");
	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print(
			"HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}

	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialOpened event received");
	}

	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialClosed event received");
	}

	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialLeftApplication event received");
	}

	#endregion

	#region Native Express ad callback handlers
	public void HandleNativeExpressAdLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleNativeExpressAdAdLoaded event received");
	}

	public void HandleNativeExpresseAdFailedToLoad(
		object sender, AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print(
			"HandleNativeExpressAdFailedToReceiveAd event received with message: "
			+ args.Message);
	}

	public void HandleNativeExpressAdOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleNativeExpressAdAdOpened event received");
	}

	public void HandleNativeExpressAdClosed(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleNativeExpressAdAdClosed event received");
	}

	public void HandleNativeExpressAdLeftApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleNativeExpressAdAdLeftApplication event received");
	}

	#endregion

	#region RewardBasedVideo callback handlers
	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print(
			"HandleRewardBasedVideoFailedToLoad event received with message: "
						 + args.Message);
	}

	public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
	}

	public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
	}

	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoClosed event received");
	}

	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		// Type and amount are only logged. No reward is granted here.
		string type = args.Type;
		double amount = args.Amount;
		MonoBehaviour.print(
			"HandleRewardBasedVideoRewarded event received for " + amount.ToString() + " " + type);
	}

	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
	}
	#endregion

	static private String outputMessage = string.Empty;

	static public string OutputMessage
	{
		set { outputMessage = value; }
	}
}
