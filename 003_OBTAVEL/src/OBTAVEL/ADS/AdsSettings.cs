using UnityEngine;
using System.Collections.Generic;
using OBTAVEL;

namespace OBTAVEL.ADS
{
	public static class AdsSettings
	{
		public static void Init()
		{
			LogMessage("AdsSettings initializing");
#if !NO_ADS
			LoadSavedParams();
#endif
		}

		public static void LoadSavedParams()
		{
			LoadInitialParams();
			LoadProvidersOrder();
		}

		private static AdNetwork[] providers_order;

		private static Dictionary<string, string> InitialParams = new Dictionary<string, string>();

		private static void LoadInitialParams()
		{
			var provider_settings = OBTAVELSettings.settings.ads_provider_settings;
			if (provider_settings != null)
			{
				for (int i = 0; i < provider_settings.Length; i++)
				{
					SetInitialParam(provider_settings[i].param, provider_settings[i].value);
				}
			}
		}

		private static void SetInitialParam(string key, string val)
		{
			if (string.IsNullOrEmpty(val) == false)
			{
				if (InitialParams.ContainsKey(key)) InitialParams[key] = val;
				else InitialParams.Add(key, val);
			}
		}

		private static void LoadProvidersOrder()
		{
			providers_order = OBTAVELSettings.settings.providers_order;
		}

		private static void LogMessage(string message, bool error = false)
		{
			AdsManager.LogMessage("AdsSettings: "+message, error);
		}
		
		public static AdNetwork[] GetProvidersList()
		{
			return providers_order;
		}

		private static string GetLocalParam(string key)
		{
			return PlayerPrefs.GetString(key, string.Empty);
		}

		const string HOME_BANNER = "";
		const string HOME_INTERSTITIAL = "";
		const string ADMOB_BANNER_DEMO = "";
		const string ADMOB_INTERSTITIAL_DEMO = "";

		public static Dictionary<string, string> GetSettings(string[] _params)
		{
			var dic = new Dictionary<string, string>();
			for (int i = 0; i < _params.Length; i++)
			{
				string param = _params[i];
				string val = null;

				if(InitialParams.TryGetValue(param, out val) == false)
				{
					LogMessage("no settings found for param "+param);
				}
				val = CheckForCanstants(param, val);

				if (string.IsNullOrEmpty(val) == false) dic.Add(_params[i], val);
			}
			
			return dic;
		}

		private static string CheckForCanstants(string param, string val)
		{
			if (val != null)
			{
				switch (val)
				{
					case "HOME":
						val = GetHomeSetting(param);
						break;

					case "DEMO":
						val = GetDemoSetting(param);
						break;
				}
			}
			return val;
		}

		private static string GetDemoSetting(string param)
		{
			string val = null;
			if (IsBannerParam(param)) val = ADMOB_BANNER_DEMO;
			else if (IsInterstitialParam(param)) val = ADMOB_INTERSTITIAL_DEMO;
			return val;
		}

		private static string GetHomeSetting(string param)
		{
			string val = null;
			if (IsBannerParam(param)) val = HOME_BANNER;
			else if (IsInterstitialParam(param)) val = HOME_INTERSTITIAL;
			return val;
		}

		private static bool IsBannerParam(string param)
		{
			bool is_banner = false;
			switch (param)
			{
				case "GOOGLEADS_BANNER_ID":
				case "NEATPLUG_BANNER_ID":
				case "MIDGAD_BANNER_ID":
				case "HIGHGAD_BANNER_ID":
				case "HOMEADS_BANNER_ID":
					is_banner = true;
					break;
			}
			return is_banner;
		}

		private static bool IsInterstitialParam(string param)
		{
			bool is_interstitial = false;
			switch (param)
			{
				case "GOOGLEADS_INTERSTITIAL_ID":
				case "NEATPLUG_INTERSTITIAL_ID":
				case "MIDGAD_INTERSTITIAL_ID":
				case "HIGHGAD_INTERSTITIAL_ID":
				case "HOMEADS_INTERSTITIAL_ID":
					is_interstitial = true;
					break;
			}
			return is_interstitial;
		}

		private static void SetLocalParam(string key, string value)
		{
			LogMessage("Setting param "+key+" = "+value);
			PlayerPrefs.SetString (key, value);
			NextFrameCall.SavePrefs ();
		}

		public static void ReadFromString(this float target, string val)
		{
			float _float;
			float.TryParse(val, out _float);
		}

		public static void ReadFromString(this bool target, string val)
		{
			if (string.IsNullOrEmpty(val) == false)
			{
				bool _bool;
				bool.TryParse(val, out _bool);
			}
		}

		public static void ReadFromString(this int target, string val)
		{
			if (string.IsNullOrEmpty(val) == false)
			{
				int _int;
				int.TryParse(val, out _int);
			}
		}
	}
}
