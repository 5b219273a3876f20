// Stands in for Unity's UnityEngine.Resources and TextAsset. The game's Resources folder is
// Resources/ beside the running assemblies. path + .xml/.csv/.txt/.json (or a path with its
// extension) gives a TextAsset; path + .prefab.json gives a GameObject built from that view;
// anything else gives a blank placeholder of the asked type. Objects loaded here are assets
// (outside the scene, no messages) and lenient: Find of a missing child makes it, GetComponent of
// a missing concrete component adds it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        internal TextAsset(byte[] bytes, string name) { m_Bytes = bytes; m_Name = name; }
        public string text
        {
            get
            {
                int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return System.Text.Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
            }
        }
        public override string ToString() => text;
    }

    public static class Resources
    {
        static readonly string[] s_TextExtensions = { ".xml", ".csv", ".txt", ".json", ".bytes" };
        static readonly Dictionary<(string, Type), Object> s_Cache = new Dictionary<(string, Type), Object>();

        public static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");
        internal static void ClearCache() => s_Cache.Clear();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance ?? typeof(Object);
            path = (path ?? "").Replace('\\', '/').Trim('/');
            if (s_Cache.TryGetValue((path, type), out var hit) && !Object.IsNull(hit)) return hit;
            Object r = LoadNew(path, type);
            if (r != null) s_Cache[(path, type)] = r;
            return r;
        }

        static Object LoadNew(string path, Type type)
        {
            string file = Path.Combine(Root, path);
            bool wantsObject = typeof(GameObject) == type || type == typeof(Object) || typeof(Component).IsAssignableFrom(type);
            if (wantsObject && File.Exists(file + ".prefab.json"))
            {
                var go = Views.Build(file + ".prefab.json", LastName(path));
                return type == typeof(GameObject) || type == typeof(Object) ? go : go.GetComponent(type);
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                // A path that already has an extension is read as is here; Unity's Resources.Load
                // wants the path without its extension and finds nothing when one is given.
                string found = File.Exists(file) && Path.HasExtension(file) ? file : s_TextExtensions.Select(x => file + x).FirstOrDefault(File.Exists);
                if (found != null) return new TextAsset(File.ReadAllBytes(found), Path.GetFileNameWithoutExtension(found));
                if (type == typeof(TextAsset)) return null;
            }
            // A missing asset gives a blank placeholder of the asked type here, while Unity's
            // Resources.Load gives null when nothing is at the path.
            return Placeholder(type, LastName(path));
        }

        static string LastName(string path) => path.Substring(path.LastIndexOf('/') + 1);

        /// <summary>A blank object standing in for missing art: a lenient GameObject (or its component)
        /// named after the path, or a new instance of the asked asset type.</summary>
        public static Object Placeholder(Type type, string name)
        {
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var go = new GameObject(name, false, true);
                return type == typeof(Object) || type == typeof(GameObject) ? go : go.GetComponent(type);
            }
            if (type.IsAbstract || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }
    }

    // Builds GameObjects from view files (JSON): {"name", "tag", "layer", "active", "position",
    // "components": [{"type", ...members}], "children": [...]}.
    internal static class Views
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;

        internal static GameObject Build(string file, string name)
        {
            using var doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
            var pending = new List<(Component, JsonElement)>();
            var root = BuildObject(doc.RootElement, null, pending);
            if (!doc.RootElement.TryGetProperty("name", out _)) root.m_Name = name;
            foreach (var (c, e) in pending)
                foreach (var p in e.EnumerateObject())
                    if (p.Name != "type" && p.Name != "enabled") SetMember(c, p.Name, p.Value, root);
            return root;
        }

        static GameObject BuildObject(JsonElement e, Transform parent, List<(Component, JsonElement)> pending)
        {
            var go = new GameObject(Str(e, "name") ?? "GameObject", false, true);
            if (parent != null) { go.m_Transform.m_Parent = parent; parent.m_Children.Add(go.m_Transform); }
            if (Str(e, "tag") is string tag) go.tag = tag;
            if (e.TryGetProperty("layer", out var layer)) go.layer = layer.ValueKind == JsonValueKind.String ? LayerMask.NameToLayer(layer.GetString()) : layer.GetInt32();
            if (e.TryGetProperty("active", out var active)) go.m_ActiveSelf = active.GetBoolean();
            if (e.TryGetProperty("position", out var pos)) go.m_Transform.m_LocalPosition = (Vector3)Convert(pos, typeof(Vector3), null);
            if (e.TryGetProperty("components", out var comps))
                foreach (var ce in comps.EnumerateArray())
                {
                    string typeName = Str(ce, "type");
                    Type type = Player.FindType(typeName) ?? throw new InvalidDataException("View component type not found: " + typeName);
                    var c = go.AddComponent(type);
                    if (ce.TryGetProperty("enabled", out var en)) c.m_Enabled = en.GetBoolean();
                    pending.Add((c, ce));
                }
            if (e.TryGetProperty("children", out var children))
                foreach (var ch in children.EnumerateArray()) BuildObject(ch, go.m_Transform, pending);
            return go;
        }

        static string Str(JsonElement e, string key) => e.TryGetProperty(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;

        static void SetMember(object target, string name, JsonElement value, GameObject root)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Members | BindingFlags.DeclaredOnly);
                if (f != null) { f.SetValue(target, Convert(value, f.FieldType, root)); return; }
                var p = t.GetProperty(name, Members | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite) { p.SetValue(target, Convert(value, p.PropertyType, root)); return; }
            }
            throw new InvalidDataException("View member not found: " + target.GetType().Name + "." + name);
        }

        static object Convert(JsonElement v, Type type, GameObject root)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (type.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString()) : Enum.ToObject(type, v.GetInt64());
            if (type == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (type == typeof(bool)) return v.GetBoolean();
            if (type.IsPrimitive) return System.Convert.ChangeType(v.GetDouble(), type);
            if (typeof(Object).IsAssignableFrom(type))
            {
                string path = v.GetString();
                if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) return Resolve(root, path, type);
                return Resources.Load(path, type);
            }
            if (type.IsInterface && v.ValueKind == JsonValueKind.String) return Resolve(root, v.GetString(), type);
            if (v.ValueKind == JsonValueKind.Array)
            {
                float[] n = v.EnumerateArray().All(x => x.ValueKind == JsonValueKind.Number) ? v.EnumerateArray().Select(x => x.GetSingle()).ToArray() : null;
                float N(int i) => n != null && i < n.Length ? n[i] : 0;
                if (type == typeof(Vector2)) return new Vector2(N(0), N(1));
                if (type == typeof(Vector3)) return new Vector3(N(0), N(1), N(2));
                Type elem = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : null;
                if (elem != null)
                {
                    var items = v.EnumerateArray().Select(x => Convert(x, elem, root)).ToArray();
                    if (type.IsArray) { var a = Array.CreateInstance(elem, items.Length); for (int i = 0; i < items.Length; i++) a.SetValue(items[i], i); return a; }
                    var l = (IList)Activator.CreateInstance(type);
                    foreach (var x in items) l.Add(x);
                    return l;
                }
            }
            if (v.ValueKind == JsonValueKind.Object)
            {
                object o = Activator.CreateInstance(type, true);
                foreach (var p in v.EnumerateObject()) SetMember(o, p.Name, p.Value, root);
                return o;
            }
            throw new InvalidDataException("View value " + v.GetRawText() + " does not fit " + type.Name);
        }

        // "A/B" is an object inside the view, "A/B:TypeName" a component of it, "" the view's root.
        static object Resolve(GameObject root, string path, Type type)
        {
            string typeName = null;
            int colon = path.IndexOf(':');
            if (colon >= 0) { typeName = path.Substring(colon + 1); path = path.Substring(0, colon); }
            Transform t = root.m_Transform;
            foreach (var part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
                if ((t = t?.m_Children.Find(c => c.m_GameObject.m_Name == part)) == null) break;
            if (t == null) throw new InvalidDataException("View path not found: " + path);
            if (typeName != null) type = Player.FindType(typeName) ?? throw new InvalidDataException("View type not found: " + typeName);
            if (type == typeof(GameObject)) return t.m_GameObject;
            return t.m_GameObject.GetComponent(type) ?? throw new InvalidDataException("View component " + type.Name + " not found at " + path);
        }
    }
}
