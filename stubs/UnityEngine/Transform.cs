// Stand-in for UnityEngine.Transform: the hierarchy (parent, children, Find by path) and positions.
// A world position is the parent's position plus the local position scaled by the parents' scales;
// rotations are kept as values and don't turn positions (the game is 2D).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps each object's parent link and its parent's child list in step, and works out world
    /// position and scale by walking up the chain of parents.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        [NonSerialized] private Transform parentValue;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentValue; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (parentValue == newParent) return;
            Vector3 world = position;
            bool wasActive = gameObject.activeInHierarchy;
            if (wasActive && newParent != null && !newParent.gameObject.activeInHierarchy)
                EngineLoop.Deactivated(gameObject, true);
            if (parentValue != null) parentValue.children.Remove(this);
            parentValue = newParent;
            if (newParent != null) newParent.children.Add(this);
            if (worldPositionStays) position = world;
            if (!wasActive && gameObject.activeInHierarchy) EngineLoop.Activated(gameObject);
        }

        internal void SetParentRaw(Transform newParent)
        {
            parentValue = newParent;
            newParent.children.Add(this);
        }

        public Vector3 position
        {
            get
            {
                if (parentValue == null) return localPosition;
                return parentValue.position + Vector3.Scale(parentValue.lossyScale, localPosition);
            }
            set
            {
                if (parentValue == null) { localPosition = value; return; }
                Vector3 s = parentValue.lossyScale;
                Vector3 d = value - parentValue.position;
                localPosition = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
            }
        }

        private static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public Vector3 lossyScale
        {
            get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); }
        }

        /// <summary>
        /// This stub gives and sets only the local rotation, unlike Unity, where rotation is the
        /// world rotation combined with every parent's.
        /// </summary>
        public Quaternion rotation
        {
            get { return localRotation; }
            set { localRotation = value; }
        }

        /// <summary>
        /// This stub always returns world +Z whatever the rotation, unlike Unity, which turns
        /// forward by the transform's rotation.
        /// </summary>
        public Vector3 forward { get { return Vector3.forward; } }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentValue != null) t = t.parentValue;
                return t;
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.gameObject.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        /// <summary>The names from the root down to this object, joined by '/'.</summary>
        public string Path { get { return parentValue == null ? gameObject.name : parentValue.Path + "/" + gameObject.name; } }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }
}
