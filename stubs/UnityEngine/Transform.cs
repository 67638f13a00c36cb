// Stand-in for the Unity engine (UnityEngine): Transform (hierarchy, Find by path, local/world position, rotation, scale)
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform mParent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
        public Transform root { get { Transform t = this; while (t.mParent != null) t = t.mParent; return t; } }

        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.mParent) if (t == p) return true;
            return false;
        }

        // Setting the parent keeps the world position, rotation and (roughly) scale, as in Unity.
        public Transform parent { get => mParent; set => SetParent(value, true); }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, mParent)) return;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (mParent != null) mParent.children.Remove(this);
            else EngineHost.roots.Remove(go);
            mParent = p;
            if (p != null) p.children.Add(this);
            else
            {
                go.asset = false;
                EngineHost.roots.Add(go);
            }
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p != null ? p.lossyScale : Vector3.one;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            EngineHost.Refresh(go);
        }

        static float Div(float a, float b) => b == 0 ? a : a / b;

        // Finds a descendant by a path of child names ("a/b/c"). Below a view's object a missing child is made as a blank placeholder
        // (but not a missing "(Clone)").
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string seg in path.Split('/'))
            {
                if (seg.Length == 0) continue;
                Transform next = null;
                foreach (Transform c in t.children) if (c.go.name == seg && !c.destroyed) { next = c; break; }
                if (next == null)
                {
                    // A clone (made at run time, "X(Clone)") is never a child a view forgot: missing is missing.
                    if (!t.go.fromView || seg.EndsWith("(Clone)")) return null;
                    var g = new GameObject(seg, true) { fromView = true, placeholder = true };
                    g.transform.mParent = t;
                    t.children.Add(g.transform);
                    EngineHost.Refresh(g);
                    next = g.transform;
                }
                t = next;
            }
            return t;
        }

        public Transform FindChild(string path) => Find(path);

        /// <summary>
        /// Multiplies scales axis by axis and ignores rotations. Unity derives lossyScale from the
        /// whole world matrix, so the two differ under a rotated, non-uniformly scaled parent.
        /// </summary>
        public Vector3 lossyScale => mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale);

        public Vector3 position
        {
            get => mParent == null ? localPosition : mParent.TransformPoint(localPosition);
            set => localPosition = mParent == null ? value : mParent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => mParent == null ? localRotation : mParent.rotation * localRotation;
            set => localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localRotation * Vector3.Scale(localScale, p) + localPosition;
            return mParent == null ? v : mParent.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = mParent == null ? p : mParent.InverseTransformPoint(p);
            v = Quaternion.Inverse(localRotation) * (v - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }

        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

        public void Translate(Vector3 translation) => Translate(translation, Space.Self);
        public void Translate(Vector3 translation, Space relativeTo) =>
            position += relativeTo == Space.Self ? rotation * translation : translation;

        // Approximate: turns the forward axis toward the point (no up-vector correction).
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.FromToRotation(Vector3.forward, d);
        }
    }
}
