/*
 * Shared base for ad network adapters implementing IAdProvider. It keeps the ready, loading and
 * visibility flags for banner, interstitial, rewarded and native ads, and leaves network-specific
 * work (network type, parameter names, Request*, Show and Hide) to overrides that throw
 * NotImplementedException here. Init stores the consent flags and passes the settings dictionary
 * to ProcessParams, which reads each ad unit id under the key from the matching Get*Param and
 * starts a forced load for each id found. Subclasses report load results through the *ReadyChanged
 * methods, which raise events and re-request a lost ad either at once or after request_interval
 * seconds.
 */
using System;
using System.Collections.Generic;

namespace OBTAVEL
{
	public class AdProviderBase : ADS.IAdProvider
	{
		public virtual event Action<ADS.AdNetwork, bool> OnBannerEvent;
		public virtual event Action<ADS.AdNetwork, bool> OnNativeEvent;
		public virtual event Action<ADS.AdNetwork, bool> OnInterstitialEvent;
		public virtual event Action<ADS.AdNetwork, bool> OnRewardedEvent;
		public virtual event Action<string> OnEventOccured;
		public virtual event Action<string, bool> OnMessageLogged;
		public virtual event Action OnInterstitialClosed;
		public virtual event Action OnInterstitialShown;
		public virtual event Action OnBannerReadyChanged;
		public virtual event Action OnNativeReadyChanged;
		public virtual event Action OnRewardedShown;
		public virtual event Action OnRewardedClosed;
		public virtual event Action OnRewardedCompleted;

		public virtual string ToString() { return GetNetworkType().ToString(); }

		protected bool ads_enabled = true;
		protected bool tagged_for_children = true;
		protected string banner_id = string.Empty;
		protected string interstitial_id = string.Empty;
		protected string native_id = string.Empty;
		protected string rewarded_id = string.Empty;
		protected bool banner_ready;
		protected bool interstitial_ready;
		protected bool rewarded_ready;
		protected bool native_ready;
		protected bool non_personalized;
		protected bool is_designed_for_families;
		protected bool native_loading;
		protected bool rewarded_loading;
		protected bool banner_loading;
		protected bool interstitial_loading;
		protected bool banner_visible;
		protected bool native_visible;
		protected float request_interval = 10f;
		protected float last_banner_request;
		protected float last_interstitial_request;
		protected float last_native_request;
		protected float last_rewarded_request;
		/// <summary>
		/// True once request_interval seconds have passed since last_time. For example, with
		/// interval 10, a last request at 3s and Time.time at 8s, 5 &lt; 10 gives false, so the
		/// caller schedules a delayed load instead.
		/// </summary>
		protected virtual bool CanRequestAd(float last_time)
		{
			return UnityEngine.Time.time-last_time >= request_interval;
		}

		protected virtual void LogMessage(string message, bool error = false)
		{
			OnMessageLogged?.Invoke(this.GetType()+" "+message, error);
		}

		protected virtual void LogEvent(string message)
		{
			// The network name is prefixed and spaces become underscores, so network X with
			// "banner loaded" gives "X_banner_loaded".
			string event_name = GetNetworkType().ToString()+"_"+message;
			event_name = event_name.Replace(' ', '_');
			OnEventOccured?.Invoke(event_name);
		}

		public virtual void DisableAds()
		{
			ads_enabled = false;
			throw new NotImplementedException();
		}

		public virtual void EnableAds()
		{
			ads_enabled = true;
			throw new NotImplementedException();
		}

		public virtual ADS.AdNetwork GetNetworkType()
		{
			throw new NotImplementedException();
		}

		protected virtual string GetBannerParam()
		{
			throw new NotImplementedException();
		}

		protected virtual string GetInterstitialParam()
		{
			throw new NotImplementedException();
		}

		protected virtual string GetNativeParam()
		{
			throw new NotImplementedException();
		}

		protected virtual string GetRewardedParam()
		{
			throw new NotImplementedException();
		}

		public virtual string[] GetNecessaryParams()
		{
			throw new NotImplementedException();
		}

		public virtual void SetRequestInterval(float interval)
		{
			request_interval = interval;
		}

		public virtual void Init(bool ads_enabled, bool children_tagged, bool for_families, bool non_personalized, object settings)
		{
			this.non_personalized = non_personalized;
			tagged_for_children = children_tagged;
			is_designed_for_families = for_families;
			this.ads_enabled = ads_enabled;
			LogMessage("Initializing with ads_enabled="+this.ads_enabled+", tagged_for_children="+tagged_for_children+", is_designed_for_families="+is_designed_for_families);
			// ads_enabled must already be set here, because the loads started by ProcessParams
			// check it.
			ProcessParams(settings);
		}

