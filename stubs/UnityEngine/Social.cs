// Stand-in for Unity's Social API: sign-in succeeds for the user id in PLAY_GAMES_USER_ID and fails without it.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile { string userName { get; } string id { get; } }
    public interface ILocalUser : IUserProfile { void Authenticate(Action<bool> callback); }
    public interface ISocialPlatform { ILocalUser localUser { get; } }

    internal class LocalUser : ILocalUser
    {
        public string id { get; private set; }
        public string userName { get { return id; } }
        public void Authenticate(Action<bool> callback)
        {
            id = Environment.GetEnvironmentVariable("PLAY_GAMES_USER_ID");
            bool ok = !string.IsNullOrEmpty(id);
            Debug.Log("Social: sign-in " + (ok ? "succeeded for " + id : "failed (no PLAY_GAMES_USER_ID)"));
            callback(ok);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static readonly SocialPlatforms.ILocalUser user = new SocialPlatforms.LocalUser();
        public static SocialPlatforms.ILocalUser localUser { get { return user; } }
        public static SocialPlatforms.ISocialPlatform Active { get { return GooglePlayGames.PlayGamesPlatform.Instance; } }
        /// <summary>
        /// Unlike Unity, which passes the score to the active platform, this stub only logs it and
        /// always reports success.
        /// </summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("Social: score " + score + " reported to " + board);
            callback(true);
        }
    }
}

namespace UnityEngine.UI { internal static class Namespace { } }
namespace UnityEngine.EventSystems { internal static class Namespace { } }
namespace UnityEngine.Advertisements { internal static class Namespace { } }

namespace UnityEngine.Monetization
{
    // Stand-in for Unity Ads' Monetization: ready when the rewarded video is loaded.
    public static class Monetization
    {
        /// <summary>
        /// The placement id is ignored.
        /// </summary>
        public static bool IsReady(string placementId) { return GoogleMobileAds.Api.RewardBasedVideoAd.Instance.IsLoaded(); }
    }
}
