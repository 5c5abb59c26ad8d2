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

    // What both kinds of ad do: a request fills at once, and a loaded ad shows once.
    public abstract class Ad
    {
        bool loaded;
        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            Shown();
        }

        protected abstract void Shown();
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) { }
        protected override void Shown() { Console.WriteLine("Interstitial ad shown"); }
    }

    public class RewardedAd : Ad
    {
        public event EventHandler<Reward> OnUserEarnedReward;
        public RewardedAd(string adUnitId) { }

        protected override void Shown()
        {
            Console.WriteLine("Rewarded video shown");
            OnUserEarnedReward?.Invoke(this, new Reward());
        }
    }
}
