// Stand-in for Google's mobile ads plug-in, with no network: ads load at once and raise their
// loaded event, showing prints what is shown, and a loaded rewarded video raises opening,
// started, rewarded and closed.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public enum AdSize { SmartBanner }

    public enum AdPosition { Bottom }

    public class BannerView
    {
        readonly string id;
        public BannerView(string adUnitId, AdSize size, AdPosition position) { id = adUnitId; }
        public void LoadAd(AdRequest request) => Console.WriteLine($"ad: banner {id} loaded and shown");
        public void Show() => Console.WriteLine($"ad: banner {id} shown");
        public void Hide() => Console.WriteLine($"ad: banner {id} hidden");
        public void Destroy() => Console.WriteLine($"ad: banner {id} destroyed");
    }

    public class InterstitialAd
    {
        readonly string id;
        bool loaded;
        public InterstitialAd(string adUnitId) { id = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Console.WriteLine($"ad: interstitial {id} loaded");
        }

        public void Show()
        {
            if (loaded) Console.WriteLine($"ad: interstitial {id} shown");
            loaded = false;
        }
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;

        /// <summary>
        /// Loading never fails here, so OnAdFailedToLoad is never raised; the real plug-in loads
        /// over the network and can fail.
        /// </summary>
        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = true;
            Console.WriteLine($"ad: rewarded video {adUnitId} loaded");
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
            Console.WriteLine("ad: rewarded video shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            Console.WriteLine("ad: rewarded video rewards 1 coin");
            // The reward is fixed at one coin, whereas the real plug-in reports the type and
            // amount configured for the ad unit.
            OnAdRewarded?.Invoke(this, new Reward { Type = "coin", Amount = 1 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
