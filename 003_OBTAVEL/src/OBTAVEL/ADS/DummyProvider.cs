/*
 * Stands in for a real ad network inside the Unity editor. On Init it reports every ad kind as
 * ready, and availability simply follows ads_enabled. Show calls only change visibility flags.
 * OnGUI draws placeholder banner and native rectangles, plus full-screen buttons for interstitial
 * and rewarded ads, and clicking those buttons raises the closed and completed events a real
 * network would send. Outside the editor, Create returns null and OnGUI draws nothing.
 */
using System;
using UnityEngine;
using OBTAVEL;

namespace OBTAVEL.ADS
{
	[AddComponentMenu("")]
	public class DummyProvider : MonoBehaviour, IAdProvider
	{
		public event Action<AdNetwork, bool> OnBannerEvent;
		public event Action<AdNetwork, bool> OnNativeEvent;
		public event Action<AdNetwork, bool> OnInterstitialEvent;
		public event Action<AdNetwork, bool> OnRewardedEvent;
		public event Action<string, bool> OnMessageLogged;
		public event Action OnInterstitialClosed;
		public event Action OnInterstitialShown;
		public event Action OnBannerReadyChanged;
		public event Action OnNativeReadyChanged;
		public event Action OnRewardedShown;
		public event Action OnRewardedClosed;
		public event Action OnRewardedCompleted;

		bool rewarded_visible, interstitial_visible, banner_visible, native_visible;
		protected AdSize banner_size = AdSize.Standard_banner_320x50;
		protected AdSize native_size = AdSize.Native_banner_minimal_320x80;
		protected AdPosition banner_position = AdPosition.BottomCenter;
		protected AdPosition native_position = AdPosition.BottomCenter;
		protected bool ads_enabled = true;
		[NonSerialized]string[] necessary_params = new string[0];
		[NonSerialized]AdNetwork net = AdNetwork.DUMMY;

		public void OnGUI()
		{
			// Drawing and the close buttons exist only in the editor; elsewhere the flags change
			// but nothing is shown or closed.
			if (Application.isEditor)
			{
				if(banner_visible)
				{
					AdUtils.DrawBannerRectGUI(banner_size, banner_position, 0, default(Color), "BANNER_AD ");
				}
				
				if(native_visible)
				{
					AdUtils.DrawBannerRectGUI(native_size, native_position, 0, default(Color), "NATIVE_AD ");
				}

				if (interstitial_visible)
				{
					// One button covers the whole screen, so any click closes the interstitial.
					// The flag is cleared before the event, so a handler that shows another
					// interstitial sets it again.
					if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), "Close\n\ninterstitial"))
					{
						interstitial_visible = false;
						InterstitialClosed();
					}
				}

