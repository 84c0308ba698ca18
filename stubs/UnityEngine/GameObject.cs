// Stand-in for UnityEngine.GameObject: components, activation with OnEnable/OnDisable, tags and
// the scene it belongs to.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active_self = true;
        internal bool persistent;
        internal bool asset;
        internal SceneManagement.Scene scene;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, Type.EmptyTypes) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            var t = new Transform();
            t.Attach(this);
            this.components.Add(t);
            scene = SceneManagement.SceneManager.GetActiveScene();
            EngineLoop.Register(this);
            foreach (var type in components)
                AddComponent(type);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active_self; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || asset)
                    return false;
                for (var t = transform; t != null; t = t.parent)
                    if (!t.gameObject.active_self)
                        return false;
                return true;
            }
        }



        internal void SetActiveQuiet(bool value) { active_self = value; }

        public void SetActive(bool value)
        {
            if (active_self == value || destroyed)
                return;
            bool was = activeInHierarchy;
            active_self = value;
            EngineLoop.HierarchyChanged(this, was);
        }

        /// <summary>
        /// Compares plain strings, so a tag that is not defined just gives false here, where Unity
        /// reports an error for it.
        /// </summary>
        public bool CompareTag(string tag) { return this.tag == tag; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>
        /// There is no DisallowMultipleComponent check here, so a second instance is simply added,
        /// where Unity refuses it and returns null.
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var needed in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
                    if (needed != null && GetComponent(needed) == null)
                        AddComponent(needed);
            Component c;
            if (type == typeof(RectTransform))
            {
                if (transform is RectTransform rect)
                    return rect;
                c = transform.ReplaceWithRect();
            }
            else
            {
                c = (Component)Activator.CreateInstance(type, true);
                c.Attach(this);
                components.Add(c);
            }
            EngineLoop.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (!c.destroyed && type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(transform, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, bool include_inactive, List<T> found)
        {
            if (!include_inactive && !t.gameObject.activeInHierarchy && !t.gameObject.asset)
                return;
            found.AddRange(t.gameObject.GetComponents<T>());
            foreach (var child in t.children)
                Collect(child, include_inactive, found);
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null)
                    return c;
            }
            return default(T);
        }


        public static GameObject FindWithTag(string tag)
        {
            // Gives null when no active object has the tag, even for a tag that is not defined,
            // where Unity throws instead.
            return EngineLoop.LiveObjects().FirstOrDefault(go => go.activeInHierarchy && go.tag == tag);
        }




    }
}
