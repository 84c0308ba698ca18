/*
 * Static extension helpers for lists, enums, transform hierarchies, sprite fading and sorting
 * orders, hex colors, animator clips and a thrown-object motion. The hierarchy helpers recurse
 * over children. GetComponentsInChildrenRecursively fills a stack owned by the caller, which
 * FadeRecursively then drains. The sorting order helpers add a delta to each SpriteRenderer they
 * reach. Shuffle is built on EraseRandomGot, and both draw from Unity's Random. Fades run as
 * DOTween tweens.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Extensions
{
    public static class Extensions
    {
        public static List<T> ToList<T>(this T[] array)
        {
            var list = new List<T>();
            for (var i = 0; i < array.Length; i++)
            {
                list.Add(array[i]);
            }

            return list;
        }

        public static int GetEnumSize<EnumType>()
        {
            return Enum.GetNames(typeof(EnumType)).Length;
        }

        /// <summary>
        /// Counts down from count minus one: 3 gives [2, 1, 0]. Zero or a negative count gives an
        /// empty list.
        /// </summary>
        public static List<int> ToListOfIntegers(this int count)
        {
            var list = new List<int>();

            while (count > 0)
            {
                count--;
                list.Add(count);
            }

            return list;
        }

        public static int GetEnumSize(this Enum enumValue)
        {
            return Enum.GetNames(enumValue.GetType()).Length;
        }

        /// <summary>
        /// The int overload of Random.Range excludes its upper bound, so index falls in 0..Count-1.
        /// An empty list throws.
        /// </summary>
        public static T EraseRandomGot<T>(this List<T> list)
        {
            if (list.Count == 0)
            {
                throw new Exception("List is empty.");
            }

            var index = UnityEngine.Random.Range(0, list.Count);
            var item = list[index];

            list.RemoveAt(index);

            return item;
        }

        /// <summary>
        /// The items are copied out, the list is emptied, then it is refilled by random draws from
        /// the copy. The order is random and the caller keeps the same list object.
        /// </summary>
        public static void Shuffle<T>(this List<T> list)
        {
            var listCopy = new List<T>();
            listCopy.AddRange(list);
            list.Clear();

            while (listCopy.Count != 0)
            {
                list.Add(listCopy.EraseRandomGot());
            }
        }

        /// <summary>
        /// Fades every sprite in the hierarchy, then restores its starting alpha and sets it active
        /// or inactive, so the object can be shown again later at full opacity. Children are always
        /// set active; only this transform gets the passed flag, after the duration.
        /// </summary>
        public static void FadeToActiveRecursively(this Transform transform, float endValue, float duration, bool active)
        {
            foreach(Transform child in transform)
            {
                child.FadeToActiveRecursively(endValue, duration, true);
            }

            if (transform.TryGetComponent<SpriteRenderer>(out var sr))
            {
                var startValue = sr.color.a;
                sr.DOFade(endValue, duration).OnComplete(() =>
                {
                    var color = sr.color;
                    color.a = startValue;
                    sr.color = color;
                    sr.gameObject.SetActive(active);
                });
            }
            else
            {
                // Without a sprite of its own, the object takes the flag once its children faded.
                DOVirtual.DelayedCall(duration, () => transform.gameObject.SetActive(active));
            }
        }

        /// <summary>
        /// Each sprite below and on this transform is set to startValue and faded. The returned
        /// tween is only a delay of the same length, so callers can wait on it or chain after it,
        /// but killing it leaves the fades running.
        /// </summary>
        public static Tween FadeRecursively(this Transform transform, float endValue, float duration, float? startValue = null)
        {
            var srs = new Stack<SpriteRenderer>();

            transform.GetComponentsInChildrenRecursively(ref srs);

            if (transform.TryGetComponent<SpriteRenderer>(out SpriteRenderer parentSr))
            {
                srs.Push(parentSr);
            }

            while (srs.Count != 0)
            {
                var sr = srs.Pop();
                // With no startValue, each sprite fades from the alpha it has now.
                var realStartValue = startValue == null ? sr.color.a : startValue.Value;
                var buffColor = sr.color;

                buffColor.a = realStartValue;
                sr.color = buffColor;

                sr.DOFade(endValue, duration);
            }

            return DOVirtual.DelayedCall(duration, null);
        }

        /// <summary>
        /// Collects only the direct children, in index order.
        /// </summary>
        public static List<Transform> ChildrenToList(this Transform parent)
        {
            var childrens = new List<Transform>();

            foreach (Transform child in parent)
            {
                childrens.Add(child);
            }

            return childrens;
        }

        /// <summary>
        /// Children are handled before the object itself, and every SpriteRenderer in the subtree,
        /// including this one's, gets the delta.
        /// </summary>
        public static void ChangeOrder(this Transform objectTransform, int changeDelta)
        {
            var childCount = objectTransform.childCount;

            if (childCount > 0)
            {
                for (int i = 0; i < childCount; i++)
                {
                    objectTransform.GetChild(i).ChangeOrder(changeDelta);
                }
            }
            var sr = objectTransform.GetComponent<SpriteRenderer>();

            if (sr != null)
            {
                sr.sortingOrder += changeDelta;
            }
        }

        /// <summary>
        /// A paused tween is left alive. Passing true for complete makes the tween jump to its end
        /// state when killed.
        /// </summary>
        public static void KillIfPlaying(this Tween tween, bool complete = false)
        {
            if (tween != null && tween.IsActive() && tween.IsPlaying())
            {
                tween.Kill(complete);
            }
        }

        /// <summary>
        /// % binds tighter than +, so only the delta is wrapped. Example with Count 5: origin 3 and
        /// delta 4 give 7, and 7 % 5 is 2. Origin 1 and delta -3 give -2, which becomes 3, since C#
        /// % keeps the sign.
        /// </summary>
        public static int GetCyclicIndexByDelta<T>(this List<T> list, int indexOrigin, int deltaIndexes)
        {
            var result = indexOrigin + deltaIndexes % list.Count;

            return (result < 0 ? result + list.Count : result) % list.Count;
        }

        /// <summary>
        /// An empty list returns default(T) instead of throwing.
        /// </summary>
        public static T GetLastAndRemove<T>(this List<T> list)
        {
            if (list.Count == 0)
            {
                return default(T);
            }

            var index = list.Count - 1;
            var result = list[index];

            list.RemoveAt(index);

            return result;
        }

        /// <summary>
        /// The transform itself is skipped. Each child's descendants are pushed before the child,
        /// so popping returns the last child first and a parent before its own descendants.
        /// GetComponent takes only the first T on each object.
        /// </summary>
        public static void GetComponentsInChildrenRecursively<T>(this Transform transform, ref Stack<T> childrens) where T : Component
        {
            var childCount = transform.childCount;

            for (int i = 0; i < childCount; i++)
            {
                var child = transform.GetChild(i);
                var component = child.GetComponent<T>();

                GetComponentsInChildrenRecursively<T>(child, ref childrens);

                if (component)
                {
                    childrens.Push(component);
                }
            }
        }

        /// <summary>
        /// Every direct child is checked before any deeper level, and the first match by index
        /// wins. Subtrees are then searched from the last child back. The match is case-sensitive,
        /// and the transform itself is never tested.
        /// </summary>
        public static Transform FindByNamePartInChildren(this Transform transform, string nameContains)
        {
            var childCount = transform.childCount;
            var stack = new Stack<Transform>();

            for (int i = 0; i < childCount; i++)
            {
                var child = transform.GetChild(i);

                if (child.name.Contains(nameContains))
                {
                    return child;
                }

                stack.Push(child);
            }

            Transform founded = null;

            while (stack.Count != 0)
            {
                founded = stack.Pop().FindByNamePartInChildren(nameContains);
                if (founded)
                {
                    return founded;
                }
            }

            return null;
        }

        /// <summary>
        /// Only child names are lowercased, so the argument must already be lowercase to match.
        /// </summary>
        public static Transform FindByNamePartToLowerInChildren(this Transform transform, string nameContainsToLower)
        {
            var childCount = transform.childCount;
            var stack = new Stack<Transform>();

            for (int i = 0; i < childCount; i++)
            {
                var child = transform.GetChild(i);

                if (child.name.ToLower().Contains(nameContainsToLower))
                {
                    return child;
                }

                stack.Push(child);
            }

            Transform founded = null;

            while (stack.Count != 0)
            {
                founded = stack.Pop().FindByNamePartToLowerInChildren(nameContainsToLower);
                if (founded)
                {
                    return founded;
                }
            }

            return null;
        }

        /// <summary>
        /// Transform an RGB color into a hex value.
        /// </summary>
        public static string ColorToHex(Color32 color)
        {
            // Gives six uppercase hex digits with no alpha and no '#': (255, 128, 0) gives
            // "FF8000".
            return color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
        }

        public static string ToHex(this Color32 color)
        {
            return color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
        }

        /// <summary>
        /// Transform a hex number into a RGB color value.
        /// </summary>
        public static Color HexToColor(string hex)
        {
            hex = hex.Replace("0x", string.Empty);
            hex = hex.Replace("#", string.Empty);
            byte a = 255;
            byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
            byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
            byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
            // Alpha is read only when exactly eight digits remain; otherwise it stays 255.
            if (hex.Length == 8)
            {
                a = byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber);
            }
            return new Color32(r, g, b, a);
        }

        /// <summary>
        /// Searches every clip in the controller, whatever state is playing, for an exact name
        /// match. Returns 0 when none is found.
        /// </summary>
        public static float GetCurrentClipLength(this Animator self, string clipName)
        {
            RuntimeAnimatorController ac = self.runtimeAnimatorController;

            foreach (var clip in ac.animationClips)
            {
                if (clip.name == clipName)
                {
                    return clip.length;
                }
            }
            return 0f;
        }

        public static T GetRandomEnum<T>()
        {
            var A = Enum.GetValues(typeof(T));
            // The int overload of Random.Range excludes its upper bound, so each declared value
            // can be picked.
            return (T)A.GetValue(Random.Range(0, A.Length));
        }

        public static void ChangeOrderRecursively(this Transform transform, int value)
        {
            foreach (Transform child in transform)
            {
                child.ChangeOrderRecursively(value);
            }

            if (transform.TryGetComponent<SpriteRenderer>(out var sr))
            {
                sr.sortingOrder += value;
            }
        }

        /// <summary>
        /// The ignore list is tested only against direct children. Deeper levels recurse through
        /// the overload without it, and this transform's own sprite always shifts.
        /// </summary>
        public static void ChangeOrderRecursively(this Transform transform, int value, ref List<Transform> ignoreList)
        {
            foreach (Transform child in transform)
            {
                if (ignoreList.Contains(child))
                {
                    continue;
                }

                child.ChangeOrderRecursively(value);
            }

            if (transform.TryGetComponent<SpriteRenderer>(out var sr))
            {
                sr.sortingOrder += value;
            }
        }

        /// <summary>
        /// Meant to run as a coroutine: it yields once per frame and calls nextAction when done.
        /// phi is the angle to the target in degrees. Vg is Vx * g / sin(2 * phi), the squared
        /// launch speed from the range formula. The start velocity is that speed along phi plus the
        /// offset, with Vy also added to the vertical part.
        /// </summary>
        public static IEnumerator<Transform> ProjectileMotion(this Transform transform, Vector2 targetPos, Vector2 offset, bool changeScale, Action nextAction)
        {
            var Vx = targetPos.x - transform.position.x;
            var Vy = targetPos.y - transform.position.y;
            var origPhi = Mathf.Atan2(Vy, Vx) * Mathf.Rad2Deg;
            var Vg = Vx / (Mathf.Sin(2 * origPhi * Mathf.Deg2Rad) / Physics2D.gravity.magnitude);
            var currVx = Mathf.Sqrt(Vg) * Mathf.Cos(origPhi * Mathf.Deg2Rad) + offset.x;
            var currVy = Mathf.Sqrt(Vg) * Mathf.Sin(origPhi * Mathf.Deg2Rad) + Vy + offset.y;
            // The flight ends when the horizontal travel at constant currVx would cover Vx.
            var xTotalTime = Vx / currVx;

            if (changeScale)
            {
                // The scale tween runs apart from the motion and snaps to 0.25 when it ends,
                // whenever the flight finishes.
                transform.DOScale(new Vector2(0.6f, 0.6f), 1.2f).OnComplete(() => transform.localScale = Vector2.one * 0.25f);
            }

            float t = 0;

            while (t < xTotalTime)
            {
                // Vertical speed drops by g * t each frame, a simple per-frame step of the fall.
                transform.Translate(currVx * Time.deltaTime, (currVy - Physics2D.gravity.magnitude * t) * Time.deltaTime, 0);
                t += Time.deltaTime;
                yield return null;
            }

            nextAction?.Invoke();
        }
    }
}
