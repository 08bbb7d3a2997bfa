// A plain stand-in for the Unity engine, which is not rebuilt: rigid bodies falling onto one flat
// ground, and the casts against it, with only the members that the scripts call.
using System;

namespace UnityEngine
{
    public enum ForceMode { Impulse, VelocityChange }

    public enum RigidbodyConstraints { None, FreezeRotation }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public float drag;
        public RigidbodyConstraints constraints;

        public Vector3 position { get { return transform.position; } }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += mode == ForceMode.Impulse ? force / mass : force;
        }

        /// <summary>
        /// Gravity, drag, then velocity into position; a capsule that sinks onto the ground stops on it.
        /// </summary>
        internal void Step(bool grounded, float groundHeight)
        {
            velocity += Physics.gravity * Time.deltaTime;
            velocity *= Mathf.Clamp01(1f - drag * Time.deltaTime);
            Vector3 before = transform.position;
            Vector3 after = before + velocity * Time.deltaTime;
            CapsuleCollider capsule = GetComponent<CapsuleCollider>();
            if (grounded && capsule != null)
            {
                float half = Math.Max(capsule.height / 2f, capsule.radius);
                if (before.y - half >= groundHeight - 1e-3f && after.y - half < groundHeight)
                {
                    after.y = groundHeight + half;
                    velocity.y = Math.Max(velocity.y, 0f);
                }
            }
            transform.position = after;
        }
    }

    public class CapsuleCollider : Component
    {
        public float radius = 0.5f;
        public float height = 2f;
    }

    /// <summary>
    /// The ground: flat and endless, at this object's height.
    /// </summary>
    public class TerrainCollider : Component
    {
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
    }

    public static class Physics
    {
        internal static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return SphereCast(origin, 0f, direction, out hitInfo, float.PositiveInfinity);
        }

        public static bool SphereCast(Ray ray, float radius, float maxDistance)
        {
            return SphereCast(ray.origin, radius, ray.direction, out RaycastHit hitInfo, maxDistance);
        }

        /// <summary>
        /// Sweeps a sphere down onto the ground, which is hit only from above. A cast that starts
        /// inside or below it, goes away from it or does not reach it misses.
        /// </summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            if (!Ground(out float height)) { return false; }
            float gap = origin.y - height - radius;
            if (gap <= 0f || dir.y >= 0f || gap / -dir.y > maxDistance) { return false; }
            hitInfo.point = origin + dir * (gap / -dir.y);
            hitInfo.point.y = height;
            hitInfo.normal = Vector3.up;
            return true;
        }

        private static bool Ground(out float height)
        {
            foreach (TerrainCollider ground in Object.FindObjectsOfType<TerrainCollider>())
            {
                height = ground.transform.position.y;
                return true;
            }
            height = 0f;
            return false;
        }

        internal static void Step()
        {
            bool grounded = Ground(out float height);
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>()) { body.Step(grounded, height); }
        }
    }
}
