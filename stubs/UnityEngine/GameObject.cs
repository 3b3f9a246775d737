// Stand-in for the Unity engine: GameObject (components, activation, scene membership).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool asset;   // part of a loaded prefab: outside the scene, no messages
        readonly Transform tr;
        public Transform transform => this.Live().tr;

        public GameObject(string name) : this(name, false, false) { }

        internal GameObject(string name, bool rect, bool asset)
        {
            this.name = name;
            this.asset = asset;
            tr = rect ? new RectTransform() : new Transform();
            tr.go = this;
            this.components.Add(tr);
            if (!asset) Engine.Register(this);
        }

        public GameObject gameObject => this.Live();
        public bool activeSelf => this.Live().active;
        public bool activeInHierarchy => this.Live().active && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (this.Live().active == value) return;
            active = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = Engine.Create(type, this.Live());
            if (c is MonoBehaviour b) Engine.RefreshBehaviour(b);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in this.Live().components) if (c is T t) return t;
            return default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            if (includeInactive || activeInHierarchy) Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            foreach (var c in go.components) if (c is T t) list.Add(t);
            foreach (var child in go.transform.children)
                if (includeInactive || child.gameObject.active) Collect(child.gameObject, includeInactive, list);
        }
    }
}
