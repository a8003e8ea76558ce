// Stand-in for the Unity engine (UnityEngine): the copying behind Object.Instantiate, which clones a GameObject tree
// following Unity's serialization rule. Plain replacement so the game's scripts run outside Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace UnityEngine
{
    internal static class Cloner
    {
        /// <summary>
        /// Past ten levels of nesting, CopyValue hands back the original object itself, so the
        /// clone and the original share it. In Unity a serializable class is stored by value and is
        /// not shared between an original and its clone.
        /// </summary>
        private const BindingFlags DeclaredFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private const int MaxDepth = 10;

        internal static Object Instantiate(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<Object, Object>(new ReferenceComparer());
            if (source is null)
            {
                Object copy = (Object)CreateInstance(original.GetType());
                CopyFields(original, copy, original.GetType(), map, 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject clone = CloneObjects(source, map, pairs);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                if (pair.Key is Behaviour behaviour)
                {
                    ((Behaviour)pair.Value).isEnabled = behaviour.isEnabled;
                }
                CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map, 0);
            }
            if (!Object.IsNull(parent))
            {
                clone.transform.Attach(parent);
            }
            if (position.HasValue)
            {
                clone.transform.position = position.Value;
                clone.transform.rotation = rotation.Value;
            }
            if (clone.activeInHierarchy)
            {
                EngineLoop.ActivateTree(clone);
            }
            return map[original];
        }

        private static GameObject CloneObjects(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(source.name, source.transform is RectTransform);
            go.tag = source.tag;
            go.layer = source.layer;
            go.hideFlags = source.hideFlags;
            go.active = source.activeSelf;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            if (source.transform is RectTransform rect)
            {
                ((RectTransform)go.transform).sizeDelta = rect.sizeDelta;
            }
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    Component copy = go.AddRaw(c.GetType());
                    map[c] = copy;
                    pairs.Add(new KeyValuePair<Component, Component>(c, copy));
                }
            }
            foreach (Transform child in source.transform.children)
            {
                CloneObjects(child.gameObject, map, pairs).transform.Attach(go.transform);
            }
            return go;
        }

        private static void CopyFields(object source, object target, Type type, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                bool engine = IsEngineType(t);
                foreach (FieldInfo field in t.GetFields(DeclaredFields))
                {
                    if (engine || IsSerialized(field))
                    {
                        field.SetValue(target, CopyValue(field.GetValue(source), map, depth));
                    }
                }
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                // A null field value stays null in the clone in this stub. Unity's serialization
                // instead gives a field of a serializable class, array or list type a new empty
                // instance in the copy, so code that relies on that sees null here.
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case Delegate d:
                    return RemapDelegate(d, map);
                case Array array:
                    Array arrayCopy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                    {
                        arrayCopy.SetValue(CopyValue(array.GetValue(i), map, depth), i);
                    }
                    return arrayCopy;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var listCopy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    listCopy.Add(CopyValue(item, map, depth));
                }
                return listCopy;
            }
            if (depth >= MaxDepth || type.IsPrimitive || type.IsEnum || !IsCustomSerializable(type) || (type.IsValueType && IsEngineType(type)))
            {
                return value;
            }
            // The copy takes the runtime type of the value, so a subclass instance in a field
            // declared as its base class stays a subclass in the clone. Unity's ordinary field
            // serialization stores such a value as the declared field type and drops the subclass
            // part.
            object copy = CreateInstance(type);
            CopyFields(value, copy, type, map, depth + 1);
            return copy;
        }

        private static Delegate RemapDelegate(Delegate d, Dictionary<Object, Object> map)
        {
            Delegate result = null;
            foreach (Delegate part in d.GetInvocationList())
            {
                Delegate remapped = part;
                if (part.Target is Object target && map.TryGetValue(target, out Object mapped))
                {
                    remapped = Delegate.CreateDelegate(part.GetType(), mapped, part.Method);
                }
                result = Delegate.Combine(result, remapped);
            }
            return result;
        }

        private static bool IsSerialized(FieldInfo field)
        {
            if (field.IsInitOnly || field.IsNotSerialized)
            {
                return false;
            }
            if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), false))
            {
                return false;
            }
            return IsSerializableType(field.FieldType, true);
        }

        private static bool IsSerializableType(Type type, bool allowCollection)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
            {
                return true;
            }
            if (type.IsArray)
            {
                return allowCollection && type.GetArrayRank() == 1 && IsSerializableType(type.GetElementType(), false);
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return allowCollection && IsSerializableType(type.GetGenericArguments()[0], false);
            }
            return IsCustomSerializable(type);
        }

        private static bool IsCustomSerializable(Type type)
        {
            if (type.IsAbstract || type.IsInterface || typeof(Delegate).IsAssignableFrom(type))
            {
                return false;
            }
            if (IsEngineType(type))
            {
                return type.IsValueType || type.IsSerializable;
            }
            return type.IsSerializable && type.Assembly != typeof(object).Assembly
                && !(type.Namespace != null && type.Namespace.StartsWith("System", StringComparison.Ordinal));
        }

        private static bool IsEngineType(Type type)
        {
            return type.Assembly == typeof(Object).Assembly && type.Namespace != null
                && type.Namespace.StartsWith("UnityEngine", StringComparison.Ordinal);
        }

        private static object CreateInstance(Type type)
        {
            if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(type, true);
            }
            return FormatterServices.GetUninitializedObject(type);
        }

        private sealed class ReferenceComparer : IEqualityComparer<Object>
        {
            public bool Equals(Object a, Object b)
            {
                return ReferenceEquals(a, b);
            }

            public int GetHashCode(Object o)
            {
                return RuntimeHelpers.GetHashCode(o);
            }
        }
    }
}
