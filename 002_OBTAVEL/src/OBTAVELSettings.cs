/*
 * Loads the project settings asset from Resources once, in the static constructor, and exposes it
 * read-only through settings; if no asset loads, one is created instead.
 */
using UnityEngine;

namespace OBTAVEL
{
	public static class OBTAVELSettings
	{
		private static OBTAVELSettingsData container;

		public static bool isUnlockedProgress;

		public static OBTAVELSettingsData settings
		{
			get
			{
				return OBTAVELSettings.container;
			}
		}

		static OBTAVELSettings()
		{
			OBTAVELSettings.Init();
		}

		public static void Init()
		{
			OBTAVELSettings.container = Resources.Load<OBTAVELSettingsData>("ProjectSettings");
			if (!OBTAVELSettings.container)
			{
				OBTAVELSettings.container = EditorOBTAVELSettings.CreateAsset<OBTAVELSettingsData>("Assets/Resources/ProjectSettings.asset", "OBTAVEL.Linker.ProjectSettingsContainer");
			}
		}
	}
}
