// Stand-in for the Unity engine (UnityEngine): Object, the base of every engine object (null-on-destroy, Destroy, Instantiate, DontDestroyOnLoad)
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        string mName;

        // Set at the end of the frame that destroys the object; a destroyed object compares equal to null.
        internal bool destroyed;

        public virtual string name { get => mName; set => mName = value; }
        public int GetInstanceID() => id;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (IsNull(a) && IsNull(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => ReferenceEquals(o, null) ? destroyed : ReferenceEquals(this, o);
        public override int GetHashCode() => id;
        public override string ToString() => (name ?? "") + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) { if (!ReferenceEquals(obj, null)) EngineHost.QueueDestroy(obj, Time.time + t); }
        public static void DestroyObject(Object obj) => Destroy(obj, 0f);
        public static void DestroyObject(Object obj, float t) => Destroy(obj, t);
        public static void DestroyImmediate(Object obj) { if (!ReferenceEquals(obj, null)) EngineHost.DestroyNow(obj); }
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => DestroyImmediate(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.dontDestroy = true;
        }

        // Clones a GameObject tree (or a component's tree, returning the clone's matching component).
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static Object Instantiate(Object original) => Cloner.Clone(original);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object o = Cloner.Clone(original);
            Transform t = (o as GameObject)?.transform ?? (o as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return o;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        /// <summary>
        /// This stub searches components only, so a T of GameObject always yields an empty array.
        /// Unity returns the loaded active GameObjects for that type.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            EngineHost.Roots.SelectMany(r => r.GetComponentsInChildren<Component>(false)).OfType<T>().ToArray();
    }
}