				if (rewarded_visible)
				{
					// The screen is split in halves: the top closes without a reward, and the
					// bottom raises completed and then closed, the order listeners get for a
					// finished rewarded ad.
					if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height*0.5f), "Close\n\nrewarded"))
					{
						rewarded_visible = false;
						RewardedClosed();
					}
					if (GUI.Button(new Rect(0, Screen.height*0.5f, Screen.width, Screen.height*0.5f), "Complete\n\nrewarded"))
					{
						rewarded_visible = false;
						RewardedComplete();
						RewardedClosed();
					}
				}
			}
		}

		public static DummyProvider Create()
		{
			if (Application.isEditor)
			{
				var go = new GameObject("DummyProvider", new Type[] { typeof(DummyProvider) });
				// DontDestroyOnLoad keeps the provider object alive across scene loads, so its
				// event subscribers stay attached.
				GameObject.DontDestroyOnLoad(go);
				return go.GetComponent<DummyProvider>();
			}
			return null;
		}

		private void InterstitialClosed()
		{
			OnInterstitialClosed?.Invoke();
		}

		private void RewardedComplete()
		{
			OnRewardedCompleted?.Invoke();
		}

		private void RewardedClosed()
		{
			OnRewardedClosed?.Invoke();
		}

		public string ToString() { return GetNetworkType().ToString(); }

		protected void LogMessage(string message, bool error = false)
		{
			OnMessageLogged?.Invoke(this.GetType()+" "+message, error);
		}

		public void DisableAds()
		{
			// Only banner and native are hidden; an interstitial or rewarded placeholder already
			// showing stays until its button is clicked.
			banner_visible = native_visible = ads_enabled = false;
		}

		public void EnableAds()
		{
			ads_enabled = true;
			// Raising both ready-changed events lets listeners query IsBannerAdAvailable and
			// IsNativeAdAvailable again, which now return true.
			OnBannerReadyChanged?.Invoke();
			OnNativeReadyChanged?.Invoke();
		}

		public virtual AdNetwork GetNetworkType()
		{
			 return net;
		}			

		public virtual string[] GetNecessaryParams()
		{
			 return necessary_params;	 
		}

		public virtual void SetRequestInterval(float interval)
		{
		}

		public void Init(bool ads_enabled, bool children_tagged, bool for_families, bool non_personalized, object settings)
		{
			this.ads_enabled = ads_enabled;
			LogMessage("Initializing with ads_enabled="+this.ads_enabled+", tagged_for_children="+children_tagged+", is_designed_for_families="+for_families+", non_personalized="+non_personalized);
			// Every ad kind is reported ready under the DUMMY network, whatever the ads_enabled
			// argument was.
			OnBannerEvent?.Invoke(net, true);
			OnNativeEvent?.Invoke(net, true);
			OnInterstitialEvent?.Invoke(net, true);
			OnRewardedEvent?.Invoke(net, true);
		}

		public string GetMediationAdapterClassName(BannerAdType type)
		{
			return "Dummy";
		}

		public bool IsBannerAdAvailable()
		{
			return ads_enabled;
		}

		public void RefreshBannerAd(AdPosition ad_pos, AdSize ad_size)
		{
			banner_position = ad_pos;
			banner_size = ad_size;
		}

		public void ShowBannerAd(bool show)
		{
			if (show)
			{
				ShowBanner();
			}
			else
			{
				HideBanner();
			}
		}

		protected void ShowBanner()
		{
			// This is an assignment, not a comparison: visibility becomes ads_enabled, and the log
			// line is written only when it became true.
			if (banner_visible = ads_enabled)
			{
				LogMessage("ShowBanner");
			}
		}

		protected void HideBanner()
		{
			LogMessage("HideBanner");
			banner_visible = false;
		}


		public bool IsInterstitialAdAvailable()
		{
			return ads_enabled;
		}

		public bool ShowInterstitialAd()
		{
			LogMessage("ShowInterstitialAd");
			// The shown event fires before the ads_enabled check, so listeners hear it even when
			// ads are disabled and the call returns false.
			InterstitialShown();
			return interstitial_visible = ads_enabled;
		}

		private void InterstitialShown()
		{
			OnInterstitialShown?.Invoke();
		}

		public bool ShowRewardedAd()
		{
			LogMessage("ShowRewardedAd");
			RewardedShown();
			// Unlike interstitials, the rewarded placeholder appears whether or not ads are
			// enabled, and the call always returns true.
			return rewarded_visible = true;
		}

		private void RewardedShown()
		{
			OnRewardedShown?.Invoke();
		}


		public bool IsNativeAdAvailable()
		{
			return ads_enabled;
		}

		public void ShowNativeAd(bool show)
		{
			if(show)
			{
				ShowNativeAd();
			}
			else
			{
				HideNativeAd();
			}
		}

		public void RefreshNativeAd(AdPosition ad_pos, AdSize ad_size)
		{
			native_position = ad_pos;
			native_size = ad_size;
		}

		protected void ShowNativeAd()
		{
			// Same assignment pattern as ShowBanner: visibility follows ads_enabled.
			if (native_visible = ads_enabled)
			{
				LogMessage("ShowNativeAd");
			}
		}

		protected void HideNativeAd()
		{
			LogMessage("HideNativeAd");
			native_visible = false;
		}
	}

}
