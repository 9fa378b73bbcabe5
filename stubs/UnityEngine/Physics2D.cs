// Stand-in for the Unity engine: 2D bodies that move by their velocity, box colliders and
// trigger contacts. No gravity, no collision response.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;

        public void AddForce(Vector2 force)
        {
            // The force is not divided by mass, as if every body weighed 1, unlike Unity's default
            // force mode, which divides by the body's mass.
            velocity = velocity + force * Time.fixedDeltaTime;
        }
    }

    public class Collider2D : Behaviour
    {
        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(size.x * System.Math.Abs(scale.x), size.y * System.Math.Abs(scale.y), 0));
            }
        }
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            return Colliders().Where(c => c.bounds.Overlaps2D(point, point)).ToArray();
        }

        static List<Collider2D> Colliders()
        {
            return Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>())
                .Where(c => c.enabled && !c.destroyed).ToList();
        }

        /// <summary>
        /// Moves non-kinematic bodies, then sends OnTriggerEnter2D to both objects of every pair
        /// of colliders, one of them with a body, whose bounds begin to overlap.
        /// </summary>
        internal static void Step(HashSet<(int, int)> touching)
        {
            foreach (Rigidbody2D body in Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList())
            {
                if (!body.isKinematic)
                {
                    body.transform.position = body.transform.position + (Vector3)(body.velocity * Time.fixedDeltaTime);
                }
            }
            List<Collider2D> colliders = Colliders();
            List<Bounds> bounds = colliders.Select(c => c.bounds).ToList();
            List<bool> bodies = colliders.Select(c => c.GetComponent<Rigidbody2D>() != null).ToList();
            HashSet<(int, int)> now = new HashSet<(int, int)>();
            List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    // Any overlapping pair counts here, unlike Unity, which sends OnTriggerEnter2D
                    // only when at least one of the two colliders is a trigger.
                    if ((bodies[i] || bodies[j]) && colliders[i].gameObject != colliders[j].gameObject && bounds[i].Overlaps2D(bounds[j].min, bounds[j].max))
                    {
                        (int, int) pair = (colliders[i].GetInstanceID(), colliders[j].GetInstanceID());
                        now.Add(pair);
                        if (!touching.Contains(pair))
                        {
                            entered.Add((colliders[i], colliders[j]));
                        }
                    }
                }
            }
            touching.Clear();
            touching.UnionWith(now);
            foreach ((Collider2D a, Collider2D b) in entered)
            {
                a.gameObject.SendMessage("OnTriggerEnter2D", b, SendMessageOptions.DontRequireReceiver);
                b.gameObject.SendMessage("OnTriggerEnter2D", a, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
