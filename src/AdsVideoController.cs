using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Loads and shows the rewarded video and the full-screen ad. A rewarded video watched to the end
/// grants the gift that GiftController offered (GameManager.BonusGift: 0 coins, 1 gems).
/// </summary>
public static class AdsVideoController
{
    const string idRewardVideo = "rewarded-video";
    const string idInterstitial = "interstitial";
    // Gems given by the gift popup's gem offer.
    const int numberGemGift = 10;
    public static RewardBasedVideoAd rewardBasedVideo;
    static InterstitialAd interstitial;

    public static void RequestRewardBasedVideo()
    {
        if (rewardBasedVideo == null)
        {
            rewardBasedVideo = RewardBasedVideoAd.Instance;
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        }
        rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), idRewardVideo);
    }

    public static void RequestInterstitial()
    {
        interstitial = new InterstitialAd(idInterstitial);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public static void ShowAdFull()
    {
        if (interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }

    public static void ShowAds()
    {
        if (rewardBasedVideo != null && rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
    }

    static void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        if (GameManager.BonusGift == 0)
        {
            // The same amounts GiftController shows: 3000 more coins for every 15 stages.
            GameManager.totalCoin += GameManager.key_stage < 45 ? 3000 * (GameManager.key_stage / 15 + 1) : 12000;
        }
        else
        {
            GameManager.totalGem += numberGemGift;
        }
        Debug.Log("Gift received");
    }
}
