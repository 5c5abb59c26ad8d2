// Stand-in for the mobile ads SDK (not its code): every request fills at once, showing an ad
// prints one line, and a rewarded ad pays its reward once for each load.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }

    public class Reward : EventArgs { }

    public class InterstitialAd
    {
        bool loaded;
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            Console.WriteLine("Interstitial ad shown");
        }
    }

    public class RewardedAd
    {
        bool loaded;
        public event EventHandler<Reward> OnUserEarnedReward;
        public RewardedAd(string adUnitId) { }
        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            Console.WriteLine("Rewarded video shown");
            OnUserEarnedReward?.Invoke(this, new Reward());
        }
    }
}
