// Stand-in for the Unity engine (UnityEngine): GameObject, with its components, tag, layer, active flags and
// SendMessage. Plain replacement so the game's scripts run outside Unity.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool keepOnLoad;

        public GameObject(string name) : this(name, false)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0)
        {
            foreach (Type type in components)
            {
                if (!typeof(Transform).IsAssignableFrom(type))
                {
                    AddComponent(type);
                }
            }
        }

        internal GameObject(string name, bool rectTransform)
        {
            this.name = name;
            transform = (Transform)AddRaw(rectTransform ? typeof(RectTransform) : typeof(Transform));
            EngineLoop.objects.Add(this);
        }

        public Transform transform { get; }

        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public GameObject gameObject => this;

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Calling this on a destroyed object silently does nothing here; Unity throws a
            // MissingReferenceException when a destroyed GameObject is used.
            if (destroyed || active == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            active = value;
            EngineLoop.ActiveChanged(this, was);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            // Only RequireComponent is honoured here, so a second copy of a component marked
            // DisallowMultipleComponent is still added; Unity refuses to add it.
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(require.m_Type0) is null)
                {
                    AddComponent(require.m_Type0);
                }
            }
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                return transform;
            }
            Component c = AddRaw(componentType);
            if (activeInHierarchy)
            {
                EngineLoop.Awaken(c);
            }
            return c;
        }

        internal Component AddRaw(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObject = this;
            components.Add(c);
            EngineLoop.components.Add(c);
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            Collect(found, false, true);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(found, includeInactive, false);
            return found.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; !(t is null); t = t.parent)
            {
                if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent(typeof(T)) is Component c)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        private void Collect<T>(List<T> found, bool includeInactive, bool selfOnly)
        {
            if (!includeInactive && !selfOnly && !activeInHierarchy)
            {
                return;
            }
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            if (!selfOnly)
            {
                foreach (Transform child in transform.children)
                {
                    child.gameObject.Collect(found, includeInactive, false);
                }
            }
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (Component c in components.ToArray())
                {
                    MethodInfo method = c is MonoBehaviour ? EngineLoop.FindMethod(c.GetType(), methodName, -1) : null;
                    if (method != null && !c.destroyed)
                    {
                        received = true;
                        EngineLoop.SafeInvoke(c, method, method.GetParameters().Length == 1 ? new[] { value } : null);
                    }
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that matches no object gives null here, even when that tag is not defined;
            // Unity throws a UnityException for a tag that is not defined.
            foreach (GameObject go in EngineLoop.objects)
            {
                if (go.tag == tag && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }
}
