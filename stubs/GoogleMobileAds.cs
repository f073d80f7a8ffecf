// Stand-in for the Google Mobile Ads service (GoogleMobileAds.Api): it serves a blank ad. LoadAd
// raises OnAdLoaded and IsLoaded becomes true; Show raises the opening and closed events (the
// rewarded video also OnAdRewarded). A test's own call may make loads fail (FailLoads), which raises
// OnAdFailedToLoad. Calls records what was asked of it, for the host to read.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public enum Gender { Unknown, Male, Female }

    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize(0, 0);
        public readonly int Width, Height;
        public AdSize(int width, int height) { Width = width; Height = height; }
    }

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
            /// <summary>
            /// The builder drops every setting, unlike the real one, so a request carries no test
            /// device, keyword or targeting.
            /// </summary>
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public static class MobileAds
    {
        public static bool FailLoads;
        public static readonly List<string> Calls = new List<string>();

        public static void Initialize(string appId) => Calls.Add("Initialize");

        internal static void Reset()
        {
            FailLoads = false;
            Calls.Clear();
            RewardBasedVideoAd.instance = new RewardBasedVideoAd();
        }
    }

    /// <summary>What the four kinds of ad share.</summary>
    public abstract class BlankAd
    {
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        protected void Record(string call) => MobileAds.Calls.Add(GetType().Name + "." + call);

        public void LoadAd(AdRequest request)
        {
            Record("LoadAd");
            loaded = !MobileAds.FailLoads;
            // The load finishes and raises its event inside this call, while the real SDK loads
            // over the network and raises the event later.
            if (loaded) OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            Record("Show");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            Showing();
            // Closed comes straight after opening, so no ad stays on screen for the user to
            // dismiss as in the real SDK.
            OnAdClosed?.Invoke(this, EventArgs.Empty);
            loaded = false;
        }

        protected virtual void Showing() { }

        public void Hide() => Record("Hide");

        public void Destroy() => Record("Destroy");
    }

    public class BannerView : BlankAd
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
    }

    public class InterstitialAd : BlankAd
    {
        public InterstitialAd(string adUnitId) { }
    }

    public class NativeExpressAdView : BlankAd
    {
        public NativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position) { }
    }

    public class RewardBasedVideoAd : BlankAd
    {
        internal static RewardBasedVideoAd instance = new RewardBasedVideoAd();
        public static RewardBasedVideoAd Instance => instance;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) => LoadAd(request);

        protected override void Showing()
        {
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
        }
    }
}
