// Stand-in for UnityEngine's Animator: the controller holds the states a scene set-up gives it
// (a clip length, an optional next state, the behaviours on the state, and the triggers and bools
// that lead to it). A state lasts one second unless its clip has a length; leaving a state calls
// OnStateExit on its behaviours; a clip's events call their function on the animator's object.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length = 1f;
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

        public void AddEvent(AnimationEvent evt) { events.Add(evt); }
    }

    public sealed class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Unity calls Awake and OnEnable on a new ScriptableObject; here only the constructor
        /// runs.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }

        public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class RuntimeAnimatorController : Object
    {
        internal sealed class State
        {
            public string name, next;
            public int layer;
            public AnimationClip clip;
            public StateMachineBehaviour[] behaviours = new StateMachineBehaviour[0];
        }

        internal readonly List<State> states = new List<State>();
        internal readonly Dictionary<string, string> transitions = new Dictionary<string, string>();

        public RuntimeAnimatorController(string name) { this.name = name; }

        public AnimationClip[] animationClips { get { return states.Select(s => s.clip).ToArray(); } }

        /// <summary>Adds a state; the first state of a layer is where it starts. After its length
        /// it goes to next, if one is given; otherwise it holds.</summary>
        public RuntimeAnimatorController AddState(string name, float length = 1f, string next = null, int layer = 0, params StateMachineBehaviour[] behaviours)
        {
            states.Add(new State { name = name, next = next, layer = layer, behaviours = behaviours, clip = new AnimationClip { name = name, length = length } });
            return this;
        }

        /// <summary>A trigger, or a bool set to a value ("isOpen=true"), that leads to a state.</summary>
        public RuntimeAnimatorController On(string parameter, string state)
        {
            transitions[parameter] = state;
            return this;
        }

        internal State Find(string name, int layer)
        {
            return states.FirstOrDefault(s => s.name == name && (layer < 0 || s.layer == layer));
        }
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        internal float time, clip_length;

        /// <summary>
        /// Only the exact state name matches here; Unity's IsName also accepts the full path that
        /// includes the layer name.
        /// </summary>
        public bool IsName(string name) { return this.name == name; }

        public float length { get { return clip_length; } }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }

    public sealed class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        [NonSerialized] readonly Dictionary<int, RuntimeAnimatorController.State> current = new Dictionary<int, RuntimeAnimatorController.State>();
        [NonSerialized] readonly Dictionary<int, float> times = new Dictionary<int, float>();
        [NonSerialized] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        RuntimeAnimatorController.State Current(int layer)
        {
            if (!current.TryGetValue(layer, out var state) && runtimeAnimatorController != null)
            {
                state = runtimeAnimatorController.states.FirstOrDefault(s => s.layer == layer);
                if (state != null)
                    Enter(state);
            }
            return state;
        }

        public void Play(string stateName) { Play(stateName, -1); }

        /// <summary>
        /// The state changes at once, and OnStateExit and OnStateEnter run inside this call; Unity
        /// applies Play at the animator's next update.
        /// </summary>
        public void Play(string stateName, int layer)
        {
            var state = runtimeAnimatorController?.Find(stateName, layer);
            // An unknown name makes a new one-second state here; Unity logs that the state could
            // not be found and keeps the current one.
            if (state == null)
            {
                int l = Math.Max(layer, 0);
                state = new RuntimeAnimatorController.State { name = stateName, layer = l, clip = new AnimationClip { name = stateName } };
            }
            GoTo(state);
        }

        /// <summary>
        /// The state changes at once and the trigger is never reset; in Unity a trigger waits for a
        /// transition at the next update and is cleared when a transition uses it.
        /// </summary>
        public void SetTrigger(string name)
        {
            parameters[name] = true;
            Follow(name);
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
            Follow(name + "=" + (value ? "true" : "false"));
        }

        public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && v is bool b && b; }

        public void SetFloat(string name, float value) { parameters[name] = value; }

        public float GetFloat(string name) { return parameters.TryGetValue(name, out var v) && v is float f ? f : 0f; }

        void Follow(string parameter)
        {
            if (runtimeAnimatorController == null)
                return;
            string target;
            if (!runtimeAnimatorController.transitions.TryGetValue(parameter, out target))
                target = runtimeAnimatorController.Find(parameter, -1)?.name;
            var state = target == null ? null : runtimeAnimatorController.Find(target, -1);
            if (state != null && Current(state.layer) != state)
                GoTo(state);
        }

        void GoTo(RuntimeAnimatorController.State state)
        {
            var old = Current(state.layer);
            if (old != null)
                foreach (var b in old.behaviours)
                    Call(() => b.OnStateExit(this, Info(old), old.layer));
            Enter(state);
        }

        void Enter(RuntimeAnimatorController.State state)
        {
            current[state.layer] = state;
            times[state.layer] = 0f;
            foreach (var b in state.behaviours)
                Call(() => b.OnStateEnter(this, Info(state), state.layer));
        }

        static void Call(Action call)
        {
            try { call(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        AnimatorStateInfo Info(RuntimeAnimatorController.State state)
        {
            return new AnimatorStateInfo { name = state.name, time = times.TryGetValue(state.layer, out var t) ? t : 0f, clip_length = state.clip.length };
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            var state = Current(layerIndex);
            return state == null ? default(AnimatorStateInfo) : Info(state);
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            var state = Current(layerIndex);
            return state == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { clip = state.clip } };
        }

        public T[] GetBehaviours<T>() where T : StateMachineBehaviour
        {
            return runtimeAnimatorController == null ? new T[0] : runtimeAnimatorController.states.SelectMany(s => s.behaviours).OfType<T>().ToArray();
        }

        /// <summary>Moves every live animator's states on by the frame's scaled time.</summary>
        internal static void UpdateAll()
        {
            foreach (var animator in EngineLoop.LiveComponents().OfType<Animator>().ToArray())
                animator.Tick(Time.deltaTime * animator.speed);
        }

        void Tick(float delta)
        {
            if (runtimeAnimatorController != null)
                foreach (int layer in runtimeAnimatorController.states.Select(s => s.layer).Distinct().ToArray())
                    Current(layer);
            foreach (var layer in current.Keys.ToArray())
            {
                var state = current[layer];
                float before = times[layer], t = Math.Max(0f, before + delta);
                times[layer] = t;
                // Only a method with no parameters is called; Unity also calls a one-parameter
                // receiver with the event's value or the event itself.
                foreach (var e in state.clip.events.Where(e => e.time > before && e.time <= t + 1e-4f).ToArray())
                    foreach (var c in gameObject.GetComponents<MonoBehaviour>())
                        EngineLoop.Send(c, e.functionName);
                if (state.next != null && t >= state.clip.length - 1e-4f && IsLive)
                    Play(state.next, layer);
            }
        }
    }
}
