// Stand-in for the Unity engine, not the engine: a small physics of spheres and boxes in the x/z
// plane (the game is seen from above; y is left alone), and the camera's ray straight down.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public float drag;

        /// <summary>A force over the fixed step.</summary>
        public void AddForce(Vector3 force) => velocity += force * (Time.fixedDeltaTime / mass);
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>The collider straight under the ray's origin; the highest one where several are.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            Collider hit = Host.Find<Collider>()
                .Where(c => Distance(ray.origin, c, out _) <= (c is SphereCollider s ? s.radius : 0))
                .OrderByDescending(c => c.transform.position.y).FirstOrDefault();
            hitInfo = new RaycastHit { transform = hit?.transform };
            return hit != null;
        }

        // Moves the bodies, keeps spheres out of solid colliders and sends the messages of contacts
        // and triggers that begin. As in the engine, two colliders without a Rigidbody never meet.
        internal static void Step(float dt)
        {
            List<Collider> colliders = Host.Find<Collider>();
            List<Rigidbody> bodies = colliders.Select(c => c.GetComponent<Rigidbody>()).ToList();
            foreach (Rigidbody body in Host.Find<Rigidbody>())
            {
                body.velocity *= Math.Max(0, 1 - body.drag * dt);
                Vector3 p = body.transform.position;
                body.transform.position = new Vector3(p.x + body.velocity.x * dt, p.y, p.z + body.velocity.z * dt);
            }

            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = 0; j < colliders.Count && bodies[i] != null; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (i == j || (bodies[j] != null && j < i) || !a.Live || !b.Live)
                        continue;
                    if (!Meet(a, b, out Vector3 point))
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                        continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        a.gameObject.Message("OnTriggerEnter", b);
                        b.gameObject.Message("OnTriggerEnter", a);
                    }
                    else
                    {
                        a.gameObject.Message("OnCollisionEnter", Contact(b.gameObject, point));
                        b.gameObject.Message("OnCollisionEnter", Contact(a.gameObject, point));
                    }
                }
            touching.Clear();
            touching.UnionWith(now);
        }

        static Collision Contact(GameObject other, Vector3 point) =>
            new Collision { gameObject = other, contacts = new[] { new ContactPoint { point = point } } };

        // Whether a sphere meets the other collider; two solid ones are pushed apart and lose the
        // part of their velocity that goes into the contact.
        static bool Meet(Collider a, Collider b, out Vector3 point)
        {
            point = Vector3.zero;
            SphereCollider sphere = a as SphereCollider ?? b as SphereCollider;
            if (sphere == null)
                return false;
            Collider other = sphere == a ? b : a;
            float reach = sphere.radius + (other is SphereCollider o ? o.radius : 0);
            float distance = Distance(sphere.transform.position, other, out Vector3 normal);
            bool solid = !a.isTrigger && !b.isTrigger;
            if (distance >= reach + (solid ? 1e-3f : 0))
                return false;
            if (solid && distance < reach)
            {
                Rigidbody bodyS = sphere.GetComponent<Rigidbody>(), bodyO = other.GetComponent<Rigidbody>();
                float shareS = bodyS == null ? 0 : bodyO == null ? 1 : bodyO.mass / (bodyS.mass + bodyO.mass);
                Push(sphere.transform, bodyS, normal, (reach - distance) * shareS);
                Push(other.transform, bodyO, -normal, (reach - distance) * (1 - shareS));
            }
            point = sphere.transform.position - normal * sphere.radius;
            return true;
        }

        static void Push(Transform transform, Rigidbody body, Vector3 normal, float by)
        {
            if (body == null)
                return;
            transform.position += normal * by;
            float into = body.velocity.x * normal.x + body.velocity.z * normal.z;
            if (into < 0)
                body.velocity -= normal * into;
        }

        // Distance in x/z from p to the collider (to a sphere's centre, to a box's nearest point),
        // and the direction from there toward p.
        static float Distance(Vector3 p, Collider collider, out Vector3 normal)
        {
            Vector3 c = collider.transform.position, nearest = c;
            if (collider is BoxCollider box)
                nearest = new Vector3(Math.Clamp(p.x, c.x - box.size.x / 2, c.x + box.size.x / 2), c.y,
                                      Math.Clamp(p.z, c.z - box.size.z / 2, c.z + box.size.z / 2));
            var d = new Vector3(p.x - nearest.x, 0, p.z - nearest.z);
            float distance = d.magnitude;
            if (distance < 1e-5f)
                d = new Vector3(p.x - c.x, 0, p.z - c.z);
            normal = d.magnitude < 1e-5f ? new Vector3(1, 0, 0) : d.normalized;
            return distance;
        }
    }

    public class Camera : Component
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5;

        public static Camera main => Host.Find<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        /// <summary>A ray straight down through the screen point; the screen's centre is under the camera.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float scale = 2 * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Ray(new Vector3(c.x + (position.x - Screen.width / 2f) * scale, c.y, c.z + (position.y - Screen.height / 2f) * scale),
                           new Vector3(0, -1, 0));
        }
    }
}
