// Stand-in for the Unity engine (UnityEngine): the .view parser, the plain-text form of a prefab that Resources.Load and AssetBundle.LoadAsset read
//
// A view file `<name>.view` describes one prefab; its root object is named <name>. One statement a line:
//
//   <path> : Type1, Type2, ...                  object at <path> with these components, added in order
//                                               (the list may be empty; missing parents are made as blank objects)
//   inactive <path>                             the object starts inactive (SetActive(false))
//   set <path> <Type>.<member> = <value>        sets a field or property (public or not, inherited too) of the
//                                               component <Type> on <path>; the component is added if absent
//
// <path>: "/" is the root, "a/b/c" a descendant by child names (a leading "/" is ignored; in `set`/`inactive` the path
// is one word). <Type>: simple class name of a Component (any loaded assembly; a full name also works).
// Comments: "#" at the start of a line or after a space/tab (outside double quotes) starts a comment.
// <value>, converted to the member's type:
//   &<path>                  the GameObject at <path> (or its Transform/component when the member is of that type)
//   &<path>:<Type>           component <Type> on <path> (added if absent)
//   &<path>:<Type>#<Method>  for a delegate type: a delegate to that method of the component; otherwise
//                            new T(component, "Method") (e.g. NGUI's EventDelegate(target, methodName))
//   null                     null
//   "text"                   a string as written (escapes \n \t \" \\), e.g. to keep a "#" or spaces
//   (x,y) (x,y,z) (x,y,z,w)  Vector2/Vector3/Vector4, Color (r,g,b[,a]), Rect (x,y,w,h), Quaternion (Euler x,y,z)
//   true/false, numbers (invariant culture), enum names ("A, B" for flags), anything else: the rest of the line as a string
//   (a Texture member: a blank texture of that name, the art being missing)
// A member of type List<T> or T[] gets the value appended (one element per `set` line).
// Objects are made first (all `:` and `inactive` lines), then the `set` lines run in order, so references may point ahead.
// Objects made by a view (and their clones) are "view objects": Transform.Find of a child the view does not name makes a
// blank placeholder child on first look-up, and GetComponent<T> on a still blank placeholder adds T and returns it.
// Parents made only implicitly count as placeholders too. A loaded view is a prefab outside the scene: no lifecycle runs on
// it until it is instantiated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    internal sealed class View
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static readonly Regex SetLine = new Regex(@"^set\s+(\S+)\s+([\w.]+)\.(\w+)\s*=\s*(.*)$");
        static readonly Regex InactiveLine = new Regex(@"^inactive\s+(\S+)$");
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
        readonly string source;
        int lineNo;

        View(string rootName, string source)
        {
            this.source = source;
            objects[""] = new GameObject(rootName, true) { fromView = true };
        }

        internal static void ClearCache() => Resources.ClearCache();

        internal static GameObject Parse(string text, string rootName, string source)
        {
            var v = new View(rootName, source);
            string[] lines = text.Replace("\r", "").Split('\n');
            var sets = new List<(int, Match)>();
            for (v.lineNo = 1; v.lineNo <= lines.Length; v.lineNo++)
            {
                string line = StripComment(lines[v.lineNo - 1]);
                if (line.Length == 0) continue;
                Match m;
                try
                {
                    if ((m = SetLine.Match(line)).Success) sets.Add((v.lineNo, m));
                    else if ((m = InactiveLine.Match(line)).Success) v.Get(m.Groups[1].Value).mActive = false;
                    else if (line.Contains(':'))
                    {
                        int c = line.IndexOf(':');
                        GameObject go = v.Get(line.Substring(0, c).Trim());
                        go.placeholder = false;
                        foreach (string tn in line.Substring(c + 1).Split(',').Select(s => s.Trim()).Where(s => s.Length > 0))
                        {
                            v.Component(go, tn);
                        }
                    }
                    else v.Error("unknown statement: " + line);
                }
                catch (Exception e)
                {
                    v.Error(e.Message);
                }
            }
            foreach ((int n, Match m) in sets)
            {
                v.lineNo = n;
                try
                {
                    v.Set(v.Component(v.Get(m.Groups[1].Value), m.Groups[2].Value), m.Groups[3].Value, m.Groups[4].Value);
                }
                catch (Exception e)
                {
                    v.Error((e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).Message);
                }
            }
            return v.objects[""];
        }

        void Error(string message) => EngineHost.Log?.Invoke("view " + source + ":" + lineNo + ": " + message);

        static string StripComment(string line)
        {
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                if (line[i] == '"' && (i == 0 || line[i - 1] != '\\')) quoted = !quoted;
                else if (line[i] == '#' && !quoted && (i == 0 || char.IsWhiteSpace(line[i - 1]))) return line.Substring(0, i).Trim();
            }
            return line.Trim();
        }

        // The object at a path, made (with blank parents) when missing.
        GameObject Get(string path)
        {
            path = path.Trim().Trim('/');
            if (objects.TryGetValue(path, out GameObject go)) return go;
            int slash = path.LastIndexOf('/');
            GameObject parent = Get(slash < 0 ? "" : path.Substring(0, slash));
            go = new GameObject(path.Substring(slash + 1), true) { fromView = true, placeholder = true };
            go.transform.mParent = parent.transform;
            parent.transform.children.Add(go.transform);
            return objects[path] = go;
        }

        Component Component(GameObject go, string typeName)
        {
            Type t = FindType(typeName) ?? throw new Exception("unknown component type " + typeName);
            return go.Find(t) ?? go.AddComponent(t);
        }

        // A Component type by simple (or full) name in any loaded assembly, loading referenced assemblies as needed.
        internal static Type FindType(string name)
        {
            lock (types)
            {
                if (types.TryGetValue(name, out Type t)) return t;
                for (int pass = 0; pass < 2 && t == null; pass++)
                {
                    if (pass == 1) LoadReferenced();
                    foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        Type[] all;
                        try { all = a.GetTypes(); }
                        catch (ReflectionTypeLoadException e) { all = e.Types.Where(x => x != null).ToArray(); }
                        t = all.FirstOrDefault(x => (x.Name == name || x.FullName == name) && typeof(Component).IsAssignableFrom(x));
                        if (t != null) break;
                    }
                }
                if (t != null) types[name] = t;
                return t;
            }
        }

        static void LoadReferenced()
        {
            var seen = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name));
            var queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            while (queue.Count > 0)
            {
                foreach (AssemblyName n in queue.Dequeue().GetReferencedAssemblies())
                {
                    if (!seen.Add(n.Name)) continue;
                    try { queue.Enqueue(Assembly.Load(n)); } catch { }
                }
            }
        }

        void Set(Component target, string member, string raw)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(member, Members);
                if (f != null)
                {
                    f.SetValue(target, Assign(f.FieldType, f.GetValue(target), raw));
                    return;
                }
                PropertyInfo p = t.GetProperty(member, Members);
                if (p != null && p.CanWrite)
                {
                    p.SetValue(target, Assign(p.PropertyType, p.CanRead ? p.GetValue(target) : null, raw));
                    return;
                }
            }
            throw new Exception(target.GetType().Name + " has no field or property " + member);
        }

        // The new value of a member: lists and arrays get the value appended, delegates combined.
        object Assign(Type type, object current, string raw)
        {
            if (raw == "null") return null;
            if (type.IsArray)
            {
                var list = ((IEnumerable)current ?? new object[0]).Cast<object>().ToList();
                list.Add(Value(type.GetElementType(), raw));
                Array a = Array.CreateInstance(type.GetElementType(), list.Count);
                for (int i = 0; i < list.Count; i++) a.SetValue(list[i], i);
                return a;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)(current ?? Activator.CreateInstance(type));
                list.Add(Value(type.GetGenericArguments()[0], raw));
                return list;
            }
            object v = Value(type, raw);
            return v is Delegate d && current is Delegate c ? Delegate.Combine(c, d) : v;
        }

        object Value(Type type, string raw)
        {
            var inv = CultureInfo.InvariantCulture;
            if (raw == "null") return null;
            if (raw.StartsWith("&")) return Reference(type, raw.Substring(1));
            if (raw.Length >= 2 && raw[0] == '"' && raw[raw.Length - 1] == '"') return Unquote(raw.Substring(1, raw.Length - 2));
            if (type == typeof(string) || type == typeof(object)) return raw;
            if (type.IsEnum) return Enum.Parse(type, raw, true);
            if (type == typeof(bool)) return bool.Parse(raw);
            if (typeof(Texture).IsAssignableFrom(type)) return new Texture2D { name = raw };
            if (raw.StartsWith("("))
            {
                float[] f = raw.Trim('(', ')').Split(',').Select(s => float.Parse(s.Trim(), inv)).ToArray();
                float F(int i) => i < f.Length ? f[i] : 0f;
                if (type == typeof(Vector2)) return new Vector2(F(0), F(1));
                if (type == typeof(Vector3)) return new Vector3(F(0), F(1), F(2));
                if (type == typeof(Vector4)) return new Vector4(F(0), F(1), F(2), F(3));
                if (type == typeof(Color)) return new Color(F(0), F(1), F(2), f.Length > 3 ? f[3] : 1f);
                if (type == typeof(Rect)) return new Rect(F(0), F(1), F(2), F(3));
                if (type == typeof(Quaternion)) return Quaternion.Euler(F(0), F(1), F(2));
            }
            return Convert.ChangeType(raw, Nullable.GetUnderlyingType(type) ?? type, inv);
        }

        static string Unquote(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 'n' ? '\n' : c == 't' ? '\t' : c);
            }
            return sb.ToString();
        }

        object Reference(Type type, string spec)
        {
            string method = null, typeName = null;
            int hash = spec.IndexOf('#');
            if (hash >= 0) { method = spec.Substring(hash + 1); spec = spec.Substring(0, hash); }
            int colon = spec.IndexOf(':');
            if (colon >= 0) { typeName = spec.Substring(colon + 1).Trim(); spec = spec.Substring(0, colon); }
            GameObject go = Get(spec);
            Component comp = typeName != null ? Component(go, typeName) : null;
            if (method != null)
            {
                object target = (object)comp ?? go;
                if (!typeof(Delegate).IsAssignableFrom(type)) return Activator.CreateInstance(type, target, method);
                MethodInfo mi = null;
                for (Type t = target.GetType(); t != null && mi == null; t = t.BaseType) mi = t.GetMethods(Members).FirstOrDefault(m => m.Name == method);
                return Delegate.CreateDelegate(type, target, mi ?? throw new Exception("no method " + method));
            }
            if (comp != null) return comp;
            if (typeof(Component).IsAssignableFrom(type)) return go.Find(type) ?? throw new Exception(spec + " has no " + type.Name);
            return go;
        }
    }
}
