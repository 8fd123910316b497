// Stand-in for the Unity engine (not the real one): 2D trigger overlaps on simple bounds.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Detects 2D trigger contacts by box overlap only. Every collider, circles and polygons
    /// included, is reduced to the axis-aligned box around its scaled and turned extents, unlike
    /// Unity, which tests the true shapes. Step sweeps those boxes in order of left edge and sends
    /// OnTriggerEnter2D once, when a pair starts to overlap. Unlike Unity, it sends no stay or exit
    /// message and needs no Rigidbody2D.
    /// </summary>
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        /// <summary>The shape's half size before the object's scale.</summary>
        internal abstract Vector2 Extents { get; }

        /// <summary>World bounds: the box around the shape turned by the object's rotation in the plane.</summary>
        internal void Bounds(out float minX, out float minY, out float maxX, out float maxY)
        {
            Vector3 s = transform.lossyScale;
            Vector3 c = transform.position + new Vector3(offset.x * s.x, offset.y * s.y, 0);
            Vector2 e = Extents;
            double turn = transform.rotation.eulerAngles.z * Math.PI / 180;
            float cos = (float)Math.Abs(Math.Cos(turn)), sin = (float)Math.Abs(Math.Sin(turn));
            float x = Math.Abs(e.x * s.x), y = Math.Abs(e.y * s.y);
            float ex = cos * x + sin * y, ey = sin * x + cos * y;
            minX = c.x - ex; maxX = c.x + ex; minY = c.y - ey; maxY = c.y + ey;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Extents => size / 2;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 Extents => new Vector2(radius, radius);
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
        internal override Vector2 Extents => new Vector2(points.Max(p => Math.Abs(p.x)), points.Max(p => Math.Abs(p.y)));
    }

    public static class Physics2D
    {
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        private static readonly Dictionary<Type, MethodInfo> handlers = new Dictionary<Type, MethodInfo>();

        internal static void Clear() => touching.Clear();

        /// <summary>Pairs of enabled colliders on active objects, one of them a trigger, whose bounds
        /// start to overlap this step get OnTriggerEnter2D on both sides' scripts.</summary>
        internal static void Step(IEnumerable<GameObject> objects)
        {
            var shapes = new List<(Collider2D c, float x0, float y0, float x1, float y1)>();
            foreach (GameObject go in objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Collider2D c in go.components.OfType<Collider2D>())
                {
                    if (!c.enabled) continue;
                    c.Bounds(out float x0, out float y0, out float x1, out float y1);
                    shapes.Add((c, x0, y0, x1, y1));
                }
            }
            shapes.Sort((a, b) => a.x0.CompareTo(b.x0));
            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < shapes.Count; i++)
            {
                var a = shapes[i];
                for (int j = i + 1; j < shapes.Count && shapes[j].x0 <= a.x1; j++)
                {
                    var b = shapes[j];
                    if (!a.c.isTrigger && !b.c.isTrigger) continue;
                    if (a.c.gameObject == b.c.gameObject || b.y0 > a.y1 || b.y1 < a.y0) continue;
                    var key = a.c.GetHashCode() < b.c.GetHashCode() ? (a.c, b.c) : (b.c, a.c);
                    now.Add(key);
                    if (!touching.Contains(key)) entered.Add(key);
                }
            }
            touching = now;
            foreach (var (a, b) in entered)
            {
                Send(a.gameObject, b);
                Send(b.gameObject, a);
            }
        }

        private static void Send(GameObject target, Collider2D other)
        {
            foreach (MonoBehaviour mb in target.components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.destroyed) continue;
                if (!handlers.TryGetValue(mb.GetType(), out MethodInfo m))
                    handlers[mb.GetType()] = m = Engine.Find(mb.GetType(), "OnTriggerEnter2D", typeof(Collider2D));
                if (m == null) continue;
                try { m.Invoke(mb, new object[] { other }); }
                catch (TargetInvocationException e) { Engine.Error(mb.GetType().Name + ".OnTriggerEnter2D: " + e.InnerException); }
            }
        }
    }
}
