/*
 * Defines the abstract ScriptableObject that holds the project's settings: billing products, ad
 * providers and their order, audio groups, analytics ids, scene loading, localization, asset
 * bundle storage and screenshot options. OBTAVELSettings loads one instance and shares it as
 * OBTAVELSettings.settings. Three getters (products_SKU, ads_provider_settings, providers_order)
 * choose the Android or iOS array through EditorOBTAVELSettings.GetTargetPlatform(). Outside the
 * editor, those getters also set the other platform's array to null. The version getters turn
 * custom_global_assets_version into the number and folder name that PathInfo puts into bundle
 * paths.
 */
using OBTAVEL.ADS;
using OBTAVEL.Audio;
using OBTAVEL.IAP;
using OBTAVEL.SceneManagement;
using UnityEngine;
using UnityEngine.Serialization;

namespace OBTAVEL
{
    public abstract class OBTAVELSettingsData : ScriptableObject
    {
        /// <summary>
        /// A named parameter with a string value for an ad provider; the constructor sets
        /// paramIndex to -1.
        /// </summary>
        [System.Serializable]
        public class ProviderSettings
        {
            /// <summary>
            /// Unity loads data saved under the old field name "param" into paramIndex.
            /// </summary>
            [FormerlySerializedAs("param")]
            public int paramIndex;
            public string param;
            public string value;

            public ProviderSettings(string _param, string _value)
            {
                this.param = _param;
                this.value = _value;
                paramIndex = -1;
            }
        }

        public string public_key = string.Empty;
        public bool billing_manager_debug;
        [System.Obsolete("Use ProductProperties.ads_related instead.")]
        public int[] ads_related_products;
        public ProductProperties[] android_products_SKU = new[]{
            new ProductProperties("SKU_ADMOB", "admob", ProductType.NonConsumable, true)
        };
        public ProductProperties[] ios_products_SKU = new[]{
            new ProductProperties("SKU_ADMOB", "com.OBTAVELGamestudio.BrandNewPrototype_admob", ProductType.NonConsumable, true)
        };

        /// <summary>
        /// Returns the product list for the target platform: Android and the Windows editor get
        /// android_products_SKU, iPhone and the macOS editor get ios_products_SKU, and any other
        /// platform gets a new empty array. Outside the editor, reading it also sets the other
        /// platform's array to null, so later code sees null there.
        /// </summary>
        public ProductProperties[] products_SKU
        {
            get
            {
                switch (EditorOBTAVELSettings.GetTargetPlatform())
                {
                    case RuntimePlatform.Android:
                        if (!Application.isEditor)
                            ios_products_SKU = null;
                        return android_products_SKU;
                    case RuntimePlatform.IPhonePlayer:
                        if (!Application.isEditor)
                            android_products_SKU = null;
                        return ios_products_SKU;
                    case RuntimePlatform.OSXEditor:
                        return ios_products_SKU;
                    case RuntimePlatform.WindowsEditor:
                        return android_products_SKU;
                }
                return new ProductProperties[0];
            }
        }

        public bool audio_controller_debug;
        public bool ads_manager_debug;
        public bool manager_google_debug;
        public bool analytics_manager_debug;

        public string click_btn_sound = "Button - Click";

        public Languages.Language audio_standard_lang = Languages.Language.Russian;

        /// <summary>
        /// Element order follows AudioGroupSettings.FX, VOICE and MUSIC: FX at 0.8 volume, VOICE at
        /// 1, and MUSIC marked music-like and solo at 0.3.
        /// </summary>
        public AudioGroupSettings[] audio_groups = new[]{
            new AudioGroupSettings(false, false, 0.8f),
            new AudioGroupSettings(false, false, 1f),
            new AudioGroupSettings(true, true, 0.3f)
        };

        public string android_analytics_id = string.Empty;

        public string ios_analytics_id = string.Empty;

        //NOTE android_analytics_id used for windows default
        public string windows_analytics_id{ get{ return android_analytics_id; } }

        public float ads_interstitial_delay = 30f;

        public float ads_rewarded_vidoe_delay;

        public ProviderSettings[] android_provider_settings = new[]{
            new ProviderSettings("NEATPLUG_BANNER_ID", "DEMO"),
            new ProviderSettings("NEATPLUG_INTERSTITIAL_ID", "DEMO")
        };

        public ProviderSettings[] ios_provider_settings = new[]{
            new ProviderSettings("GOOGLEADS_BANNER_ID", "DEMO"),
            new ProviderSettings("GOOGLEADS_INTERSTITIAL_ID", "DEMO")
        };

