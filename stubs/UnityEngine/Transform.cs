// Stand-in for the Unity engine: Transform (hierarchy, local and world position/rotation/scale) and RectTransform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        Vector3 m_LocalPosition, m_LocalScale = Vector3.one;
        Quaternion m_LocalRotation = Quaternion.identity;

        public Vector3 localPosition { get => this.Live().m_LocalPosition; set => this.Live().m_LocalPosition = value; }
        public Quaternion localRotation { get => this.Live().m_LocalRotation; set => this.Live().m_LocalRotation = value; }
        public Vector3 localScale { get => this.Live().m_LocalScale; set => this.Live().m_LocalScale = value; }

        public Transform parent { get => this.Live().parentTransform; set => SetParent(value, true); }
        public int childCount => this.Live().children.Count;
        public Transform GetChild(int index) => this.Live().children[index];

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, this.Live().parentTransform)) return;
            for (var t = p; t != null; t = t.parentTransform)
                if (t == this) throw new InvalidOperationException("Cannot make " + name + " a child of itself");
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool wasActive = go.activeInHierarchy;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (go.activeInHierarchy != wasActive) Engine.Refresh(go);
        }

        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        // Direct child by name, or a path of names through direct children ("a/b"); inactive children included.
        public Transform Find(string n)
        {
            Transform current = this.Live();
            foreach (var part in n.Split('/'))
            {
                current = current.children.Find(c => c.go.name == part);
                if (current == null) return null;
            }
            return current;
        }

        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        public void SetSiblingIndex(int index)
        {
            // A transform with no parent keeps its place in this stub, while Unity reorders root
            // objects within their scene.
            if (this.Live().parentTransform == null) return;
            var list = parentTransform.children;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }

        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }

        internal void CopyLocal(Transform from)
        {
            localPosition = from.localPosition;
            localRotation = from.localRotation;
            localScale = from.localScale;
        }
    }

    public sealed class RectTransform : Transform
    {
        // With the anchors together the anchored position is the local position's x and y.
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
