// Stand-in for the Unity engine's Resources folder: text assets, prefabs read from plain-text descriptions, and blank art placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] bytes;

        internal TextAsset(byte[] bytes) { this.bytes = bytes; }

        public string text => Encoding.UTF8.GetString(bytes);
    }

    /// <summary>Assets by path under Root (an extension on the path is ignored): &lt;path&gt;.prefab is a prefab description,
    /// &lt;path&gt;.txt/.json/.bytes a TextAsset; missing art gives a blank placeholder named after the path, a missing TextAsset null.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static string Root { get; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        internal static Object Load(string path, Type type)
        {
            // Unity's Resources.Load expects a path without an extension and finds nothing when
            // one is given; this stub cuts off any extension after the last '/' and loads anyway,
            // so "a/b.txt" loads "a/b".
            if (path.LastIndexOf('.') > path.LastIndexOf('/')) path = path.Substring(0, path.LastIndexOf('.'));
            string full = Path.Combine(Root, path), name = Path.GetFileName(path);
            bool prefab = File.Exists(full + ".prefab");
            if (type == typeof(TextAsset) || type == typeof(Object) && !prefab && Text(full, name) != null) return Text(full, name);
            if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type))
            {
                // Where Unity returns null for a path that has no asset, this stub builds (and
                // caches) an empty GameObject named after the path's last part, so a missing
                // prefab still loads.
                var go = (GameObject)Cached(full + ".prefab", () => prefab ? PrefabParser.Load(full + ".prefab") : Asset(name));
                if (!typeof(Component).IsAssignableFrom(type)) return go;
                // A component type asked of a missing prefab is added to that placeholder, where
                // Unity would return null; for a prefab that exists but lacks the component, both
                // give null.
                return go.GetComponent(type) ?? (prefab ? null : go.AddComponent(type));
            }
            // Any other type that is not found is made blank, with the path's name, one instance
            // per path and type, instead of the null Unity gives.
            return Cached(full + "|" + type.Name, () =>
            {
                var o = (Object)Activator.CreateInstance(type, true);
                o.name = name;
                return o;
            });
        }

        static GameObject Asset(string name)
        {
            Engine.loadingAsset++;
            try { return new GameObject(name); }
            finally { Engine.loadingAsset--; }
        }

        static TextAsset Text(string full, string name)
        {
            foreach (string ext in new[] { ".txt", ".json", ".bytes" })
            {
                // Only .txt, .json and .bytes are looked for here; Unity also reads other text
                // extensions, such as .xml, .csv and .html, as TextAssets.
                if (File.Exists(full + ext)) return (TextAsset)Cached(full + ext, () => new TextAsset(File.ReadAllBytes(full + ext)) { name = name });
            }
            return null;
        }

        static Object Cached(string key, Func<Object> make)
        {
            if (!cache.TryGetValue(key, out Object o)) cache[key] = o = make();
            return o;
        }
    }

    /// <summary>Reads a prefab description: one node per line, 2 spaces of indent per depth, segments split by " | ":
    /// name, then inactive, pos=x,y,z, scale=x,y,z, rot=x,y,z, layer=N, or Component / Component(member=value; ...).
    /// A node under a RectTransform gets a RectTransform too, as UI made in Unity has.</summary>
    static class PrefabParser
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static GameObject Load(string file)
        {
            Engine.loadingAsset++;
            try
            {
                var stack = new List<Transform>();
                var sets = new List<Action<Transform>>();
                string[] lines = File.ReadAllLines(file);
                for (int n = 0; n < lines.Length; n++)
                {
                    string line = lines[n].TrimEnd(), at = file + ":" + (n + 1) + ": ";
                    if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                    int depth = (line.Length - line.TrimStart(' ').Length) / 2;
                    if (depth > stack.Count || depth == 0 && stack.Count > 0) throw new FormatException(at + "bad indentation");
                    string[] segs = line.Trim().Split(" | ");
                    var go = new GameObject(segs[0].Trim());
                    if (depth > 0 && stack[depth - 1] is RectTransform) go.ReplaceTransform(new RectTransform());
                    if (depth > 0) go.transform.SetParentCore(stack[depth - 1], false);
                    stack.RemoveRange(depth, stack.Count - depth);
                    stack.Add(go.transform);
                    for (int i = 1; i < segs.Length; i++) Segment(go, segs[i].Trim(), at, sets);
                    stack[depth] = go.transform;
                }
                foreach (Action<Transform> set in sets) set(stack[0]);
                return stack[0].gameObject;
            }
            finally { Engine.loadingAsset--; }
        }

        static void Segment(GameObject go, string seg, string at, List<Action<Transform>> sets)
        {
            if (seg == "inactive") { go.activeSelfField = false; return; }
            if (seg.StartsWith("pos=")) { go.transform.localPosition = (Vector3)Convert(seg.Substring(4), typeof(Vector3), null); return; }
            if (seg.StartsWith("scale=")) { go.transform.localScale = (Vector3)Convert(seg.Substring(6), typeof(Vector3), null); return; }
            if (seg.StartsWith("rot=")) { go.transform.localEulerAngles = (Vector3)Convert(seg.Substring(4), typeof(Vector3), null); return; }
            if (seg.StartsWith("layer=")) { go.layer = int.Parse(seg.Substring(6)); return; }
            int open = seg.IndexOf('(');
            string typeName = (open < 0 ? seg : seg.Substring(0, open)).Trim();
            Component c = go.AddComponent(FindType(typeName, at));
            if (open < 0) return;
            if (!seg.EndsWith(")")) throw new FormatException(at + "missing ')' in " + seg);
            foreach (string assignment in seg.Substring(open + 1, seg.Length - open - 2).Split(';'))
            {
                if (assignment.Trim().Length == 0) continue;
                int eq = assignment.IndexOf('=');
                if (eq < 0) throw new FormatException(at + "expected member=value in " + assignment);
                string member = assignment.Substring(0, eq).Trim(), value = assignment.Substring(eq + 1).Trim();
                FieldInfo f = FindField(c.GetType(), member);
                PropertyInfo p = f == null ? FindProperty(c.GetType(), member) : null;
                if (f == null && p == null) throw new FormatException(at + c.GetType().Name + " has no member " + member);
                (c.prefabSet ?? (c.prefabSet = new HashSet<string>())).Add(member);
                sets.Add(root =>
                {
                    try
                    {
                        if (f != null) f.SetValue(c, Convert(value, f.FieldType, root));
                        else p.SetValue(c, Convert(value, p.PropertyType, root));
                    }
                    catch (Exception e) when (!(e is FormatException && e.Message.StartsWith(at))) { throw new FormatException(at + member + ": " + e.Message, e); }
                });
            }
        }

        static Type FindType(string name, string at)
        {
            if (types.TryGetValue(name, out Type found)) return found;
            var matches = new List<Type>();
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try { all = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { all = e.Types; }
                foreach (Type t in all)
                {
                    if (t != null && !t.IsAbstract && typeof(Component).IsAssignableFrom(t) && (t.Name == name || t.FullName == name)) matches.Add(t);
                }
            }
            if (matches.Count != 1) throw new FormatException(at + (matches.Count == 0 ? "unknown component " : "ambiguous component (write its full name) ") + name);
            return types[name] = matches[0];
        }

        internal static FieldInfo FindField(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Members);
                if (f != null) return f;
            }
            return null;
        }

        internal static PropertyInfo FindProperty(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                PropertyInfo p = t.GetProperty(name, Members);
                if (p != null && p.GetSetMethod(true) != null) return p;
            }
            return null;
        }

        static float F(string s) { return float.Parse(s.Trim(), CultureInfo.InvariantCulture); }

        /// <summary>Text to a member value; an array takes its items separated by commas. Object references: a node path inside the prefab ("." is the root) for
        /// GameObject/components (a GameObject falls back to a prefab path), a Shader name, or a Resources path for other assets.</summary>
        static object Convert(string v, Type t, Transform root)
        {
            if (t == typeof(string)) return v;
            if (t == typeof(int)) return int.Parse(v, CultureInfo.InvariantCulture);
            if (t == typeof(float)) return F(v);
            if (t == typeof(bool)) return bool.Parse(v);
            if (t.IsEnum) return Enum.Parse(t, v, true);
            string[] parts = v.Split(',');
            if (t.IsArray)
            {
                Array items = Array.CreateInstance(t.GetElementType(), parts.Length);
                for (int i = 0; i < parts.Length; i++) items.SetValue(Convert(parts[i].Trim(), t.GetElementType(), root), i);
                return items;
            }
            if (t == typeof(Vector2)) return new Vector2(F(parts[0]), F(parts[1]));
            if (t == typeof(Vector3)) return new Vector3(F(parts[0]), F(parts[1]), parts.Length > 2 ? F(parts[2]) : 0f);
            if (t == typeof(Color)) return new Color(F(parts[0]), F(parts[1]), F(parts[2]), parts.Length > 3 ? F(parts[3]) : 1f);
            if (t == typeof(Shader)) return Shader.Find(v);
            if (t == typeof(AnimationClip)) return new AnimationClip { name = v };
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                Transform node = v == "." || v == root.name ? root : root.Find(v);
                if (t == typeof(GameObject)) return node != null ? node.gameObject : Resources.Load<GameObject>(v);
                return node == null ? null : node.gameObject.GetComponent(t);
            }
            if (typeof(Object).IsAssignableFrom(t)) return Resources.Load(v, t);
            throw new FormatException("cannot read a " + t.Name + " from '" + v + "'");
        }
    }
}
