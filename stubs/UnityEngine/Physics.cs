// Stand-in for the Unity engine (UnityEngine): Physics queries, colliders, rays and hits. OverlapSphere compares
// object positions; raycasts always miss. Plain replacement so the game's scripts run outside Unity.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 origin { get; set; }

        public Vector3 direction { get; set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            var found = new List<Collider>();
            foreach (Component c in EngineLoop.components)
            {
                if (c is Collider collider && collider.enabled && c.gameObject.activeInHierarchy
                    && Vector3.Distance(c.transform.position, position) <= radius)
                {
                    found.Add(collider);
                }
            }
            return found.ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            return false;
        }
    }
}
