// Stand-in for the Google Mobile Ads Unity plugin (GoogleMobileAds.Api, the API with RewardBasedVideoAd):
// loads finish at once; a shown ad opens,
// rewards (unless MobileAds.SkipReward is set by a test) and closes at once. Nothing is drawn; requests are logged.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        // Test hooks.
        public static bool SkipReward = false;

        /// <summary>
        /// The app id is ignored and nothing starts; the real call initialises the ads SDK before
        /// any ad loads.
        /// </summary>
        public static void Initialize(string appId)
        {
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static AdSize SmartBanner = new AdSize();
        public static AdSize MediumRectangle = new AdSize();
    }

    public enum AdPosition
    {
        Bottom
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
    }

    public class BannerView
    {
        /// <summary>
        /// Never raised in this stub, so the game's failure handling never runs; the real banner
        /// raises it when a load fails.
        /// </summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        private string m_AdUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            m_AdUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("AdMob: banner requested " + m_AdUnitId);
        }

        public void Show()
        {
            Debug.Log("AdMob: banner shown " + m_AdUnitId);
        }

        public void Hide()
        {
        }

        public void Destroy()
        {
        }
    }

    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdClosed;

        private string m_AdUnitId;
        private bool m_bLoaded;

        public InterstitialAd(string adUnitId)
        {
            m_AdUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            m_bLoaded = true;
        }

        public bool IsLoaded()
        {
            return m_bLoaded;
        }

        public void Show()
        {
            Debug.Log("AdMob: interstitial shown " + m_AdUnitId);
            m_bLoaded = false;
            if (OnAdClosed != null)
            {
                OnAdClosed(this, EventArgs.Empty);
            }
        }

        public void Destroy()
        {
        }
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance = new RewardBasedVideoAd();

        /// <summary>
        /// Never raised here either; the real rewarded video raises it when a load fails, and
        /// IsLoaded then stays false.
        /// </summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        private bool m_bLoaded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            m_bLoaded = true;
        }

        public bool IsLoaded()
        {
            return m_bLoaded;
        }

        public void Show()
        {
            Debug.Log("AdMob: rewarded video shown");
            m_bLoaded = false;
            if (OnAdOpening != null)
            {
                OnAdOpening(this, EventArgs.Empty);
            }
            if (MobileAds.SkipReward == false && OnAdRewarded != null)
            {
                OnAdRewarded(this, new Reward());
            }
            if (OnAdClosed != null)
            {
                OnAdClosed(this, EventArgs.Empty);
            }
        }
    }
}