        /// <summary>
        /// Same platform choice and side effect as products_SKU, applied to the ad provider
        /// parameter arrays.
        /// </summary>
        public ProviderSettings[] ads_provider_settings
        {
            get
            {
                switch (EditorOBTAVELSettings.GetTargetPlatform())
                {
                    case RuntimePlatform.Android:
                        if (!Application.isEditor)
                            ios_provider_settings = null;
                        return android_provider_settings;
                    case RuntimePlatform.IPhonePlayer:
                        if (!Application.isEditor)
                            android_provider_settings = null;
                        return ios_provider_settings;
                    case RuntimePlatform.OSXEditor:
                        return ios_provider_settings;
                    case RuntimePlatform.WindowsEditor:
                        return android_provider_settings;
                }
                return new ProviderSettings[0];
            }
        }

        /// <summary>
        /// One element holding the AdNetwork enum's default value.
        /// </summary>
        public AdNetwork[] android_providers_order = new AdNetwork[1];

        public AdNetwork[] ios_providers_order = new[]{
            AdNetwork.GoogleAds
        };

        /// <summary>
        /// Same platform choice and side effect as products_SKU, applied to the order of ad
        /// networks.
        /// </summary>
        public AdNetwork[] providers_order
        {
            get
            {
                switch (EditorOBTAVELSettings.GetTargetPlatform())
                {
                    case RuntimePlatform.Android:
                        if (!Application.isEditor)
                            ios_providers_order = null;
                        return android_providers_order;
                    case RuntimePlatform.IPhonePlayer:
                        if (!Application.isEditor)
                            android_providers_order = null;
                        return ios_providers_order;
                    case RuntimePlatform.OSXEditor:
                        return ios_providers_order;
                    case RuntimePlatform.WindowsEditor:
                        return android_providers_order;
                }
                return new AdNetwork[0];
            }
        }

        public bool async_load = true;

        public float splash_duration = 2f;

        public float transition_duration = 0.5f;

        public string[] splash_scenes = new string[0];

        public string first_scene_name = "MainMenu";

        public string video_player_scene_name = "VideoPlayer";

        public bool portrait_orientation_only = false;

        public TransitionMethod transition_method = TransitionMethod.Tween;

        public Languages.Language[] available_languages = new[]
        {
            Languages.Language.English,
            Languages.Language.Russian
        };

        public Languages.Language[] localized_local_storage = new Languages.Language[0];

        public TextFormat locale_text_format;

        [System.Obsolete("Path for localization text stored in localized_text_path field like PathToBundle.")]
        public string locale_text_path = string.Empty;

        /// <summary>
        /// Built with the two-string constructor, so "LanguageText/Text" is the prefix and the
        /// postfix is empty.
        /// </summary>
        public PathInfo localized_text_path = new PathInfo("LanguageText/Text", string.Empty);

        public bool asset_bundle_storage_enabled = false;

        public string global_bundle_storage_path = string.Empty;

        /// <summary>
        /// uint.MaxValue, the same value as PathInfo.without_version_folder, means no version
        /// folder; 0 means use the app's version number; any other value is used as is.
        /// </summary>
        public uint custom_global_assets_version = uint.MaxValue;

        [System.Obsolete("Deprecated! Use BundlesManager.GetBundle() instead.")]
        public PathInfo[] asssetbundle_pathes = new PathInfo[0];

        /// <summary>
        /// Marked obsolete as an error, so any use fails to compile; the getter returns null.
        /// </summary>
        [System.Obsolete("Deprecated! Use BundlesManager.GetBundle(0) instead.", true)]
        public PathInfo language_bundle_path { get { return null; } }

        [System.Obsolete("Deprecated! Use BundlesManager.GetBundle(1) instead.", true)]
        public PathInfo non_language_bundle_path { get { return null; } }

        /// <summary>
        /// Traced: MaxValue gives 1, 7 gives 7, and 0 gives ConstSettings.GetVersionNumber().
        /// </summary>
        public uint global_assets_version
        {
            get
            {
                if (custom_global_assets_version == uint.MaxValue)
                    return 1;
                if (custom_global_assets_version > 0)
                    return custom_global_assets_version;
                return ConstSettings.GetVersionNumber();
            }
        }

        /// <summary>
        /// Empty for MaxValue, so PathInfo.Path adds no version folder. Otherwise it is the text of
        /// global_assets_version, read from the shared OBTAVELSettings.settings; for example, a
        /// custom value of 7 gives "7".
        /// </summary>
        public string global_assets_version_folder
        {
            get { return custom_global_assets_version == uint.MaxValue ? string.Empty : OBTAVELSettings.settings.global_assets_version.ToString(); }
        }

        public int popul_notify_style = 1;

        public string popul_notify_background_res = "";

        public string itunes_app_url = "itms-apps://itunes.apple.com/app/";

        public string ios_app_alias = string.Empty;

        public bool static_awake_initialization = true;

        /// <summary>
        /// ScreenShootTaker reads this key in InitKeys for the multi-resolution capture;
        /// locking_capture_aspects decides whether sizes with another aspect ratio are skipped.
        /// </summary>
        public KeyCode resized_capture_hotkey = KeyCode.F12;
        public bool locking_capture_aspects;
    }
}
