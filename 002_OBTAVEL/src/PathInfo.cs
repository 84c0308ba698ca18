/*
 * Describes where an asset bundle or resource lives, as a prefix and a postfix, and builds full
 * paths from them. The prefix is empty for a unique path, the constant "main" to use the global
 * bundle storage path from settings, or a custom root. Path joins root, platform folder, version
 * folder, lowercased language name and postfix, while BuildResource and GetRootResource build a
 * resource name instead. Equality compares prefix and postfix.
 */
using System.IO;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using OBTAVEL.Utility;
using OBTAVEL;
using System;

namespace OBTAVEL
{
    [Serializable]
    public class PathInfo
	{
		public const string postfix_bundles = "Bundles";

		public const string osx_standalone_unified = "StandaloneOSX";

		public const string windows_standalone_unified = "StandaloneWindows";

		public const string android_unified = "Android";

		public const string ios_unified = "iOS";

		public const string separator = "/";

		public const string main_project_folder = "main";

		public const uint without_version_folder = uint.MaxValue;

		public string prefix;

		public string postfix;

		/// <summary>
		/// unique true gives an empty prefix; false gives main_project_folder, which Path resolves
		/// to global_bundle_storage_path.
		/// </summary>
		public PathInfo(string postfix, bool unique = true)
		{
			this.prefix = (unique ? string.Empty : PathInfo.main_project_folder);
			this.postfix = postfix;
        }

		public PathInfo(string prefix, string postfix)
		{
			this.prefix = prefix;
			this.postfix = postfix;
		}

		public string Path(Languages.Language lang = Languages.Language.None)
		{
            // Uses the running platform's folder and the version folder from settings, rooted at
            // Application.streamingAssetsPath through the overload below.
            return Path(lang, GetPlatformFolderName(), OBTAVELSettings.settings.global_assets_version_folder);
		}

		public string Path(Languages.Language lang, string platform, string version, bool allow_editor_redirect = true)
		{
			return Path(lang, Application.streamingAssetsPath, platform, version, allow_editor_redirect, true);
		}

		/// <summary>
		/// When root is empty, only local_root and platform are added, and version is left out.
		/// Worked example: empty prefix, postfix "ui", local_root "SA", platform "AndroidBundles"
		/// and lang English give "SA/AndroidBundles/englishui". With prefix "R/" and version "3"
		/// the result is "R/AndroidBundles/3/englishui", because root is appended without a
		/// separator.
		/// </summary>
		public string Path(Languages.Language lang, string local_root, string platform, string version, bool allow_editor_redirect = true, bool allow_local_lang = true)
        {
            StringBuilder stringBuilder = new StringBuilder();
            string root;
            // A language found by Languages.IndexOfLocalStorage clears root, so the local branch
            // is taken whatever the prefix is.
            if (allow_local_lang && Languages.IndexOfLocalStorage(lang) > -1)
            {
                root = null;
            }
            else if (prefix == PathInfo.main_project_folder)
            {
                root = OBTAVELSettings.settings.global_bundle_storage_path;
            }
            else
            {
                root = prefix;
            }
            if (string.IsNullOrEmpty(root))
            {
                if (!string.IsNullOrEmpty(local_root))
                {
                    stringBuilder.Append(local_root).Append("/");
                }
                if (!string.IsNullOrEmpty(platform))
                {
                    stringBuilder.Append(platform).Append("/");
                }
            }
            else
            {
                stringBuilder.Append(root);
                if (!string.IsNullOrEmpty(platform))
                {
                    stringBuilder.Append(platform).Append("/");
                }
                if (!string.IsNullOrEmpty(version))
                {
                    stringBuilder.Append(version).Append("/");
                }
            }
            if (lang != Languages.Language.None)
            {
                stringBuilder.Append(lang.ToString().ToLower());
            }
            stringBuilder.Append(postfix);
            return stringBuilder.ToString();
        }

