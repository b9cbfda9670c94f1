// Stand-in for the Google Mobile Ads SDK's RewardBasedVideoAd, raising its events on later frames
// as a network would: LoadAd -> OnAdLoaded 60 frames (one second) later; Show -> OnAdOpening,
// OnAdStarted, OnAdRewarded with the stand-in ad unit's reward (Type "coin", Amount 2: the
// double-coin unit) and OnAdClosed on the following frames. No ad fails or leaves the application.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd s_Instance;
        public static RewardBasedVideoAd Instance => s_Instance ??= new RewardBasedVideoAd();

#pragma warning disable CS0067 // raised by a real network only: failures and leaving the app
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore CS0067

        bool m_Loaded;

        RewardBasedVideoAd() { }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Engine.Schedule(60, () =>
            {
                m_Loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded() => m_Loaded;

        public void Show()
        {
            if (!m_Loaded) return;
            m_Loaded = false;
            Engine.Schedule(1, () => OnAdOpening?.Invoke(this, EventArgs.Empty));
            Engine.Schedule(2, () => OnAdStarted?.Invoke(this, EventArgs.Empty));
            Engine.Schedule(3, () => OnAdRewarded?.Invoke(this, new Reward { Type = "coin", Amount = 2 }));
            Engine.Schedule(4, () => OnAdClosed?.Invoke(this, EventArgs.Empty));
        }

        /// <summary>Forgets the instance and its handlers (EngineHost.TearDown).</summary>
        internal static void ResetForTest() => s_Instance = null;
    }
}
