// Stand-in for the Unity engine: box colliders lined up with the world's axes, rays and rigid bodies.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal Vector3 min => transform.position + center - size / 2;

        internal Vector3 max => transform.position + center + size / 2;

        /// <summary>
        /// Whether this box, moved by shift, overlaps other; touching faces do not overlap.
        /// </summary>
        internal bool Overlaps(BoxCollider other, Vector3 shift)
        {
            for (int i = 0; i < 3; i++)
            {
                if (min[i] + shift[i] >= other.max[i] || max[i] + shift[i] <= other.min[i])
                {
                    return false;
                }
            }
            return true;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public float drag;
        public Vector3 velocity;
        internal Vector3 force;

        public void AddForce(Vector3 force)
        {
            this.force += force;
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);

        /// <summary>
        /// The nearest collider that the ray meets within maxDistance; a collider that the ray
        /// starts inside is skipped.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction / direction.magnitude;
            float nearest = maxDistance;
            foreach (BoxCollider box in Engine.All<BoxCollider>())
            {
                float enter = 0;
                float exit = float.PositiveInfinity;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    float low = box.min[i];
                    float high = box.max[i];
                    inside &= origin[i] > low && origin[i] < high;
                    if (d[i] == 0)
                    {
                        exit = origin[i] < low || origin[i] > high ? -1 : exit;
                        continue;
                    }
                    float t1 = (low - origin[i]) / d[i];
                    float t2 = (high - origin[i]) / d[i];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (!inside && enter <= exit && enter <= nearest)
                {
                    nearest = enter;
                    hitInfo.point = origin + d * enter;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>
        /// One physics step: the forces of the frame change each body's velocity, drag slows it and
        /// the velocity moves it along each axis, unless that would take its collider into another
        /// one; there it stops along that axis.
        /// </summary>
        internal static void Step()
        {
            float step = Time.deltaTime;
            List<BoxCollider> boxes = Engine.All<BoxCollider>().ToList();
            foreach (Rigidbody body in Engine.All<Rigidbody>())
            {
                body.velocity = (body.velocity + body.force / body.mass * step) * Math.Max(0, 1 - body.drag * step);
                body.force = new Vector3();
                Vector3 move = body.velocity * step;
                BoxCollider own = body.GetComponent<BoxCollider>();
                foreach (Vector3 part in new[] { new Vector3(move.x, 0, 0), new Vector3(0, move.y, 0), new Vector3(0, 0, move.z) })
                {
                    if (own != null && boxes.Any(other => other != own && own.Overlaps(other, part) && !own.Overlaps(other, new Vector3())))
                    {
                        body.velocity -= part / step;
                    }
                    else
                    {
                        body.transform.position += part;
                    }
                }
            }
        }
    }
}