		public string BuildResource(Languages.Language lang, bool allow_local_lang = true, bool force_local = false)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(GetRootResource(lang, allow_local_lang, force_local));
			if (lang != Languages.Language.None)
			{
				stringBuilder.Append(lang.ToString().ToLower());
			}
			stringBuilder.Append(postfix);
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Returns null for an empty prefix, the global storage path for "main", and otherwise the
		/// prefix. When the local form is wanted, it keeps only the text after the second-to-last
		/// slash: "x/y/z" gives "y/z" and "x/y/z/" gives "z/". A root with no slash, or one slash
		/// after index 0, comes back unchanged.
		/// </summary>
		public string GetRootResource(Languages.Language lang, bool allow_local_lang = true, bool force_local = false)
		{
			bool useLocal = force_local || (allow_local_lang && Languages.IndexOfLocalStorage(lang) > -1);
			string root;
			if (prefix == PathInfo.main_project_folder)
			{
				root = OBTAVELSettings.settings.global_bundle_storage_path;
			}
			else
			{
				if (string.IsNullOrEmpty(prefix))
				{
					return null;
				}
				root = prefix;
			}
			if (useLocal)
			{
				int lastSlash = root.LastIndexOf("/");
				if (lastSlash < 0)
				{
					return root;
				}
				// If the only slash is at index 0, lastSlash - 1 is -1 and LastIndexOf throws.
				int previousSlash = root.LastIndexOf('/', lastSlash - 1);
				if (previousSlash < 0)
				{
					return root;
				}
				root = root.Substring(previousSlash + 1);
			}
			return root;
		}

		public bool IsUnique()
		{
			return this.prefix != PathInfo.main_project_folder;
		}

		public void SetUnique(bool unique)
		{
			this.prefix = (unique ? string.Empty : PathInfo.main_project_folder);
		}

		public bool IsHttp()
		{
			// True for any prefix starting with "http", which includes "https".
			return this.prefix.StartsWith("http");
		}

		public override string ToString()
		{
			// Passes an empty local root, platform and version, so only root and postfix remain,
			// with no language part.
			return this.Path(Languages.Language.None, string.Empty, string.Empty, string.Empty, false, true);
		}

		public override bool Equals(object obj)
		{
			PathInfo pathInfo = obj as PathInfo;
			return !(pathInfo == null) && this.prefix == pathInfo.prefix && this.postfix == pathInfo.postfix;
		}

		public override int GetHashCode()
		{
			// Combines both strings so that equal PathInfo values hash alike, matching Equals and
			// ==.
			int hashCode = 952899539;
			hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.prefix);
			return hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.postfix);
		}

		public static bool operator ==(PathInfo path1, PathInfo path2)
		{
			// Casting to object keeps this operator from calling itself; two nulls are equal, and
			// a null and a non-null are not.
			bool path1Null = (object)path1 == null;
			bool path2Null = (object)path2 == null;
			if (path1Null != path2Null)
			{
				return false;
			}
			if (path1Null)
			{
				return true;
			}
			return path1.prefix == path2.prefix && path1.postfix == path2.postfix;
		}

		public static bool operator !=(PathInfo path1, PathInfo path2)
		{
			return !(path1 == path2);
		}

		public static string GetPlatformFolderName()
		{
			return PathInfo.GetPlatformFolderName(Application.platform);
		}

		/// <summary>
		/// Appends "Bundles" to a unified name: Android gives "AndroidBundles", the Windows player
		/// and editor both give "StandaloneWindowsBundles", and an unlisted platform uses its enum
		/// name, such as "WebGLPlayerBundles".
		/// </summary>
		public static string GetPlatformFolderName(RuntimePlatform platform)
		{
			string folder;
			switch (platform)
			{
				case RuntimePlatform.Android:
					folder = PathInfo.android_unified;
					break;
				case RuntimePlatform.IPhonePlayer:
					folder = PathInfo.ios_unified;
					break;
				case RuntimePlatform.OSXEditor:
				case RuntimePlatform.OSXPlayer:
					folder = PathInfo.osx_standalone_unified;
					break;
				case RuntimePlatform.WindowsPlayer:
				case RuntimePlatform.WindowsEditor:
					folder = PathInfo.windows_standalone_unified;
					break;
				default:
					folder = platform.ToString();
					break;
			}
			return folder + PathInfo.postfix_bundles;
		}

		public static void ClearOtherCachedVersions(string bundle, Hash128 version)
		{
			// Only the file-name part of bundle reaches Unity's cache, so a full path and a bare
			// name clear the same entries.
			Caching.ClearOtherCachedVersions(System.IO.Path.GetFileName(bundle), version);
		}
	}
}
