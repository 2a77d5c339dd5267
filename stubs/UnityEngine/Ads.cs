// Stand-in for the ad plug-ins the game uses (Nend: NendUnityPlugin.*, Google Mobile Ads: GoogleMobileAds.Api).
// No ad network: banners print when shown or hidden; a rewarded video loads and, when shown, rewards and
// closes as a test ad does; StandIn.AdFails makes every video fail to load; a Nend video needs its spot id and key.
using System;
using UnityEngine;

namespace NendUnityPlugin.Common
{
    /// <summary>
    /// Every event is raised synchronously inside the call that causes it, so handlers run before
    /// Show, IsLoaded or LoadAd returns, unlike the real plug-ins, which report loads later. A Nend
    /// video that is set to fail reads as not loaded once it has reported its failure.
    /// </summary>
    public class NendAdErrorEventArgs : EventArgs { }
}

namespace NendUnityPlugin.AD
{
    public class NendAdBanner : MonoBehaviour
    {
        public event EventHandler<NendUnityPlugin.Common.NendAdErrorEventArgs> AdFailedToReceive;
        public event EventHandler AdReceived;
        public void Show() { Console.WriteLine("[ad] nend banner shown"); AdReceived?.Invoke(this, EventArgs.Empty); }
        public void Hide() { Console.WriteLine("[ad] nend banner hidden"); }
    }
}

namespace NendUnityPlugin.AD.Video
{
    public delegate void NendAdVideoCallback(NendAdVideo instance);
    public delegate void NendAdVideoError(NendAdVideo instance, int errorCode);
    public delegate void NendAdVideoRewarded(NendAdVideo instance, NendAdRewardedItem rewardedItem);

    public class NendAdRewardedItem { }

    public class NendAdVideo
    {
        bool m_loading;
        public event NendAdVideoError AdFailedToLoad;
        public event NendAdVideoCallback AdFailedToPlay;
        public event NendAdVideoCallback AdClosed;
        public event NendAdVideoRewarded Rewarded;

        // 読み込みの結果は次に聞かれたときに届く
        public void Load() { m_loading = true; }
        public bool IsLoaded()
        {
            if (m_loading && StandIn.AdFails)
            {
                m_loading = false;
                AdFailedToLoad?.Invoke(this, 204);
            }
            return m_loading;
        }
        public void Show()
        {
            m_loading = false;
            Console.WriteLine("[ad] nend rewarded video played to the end");
            Rewarded?.Invoke(this, new NendAdRewardedItem());
            AdClosed?.Invoke(this);
        }
    }

    public class NendAdRewardedVideo : NendAdVideo
    {
        // スポット ID か API キーがないと作れない
        public static NendAdRewardedVideo NewVideoAd(string spotId, string apiKey)
        {
            if (string.IsNullOrEmpty(spotId) || string.IsNullOrEmpty(apiKey)) throw new ArgumentException("spot id and api key are needed");
            return new NendAdRewardedVideo();
        }
    }
}

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>
        /// Initialize does nothing here, and AddTestDevice ignores its argument.
        /// </summary>
        public static void Initialize(string appId) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs { }

    public class BannerView
    {
        readonly AdPosition m_position;
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { m_position = position; }
        public void LoadAd(AdRequest request) { Console.WriteLine("[ad] google banner " + m_position + " shown"); }
        public void Destroy() { Console.WriteLine("[ad] google banner " + m_position + " hidden"); }
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; internal set; } = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            if (StandIn.AdFails) OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "no fill" });
            else OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }
        public void Show()
        {
            Console.WriteLine("[ad] google rewarded video played to the end");
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