		protected virtual void ProcessParams(object settings)
		{
			// A settings object that is not a Dictionary<string, string> becomes null, and then no
			// ad kind is loaded.
			var dic = (settings as Dictionary<string, string>);
			LogMessage("Processing params: " + dic.ConvertToString());
			if (dic != null)
			{
				// TryGetValue sets the out field to null when the key is missing, so any earlier
				// id is cleared. A later Load* call then sees an empty id and only logs an error.
				if (dic.TryGetValue(GetBannerParam(), out banner_id))
				{
					LogMessage("banner initialized");
					// The load is forced, so the request goes out even if a load is already marked
					// as in progress.
					LoadBanner(true);
				}
				if(dic.TryGetValue(GetInterstitialParam(), out interstitial_id))
				{
					LogMessage("interstitial initialized");
					LoadInterstitial(true);
				}
				if(dic.TryGetValue(GetRewardedParam(), out rewarded_id))
				{
					LogMessage("rewarded initialized");
					LoadRewardedVideoAd(true);
				}
				if(dic.TryGetValue(GetNativeParam(), out native_id))
				{
					LogMessage("native_ad initialized");
					LoadNativeAd(true);
				}
			}
		}

		protected virtual string GetBannerID()
		{
			return banner_id;
		}

		protected virtual string GetInterstitialID()
		{
			return interstitial_id;
		}

		protected virtual string GetNativeID()
		{
			return native_id;
		}

		protected virtual string GetRewardedID()
		{
			return rewarded_id;
		}

		public virtual string GetMediationAdapterClassName(BannerAdType type)
		{
			return string.Empty;
		}

		protected virtual void RequestBanner(string id, bool forse)
		{
			throw new NotImplementedException();
		}

		protected virtual void LoadBanner(bool forse = false)
		{
			LogMessage("LoadBanner, force = "+forse+", banner_loading = "+banner_loading);

			// A non-forced call while a load is pending does nothing except the hide below. With
			// ads disabled, no request is made and nothing is logged.
			if (!banner_loading || forse)
			{
				var id = GetBannerID();
				if (ads_enabled)
				{
					if (string.IsNullOrEmpty(id) == false)
					{
						RequestBanner(id, forse);
					}
					else
					{
						LogMessage("BannerRequestError empty id", true);
					}
				}
			}

			// This runs on every path, so each load leaves the banner hidden until ShowBanner is
			// called again.
			HideBanner();
		}

		public virtual bool IsBannerAdAvailable()
		{
			return banner_ready;
		}

		public virtual void RefreshBannerAd(ADS.AdPosition ad_pos, ADS.AdSize ad_size)
		{
			throw new NotImplementedException();
		}

		public virtual void ShowBannerAd(bool show)
		{
			if(show)
			{
				ShowBanner();
			}
			else
			{
				HideBanner();
			}
		}

		protected virtual void ShowBanner()
		{
			throw new NotImplementedException();
		}

		protected virtual void HideBanner()
		{
			throw new NotImplementedException();
		}

		protected virtual void BannerReadyChanged(bool ready, bool force_load = false)
		{
			// was_ready is read before the overwrite, to tell a lost ad from a failed load.
			bool was_ready = banner_ready;
			banner_ready = ready;
			banner_loading = false;
			
			OnBannerReadyChanged?.Invoke();
			OnBannerEvent?.Invoke(GetNetworkType(),ready);
			if (!ready)
			{
				// An ad that was ready and is now gone, or a forced reload, is re-requested at
				// once. A failed load inside the throttle window waits request_interval seconds,
				// so repeated failures retry about once per interval.
				if (force_load || was_ready || CanRequestAd(last_banner_request))
				{
					LoadBanner();
				}
				else
				{
					DelayedCallHandler.DelayedCall(() => { LoadBanner(); }, request_interval);
				}
			}
		}

		protected virtual void RequestInterstitial(string id, bool forse)
		{
			throw new NotImplementedException();
		}

		protected virtual void LoadInterstitial(bool forse = false)
		{
			if (!interstitial_loading || forse)
			{
				var id = GetInterstitialID();
				if (ads_enabled)
				{
					if (string.IsNullOrEmpty(id) == false)
					{
						RequestInterstitial(id, forse);
					}
					else
					{
						LogMessage("InterstitialRequestError empty id", true);
					}
				}
			}
		}

		public virtual bool ShowInterstitialAd()
		{
			throw new NotImplementedException();
		}

