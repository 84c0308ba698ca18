using UnityEngine;

namespace OBTAVEL
{
	/// <summary>
	/// Build-time paths and store-related helpers shared across the project.
	/// </summary>
	public static class ConstSettings
    {
        /// <summary>
        /// Текущая версия библиотеки
        /// </summary>
        public const string prototypeVersion = "5.0.0";

        /// <summary>
        /// Локальный путь к скриптам созданным для проекта
        /// </summary>
        public const string customScriptsPath = "Assets/Game/Scripts/CustomSettings";

        /// <summary>
        /// Локальный путь к префабам созданным для проекта
        /// </summary>
        public const string customPrefabsResesPath = "Assets/Game/Prefabs/CusomPrototype/Resources";

        /// <summary>
        /// Путь в котором содержатся Obsolete методы обеспечивающие поддержку старых проектов
        /// </summary>
        public const string obsoleteSupportPath = "Assets/Game/Scripts/ObsoleteSupport";
        
        /// <summary>
        /// Путь к папке ядра библиотеки
        /// </summary>
        public const string coreFolderPath = "Assets/OBTAVEL/Core";

        /// <summary>
        /// Возвращает идентификатор проекта для целевой платформы
        /// </summary>
        /// <returns>Идентификатор проекта</returns>
        public static string GetApplicationAlias()
        {
            // Uses the target platform from the editor settings rather than the running one, so
            // iOS builds return the configured alias.
            RuntimePlatform platform = EditorOBTAVELSettings.GetTargetPlatform();
            if( platform == RuntimePlatform.IPhonePlayer ) {
                return OBTAVELSettings.settings.ios_app_alias;
            } else {
                return Application.identifier;
            }
        }

        /// <summary>
        /// Возвращает ссылку на текущие идентификатор проекта в Google play Market или на Itunes Store
        /// </summary>
        /// <returns>Ссылку на идентификатор проекта </returns>
        public static string GetApplicationMarketURL()
        {
            return GetApplicationMarketURL(GetApplicationAlias());
        }

        /// <summary>
		/// Возвращает Url в Google Play или Itunes
		/// </summary>
		/// <returns>Ссылку на проект в Market или в Store</returns>
		/// <param name="app_alias">Идентификатор проекта (имя)</param>
		public static string GetApplicationMarketURL (string app_alias)
        {
            // Aliases shorter than 2 characters are rejected; a null alias would throw here.
            if( app_alias.Length < 2 ) {
                Debug.LogError( "ConstSettings: GetApplicationMarketURL( app_alias ) is empty" );
                return string.Empty;
            }

            RuntimePlatform platform = Application.platform;
            // Desktop players have no store link and get an empty string.
            if( platform == RuntimePlatform.OSXPlayer || platform == RuntimePlatform.WindowsPlayer ) {
                return string.Empty;
            } else if( platform == RuntimePlatform.IPhonePlayer ) {
                return OBTAVELSettings.settings.itunes_app_url + app_alias;
			} else {
				// Any other platform, Android included, gets a Play Store intent URI.
				return "market://details?id=" + app_alias;
			}
		}

        /// <summary>
        /// Получает версию проекта из PlayerSettings.Application.version по
        /// формуле {major, minor, revision}
        /// </summary>
        public static uint GetVersionNumber()
        {
            return GetVersionNumber( Application.version );
        }

        /// <summary>
        /// Получает число версии проекта из строки как например "1.0.1"
        /// </summary>
        public static uint GetVersionNumber( string version_str )
        {
            // Concatenates every digit of the string, e.g. "1.0.12" gives 1012; note "1.10" and
            // "11.0" both give 110.
            if( string.IsNullOrEmpty( version_str ) == true )
                return 1;
            string digits = string.Empty;
            uint version;

            for( int i = 0; i < version_str.Length; ++i )
            {
                if( char.IsDigit( version_str[i] ) == true ) {
                    digits += version_str[i];
                }
            }
            
            // No digits, or a value above uint.MaxValue, falls back to 1.
            if( uint.TryParse( digits, out version ) == true ) {
                return version;
            }
            return 1;
        }
    }
}
