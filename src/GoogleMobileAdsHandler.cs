using GoogleMobileAds.Api;
using UnityEngine;
/// <summary>
/// Loads and shows the interstitial and rewarded video ads. A rewarded video that pays out grants diamonds through UIController.
/// </summary>
public class GoogleMobileAdsHandler : MonoBehaviour {

    public static GoogleMobileAdsHandler instance;
    public string InterstitialAdUnitId;
    public string RewardVideoAdUnitId;
    InterstitialAd interstitial;
    RewardedAd rewardVideo;

    private void Awake()
    {
        instance = this;
    }

    // Ads are loaded for the menus before the first level requests its own.
    void Start () {
        _RequestStaticInterstitial();
        _RequestRewardVideo();
    }

    public void _RequestRewardVideo()
    {
        rewardVideo = new RewardedAd(RewardVideoAdUnitId);
        rewardVideo.OnUserEarnedReward += HandleUserEarnedReward;
        rewardVideo.LoadAd(new AdRequest.Builder().Build());
    }

    public void _RequestStaticInterstitial()
    {
        interstitial = new InterstitialAd(InterstitialAdUnitId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void _ShowInterstitial()
    {
        if (interstitial.IsLoaded())
            interstitial.Show();
    }

    public void _ShowRewardVideo()
    {
        if (rewardVideo.IsLoaded())
            rewardVideo.Show();
        else
            UIController.Instance.ShowNoAdsAvailable();
    }

    void HandleUserEarnedReward(object sender, Reward reward)
    {
        UIController.Instance.ShowDiamondsReceived();
    }
}
