// Stand-in for DOTween (DG.Tweening): the DO* shortcuts the game calls on transforms, sprites, UI images and cameras, DOKill and DOVirtual.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // Progress 0 and 1 give the start and end values exactly.
        static float L(float a, float b, float p) { return p == 1f ? b : p == 0f ? a : a + (b - a) * p; }

        static Vector3 L(Vector3 a, Vector3 b, float p) { return new Vector3(L(a.x, b.x, p), L(a.y, b.y, p), L(a.z, b.z, p)); }

        static Color L(Color a, Color b, float p) { return new Color(L(a.r, b.r, p), L(a.g, b.g, p), L(a.b, b.b, p), L(a.a, b.a, p)); }

        static TweenerCore<Vector3, Vector3, VectorOptions> Move(Component target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            return Tween.Make<Vector3, Vector3, VectorOptions>(target, duration, _ =>
            {
                var a = get();
                return p => set(L(a, end, p));
            });
        }

        // Moves one axis (0 = x, 1 = y) and leaves the others to whatever else moves them.
        static TweenerCore<Vector3, Vector3, VectorOptions> MoveAxis(Component target, Func<Vector3> get, Action<Vector3> set, int axis, float end, float duration)
        {
            return Tween.Make<Vector3, Vector3, VectorOptions>(target, duration, _ =>
            {
                float a = axis == 0 ? get().x : get().y;
                return p =>
                {
                    var v = get();
                    if (axis == 0)
                        v.x = L(a, end, p);
                    else
                        v.y = L(a, end, p);
                    set(v);
                };
            });
        }

        static TweenerCore<Color, Color, ColorOptions> Tint(Component target, Func<Color> get, Action<Color> set, Color end, float duration, bool alphaOnly)
        {
            return Tween.Make<Color, Color, ColorOptions>(target, duration, _ =>
            {
                var a = get();
                return p =>
                {
                    if (!alphaOnly)
                        set(L(a, end, p));
                    else
                    {
                        var c = get();
                        c.a = L(a.a, end.a, p);
                        set(c);
                    }
                };
            });
        }

        static Color Alpha(float a) { return new Color(0f, 0f, 0f, a); }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Move(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveX(this Transform target, float endValue, float duration)
        {
            return MoveAxis(target, () => target.position, v => target.position = v, 0, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform target, float endValue, float duration)
        {
            return MoveAxis(target, () => target.position, v => target.position = v, 1, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Move(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return MoveAxis(target, () => target.localPosition, v => target.localPosition = v, 0, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return MoveAxis(target, () => target.localPosition, v => target.localPosition = v, 1, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Move(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        // Fast: each euler angle turns the short way round (at most 180 degrees).
        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Tween.Make<Quaternion, Vector3, QuaternionOptions>(target, duration, _ =>
            {
                var a = target.eulerAngles;
                var turn = new Vector3(Wrap(endValue.x - a.x), Wrap(endValue.y - a.y), Wrap(endValue.z - a.z));
                return p => target.rotation = Quaternion.Euler(p == 1f ? endValue : a + turn * p);
            });
        }

        static float Wrap(float degrees)
        {
            degrees %= 360f;
            return degrees > 180f ? degrees - 360f : degrees <= -180f ? degrees + 360f : degrees;
        }

        // The scale swings out to start + punch and back vibrato times a second (at least once),
        // the swings below the start scaled by elasticity, and ends on the start scale.
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            int swings = Math.Max(1, (int)Math.Round(vibrato * duration));
            return Tween.Make<Vector3, Vector3, VectorOptions>(target, duration, _ =>
            {
                var start = target.localScale;
                return p => target.localScale = start + punch * Swing(p, swings, elasticity);
            });
        }

        // Camera shake: the camera swings along strength vibrato times a second, each swing
        // turned by up to randomness degrees about z, fading out and ending on its start position.
        public static Tweener DOShakePosition(this Camera target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f)
        {
            int swings = Math.Max(1, (int)Math.Round(vibrato * duration));
            var turns = new float[swings];
            if (randomness != 0f)
                for (int i = 0; i < swings; i++)
                    turns[i] = UnityEngine.Random.Range(-randomness, randomness) * Mathf.Deg2Rad;
            return Tween.Make<Vector3, Vector3, VectorOptions>(target, duration, _ =>
            {
                var start = target.transform.localPosition;
                return p =>
                {
                    float turn = turns[Math.Min(swings - 1, Math.Max(0, (int)(p * swings)))];
                    float cos = (float)Math.Cos(turn), sin = (float)Math.Sin(turn);
                    var dir = new Vector3(strength.x * cos - strength.y * sin, strength.x * sin + strength.y * cos, strength.z);
                    target.transform.localPosition = start + dir * Swing(p, swings, 1f);
                };
            });
        }

        static float Swing(float p, int swings, float elasticity)
        {
            if (p <= 0f || p >= 1f)
                return 0f;
            float s = (float)Math.Sin(Math.PI * p * swings);
            return (s < 0f ? s * elasticity : s) * (swings == 1 ? 1f : 1f - p);
        }

        // Walks a straight-line path from the current position through the waypoints; waypoint 0
        // is the start position, and each index is reported once as it is reached.
        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration)
        {
            return Tween.Make<Vector3, Path, PathOptions>(target, duration, tween =>
            {
                var route = new Path(target.position, path);
                int last = -1;
                return p =>
                {
                    target.position = route.At(p);
                    int reached = route.Reached(p);
                    if (reached < last)
                        last = reached;
                    while (last < reached)
                        tween.Waypoint(++last);
                };
            });
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return Tween.Make<Vector2, Vector2, VectorOptions>(target, duration, _ =>
            {
                var a = target.anchoredPosition;
                return p =>
                {
                    var v = new Vector2(L(a.x, endValue.x, p), L(a.y, endValue.y, p));
                    target.anchoredPosition = snapping ? new Vector2(Mathf.Round(v.x), Mathf.Round(v.y)) : v;
                };
            });
        }

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return Tint(target, () => target.color, c => target.color = c, endValue, duration, false);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Tint(target, () => target.color, c => target.color = c, Alpha(endValue), duration, true);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Image target, float endValue, float duration)
        {
            return Tint(target, () => target.color, c => target.color = c, Alpha(endValue), duration, true);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Camera target, Color endValue, float duration)
        {
            return Tint(target, () => target.backgroundColor, c => target.backgroundColor = c, endValue, duration, false);
        }

        public static TweenerCore<float, float, FloatOptions> DOOrthoSize(this Camera target, float endValue, float duration)
        {
            return Tween.Make<float, float, FloatOptions>(target, duration, _ =>
            {
                float a = target.orthographicSize;
                return p => target.orthographicSize = L(a, endValue, p);
            });
        }

        // Kills every live tween whose target is this component, its transform or its game object.
        public static int DOKill(this Component target, bool complete = false)
        {
            // DOTween's own DOKill kills only tweens whose target or id is this very object, so
            // calling it on a SpriteRenderer there leaves tweens aimed at its transform running,
            // while this stub stops those as well.
            return Tween.KillTargets(target, complete);
        }
    }

    public static class DOVirtual
    {
        // A tween with no target that waits the delay and then runs the callback as its OnComplete.
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return Tween.Make<float, float, FloatOptions>(null, delay, _ => p => { })
                .SetEase(Ease.Linear).SetUpdate(ignoreTimeScale).OnComplete(callback);
        }
    }
}
