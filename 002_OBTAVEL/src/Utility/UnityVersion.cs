/*
 * Reports Unity version bands: CurrentEditor reads Application.unityVersion and maps a "5" prefix
 * to Unity5_4, "2017" to Unity2017 and anything else to UnityLast, while Current and the
 * Is...OrNewer checks return fixed values.
 */
using UnityEngine;

namespace OBTAVEL.Utility
{
	public static class UnityVersion
	{
		public enum Version
		{
			Unity5_4,
			Unity2017,
			UnityLast
		}

		public static Version Current()
		{
			return Version.UnityLast;
		}

		public static Version CurrentEditor()
		{
			string unityVersion = Application.unityVersion;
			if (unityVersion.StartsWith("5"))
			{
				return Version.Unity5_4;
			}
			if (unityVersion.StartsWith("2017"))
			{
				return Version.Unity2017;
			}
			return Version.UnityLast;
		}

		public static bool Is2017OrNewer()
		{
			return true;
		}

		public static bool Is2018OrNewer()
		{
			return true;
		}

		public static string GetNamePackageBadgeNewIcon()
		{
			return "PackageBadgeNew";
		}
	}
}
