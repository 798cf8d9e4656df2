// Stand-in for the Unity engine (UnityEngine): sphere colliders and rays standing in for the physics
// engine; the driver sends the contacts. No forces.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public readonly Collider collider;

        public Collision(Collider other)
        {
            collider = other;
        }

        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public override string ToString() => "Collision with " + gameObject.name;
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.magnitude > 0 ? direction * (1 / direction.magnitude) : direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest non-trigger collider that the ray enters within distance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = default;
            float nearest = float.MaxValue;
            var d = ray.direction;
            if (d.magnitude == 0)
                return false;
            var colliders = Driver.Colliders();
            var centres = Driver.Centres(false);
            for (int i = 0; i < colliders.Length; i++)
            {
                var c = colliders[i];
                var o = ray.origin - centres[i];
                float b = o.x * d.x + o.y * d.y + o.z * d.z;
                float inside = o.magnitude * o.magnitude - c.radius * c.radius;
                float disc = b * b - inside;
                // Trigger colliders are always skipped here, unlike Unity, whose raycasts hit
                // triggers by default.
                if (c.isTrigger || inside <= 0 || disc < 0)
                    continue;
                float t = -b - (float)Math.Sqrt(disc);
                if (t >= 0 && t <= distance && t < nearest)
                {
                    nearest = t;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }
    }
}
