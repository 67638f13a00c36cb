// Stand-in for the Unity engine (UnityEngine): the cloning behind Object.Instantiate (tree, components, field values, references into the tree remapped)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // Copies every instance field (public or not, down the class hierarchy, except [NonSerialized] ones) shallowly;
    // GameObject/Component/Transform references into the cloned tree point at the clone's counterparts, also inside
    // List<T>/arrays, delegates' targets, and plain objects (e.g. an EventDelegate) whose own fields reference the tree
    // (those objects are copied). Lists, arrays and dictionaries are new instances.
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        public static Object Clone(Object original)
        {
            if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                // A non-GameObject Object is copied field by field here, so the copy shares its
                // lists, arrays and other referenced objects with the original. Unity builds the
                // copy through serialization, so it gets its own.
                var copy = (Object)memberwiseClone.Invoke(original, null);
                copy.destroyed = false;
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = Build(src, map, null);
            root.name = src.name + "(Clone)";
            foreach (var pair in map.ToArray())
            {
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            }
            root.asset = false;
            EngineHost.roots.Add(root);
            EngineHost.Refresh(root);
            return (Object)map[original];
        }

        static GameObject Build(GameObject src, Dictionary<object, object> map, Transform parent)
        {
            var g = new GameObject(src.name, true)
            {
                layer = src.layer, tag = src.tag, fromView = src.fromView, placeholder = src.placeholder, mActive = src.mActive,
            };
            Transform st = src.transform, gt = g.transform;
            map[src] = g;
            map[st] = gt;
            gt.localPosition = st.localPosition;
            gt.localRotation = st.localRotation;
            gt.localScale = st.localScale;
            if (parent != null)
            {
                gt.mParent = parent;
                parent.children.Add(gt);
            }
            foreach (Component c in src.components.Skip(1))
            {
                if (c.destroyed) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.go = g;
                g.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in st.children) if (!child.destroyed) Build(child.gameObject, map, gt);
            return g;
        }

        static IEnumerable<FieldInfo> AllFields(Type type, Type stop)
        {
            for (Type t = type; t != null && t != stop; t = t.BaseType)
            {
                // Private fields without SerializeField, and fields of types Unity does not
                // serialize (dictionaries, delegates, plain classes without Serializable), are
                // copied too. Unity copies only serialized fields and leaves the rest at the
                // values the new instance starts with.
                foreach (FieldInfo f in t.GetFields(Fields)) if (!f.IsDefined(typeof(NonSerializedAttribute), false)) yield return f;
            }
        }

        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            Type stop = src is MonoBehaviour ? typeof(MonoBehaviour) : src is Behaviour ? typeof(Behaviour) : typeof(Component);
            foreach (FieldInfo f in AllFields(src.GetType(), stop)) f.SetValue(dst, Map(f.GetValue(src), map, 0));
            if (src is Behaviour b) ((Behaviour)dst).mEnabled = b.mEnabled;
        }

        static object Map(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null || v is string || v is Type || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            if (v is Delegate d)
            {
                if (!d.GetInvocationList().Any(p => p.Target != null && map.ContainsKey(p.Target))) return d;
                return Delegate.Combine(d.GetInvocationList().Select(p =>
                    p.Target != null && map.TryGetValue(p.Target, out object t) ? Delegate.CreateDelegate(p.GetType(), t, p.Method) : p).ToArray());
            }
            Type type = v.GetType();
            if (v is Array arr)
            {
                Array n = Array.CreateInstance(type.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) n.SetValue(Map(arr.GetValue(i), map, depth), i);
                return n;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(type);
                foreach (object e in (IList)v) n.Add(Map(e, map, depth));
                return n;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                Type idict = typeof(IDictionary<,>).MakeGenericType(type.GetGenericArguments());
                return type.GetConstructor(new[] { idict }).Invoke(new[] { v });
            }
            if (depth >= 2 || !ReferencesTree(v, map)) return v;
            object copy = memberwiseClone.Invoke(v, null);
            foreach (FieldInfo f in AllFields(type, typeof(object))) f.SetValue(copy, Map(f.GetValue(v), map, depth + 1));
            return copy;
        }

        // Whether a plain object's own fields (or the elements of its lists/arrays) reference the cloned tree.
        static bool ReferencesTree(object v, Dictionary<object, object> map)
        {
            bool InTree(object x) => x != null && (map.ContainsKey(x) || (x is Delegate d && d.Target != null && map.ContainsKey(d.Target)));
            foreach (FieldInfo f in AllFields(v.GetType(), typeof(object)))
            {
                object x = f.GetValue(v);
                if (InTree(x)) return true;
                if (x is IList list && !(x is string) && list.Cast<object>().Any(InTree)) return true;
            }
            return false;
        }
    }
}
