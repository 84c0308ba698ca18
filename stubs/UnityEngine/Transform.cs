// Stand-in for UnityEngine.Transform and RectTransform: the hierarchy with local and world
// position, rotation and scale; a RectTransform keeps its UI values.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parent_value;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal Transform() { }

        public Transform parent
        {
            get { return parent_value; }
            set { SetParent(value); }
        }

        public Transform root { get { return parent_value == null ? this : parent_value.root; } }

        public int childCount { get { return children.Count; } }

        /// <summary>
        /// An out-of-range index throws the list's ArgumentOutOfRangeException here, where Unity
        /// throws a UnityException for a child out of bounds.
        /// </summary>
        public Transform GetChild(int index) { return children[index]; }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public void SetAsFirstSibling() { MoveSibling(0); }

        void MoveSibling(int index)
        {
            // A root object keeps its place in this stub, while Unity moves it among the scene's
            // root objects.
            if (parent_value == null)
                return;
            var list = parent_value.children;
            list.Remove(this);
            list.Insert(Mathf.Clamp(index, 0, list.Count), this);
        }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent_value == parent)
                return;
            bool was = gameObject.activeInHierarchy;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            parent_value?.children.Remove(this);
            parent_value = parent;
            parent?.children.Add(this);
            if (parent != null)
                gameObject.persistent = false;
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                var p = parent == null ? Vector3.one : parent.lossyScale;
                localScale = new Vector3(Div(scale.x, p.x), Div(scale.y, p.y), Div(scale.z, p.z));
            }
            EngineLoop.HierarchyChanged(gameObject, was);
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public Vector3 position
        {
            get { return parent_value == null ? localPosition : parent_value.TransformPoint(localPosition); }
            set { localPosition = parent_value == null ? value : parent_value.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parent_value == null ? localRotation : parent_value.rotation * localRotation; }
            set { localRotation = parent_value == null ? value : Quaternion.Inverse(parent_value.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return parent_value == null ? localScale : Vector3.Scale(parent_value.lossyScale, localScale); }
        }

        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 point)
        {
            var p = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parent_value == null ? p : parent_value.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            var p = parent_value == null ? point : parent_value.InverseTransformPoint(point);
            p = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(Div(p.x, localScale.x), Div(p.y, localScale.y), Div(p.z, localScale.z));
        }

        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.Self ? rotation * translation : translation;
        }

        /// <summary>Unity swaps a Transform for a RectTransform when a UI component needs one.</summary>
        internal RectTransform ReplaceWithRect()
        {
            var rect = new RectTransform { localPosition = localPosition, localRotation = localRotation, localScale = localScale };
            rect.Attach(gameObject);
            rect.parent_value = parent_value;
            if (parent_value != null)
                parent_value.children[parent_value.children.IndexOf(this)] = rect;
            rect.children.AddRange(children);
            foreach (var child in children)
                child.parent_value = rect;
            gameObject.components[0] = rect;
            return rect;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        /// <summary>Held as the local x and y: the stand-in lays nothing out.</summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        /// <summary>
        /// This uses sizeDelta as the size even for stretched anchors, where Unity adds the
        /// parent's size times the difference between anchorMax and anchorMin.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y); } }
    }
}
