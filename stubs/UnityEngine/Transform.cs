// Stand-in for the Unity engine (UnityEngine): Transform and RectTransform, the hierarchy with local and world
// position and rotation (scale is kept but not applied). Plain replacement so the game's scripts run outside Unity.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        internal Transform()
        {
        }

        public Vector3 localPosition { get; set; }

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            // Only the parent's rotation and offset are combined here, and localScale is never
            // applied. In Unity a parent's scale also scales the child's offset.
            get { return parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform is null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 forward => rotation * Vector3.forward;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public Transform root => parentTransform is null ? this : parentTransform.root;

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next is null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (!(p is null) && (p.destroyed || p.IsInside(this)))
            {
                Debug.LogError("Cannot set the parent of '" + name + "' to '" + p.name + "'.");
                return;
            }
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            bool was = gameObject.activeInHierarchy;
            Attach(p);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
            EngineLoop.ActiveChanged(gameObject, was);
        }

        internal void Attach(Transform p)
        {
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
        }

        private bool IsInside(Transform ancestor)
        {
            for (Transform t = this; !(t is null); t = t.parentTransform)
            {
                if (ReferenceEquals(t, ancestor))
                {
                    return true;
                }
            }
            return false;
        }
    }

    public sealed class RectTransform : Transform
    {
        public enum Edge
        {
            Left,
            Right,
            Top,
            Bottom
        }

        internal RectTransform()
        {
        }

        public Vector2 sizeDelta { get; set; }

        /// <summary>
        /// Sets only sizeDelta on the edge's axis and ignores inset. Unity also sets the anchors
        /// and the anchored position against that parent edge.
        /// </summary>
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            Vector2 s = sizeDelta;
            if (edge == Edge.Left || edge == Edge.Right)
            {
                s.x = size;
            }
            else
            {
                s.y = size;
            }
            sizeDelta = s;
        }
    }
}
