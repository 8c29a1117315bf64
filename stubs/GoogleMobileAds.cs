// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): an ad loads at once, and showing it prints it and spends it.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder { public AdRequest Build() => new AdRequest(); }
    }

    public class Reward : EventArgs
    {
        public string Type = "coins";
        public double Amount = 1;
    }

    public class AdFailedToLoadEventArgs : EventArgs { public string Message; }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        bool loaded;

        /// <summary>
        /// Loading completes at once and never fails, so OnAdFailedToLoad is never raised here,
        /// unlike the real SDK, which loads over the network and reports the result later through
        /// its events.
        /// </summary>
        public void LoadAd(AdRequest request, string adUnitId) => loaded = true;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("Rewarded video ad shown");
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class InterstitialAd
    {
        bool loaded;
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
            Console.WriteLine("Interstitial ad shown");
        }
    }

    public class BannerView
    {
        public bool shown;
        public BannerView(string adUnitId) { }
        public void LoadAd(AdRequest request) => Show();
        public void Show() { shown = true; Console.WriteLine("Banner ad shown"); }
        public void Hide() { shown = false; Console.WriteLine("Banner ad hidden"); }
    }
}
