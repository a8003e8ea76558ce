/*
 * Base-derived entity that adds position and direction vectors, which Base's reflection persists.
 */
using UnityEngine;

namespace dscore
{
    public class Entity: Base
    {
        public Vector3 position;
        public Vector3 direction;

        public Entity()
        {
        }
    }
}
