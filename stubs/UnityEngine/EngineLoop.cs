// Part of the engine stand-in: the one frame loop that plays Unity's part. It runs frames at a
// fixed step and calls the lifecycle messages, coroutines, Invoke, tweens and destroys in order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float Step = 1f / 30f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> all = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int defer_depth;
        static readonly List<GameObject> deferred = new List<GameObject>();

        /// <summary>Runs once a frame after coroutines: the tween engine's update.</summary>
        public static event Action Tweens;

        /// <summary>Runs one frame.</summary>
        public static void RunFrame()
        {
            Time.Advance();
            Physics2D.Simulate();
            foreach (var c in Snapshot())
                if (c.awoken && !c.started && c.IsLive && c is MonoBehaviour)
                {
                    c.started = true;
                    Send(c, "Start");
                }
            Input.Dispatch();
            Broadcast("Update");
            Animator.UpdateAll();
            Broadcast("LateUpdate");
            // Coroutines that wait on a frame, a time or another coroutine resume here, after
            // LateUpdate; Unity resumes them after Update and before the animation update and
            // LateUpdate.
            RunCoroutines(false);
            RunInvocations();
            Tweens?.Invoke();
            AudioSource.UpdateAll();
            RunCoroutines(true);
            RunDestroys();
            SceneManagement.SceneManager.RunPending();
            Input.EndFrame();
        }

        /// <summary>Runs frames for the given scaled-free span of seconds.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Step - 1e-4);
            for (int i = 0; i < frames; i++)
                RunFrame();
        }

        static Component[] Snapshot() { return all.ToArray(); }

        static void Broadcast(string message)
        {
            foreach (var c in Snapshot())
                if (c.started && c.IsLive)
                    Send(c, message);
        }

        /// <summary>Every object of the loaded scenes, kept ones included, that is not destroyed.</summary>
        public static IEnumerable<GameObject> LiveObjects() { return objects.Where(o => !o.destroyed && !o.asset); }

        internal static IEnumerable<Component> LiveComponents() { return all.Where(c => c.IsLive); }

        /// <summary>Sends OnApplicationQuit to every live script, as Unity does before it quits.</summary>
        public static void Quit()
        {
            foreach (var c in Snapshot())
                if (c is MonoBehaviour && c.IsLive)
                    Send(c, "OnApplicationQuit");
        }

        /// <summary>Marks an object as an asset (a prefab): it never wakes or updates, and only
        /// its clones take part in the scene.</summary>
        public static GameObject MakeAsset(GameObject prefab)
        {
            prefab.asset = true;
            return prefab;
        }

        #region Lifecycle

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            if (defer_depth > 0)
                deferred.Add(go);
        }

        internal static void ComponentAdded(Component c)
        {
            all.Add(c);
            if (defer_depth > 0)
                deferred.Add(c.gameObject);
            else if (c.gameObject.activeInHierarchy)
                Activate(c.gameObject);
        }

        /// <summary>While the scope lasts, new components do not wake; at its end every object
        /// built in it wakes, as a loaded scene or a clone does.</summary>
        public static IDisposable DeferAwake()
        {
            defer_depth++;
            return new Scope();
        }

        sealed class Scope : IDisposable
        {
            bool done;

            public void Dispose()
            {
                if (done)
                    return;
                done = true;
                if (--defer_depth > 0)
                    return;
                var roots = deferred.Select(go => go.transform.root.gameObject).Distinct().ToArray();
                deferred.Clear();
                foreach (var root in roots)
                    Activate(root);
            }
        }

        static void Activate(GameObject go)
        {
            if (defer_depth > 0 || !go.activeInHierarchy)
                return;
            foreach (var c in go.components.ToArray())
            {
                if (c.destroyed)
                    continue;
                if (!c.awoken)
                {
                    c.awoken = true;
                    Send(c, "Awake");
                }
                if (!go.activeInHierarchy)
                    return;
                if (c is Behaviour b && b.enabled && !c.enable_called)
                {
                    c.enable_called = true;
                    Send(c, "OnEnable");
                }
            }
            foreach (var child in go.transform.children.ToArray())
                Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                if (c.enable_called)
                {
                    c.enable_called = false;
                    Send(c, "OnDisable");
                }
                if (c is MonoBehaviour mb)
                    StopAllCoroutines(mb);
            }
            foreach (var child in go.transform.children.ToArray())
                Deactivate(child.gameObject);
        }

        internal static void HierarchyChanged(GameObject go, bool was_active)
        {
            if (defer_depth > 0)
                return;
            bool now = go.activeInHierarchy;
            if (now && !was_active)
                Activate(go);
            else if (was_active && !now)
                Deactivate(go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (defer_depth > 0 || b.destroyed || !b.gameObject.activeInHierarchy)
                return;
            if (b.enabled)
                Activate(b.gameObject);
            else if (b.enable_called)
            {
                b.enable_called = false;
                Send(b, "OnDisable");
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            doomed.Add(new KeyValuePair<Object, double>(obj, Time.time_value + delay));
        }

        static void RunDestroys()
        {
            var due = doomed.Where(d => d.Value <= Time.time_value + 1e-5).ToArray();
            doomed.RemoveAll(d => d.Value <= Time.time_value + 1e-5);
            foreach (var d in due)
                DestroyNow(d.Key);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                    Deactivate(go);
                DestroyHierarchy(go);
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                if (c is Transform)
                {
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    return;
                }
                if (c.enable_called)
                {
                    c.enable_called = false;
                    Send(c, "OnDisable");
                }
                if (c.awoken)
                    Send(c, "OnDestroy");
                Forget(c);
                c.gameObject.components.Remove(c);
            }
            else
                obj.destroyed = true;
        }

        static void DestroyHierarchy(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (c.awoken)
                    Send(c, "OnDestroy");
            foreach (var child in go.transform.children.ToArray())
                DestroyHierarchy(child.gameObject);
            foreach (var c in go.components)
                Forget(c);
            go.destroyed = true;
            objects.Remove(go);
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            all.Remove(c);
            if (c is MonoBehaviour mb)
            {
                StopAllCoroutines(mb);
                invocations.RemoveAll(i => i.owner == mb);
            }
        }

        /// <summary>Calls a message method (Awake, Update, OnMouseDown, ...) if the component's
        /// class declares one, public or private; an exception is logged and play goes on.</summary>
        internal static void Send(Component c, string message, params object[] args)
        {
            var method = Find(c.GetType(), message, args.Length);
            // A message with no matching method is skipped silently, and this includes Invoke;
            // Unity logs an error when Invoke cannot call the named method.
            if (method == null)
                return;
            try
            {
                // The return value is dropped, so the body of a message written as an IEnumerator,
                // such as IEnumerator Start, never runs; Unity starts such a message as a
                // coroutine.
                method.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        static MethodInfo Find(Type type, string name, int arity)
        {
            string key = type.FullName + ":" + name + ":" + arity;
            if (methods.TryGetValue(key, out var found))
                return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arity);
            return methods[key] = found;
        }

        #endregion

        #region Coroutines and Invoke

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
                throw new NullReferenceException("routine is null");
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutine(Coroutine co)
        {
            if (co != null)
                co.done = true;
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var co in coroutines)
                if (co.owner == owner && co.stack.Count > 0 && co.stack.Last() == routine)
                    co.done = true;
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (var co in coroutines)
                if (co.owner == owner)
                    co.done = true;
        }

        static void RunCoroutines(bool end_of_frame)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done || co.end_of_frame != end_of_frame)
                    continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    co.done = true;
                    continue;
                }
                if (co.Ready())
                    Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        /// <summary>Steps a coroutine until it yields something to wait for; a yielded
        /// IEnumerator runs nested, at once.</summary>
        static void Advance(Coroutine co)
        {
            co.end_of_frame = false;
            co.wait = null;
            while (!co.done && co.stack.Count > 0)
            {
                var top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.done = true;
                    break;
                }
                if (co.done)
                    break;
                if (!more)
                {
                    co.stack.Pop();
                    continue;
                }
                object current = top.Current;
                int frame = Time.frameCount;
                switch (current)
                {
                    case WaitForSeconds w:
                        double until = Time.time_value + w.seconds;
                        co.wait = () => Time.time_value + 1e-5 >= until;
                        return;
                    case WaitForEndOfFrame _:
                        co.end_of_frame = true;
                        return;
                    case Coroutine other:
                        co.wait = () => other.done;
                        return;
                    case AsyncOperation op:
                        co.wait = () => op.isDone;
                        return;
                    case IEnumerator nested:
                        co.stack.Push(nested);
                        continue;
                    default:
                        co.wait = () => Time.frameCount > frame;
                        return;
                }
            }
            co.done = true;
        }

        sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double time;
            public float repeat;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invocations.Add(new Invocation { owner = owner, method = method, time = Time.time_value + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invocations.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invocations.Any(i => i.owner == owner && i.method == method);
        }

        static void RunInvocations()
        {
            foreach (var i in invocations.ToArray())
            {
                if (i.time > Time.time_value + 1e-5 || !invocations.Contains(i))
                    continue;
                if (i.repeat > 0f)
                    i.time += i.repeat;
                else
                    invocations.Remove(i);
                if (!i.owner.destroyed)
                    Send(i.owner, i.method);
            }
        }

        #endregion
    }
}
