// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: the lifecycle the frame loop
// drives, coroutines, and Invoke by method name.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        GameObject owner;
        [NonSerialized] internal bool awoken, started, enable_called;

        internal void Attach(GameObject go) { owner = go; }

        /// <summary>
        /// The owner is returned even after the component is destroyed; Unity throws a
        /// MissingReferenceException there.
        /// </summary>
        public GameObject gameObject { get { return owner; } }

        public Transform transform { get { return owner.transform; } }

        public string tag { get { return owner.tag; } set { owner.tag = value; } }

        public bool CompareTag(string tag) { return owner.tag == tag; }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }

        public Component GetComponent(Type type) { return owner.GetComponent(type); }

        public bool TryGetComponent<T>(out T component) { return owner.TryGetComponent(out component); }

        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }

        public T GetComponentInChildren<T>(bool includeInactive = false) { return owner.GetComponentInChildren<T>(includeInactive); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }

        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }

        /// <summary>Live: on an object active in the hierarchy and, for a Behaviour, enabled.</summary>
        internal virtual bool IsLive { get { return !destroyed && owner.activeInHierarchy; } }
    }

    public class Behaviour : Component
    {
        bool enabled_value = true;

        public bool enabled
        {
            get { return enabled_value; }
            set
            {
                if (enabled_value == value)
                    return;
                enabled_value = value;
                EngineLoop.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled { get { return IsLive; } }

        internal override bool IsLive { get { return enabled_value && base.IsLive; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine); }

        public void StopCoroutine(Coroutine routine) { EngineLoop.StopCoroutine(routine); }

        public void StopCoroutine(IEnumerator routine) { EngineLoop.StopCoroutine(this, routine); }

        public void StopAllCoroutines() { EngineLoop.StopAllCoroutines(this); }

        public void Invoke(string methodName, float time) { EngineLoop.Invoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineLoop.Invoke(this, methodName, time, repeatRate); }

        public void CancelInvoke() { EngineLoop.CancelInvoke(this, null); }

        public void CancelInvoke(string methodName) { EngineLoop.CancelInvoke(this, methodName); }

        public bool IsInvoking(string methodName) { return EngineLoop.IsInvoking(this, methodName); }
    }
}
