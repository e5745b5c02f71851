// Stand-in for the Unity engine: Camera (orthographic) and plain 2D physics (box overlaps sending trigger and collision messages).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect = 16f / 9f;

        // The first enabled camera on an active object tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.Objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                        foreach (Camera cam in go.GetComponents<Camera>())
                            if (cam.enabled) return cam;
                return null;
            }
        }

        // Viewport (0,0) is the bottom left and (1,1) the top right of the orthographic view; z is the distance along the view.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(v.x / (2 * orthographicSize * aspect) + 0.5f, v.y / (2 * orthographicSize) + 0.5f, v.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            var v = new Vector3((position.x - 0.5f) * 2 * orthographicSize * aspect, (position.y - 0.5f) * 2 * orthographicSize, position.z);
            return transform.position + transform.rotation * v;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public abstract Bounds bounds { get; }
    }

    // An axis-aligned box around the object's position: size scaled by the object's scale, rotation ignored.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(System.Math.Abs(size.x * scale.x), System.Math.Abs(size.y * scale.y), 0));
            }
        }
    }

    /// <summary>
    /// This is an empty marker, so nothing is simulated. Contact messages in Physics2D are sent
    /// whether or not either object has one, whereas Unity needs a Rigidbody2D on at least one
    /// side.
    /// </summary>
    public class Rigidbody2D : Component { }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    static class Physics2D
    {
        static Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

        static bool Live(Collider2D c) { return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy; }

        static bool Overlap(Bounds a, Bounds b)
        {
            Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
            return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y;
        }

        internal static void Reset() { contacts.Clear(); }

        // Each pair of overlapping colliders on two objects: enter, stay (collisions), then exit when they part.
        internal static void Step()
        {
            List<Collider2D> all = Engine.Objects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();
            Bounds[] bounds = all.Select(c => c.bounds).ToArray();
            var now = new Dictionary<(Collider2D, Collider2D), bool>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (all[i].gameObject != all[j].gameObject && Overlap(bounds[i], bounds[j]))
                        now[(all[i], all[j])] = all[i].isTrigger || all[j].isTrigger;

            foreach (var pair in now)
            {
                bool known = contacts.TryGetValue(pair.Key, out bool wasTrigger) && wasTrigger == pair.Value;
                if (pair.Value) { if (!known) Send(pair.Key, "OnTriggerEnter2D", true); }
                else Send(pair.Key, known ? "OnCollisionStay2D" : "OnCollisionEnter2D", false);
            }
            foreach (var pair in contacts)
                if (!now.TryGetValue(pair.Key, out bool trigger) || trigger != pair.Value)
                    Send(pair.Key, pair.Value ? "OnTriggerExit2D" : "OnCollisionExit2D", pair.Value, true);
            contacts = now;
        }

        static void Send((Collider2D a, Collider2D b) pair, string message, bool trigger, bool exit = false)
        {
            Deliver(pair.a, pair.b, message, trigger, exit);
            Deliver(pair.b, pair.a, message, trigger, exit);
        }

        static void Deliver(Collider2D self, Collider2D other, string message, bool trigger, bool exit)
        {
            if (exit ? self.gameObject.destroyed : !(Live(self) && Live(other))) return;
            object arg = trigger ? (object)other : new Collision2D { collider = other };
            Engine.SendMessage(self.gameObject, message, arg);
        }
    }
}
