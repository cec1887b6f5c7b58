// Stand-in for the Unity engine (UnityEngine.Object): Unity-style null, Instantiate and deferred Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Base of everything the engine knows; destroyed objects compare equal to null.</summary>
    public class Object
    {
        static int nextId;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string m_name = "";
        [NonSerialized] internal readonly int id = ++nextId;

        public virtual string name { get => m_name; set => m_name = value; }
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override bool Equals(object other) => (other == null || other is Object) && Compare(this, other as Object);
        public override int GetHashCode() => id;

        static bool Compare(Object a, Object b)
        {
            if (a is null) return b is null || b.destroyed;
            if (b is null) return a.destroyed;
            return ReferenceEquals(a, b);
        }

        public static bool operator ==(Object x, Object y) => Compare(x, y);
        public static bool operator !=(Object x, Object y) => !Compare(x, y);
        public static implicit operator bool(Object exists) => !Compare(exists, null);

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        /// <summary>Copies original (a GameObject's tree, a component's tree, or an asset) under parent, keeping local values;
        /// the copies of scripts on active objects get Awake and OnEnable.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            if (!(original is GameObject) && !(original is Component))
            {
                // The copy is a shallow memberwise clone, so array, list and other reference
                // fields are shared with the original, whereas Unity duplicates an asset's
                // serialized data.
                var clone = (T)Cloner.Shallow(original);
                clone.name = original.name + "(Clone)";
                return clone;
            }
            GameObject src = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Cloner.CloneTree(src, map);
            copy.name = src.name + "(Clone)";
            copy.transform.SetParentCore(parent, false);
            if (copy.activeInHierarchy) Engine.Activate(copy);
            return (T)map[original];
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        /// <summary>Destroys obj at the end of the frame in which t seconds have passed.</summary>
        public static void Destroy(Object obj, float t)
        {
            if (!(obj is null)) Engine.destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
        }

        /// <summary>The first such object or component on an active scene object.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.ActiveObjects())
            {
                T c = go.GetComponent<T>();
                if (c != null) return c;
            }
            return null;
        }
    }

    /// <summary>Field copying for Instantiate: Unity's serialization rules (public fields of serializable
    /// types; every field of engine types) plus the members a prefab description set; references into the copied tree are remapped.</summary>
    static class Cloner
    {
        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static object Shallow(object o) => memberwise.Invoke(o, null);

        internal static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = Build(src, null, map, pairs);
            foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
            return root;
        }

        static GameObject Build(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(src.name) { activeSelfField = src.activeSelfField, layer = src.layer };
            map[src] = go;
            if (src.transform is RectTransform) go.ReplaceTransform(new RectTransform());
            go.transform.SetParentCore(parent, false);
            foreach (Component c in src.components)
            {
                Component d = c is Transform ? go.transform : go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
                map[c] = d;
                pairs.Add(new KeyValuePair<Component, Component>(c, d));
            }
            foreach (Transform child in src.transform.children.ToArray()) Build(child.gameObject, go.transform, map, pairs);
            return go;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(Object); t = t.BaseType)
            {
                bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine", StringComparison.Ordinal);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly) continue;
                    // A private field marked SerializeField is copied only when a prefab
                    // description named it, whereas Unity copies it on every Instantiate.
                    if (engine || f.IsPublic && Serializable(f.FieldType)) f.SetValue(dst, Map(f.GetValue(src), map));
                }
            }
            if (src.prefabSet == null) return;
            dst.prefabSet = src.prefabSet;
            foreach (string member in src.prefabSet)
            {
                FieldInfo f = PrefabParser.FindField(src.GetType(), member);
                if (f != null) f.SetValue(dst, Map(f.GetValue(src), map));
                else
                {
                    PropertyInfo p = PrefabParser.FindProperty(src.GetType(), member);
                    p.SetValue(dst, Map(p.GetValue(src), map));
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || typeof(ICollection).IsAssignableFrom(t) || t.IsInterface || t == typeof(object)) return false;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object Map(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object c) ? c : o;
            if (v is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Map(a.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) copy.Add(Map(e, map));
                return copy;
            }
            // Instances of plain [Serializable] classes come back unchanged, so the original and
            // the copy share one object, whereas Unity copies such fields by value.
            return v;
        }
    }
}
