// Stand-ins for Unity's 3D physics in the plane of the 2D game: a collider is a box on x/y around its transform's
// position (a BoxCollider's size scaled by the transform; other colliders a unit box, scaled likewise).
// Physics.RaycastAll finds the colliders at the ray's origin x/y; Physics.Tick sends OnTriggerEnter/OnTriggerExit
// when a trigger's box starts or stops overlapping another collider's box. Nothing moves by physics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        private bool enabledValue = true;
        private bool isTriggerValue;

        public bool enabled
        {
            get { return enabledValue; }
            set { enabledValue = value; }
        }

        public bool isTrigger
        {
            get { return isTriggerValue; }
            set { isTriggerValue = value; }
        }

        /// <summary>The box's size before the transform's scale: a small one for colliders other than boxes.</summary>
        internal virtual Vector3 LocalSize { get { return Vector3.one; } }

        /// <summary>Takes part in physics: enabled, alive, on an active object.</summary>
        internal bool Live { get { return this && enabledValue && gameObject.activeInHierarchy; } }

        /// <summary>The box on x/y: its lower left and upper right corners.</summary>
        internal void Box(out Vector2 min, out Vector2 max)
        {
            Vector3 center = transform.position;
            Vector3 size = Vector3.Scale(transform.lossyScale, LocalSize);
            var half = new Vector2(Math.Abs(size.x) / 2f, Math.Abs(size.y) / 2f);
            min = new Vector2(center.x - half.x, center.y - half.y);
            max = new Vector2(center.x + half.x, center.y + half.y);
        }
    }

    public class BoxCollider : Collider
    {
        private Vector3 sizeValue = Vector3.one;

        /// <summary>The box's size before the transform's scale; the box is centred on the transform.</summary>
        public Vector3 size
        {
            get { return sizeValue; }
            set { sizeValue = value; }
        }

        internal override Vector3 LocalSize { get { return sizeValue; } }
    }

    public class MeshCollider : Collider { }

    public struct RaycastHit
    {
        private readonly Collider hitCollider;
        private readonly Vector3 hitPoint;
        private readonly float hitDistance;

        internal RaycastHit(Collider collider, Vector3 point, float distance)
        {
            hitCollider = collider;
            hitPoint = point;
            hitDistance = distance;
        }

        public Collider collider { get { return hitCollider; } }
        public Transform transform { get { return hitCollider != null ? hitCollider.transform : null; } }
        public Vector3 point { get { return hitPoint; } }
        public float distance { get { return hitDistance; } }
    }

    public static class Physics
    {
        /// <summary>The pairs of colliders, one of them a trigger, whose boxes overlapped at the last Tick.</summary>
        private static Dictionary<(int, int), (Collider, Collider)> touching = new Dictionary<(int, int), (Collider, Collider)>();

        /// <summary>Every live collider whose box holds the origin's x/y, no farther in z than maxDistance, in the
        /// order their objects were made. The direction is not looked at: the game casts along its view.</summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in LiveColliders())
            {
                Vector2 min, max;
                c.Box(out min, out max);
                if (origin.x < min.x || origin.x > max.x || origin.y < min.y || origin.y > max.y) continue;
                float z = c.transform.position.z;
                float distance = Math.Abs(z - origin.z);
                if (distance > maxDistance) continue;
                hits.Add(new RaycastHit(c, new Vector3(origin.x, origin.y, z), distance));
            }
            return hits.ToArray();
        }

        /// <summary>One physics step, after Update: OnTriggerEnter(Collider) for the pairs that start overlapping and
        /// OnTriggerExit(Collider) for those that stop, sent to the MonoBehaviours of both objects. As in Unity, a pair
        /// ended by a collider being disabled, deactivated or destroyed gets no exit.</summary>
        internal static void Tick()
        {
            Collider[] live = LiveColliders().ToArray();
            var boxes = new (Vector2, Vector2)[live.Length];
            for (int i = 0; i < live.Length; i++)
            {
                Vector2 min, max;
                live[i].Box(out min, out max);
                boxes[i] = (min, max);
            }

            var now = new Dictionary<(int, int), (Collider, Collider)>();
            var entered = new List<(Collider, Collider)>();
            for (int i = 0; i < live.Length; i++)
            {
                for (int j = i + 1; j < live.Length; j++)
                {
                    Collider a = live[i], b = live[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (a.gameObject == b.gameObject || !Overlap(boxes[i], boxes[j])) continue;
                    if (a.GetInstanceID() > b.GetInstanceID()) (a, b) = (b, a);
                    var key = (a.GetInstanceID(), b.GetInstanceID());
                    now[key] = (a, b);
                    if (!touching.ContainsKey(key)) entered.Add((a, b));
                }
            }
            var exited = touching.Where(p => !now.ContainsKey(p.Key) && p.Value.Item1.Live && p.Value.Item2.Live)
                .Select(p => p.Value).ToList();
            touching = now;

            foreach (var pair in exited) Send("OnTriggerExit", pair);
            foreach (var pair in entered) Send("OnTriggerEnter", pair);
        }

        private static IEnumerable<Collider> LiveColliders()
        {
            foreach (GameObject go in EngineLoop.SceneObjects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (c is Collider collider && collider.Live) yield return collider;
            }
        }

        private static bool Overlap((Vector2 min, Vector2 max) a, (Vector2 min, Vector2 max) b)
        {
            return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;
        }

        private static void Send(string message, (Collider a, Collider b) pair)
        {
            if (pair.a.Live && pair.b) pair.a.gameObject.SendMessage(message, pair.b, SendMessageOptions.DontRequireReceiver);
            if (pair.b.Live && pair.a) pair.b.gameObject.SendMessage(message, pair.a, SendMessageOptions.DontRequireReceiver);
        }
    }
}
