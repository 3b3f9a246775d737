// Stand-in for the Unity engine: UnityEngine.Object (null semantics of destroyed objects, MissingReferenceException on their
// members, Instantiate, Destroy, FindObjectOfType)
// and the serialization rules that Instantiate copies fields by.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get => this.Live().objectName; set => this.Live().objectName = value; }
        public HideFlags hideFlags { get; set; }
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => id;

        static bool IsNull(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent);

        public static void Destroy(Object obj) => Engine.Destroy(obj);
        /// <summary>
        /// Empty in this stub, so the object is not marked in any way; Unity moves it to a scene
        /// that survives scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in Engine.objects)
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.components) if (c is T t) return t;
            return null;
        }

        // Copies a GameObject tree (or the tree of a component) the Unity way: fresh components whose serialized fields are copied,
        // references into the copied tree remapped to the copies; then Awake/OnEnable when the copy is active in the scene.
        static Object Clone(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                var copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var made = new List<GameObject>();
            var components = new List<Component>();
            GameObject root = CopyTree(source, map, made, components);
            foreach (var c in components) Serializer.CopyFields(c, (Component)map[c], map);
            root.name = source.name + "(Clone)";
            Transform rt = root.transform, st = source.transform;
            if (parent == null)
            {
                rt.localPosition = st.position;
                rt.localRotation = st.rotation;
                rt.localScale = st.lossyScale;
            }
            foreach (var go in made) Engine.Register(go);
            if (parent != null) rt.SetParent(parent, false);
            Engine.Refresh(root);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, List<GameObject> made, List<Component> components)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform, true) { hideFlags = source.hideFlags };
            copy.active = source.active;
            made.Add(copy);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.CopyLocal(source.transform);
            foreach (var c in source.components)
            {
                if (c is Transform) continue;
                map[c] = Engine.Create(c.GetType(), copy);
                components.Add(c);
            }
            foreach (var child in source.transform.children)
            {
                var cc = CopyTree(child.gameObject, map, made, components);
                cc.transform.parentTransform = copy.transform;
                copy.transform.children.Add(cc.transform);
            }
            return copy;
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    // As in Unity: a destroyed object still compares equal to null, and the members that scripts call on it throw.
    internal static class LiveObject
    {
        internal static T Live<T>(this T o) where T : Object => !o.destroyed ? o
            : throw new MissingReferenceException("The object of type " + o.GetType().Name + " has been destroyed but you are still trying to access it.");
    }

    public enum HideFlags
    {
        None = 0, HideAndDontSave = 61
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    // Unity's serialization rules, as far as Instantiate and the view loader need them.
    internal static class Serializer
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        // Public or [SerializeField] instance fields of a serializable type, declared on the type and its bases up to Component.
        internal static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var cached)) return cached;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f)) list.Add(f);
            return fieldCache[type] = list.ToArray();
        }

        internal static bool IsSerialized(FieldInfo f) =>
            !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializableType(f.FieldType);

        static bool IsSerializableType(Type t)
        {
            // Accepts arrays or Lists whose elements are themselves arrays or Lists, which Unity
            // does not serialize.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.IsGenericType || t.IsPointer) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System");
        }

        internal static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth = 0)
        {
            foreach (var f in Fields(source.GetType()))
                f.SetValue(target, CopyValue(f.GetValue(source), map, depth));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var copy) ? copy : o;
                // A copy gets a fresh, empty event; Unity would keep listeners set in the
                // Inspector, which this stub's events cannot hold.
                case UnityEventBase e: return Activator.CreateInstance(e.GetType());
                case string _: return value;
                case Array a:
                    var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) array.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                    return array;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) newList.Add(CopyValue(item, map, depth));
                    return newList;
            }
            var type = value.GetType();
            if (type.IsValueType) return value;
            if (depth >= 10) return null;
            object result;
            try { result = Activator.CreateInstance(type, true); }
            catch (MissingMethodException) { result = RuntimeHelpers.GetUninitializedObject(type); }
            CopyFields(value, result, map, depth + 1);
            return result;
        }
    }
}
