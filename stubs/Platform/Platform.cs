// Stand-ins for platform SDKs (Google Play Games, Facebook, Fyber, UniRate, MobileNativeMessage, the ad SDK): they log what they are asked.
using System;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : UnityEngine.SocialPlatforms.ISocialPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
        public UnityEngine.SocialPlatforms.ILocalUser localUser { get { return Social.localUser; } }
        public string GetUserImageUrl() { return "https://play.example/avatar/" + Social.localUser.id; }
        public void ShowLeaderboardUI(string leaderboardId) { Debug.Log("PlayGames: leaderboard " + leaderboardId + " shown"); }
    }
}
namespace GooglePlayGames.BasicApi { internal static class Namespace { } }
namespace FyberPlugin { internal static class Namespace { } }

namespace Facebook.Unity
{
    public interface ILoginResult { }
    /// <summary>
    /// CurrentAccessToken is never assigned in this stub, so it stays null, whereas the Facebook
    /// SDK holds the token of the logged-in user there.
    /// </summary>
    public class AccessToken { public static AccessToken CurrentAccessToken { get; } public string UserId; }
    /// <summary>
    /// IsLoggedIn is fixed at false in this stub, while in the Facebook SDK it turns true once a
    /// user has logged in.
    /// </summary>
    public static class FB { public static bool IsLoggedIn { get { return false; } } }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest { public class Builder { public AdRequest Build() { return new AdRequest(); } } }
    public class Reward : EventArgs { public string Type; public double Amount; }

    // Rewarded video: loads at once; shown, it plays to the end and reports the reward.
    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; internal set; } = new RewardBasedVideoAd();
        bool loaded;
        public event EventHandler<Reward> OnAdRewarded;
        public void LoadAd(AdRequest request, string adUnitId) { loaded = true; }
        public bool IsLoaded() { return loaded; }
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("Ads: rewarded video played to the end");
            OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
        }
    }

    public class InterstitialAd
    {
        bool loaded;
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() { return loaded; }
        public void Show() { if (loaded) Debug.Log("Ads: interstitial shown"); loaded = false; }
    }
}

public class UniRate
{
    public delegate void OnUserAttemptToRateDelegate();
    public static UniRate Instance { get; internal set; } = new UniRate();
    public event OnUserAttemptToRateDelegate OnUserAttemptToRate;
    public void PromptIfNetworkAvailable() { Debug.Log("UniRate: rating prompt"); }
    public void RateIfNetworkAvailable()
    {
        Debug.Log("UniRate: rate the game");
        OnUserAttemptToRate?.Invoke();
    }
}

public class MobileNativeMessage
{
    public MobileNativeMessage(string title, string message) { Debug.Log("Message: " + title + " - " + message); }
}
