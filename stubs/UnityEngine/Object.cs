// Stand-in for UnityEngine.Object: names, the destroyed state that compares equal to null,
// Destroy at the end of the frame, DontDestroyOnLoad and Instantiate with serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int next_id;
        internal readonly int id = ++next_id;
        internal bool destroyed;
        string object_name;

        public string name
        {
            get { return this is Component c ? c.gameObject.name : object_name ?? string.Empty; }
            set { if (this is Component c) c.gameObject.name = value; else object_name = value; }
        }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool a_null = IsNull(a), b_null = IsNull(b);
            return a_null || b_null ? a_null && b_null : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

        public override int GetHashCode() { return id; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj))
                EngineLoop.ScheduleDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // A child object makes its root persistent here, whereas Unity warns that
            // DontDestroyOnLoad only works for root GameObjects and keeps nothing.
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
                go.transform.root.gameObject.persistent = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return Clone(original, null, false, null, null); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Clone(original, parent, false, null, null); }

        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
        {
            return Clone(original, parent, instantiateInWorldSpace, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Clone(original, null, true, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return Clone(original, parent, true, position, rotation);
        }

        static T Clone<T>(T original, Transform parent, bool world_space, Vector3? position, Quaternion? rotation) where T : Object
        {
            if (IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
                return (T)CopyAsset(original);

            var map = new Dictionary<Object, Object>();
            GameObject copy;
            using (EngineLoop.DeferAwake())
            {
                copy = CloneHierarchy(source, map);
                copy.name = source.name + "(Clone)";
                if (parent != null)
                    copy.transform.SetParent(parent, world_space);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
                foreach (var pair in map)
                    if (pair.Key is Component from)
                        CopyFields(from, pair.Value, from.GetType(), map);
            }
            return original is GameObject ? (T)(Object)copy : (T)map[original];
        }

        static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.SetActiveQuiet(source.activeSelf);
            map[source] = copy;
            foreach (var c in source.components)
            {
                Component made = c is Transform ? (c is RectTransform ? copy.AddComponent<RectTransform>() : copy.transform) : copy.AddComponent(c.GetType());
                map[c] = made;
            }
            var t = copy.transform;
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            foreach (var child in source.transform.children)
                CloneHierarchy(child.gameObject, map).transform.SetParent(t, false);
            return copy;
        }

        static Object CopyAsset(Object original)
        {
            var copy = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, copy, original.GetType(), null);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        /// <summary>Copies what Unity serializes: public and [SerializeField] fields, references
        /// into the cloned hierarchy pointed at their clones.</summary>
        internal static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            for (; type != null && type != typeof(Object) && type != typeof(object); type = type.BaseType)
            {
                if (type == typeof(Component) || type == typeof(MonoBehaviour) || typeof(Transform).IsAssignableFrom(type))
                    continue;
                // The engine's own components keep their state in private fields; runtime state is [NonSerialized].
                bool engine = type.Assembly == typeof(Object).Assembly;
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null))
                        continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
                return value;
            if (value is Object o)
                return map != null && map.TryGetValue(o, out var mapped) ? mapped : o;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            var type = value.GetType();
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in list)
                    copy.Add(CopyValue(item, map));
                return copy;
            }
            if (type.IsSerializable && !type.IsValueType && type.GetConstructor(Type.EmptyTypes) != null)
            {
                var copy = Activator.CreateInstance(type);
                CopyFields(value, copy, type, map);
                return copy;
            }
            // Any other value, such as an object of a class without [Serializable], is shared with
            // the clone here; Unity does not serialize such a field, so its clone keeps the
            // field's initial value.
            return value;
        }
    }
}
