// Stand-in for the Unity engine (UnityEngine): Object, the base of every engine object, with its fake null,
// Instantiate, Destroy and object lookups. Plain replacement so the game's scripts run outside Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string objectName = "";
        internal bool destroyed;
        internal bool destroying;

        public string name
        {
            get { return this is Component c ? c.gameObject.objectName : objectName; }
            set
            {
                if (this is Component c)
                {
                    c.gameObject.objectName = value;
                }
                else
                {
                    objectName = value;
                }
            }
        }

        public HideFlags hideFlags { get; set; }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            if (other is Object o)
            {
                return this == o;
            }
            return other == null && destroyed;
        }

        public override int GetHashCode()
        {
            // The hash comes from the default object hash in this stub, while Unity's
            // Object.GetHashCode returns the object's instance ID.
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        internal static bool IsNull(Object o)
        {
            return o is null || o.destroyed;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Instantiate(original, null, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Instantiate(original, parent, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Instantiate(original, null, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            EngineLoop.ScheduleDestroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            EngineLoop.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            EngineLoop.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (!IsNull(go))
            {
                go.transform.root.gameObject.keepOnLoad = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in EngineLoop.objects)
            {
                if (type.IsInstanceOfType(go) && go.activeInHierarchy)
                {
                    found.Add(go);
                }
            }
            foreach (Component c in EngineLoop.components)
            {
                if (type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy)
                {
                    found.Add(c);
                }
            }
            return found.ToArray();
        }
    }

    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
        HideInInspector = 2,
        DontSaveInEditor = 4,
        NotEditable = 8,
        DontSaveInBuild = 16,
        DontUnloadUnusedAsset = 32,
        DontSave = 52,
        HideAndDontSave = 61
    }
}
