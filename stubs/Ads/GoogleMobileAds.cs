// Stand-in for the GoogleMobileAds plug-in (the ad network): requests load and report their
// events; nothing is shown (a shown ad is announced and closes at once) and no reward is ever
// granted by the stand-in itself.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class CustomNativeEventArgs : EventArgs { }

    public class Reward : EventArgs { }

    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public readonly int Width, Height;

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }
    }

    /// <summary>An ad of one unit id: loading reports loaded (failed for no id).</summary>
    public abstract class Ad
    {
        protected readonly string unit;

        protected Ad(string adUnitId) { unit = adUnitId; }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public void LoadAd(AdRequest request)
        {
            if (string.IsNullOrEmpty(unit))
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "no ad unit id" });
            else
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        protected void Announce(string what) { Debug.Log("[ads] " + GetType().Name + " " + unit + " " + what); }
    }

    public class BannerView : Ad
    {
        bool visible;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId) { }

        public void Show()
        {
            if (!visible)
                Announce("shown (nothing is drawn)");
            visible = true;
        }

        public void Hide()
        {
            if (visible)
                Announce("hidden");
            visible = false;
        }
    }

    /// <summary>A full-screen ad: showing it opens and closes it at once.</summary>
    public abstract class FullScreenAd : Ad
    {
        protected FullScreenAd(string adUnitId) : base(adUnitId) { }

        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        public void Show()
        {
            Announce("opened and closed (nothing is shown)");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class InterstitialAd : FullScreenAd
    {
        public InterstitialAd(string adUnitId) : base(adUnitId) { }
    }

    public class RewardedAd : FullScreenAd
    {
        public RewardedAd(string adUnitId) : base(adUnitId) { }

        /// <summary>Never raised by the stand-in: nobody watches.</summary>
        public event EventHandler<Reward> OnUserEarnedReward;
    }
}

namespace GoogleMobileAds.Api.Mediation
{
    public abstract class MediationExtras
    {
        public abstract string AndroidMediationExtraBuilderClassName { get; }
    }
}

namespace GoogleMobileAds.Api.Mediation.Vungle
{
    public abstract class VungleMediationExtras : MediationExtras { }
}
