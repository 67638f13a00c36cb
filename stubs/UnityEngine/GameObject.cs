// Stand-in for the Unity engine (UnityEngine): GameObject (components, activation, SendMessage)
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool mActive = true;
        internal bool asset;        // root of a loaded prefab (outside the scene): never active in hierarchy, no lifecycle
        internal bool dontDestroy;  // survives Application.LoadLevel
        internal bool fromView;     // made by a view (or a clone of one): Transform.Find makes missing children as placeholders
        internal bool placeholder;  // blank child made on look-up: asking it for a component it lacks adds that component

        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            this.asset = asset;
            var t = new Transform();
            t.go = this;
            components.Add(t);
            if (!asset) EngineHost.roots.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => mActive;
        public bool activeInHierarchy => mActive && (transform.parent != null ? transform.parent.gameObject.activeInHierarchy : !asset);
        internal bool ActiveChain => mActive && (transform.parent == null || transform.parent.gameObject.ActiveChain);

        public void SetActive(bool value)
        {
            if (mActive == value) return;
            mActive = value;
            EngineHost.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return transform;
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                {
                    if (req != null && !req.IsAbstract && Find(req) == null) AddComponent(req);
                }
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            EngineHost.Refresh(this, false);
            return c;
        }

        internal Component Find(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            Component c = Find(type);
            // A blank placeholder asked for a component becomes that component's object.
            if (c == null && placeholder && components.Count == 1 && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
            {
                c = AddComponent(type);
            }
            return c;
        }

        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject g, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !g.ActiveChain) return;
            foreach (Component c in g.components) if (c is T t && !c.destroyed) list.Add(t);
            foreach (Transform child in g.transform.children.ToArray()) Collect(child.gameObject, includeInactive, list);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (t.gameObject.Find(typeof(T)) is T found) return found;
            }
            return default;
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        // Calls the method of that name (any access, inherited too; no parameter or one) on every component.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToArray())
            {
                if (c.destroyed) continue;
                MethodInfo m = EngineHost.FindMethod(c.GetType(), methodName, value);
                // The options argument is ignored. With RequireReceiver, Unity logs an error when
                // no component has the method, but this stub stays silent.
                if (m != null) EngineHost.Call(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }
}
