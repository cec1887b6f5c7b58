// Stand-in for the Unity engine (UnityEngine.Object): Unity-style null, Instantiate and deferred Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Marks a private field as copied by Instantiate, as in Unity.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    /// <summary>Base of everything the engine knows; destroyed objects compare equal to null.</summary>
    public class Object
    {
        static int nextId;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string m_name = "";
        [NonSerialized] readonly int id = ++nextId;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        public int GetInstanceID() { return id; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return Compare(this, other as Object);
        }

        public override int GetHashCode() { return id; }

        static bool Compare(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null), bNull = ReferenceEquals(b, null);
            if (aNull && bNull) return true;
            if (bNull) return a.destroyed;
            if (aNull) return b.destroyed;
            return ReferenceEquals(a, b);
        }

        public static bool operator ==(Object x, Object y) { return Compare(x, y); }
        public static bool operator !=(Object x, Object y) { return !Compare(x, y); }
        public static implicit operator bool(Object exists) { return !Compare(exists, null); }

        public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null); }

        /// <summary>Copies original (a GameObject tree, a component's tree, or an asset) under parent, keeping local values.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            if (original is GameObject || original is Component)
            {
                GameObject src = original as GameObject ?? ((Component)(Object)original).gameObject;
                var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
                GameObject copy = Cloner.CloneTree(src, map);
                copy.name = src.name + "(Clone)";
                copy.transform.SetParentCore(parent, false);
                if (copy.activeInHierarchy) Engine.Activate(copy);
                return (T)map[original];
            }
            var clone = (T)Cloner.Shallow(original);
            clone.destroyed = false;
            clone.name = original.name + "(Clone)";
            return clone;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        /// <summary>Destroys obj at the end of the frame in which t seconds have passed.</summary>
        public static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null)) return;
            Engine.destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
        }

        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

        /// <summary>There are no scene loads here, so every object already survives them.</summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (GameObject go in Engine.ActiveObjects())
            {
                if (go is T g) list.Add(g);
                foreach (Component c in go.components) if (c is T t) list.Add(t);
            }
            return list.ToArray();
        }
    }

    /// <summary>Field copying for Instantiate: Unity's serialization rules, with references into the copied tree remapped.</summary>
    static class Cloner
    {
        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static object Shallow(object o) { return memberwise.Invoke(o, null); }

        internal static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = Build(src, null, map, pairs);
            foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
            return root;
        }

        static GameObject Build(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(src.name);
            go.activeSelfField = src.activeSelfField;
            go.layer = src.layer;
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
                    bool copy = engine || ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType));
                    if (copy) f.SetValue(dst, Map(f.GetValue(src), map));
                }
            }
            if (src.prefabSet == null) return;
            dst.prefabSet = new HashSet<string>(src.prefabSet);
            foreach (string member in src.prefabSet)
            {
                FieldInfo f = PrefabParser.FindField(src.GetType(), member);
                if (f != null) { f.SetValue(dst, Map(f.GetValue(src), map)); continue; }
                PropertyInfo p = PrefabParser.FindProperty(src.GetType(), member);
                p.SetValue(dst, Map(p.GetValue(src), map));
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsPointer) return false;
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
            if (v != null && !v.GetType().IsValueType && !(v is string) && v.GetType().IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate)) return Shallow(v);
            return v;
        }
    }
}
