// Stand-in for the Unity engine: the prefab loader (reads Resources/**/X.prefab text files; Instantiate builds anew from them).
//
// Prefab file form:
//   # comment                       blank lines and lines starting with '#' are skipped
//   Name [tag=T] [layer=L] [active=false] [pos=x,y,z] [rot=x,y,z] [scale=x,y,z]
//                                   the root object line; a name with spaces goes in double quotes.
//                                   layer= takes a layer name from Settings/Layers.txt (or a number);
//                                   pos is the local position, rot the local Euler angles, scale the local scale
//     + TypeName key=value ...      a component of the object above (indented two more spaces than it);
//                                   TypeName is a simple class name (Game, Plugins or UnityEngine assembly);
//                                   "+ Transform" sets keys on the object's own transform
//     Child [options]               a child object: two more spaces per level
//       + TypeName key=value ...
// key=value pairs are separated by whitespace; a value with spaces goes in double quotes (\" \\ \n inside quotes).
// key is an instance field (any access level, inherited too) or a settable property of the component; the value
// is read by the member's type:
//   int, float, bool, string, enum (member name), Vector2/3/4 and Quaternion "x,y[,z[,w]]", Color "r,g,b[,a]";
//   GameObject, Transform or a component type: a path from the prefab root ("." the root, "A/B" nested),
//     giving that object, its transform or its component of the member's type;
//   other engine assets (AudioClip, Texture, Material, TextAsset, GameObject prefab...): "res:Folder/Name" (Resources.Load);
//   arrays and List<T>: items separated by ';';
//   AnimationCurve: keys separated by ';', each "time,value";
//   a type with a constructor (MonoBehaviour, string), like NGUI's EventDelegate: "path:Type.Method", the
//     component of Type at path and the method name (in a List<...> several, separated by ';');
//   "null" leaves a reference empty.
// A key that is no member goes to IPrefabConfigurable.Configure(key, value) (Animator, Animation).
// Values are set after the whole prefab is built, so paths can point anywhere in it.
// Resources.Load returns the built prefab itself: never in the scene, it runs no scripts;
// each Instantiate of it builds a fresh copy from the file's contents, references pointing into the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    internal static class PrefabLoader
    {
        internal class Node
        {
            public string name, file;
            public int line;
            public List<string> options = new List<string>();
            public List<Node> children = new List<Node>();
            public List<Spec> components = new List<Spec>();
        }

        internal class Spec
        {
            public string type;
            public int line;
            public List<string> keys = new List<string>();
        }

        internal static GameObject LoadAsset(string file)
        {
            Node root = Parse(file);
            if (root == null) return null;
            bool was = Engine.s_buildingAsset;
            Engine.s_buildingAsset = true;
            Engine.s_suspend++;
            try
            {
                GameObject go = Build(root, true);
                go.m_prefab = root;
                return go;
            }
            finally { Engine.s_suspend--; Engine.s_buildingAsset = was; }
        }

        static Node Parse(string file)
        {
            List<Node> stack = new List<Node>();
            Node root = null;
            string[] lines = File.ReadAllLines(file, Encoding.UTF8);
            for (int i = 0; i < lines.Length; i++)
            {
                string raw = lines[i].TrimEnd();
                string text = raw.TrimStart();
                if (text.Length == 0 || text[0] == '#') continue;
                int level = (raw.Length - text.Length) / 2;
                if (text[0] == '+')
                {
                    if (level < 1 || level > stack.Count) { Warn(file, i, "component line without its object"); continue; }
                    List<string> tokens = Tokens(text.Substring(1));
                    Spec spec = new Spec { type = tokens[0], line = i };
                    spec.keys.AddRange(tokens.GetRange(1, tokens.Count - 1));
                    stack[level - 1].components.Add(spec);
                    continue;
                }
                List<string> parts = Tokens(text);
                Node node = new Node { name = parts[0], file = file, line = i };
                node.options.AddRange(parts.GetRange(1, parts.Count - 1));
                if (level == 0)
                {
                    if (root != null) { Warn(file, i, "a second root object"); continue; }
                    root = node;
                }
                else if (level > stack.Count) { Warn(file, i, "object indented too far"); continue; }
                else stack[level - 1].children.Add(node);
                stack.RemoveRange(level, stack.Count - level);
                stack.Add(node);
            }
            return root;
        }

        static List<string> Tokens(string text)
        {
            List<string> tokens = new List<string>();
            StringBuilder sb = new StringBuilder();
            bool quoted = false, any = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted && c == '\\' && i + 1 < text.Length)
                {
                    char n = text[++i];
                    sb.Append(n == 'n' ? '\n' : n);
                }
                else if (c == '"') { quoted = !quoted; any = true; }
                else if (!quoted && char.IsWhiteSpace(c))
                {
                    if (any || sb.Length > 0) tokens.Add(sb.ToString());
                    sb.Clear();
                    any = false;
                }
                else sb.Append(c);
            }
            if (any || sb.Length > 0) tokens.Add(sb.ToString());
            return tokens;
        }

        static void Warn(string file, int line, string what)
        {
            Debug.LogWarning("Prefab " + Path.GetFileName(file) + " line " + (line + 1) + ": " + what);
        }

        // Builds the objects and components, then sets the keys (the caller holds back Awake until it is done).
        internal static GameObject Build(Node root, bool asset)
        {
            List<KeyValuePair<Component, Spec>> todo = new List<KeyValuePair<Component, Spec>>();
            GameObject go = Create(root, null, todo);
            foreach (KeyValuePair<Component, Spec> item in todo) Configure(item.Key, item.Value, go, root.file);
            return go;
        }

        static GameObject Create(Node node, Transform parent, List<KeyValuePair<Component, Spec>> todo)
        {
            GameObject go = new GameObject(node.name);
            Transform t = go.transform;
            if (parent != null) t.SetParent(parent, false);
            foreach (string option in node.options)
            {
                int eq = option.IndexOf('=');
                string key = eq < 0 ? option : option.Substring(0, eq), value = eq < 0 ? "" : option.Substring(eq + 1);
                switch (key)
                {
                    case "tag": go.tag = value; break;
                    case "layer":
                        int layer;
                        go.layer = int.TryParse(value, out layer) ? layer : LayerMask.NameToLayer(value);
                        if (go.layer < 0) { Warn(node.file, node.line, "unknown layer " + value); go.layer = 0; }
                        break;
                    case "active": go.m_activeSelf = bool.Parse(value); break;
                    case "pos": t.localPosition = (Vector3)ReadValue(value, typeof(Vector3)); break;
                    case "rot": t.localEulerAngles = (Vector3)ReadValue(value, typeof(Vector3)); break;
                    case "scale": t.localScale = (Vector3)ReadValue(value, typeof(Vector3)); break;
                    default: Warn(node.file, node.line, "unknown option " + option); break;
                }
            }
            HashSet<Component> claimed = new HashSet<Component>();
            foreach (Spec spec in node.components)
            {
                Type type = Engine.FindComponentType(spec.type);
                if (type == null) { Warn(node.file, spec.line, "no component type " + spec.type); continue; }
                // "+ Transform" is the object's own; a component that RequireComponent already added is taken, not doubled.
                Component c = type == typeof(Transform) ? t : go.m_components.Find(x => x.GetType() == type && !claimed.Contains(x));
                if (c == null) c = go.AddComponent(type);
                claimed.Add(c);
                todo.Add(new KeyValuePair<Component, Spec>(c, spec));
            }
            foreach (Node child in node.children) Create(child, t, todo);
            return go;
        }

        static void Configure(Component c, Spec spec, GameObject root, string file)
        {
            foreach (string pair in spec.keys)
            {
                int eq = pair.IndexOf('=');
                if (eq <= 0) { Warn(file, spec.line, "not key=value: " + pair); continue; }
                string key = pair.Substring(0, eq), value = pair.Substring(eq + 1);
                try
                {
                    if (SetMember(c, key, value, root)) continue;
                    IPrefabConfigurable pc = c as IPrefabConfigurable;
                    if (pc != null && pc.Configure(key, value))
                    {
                        if (c.m_config == null) c.m_config = new List<KeyValuePair<string, string>>();
                        c.m_config.Add(new KeyValuePair<string, string>(key, value));
                        continue;
                    }
                    Warn(file, spec.line, spec.type + " has no member " + key);
                }
                catch (Exception e)
                {
                    Warn(file, spec.line, spec.type + "." + key + "=" + value + ": " + e.Message);
                }
            }
        }

        static bool SetMember(Component c, string key, string value, GameObject root)
        {
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                FieldInfo f = t.GetField(key, flags);
                if (f != null) { f.SetValue(c, Read(value, f.FieldType, root)); return true; }
                PropertyInfo p = t.GetProperty(key, flags);
                if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0) { p.SetValue(c, Read(value, p.PropertyType, root)); return true; }
            }
            return false;
        }

        static object Read(string value, Type type, GameObject root)
        {
            if (type.IsArray)
            {
                string[] items = Items(value);
                Array a = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) a.SetValue(Read(items[i], type.GetElementType(), root), i);
                return a;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (string item in Items(value)) list.Add(Read(item, type.GetGenericArguments()[0], root));
                return list;
            }
            if (!type.IsValueType && type != typeof(string) && value == "null") return null;
            ConstructorInfo constructor = type.GetConstructor(new[] { typeof(MonoBehaviour), typeof(string) });
            if (constructor != null && !typeof(Object).IsAssignableFrom(type))
            {
                int colon = value.IndexOf(':'), dot = value.LastIndexOf('.');
                if (colon < 0 || dot < colon) throw new FormatException("expected path:Type.Method");
                string typeName = value.Substring(colon + 1, dot - colon - 1);
                Type ct = Engine.FindComponentType(typeName);
                if (ct == null) throw new FormatException("no component type " + typeName);
                MonoBehaviour mb = Find(root, value.Substring(0, colon), ct) as MonoBehaviour;
                if (mb == null) throw new FormatException("no " + typeName + " at " + value.Substring(0, colon));
                return constructor.Invoke(new object[] { mb, value.Substring(dot + 1) });
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (value.StartsWith("res:"))
                {
                    Object asset = Resources.Load(value.Substring(4), type);
                    if (asset == null) throw new FormatException("no resource " + value.Substring(4));
                    return asset;
                }
                if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
                {
                    Object o = Find(root, value, type);
                    if (o == null) throw new FormatException("nothing of that type at that path");
                    return o;
                }
            }
            if (type == typeof(AnimationCurve))
                return new AnimationCurve(Array.ConvertAll(Items(value), k => { Vector2 f = (Vector2)ReadValue(k, typeof(Vector2)); return new Keyframe(f.x, f.y); }));
            return ReadValue(value, type);
        }

        static string[] Items(string value) { return value.Length == 0 ? new string[0] : value.Split(';'); }

        static Object Find(GameObject root, string path, Type type)
        {
            if (path.StartsWith("./")) path = path.Substring(2);
            Transform t = path == "." || path.Length == 0 ? root.transform : root.transform.Find(path);
            if (t == null) return null;
            if (type == typeof(GameObject)) return t.gameObject;
            return t.gameObject.GetComponent(type);
        }

        internal static object ReadValue(string value, Type type)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            if (type == typeof(string)) return value;
            if (type.IsEnum) return Enum.Parse(type, value, true);
            if (type == typeof(bool)) return bool.Parse(value);
            if (type.IsPrimitive) return Convert.ChangeType(value, type, inv);
            float[] f = Array.ConvertAll(value.Split(','), s => float.Parse(s.Trim(), inv));
            float F(int i) { return i < f.Length ? f[i] : 0f; }
            if (type == typeof(Vector2)) return new Vector2(F(0), F(1));
            if (type == typeof(Vector3)) return new Vector3(F(0), F(1), F(2));
            if (type == typeof(Vector4)) return new Vector4(F(0), F(1), F(2), F(3));
            if (type == typeof(Quaternion)) return f.Length == 4 ? new Quaternion(F(0), F(1), F(2), F(3)) : Quaternion.Euler(F(0), F(1), F(2));
            if (type == typeof(Color)) return new Color(F(0), F(1), F(2), f.Length > 3 ? f[3] : 1f);
            throw new FormatException("cannot read a " + type.Name);
        }
    }
}
