/*
 * LoadableLangText loads one language's LocalizationText, either from a URL backed by a file cache
 * in the temporary cache folder or from Resources. It reports the outcome through the onDone
 * callback. LocalizationText holds key/text pairs read through its indexer. TryParse builds it
 * from JSON, XML or the legacy CSV layout.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using OBTAVEL.Localization.Downloading;

namespace OBTAVEL.Localization
{
	public class LoadableLangText : LoadableObject
	{
		public delegate void LoadResult(LocalizationText result, bool successfully, Languages.Language lang);

		public const string cacheFolder = "/CachedText/";
		
		private readonly TextFormat format;
		private readonly Languages.Language targetLang;
		private readonly LoadResult onDone;

		public LocalizationText result;

		/// <summary>
		/// Cycles from 0 to 1 each second from game time; it does not reflect real download
		/// progress.
		/// </summary>
		public override float progress { get { return Mathf.Repeat(Time.time, 1f); } }

		/// <summary>
		/// An unsupported format logs an error and leaves onDone null, so the load then completes
		/// without any callback.
		/// </summary>
		public LoadableLangText(PathInfo path, TextFormat format, LoadResult onDone, Languages.Language targetLang = Languages.Language.None) : base(path.BuildResource(targetLang))
		{
			if (format == TextFormat.None || format == TextFormat.Obsolete)
			{
				Debug.LogError("LoadableLangText: are not supported text format " + format);
				return;
			}

			this.targetLang = targetLang;
			this.format = format;
			this.onDone = onDone;
		}

		protected override System.Collections.IEnumerator GetInstruction()
		{
			//If this is a remote text, try to download it
			if (IsValidURL())
			{
				// A cache hit has already invoked onDone, so the coroutine ends. On a miss,
				// cachedPath is still set and is used for writing below.
				if (LoadFromCache(out string cachedPath))
				{
					yield break;
				}

				bool successCompleted = false;
				string content = null;
				// The request URL is the identifier plus the extension LocalizationManager gives
				// for the format.
				using (WWW www = new WWW(identifier + LocalizationManager.FileExtension(format)))
				{
					yield return www;

					while (!www.isDone)
					{
						yield return null;
					}

					if (string.IsNullOrEmpty(www.error))
					{
						content = www.text;


						if (!string.IsNullOrEmpty(content))
						{
							successCompleted = LocalizationText.TryParse(content, format, out result, targetLang.ToString());
						}
					}

					// Called once whether or not the download and parse succeeded, and before the
					// cache write.
					if (onDone != null)
					{
						onDone(this.result, successCompleted, this.targetLang);
					}

					yield return null;

					// Only content that parsed is cached, so failed or malformed downloads are
					// retried on the next load.
					if (successCompleted)
					{
						try
						{
							File.WriteAllText(cachedPath, content);
						}
						catch (Exception ex)
						{
							Utils.LogException(ex, "LoadableLangText: Write cache error:");
						}
					}
				}

				yield break;
			}

			//Otherwise, load it from the Resources folder
			if (!LoadFromResources() && onDone != null)
			{
				onDone(null, false, targetLang);
			}
		}

		public bool LoadFromResources()
		{
			bool res = false;

			try
			{
				TextAsset ta = Resources.Load<TextAsset>(identifier);

				// A missing asset gives null, which leaves res false.
				if (ta)
				{
					res = LocalizationText.TryParse(ta.text, format, out result, targetLang.ToString());
				}
			}
			catch (Exception ex)
			{
				Utils.LogException(ex, "LoadableLangText: could not read resources " + identifier + "\n");
			}

			if (res && onDone != null)
			{
				onDone(result, res, targetLang);
			}

			return res;
		}

		/// <summary>
		/// Sets cachedPath even when no file exists, so the caller can write the downloaded text
		/// there.
		/// </summary>
		public bool LoadFromCache(out string cachedPath)
		{
			bool res = false;
			
			cachedPath = GetCachePath(identifier);

			//Load the text from the cache
			if (File.Exists(cachedPath))
			{
				string content;

				try
				{
					content = File.ReadAllText(cachedPath);
				}
				catch (Exception ex)
				{
					Utils.LogException(ex, "LoadableLangText: Read cache error:");
					content = null;
				}

				if (!string.IsNullOrEmpty(content))
				{
					res = LocalizationText.TryParse(content, format, out result, targetLang.ToString());
				}

				if (res)
				{
					if (this.onDone != null)
					{
						onDone(this.result, true, this.targetLang);
					}
				}
				//The cache can be corrupted and thus fail to load
				else
				{
					// Deleting an unreadable or unparsable cache file makes the next load go back
					// to the network.
					try
					{
						File.Delete(cachedPath);
					}
					catch (Exception ex)
					{
						Utils.LogException(ex, "LoadableLangText: Delete cache error:");
					}
				}
			}

			return res;
		}

		/// <summary>
		/// Creates the cache folder if needed. The file name is the URL's last segment, the app
		/// version and ".t"; for example, ".../en" at version 1.2 gives "en1.2.t". A new app
		/// version therefore ignores older cached text.
		/// </summary>
		public static string GetCachePath(string url)
		{
			string cachedPath = Application.temporaryCachePath + cacheFolder;
			if (!Directory.Exists(cachedPath))
			{
				Directory.CreateDirectory(cachedPath);
			}

			return cachedPath + Path.GetFileName(url) + Application.version + ".t";
		}
	}

	[Serializable]
	public class LocalTextData
	{
		[XmlAttribute]
		public string key;

		[XmlAttribute]
		public string text;
	}

	[Serializable]
	public class LocalizationText
	{
		[XmlArrayItem("String")]
		public LocalTextData[] data;
		[XmlIgnore]
		public Languages.Language loaded_lang { get; internal set; }

		/// <summary>
		/// Linear search returning the first matching key. A missing key returns defVal, or logs an
		/// error and returns "####" when defVal is empty. For example, this["title", "Hi"] gives
		/// "Hi" if "title" is absent.
		/// </summary>
		public string this[string key, string defVal = ""]
		{
			get
			{
				for (int i = 0; i < data.Length; i++)
				{
					if (data[i].key == key)
					{
						return data[i].text;
					}
				}

				if (string.IsNullOrEmpty(defVal))
				{
					Debug.LogError($"LocalizationManager: Text with key '{key}'  does not exist .");
					return empty;
				}
				else
				{
					return defVal;
				}
			}
		}

		public const string empty = "####";

		public static bool TryParse(string content, TextFormat format, out LocalizationText result, string lang_key = "")
		{
			switch (format)
			{
				case TextFormat.JsonSingleRoot:
				case TextFormat.JsonSeveralRoot:
					// Reports true even if the JSON yields no entries; JSON that does not parse,
					// such as a truncated file, reports false.
					try
					{
						result = JsonUtility.FromJson<LocalizationText>(content);
						return true;
					}
					catch (Exception)
					{
						break;
					}

				case TextFormat.XmlSingleRoot:
				case TextFormat.XmlSeveralRoot:
					var serializer = new XmlSerializer(typeof(LocalizationText));
					// With DTDs prohibited, a document containing one fails to read, and with no
					// resolver no external resources are fetched.
					var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
					using (StringReader stringReader = new StringReader(content))
					using (XmlReader xmlReader = XmlReader.Create(stringReader, readerSettings))
					{
						try
						{
							result = serializer.Deserialize(xmlReader) as LocalizationText;
							return true;
						}
						catch (InvalidOperationException)
						{
							// XmlSerializer wraps malformed-input errors in
							// InvalidOperationException, so those fall through to the false
							// result.
							break;
						}
					}

				#pragma warning disable 618
				case TextFormat.Obsolete:
					// The legacy layout needs a column named by lang_key and a "Keys" column, and
					// each row becomes one trimmed key/text pair. For example, header
					// "Keys,English" and row "hello,Hello" give key "hello" and text "Hello".
					// Numbers that CSVReader turned into int are turned back into text, so "42"
					// stays "42".
					List<Dictionary<string, object>> list = CSVReader.Read(content);

					LocalTextData[] temp = new LocalTextData[list.Count];
					// No rows, or no column for the language, falls through to the false result.
					if (list.Count > 0 && list[0].ContainsKey(lang_key))
					{
						for (int j = 0; j < list.Count; j++)
						{
							temp[j] = new LocalTextData
							{
								key = list[j]["Keys"].ToString().Trim(),
								text = list[j][lang_key].ToString().Trim()
							};
						}

						result = new LocalizationText
						{
							data = temp
						};

						return true;
					}
				#pragma warning restore 618
				#pragma warning disable 162
				break;
				#pragma warning restore 162
			}

			// Every failure path ends here with a null result.
			result = null;
			return false;
		}
	}
}