		protected virtual void InterstitialReadyChanged(bool ready)
		{
			bool was_ready = interstitial_ready;
			interstitial_ready = ready;
			interstitial_loading = false;
			// Unlike banner and native, no argument-less ready-changed event is raised for
			// interstitials; listeners get only OnInterstitialEvent.
			OnInterstitialEvent?.Invoke(GetNetworkType(),ready);
			if (!ready)
			{
				if (was_ready || CanRequestAd(last_interstitial_request))
				{
					LoadInterstitial();
				}
				else
				{
					DelayedCallHandler.DelayedCall(() => { LoadInterstitial(); }, request_interval);
				}
			}
		}

		protected virtual void InterstitialShown()
		{
			OnInterstitialShown?.Invoke();
		}

		protected virtual void InterstitialClosed()
		{
			OnInterstitialClosed?.Invoke();
		}

		protected virtual void RequestRewardedAd(string id, bool forse)
		{
			throw new NotImplementedException();
		}

		protected virtual void LoadRewardedVideoAd(bool forse = false)
		{
			// This path has no ads_enabled check, so rewarded ads are requested even while ads are
			// disabled.
			if (!rewarded_loading || forse)
			{
				var id = GetRewardedID();
				if (string.IsNullOrEmpty(id) == false)
				{
					RequestRewardedAd(id, forse);
				}
				else
				{
					LogMessage("RewardedRequestError empty id", true);
				}
			}
		}

		public virtual bool ShowRewardedAd()
		{
			throw new NotImplementedException();
		}

		protected virtual void RewardedReadyChanged(bool ready)
		{
			bool was_ready = rewarded_ready;
			rewarded_ready = ready;
			rewarded_loading = false;
			OnRewardedEvent?.Invoke(GetNetworkType(),ready);
			if (!ready)
			{
				if (was_ready || CanRequestAd(last_rewarded_request))
				{
					LoadRewardedVideoAd();
				}
				else
				{
					DelayedCallHandler.DelayedCall(() => { LoadRewardedVideoAd(); }, request_interval);
				}
			}
		}

		protected virtual void RewardedShown()
		{
			OnRewardedShown?.Invoke();
		}

		protected virtual void RewardedClosed()
		{
			OnRewardedClosed?.Invoke();
		}

		protected virtual void RewardedCompleted()
		{
			OnRewardedCompleted?.Invoke();
		}

		public virtual bool IsNativeAdAvailable()
		{
			return native_ready;
		}

		protected virtual void RequestNativeAd(string id, bool forse)
		{
			throw new NotImplementedException();
		}

		protected virtual void OnNativeRequestError(string id)
		{
			LogMessage("NativeRequestError empty id", true);
		}

		/// <summary>
		/// This parameterless overload can be passed as a method group to
		/// DelayedCallHandler.DelayedCall in NativeReadyChanged.
		/// </summary>
		protected void LoadNativeAd()
		{
			LoadNativeAd(false);
		}

		protected virtual void LoadNativeAd(bool forse)
		{
			if (!native_loading || forse)
			{
				var id = GetNativeID();
				if (ads_enabled)
				{
					if (string.IsNullOrEmpty(id) == false)
					{
						RequestNativeAd(id, forse);
					}
					else
					{
						// A missing id goes through an overridable hook rather than a direct log
						// call, so a subclass can react to it.
						OnNativeRequestError(id);
					}
				}
			}

			// As with banners, every load call leaves the native ad hidden.
			HideNativeAd();
		}

		public virtual void ShowNativeAd(bool show)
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

		public virtual void RefreshNativeAd(ADS.AdPosition ad_pos, ADS.AdSize ad_size)
		{
			// The new position and size are not stored here. Marking the ad not ready with
			// force_load triggers an immediate LoadNativeAd, which hides it, and the check below
			// hides it again if it was not visible.
			NativeReadyChanged(false, true);
			if (native_visible == false) HideNativeAd();
		}

		protected virtual void ShowNativeAd()
		{
			throw new NotImplementedException();
		}

		protected virtual void HideNativeAd()
		{
			throw new NotImplementedException();
		}

		protected virtual void NativeReadyChanged(bool ready, bool force_load = false)
		{
			bool was_ready = native_ready;
			native_ready = ready;
			native_loading = false;
			OnNativeEvent?.Invoke(GetNetworkType(),ready);
			OnNativeReadyChanged?.Invoke();
			if (!ready)
			{
				if (force_load || was_ready || CanRequestAd(last_native_request))
				{
					LoadNativeAd();
				}
				else
				{
					// The method group binds to the parameterless overload, so the delayed retry
					// loads without force.
					DelayedCallHandler.DelayedCall(LoadNativeAd, request_interval);
				}
			}
		}
	}

}
