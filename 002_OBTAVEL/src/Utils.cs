/*
 * Collects static helpers and extension methods: aspect-ratio mapping, random picks and shuffles,
 * a persistent id and day-based timers in PlayerPrefs, async-operation callbacks, a canvas fade
 * coroutine, texture helpers, enum parsing and debug string dumps.
 */
using OBTAVEL.Audio;
using OBTAVEL.Engine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace OBTAVEL
{
	public static class Utils
	{
		/// <summary>
		/// Maps the main camera's aspect linearly onto 0..1 between the two bounds, after clamping.
		/// With the defaults, aspect 1.5 gives (1.5/1.778 - 0.75) * 4 = 0.375. Without a main
		/// camera the result is 0.
		/// </summary>
		public static float GetAspectDelta(float min_aspect = 4f / 3f, float max_aspect = 16f / 9f)
		{
			float lower = Mathf.Min(min_aspect, max_aspect);
			float upper = Mathf.Max(min_aspect, max_aspect);
			float result = 0f;
			Camera camera = Camera.main;
			if (camera != null)
			{
				float ratio = Mathf.Clamp(camera.aspect, lower, upper) / upper;
				float lowerRatio = lower / upper;
				float scale = 1f / (1f - lowerRatio);
				result = (ratio - lowerRatio) * scale;
			}
			return result;
		}

		public static bool RandomBool()
		{
			return UnityEngine.Random.value > 0.5f;
        }

        /// <summary>
        /// A new GUID is made on each call but is kept only the first time; later calls return the
        /// one stored under "UID".
        /// </summary>
        public static string GetUID()
        {
            string uiD = Guid.NewGuid().ToString();

            if (PlayerPrefs.HasKey("UID"))
                uiD = PlayerPrefs.GetString("UID");
            else
            {
                PlayerPrefs.SetString("UID", uiD);
                NextFrameCall.SavePrefs();
            }

            return uiD;
        }

		public static void SetCurrentTimeToPref(string prefKey)
		{
			PlayerPrefs.SetString(prefKey, DateTime.Now.ToBinary().ToString());
			NextFrameCall.SavePrefs();
		}

		/// <summary>
		/// Returns defVal when the key is missing or its text does not parse. Otherwise it is true
		/// only once now is later than the stored time plus days; a time stored at noon with days 2
		/// turns true just after noon two days later.
		/// </summary>
		public static bool HasTimePassed(string prefKey, int days, bool defVal = true)
		{
			string stored = PlayerPrefs.GetString(prefKey, string.Empty);
			if (string.IsNullOrEmpty(stored))
			{
				return defVal;
			}
			DateTime t;
			try
			{
				t = DateTime.FromBinary(long.Parse(stored));
			}
			catch
			{
				return defVal;
			}
			t = t.AddDays(days);
			return DateTime.Compare(DateTime.Now, t) > 0;
		}

		/// <summary>
		/// A null callback throws. An operation that is already done runs the callback at once and
		/// returns a wrapper around null; otherwise the callback is attached to a wrapper of the
		/// operation.
		/// </summary>
		public static LoadableAsyncOperation OnComplete(this AsyncOperation operation, Action<AsyncOperation> callback)
		{
			if (callback == null)
			{
				throw new ArgumentNullException("callback");
			}
			if (operation.isDone)
			{
				callback(operation);
				return new LoadableAsyncOperation(null);
			}
			return new LoadableAsyncOperation(operation).OnComplete(callback);
		}

		public static void LogException(this Exception e, string prefix)
		{
			Debug.LogException(new CatchedException(prefix, e));
		}

		/// <summary>
		/// The first clip with an exactly equal name wins; no match logs an error and returns 0.
		/// </summary>
		public static float GetClipLength(this Animator animator, string clipName)
		{
			AnimationClip[] animationClips = animator.runtimeAnimatorController.animationClips;
			for (int i = 0; i < animationClips.Length; i++)
			{
				if (animationClips[i].name == clipName)
				{
					return animationClips[i].length;
				}
			}
			Debug.LogError("Animator[" + animator.name + " have no clip with name: " + clipName);
			return 0f;
		}

		public static IEnumerator FadeAction(this CanvasGroup group, float target, float duration, Action callback, bool toggle_object = true)
		{
			target = Mathf.Clamp01(target);
			// With toggle_object set, the object is activated before a fade in and deactivated
			// after a fade out.
			if (toggle_object && target > 0.99f)
			{
				group.gameObject.SetActive(true);
			}
			if (duration > 0f)
			{
				// The rate makes the whole change take duration seconds of unscaled time: from 0.2
				// to 1 over 0.5 s the step is 1.6 per second. MoveTowards lands exactly on target,
				// which ends the loop.
				float multiplier = 1f / duration * Mathf.Abs(group.alpha - target);
				while (group.alpha != target)
				{
					group.alpha = Mathf.MoveTowards(group.alpha, target, Time.unscaledDeltaTime * multiplier);
					yield return null;
				}
            }
            else
            {
                group.alpha = target;
            }
			if (toggle_object && target < 0.01f)
			{
				group.gameObject.SetActive(false);
			}
			if (callback != null)
			{
				callback();
			}
			yield break;
		}

		public static Texture2D CreateTexture2D(byte[] data)
        {
            Texture2D texture2D = new Texture2D(2, 2, TextureFormat.RGBA32, false);
            texture2D.LoadImage(data);
            texture2D.filterMode = FilterMode.Trilinear;
            return texture2D;
        }

		public static byte[] EncodeTexture(Texture2D texture)
        {
            return texture.EncodeToPNG();
        }

		public static List<T> Shuffle<T>(this List<T> list, bool create_copy = true)
		{
			int i = list.Count;
			List<T> shuffled = create_copy ? new List<T>(list) : list;
			while (i > 0)
			{
				// Range's upper bound is exclusive and uses i before the decrement, so each pass
				// swaps the element at the new i with a random one from 0 to i. Without a copy,
				// the list itself is shuffled and returned.
				int index = UnityEngine.Random.Range(0, i--);
				T value = shuffled[i];
				shuffled[i] = shuffled[index];
				shuffled[index] = value;
			}
			return shuffled;
		}

		public static T[] Shuffle<T>(this T[] array, bool create_copy = true)
		{
			int i = array.Length;
			T[] shuffled = create_copy ? CopyArray<T>(array) : array;
			while (i > 0)
			{
				int index = UnityEngine.Random.Range(0, i--);
				T value = shuffled[i];
				shuffled[i] = shuffled[index];
				shuffled[index] = value;
			}
			return shuffled;
		}
		
		public static List<T> CopyList<T>(this ICollection<T> list)
		{
			return new List<T>(list);
		}

		public static T[] CopyArray<T>(this T[] array)
		{
			int length = array.Length;
			T[] copy = new T[length];
			Array.Copy(array, copy, length);
			return copy;
		}

		public static T GetRandomElement<T>(this IList<T> list)
		{
			// The list must not be empty: Range(0, 0) returns 0, which no empty list can index.
			return list[UnityEngine.Random.Range(0, list.Count)];
		}

		public static T ToEnum<T>(this string value) where T : struct, IConvertible
		{
			return ToEnum<T>(value, default(T));
		}

		/// <summary>
		/// Parsing ignores case and returns defaultValue for a null, empty or unknown name; numeric
		/// text parses even to undefined values.
		/// </summary>
		public static T ToEnum<T>(this string value, T defaultValue) where T : struct, IConvertible
		{
			try
			{
				return (T)Enum.Parse(typeof(T), value, true);
			}
			catch
			{
				return defaultValue;
			}
		}

		public static T GetRandomEnum<T>()
		{
			Array values = Enum.GetValues(typeof(T));
			return (T)values.GetValue(UnityEngine.Random.Range(0, values.Length));
		}

        public static string ConvertToString<T>(this IList<T> arr)
		{
			string text = "Length = " + arr.Count + "\n";
			for (int i = 0; i < arr.Count; i++)
			{
				text = text + i + ":\t" + arr[i].ToString() + "\n";
			}
			return text;
		}

		public static string ConvertToString<T1, T2>(this Dictionary<T1, T2> dic)
		{
			string text = "count = " + dic.Count + "\n";
			using (Dictionary<T1, T2>.Enumerator enumerator = dic.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<T1, T2> current = enumerator.Current;
					text = text + current.Key.ToString() + " : " + current.Value.ToString() + "\n";
				}
			}
			return text;
		}

        public static void Add(this HashSet<string> list, Enum value)
        {
            list.Add(value.ToString());
        }
    }
}
