// Stand-in for Unity's Object.Instantiate copying: clones a GameObject tree or an asset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Copies every instance field of the game's types (any access level). References to objects
    /// inside the cloned tree are remapped to their counterparts, also inside arrays, List, Dictionary
    /// and [Serializable] plain classes (deep-copied); references outside the tree are kept.
    /// Delegates and other non-serializable objects are not copied: the clone keeps its own.
    /// </summary>
    internal static class Cloner
    {
        private static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static Object Instantiate(Object original, Transform parent)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object asset = (Object)NewInstance(original.GetType());
                map[original] = asset;
                CopyFields(original, asset, map);
                asset.name = original.name + "(Clone)";
                if (asset is ScriptableObject)
                {
                    Engine.Send(asset, "Awake");
                    Engine.Send(asset, "OnEnable");
                }
                return asset;
            }
            List<(Component, Component)> pairs = new List<(Component, Component)>();
            GameObject root = CreateTree(source, map, pairs);
            root.name = source.name + "(Clone)";
            if (parent != null)
            {
                root.transform.parentTransform = parent;
                parent.children.Add(root.transform);
            }
            else
            {
                root.transform.localPosition = source.transform.position;
                root.transform.localRotation = source.transform.rotation;
            }
            foreach ((Component from, Component to) in pairs)
            {
                CopyFields(from, to, map);
            }
            if (root.activeInHierarchy)
            {
                Engine.SendActivation(root, true);
            }
            return (Object)map[original];
        }

        private static GameObject CreateTree(GameObject source, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.active = source.active;
            go.Create(source.transform.GetType());
            go.transform.CopyLocal(source.transform);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.isDestroyed)
                {
                    continue;
                }
                Component copy = go.Create(c.GetType());
                if (c is Behaviour behaviour)
                {
                    ((Behaviour)copy).isEnabled = behaviour.isEnabled;
                }
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in source.transform.children)
            {
                if (!child.gameObject.isDestroyed)
                {
                    GameObject childCopy = CreateTree(child.gameObject, map, pairs);
                    childCopy.transform.parentTransform = go.transform;
                    go.transform.children.Add(childCopy.transform);
                }
            }
            return go;
        }

        /// <summary>
        /// This copies private and non-serialized fields alike; Unity's Instantiate copies only
        /// serialized fields, so in Unity the other fields keep the values their initializers give.
        /// </summary>
        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo field in Fields(from.GetType()))
            {
                if (TryCopy(field.GetValue(from), map, out object value))
                {
                    field.SetValue(to, value);
                }
            }
        }

        /// <summary>Instance fields from the most-derived type down to, not into, the engine's own bases.</summary>
        private static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] fields))
            {
                return fields;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
            {
                list.AddRange(t.GetFields(flags));
            }
            fields = list.ToArray();
            fieldCache[type] = fields;
            return fields;
        }

        private static bool TryCopy(object value, Dictionary<object, object> map, out object result)
        {
            result = value;
            // Null stays null here; Unity serializes a null [Serializable] class field as a new
            // instance, and a null array or List as an empty one, so a Unity clone has an object
            // there.
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return true;
            }
            if (map.TryGetValue(value, out object mapped))
            {
                result = mapped;
                return true;
            }
            if (value is Object)
            {
                return true;
            }
            Type type = value.GetType();
            if (value is Delegate)
            {
                return false;
            }
            if (value is Array array && type.GetArrayRank() == 1)
            {
                Type element = type.GetElementType();
                if (typeof(Delegate).IsAssignableFrom(element))
                {
                    return false;
                }
                Array copy = Array.CreateInstance(element, array.Length);
                map[value] = copy;
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(TryCopy(array.GetValue(i), map, out object item) ? item : null, i);
                }
                result = copy;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                if (typeof(Delegate).IsAssignableFrom(type.GetGenericArguments()[0]))
                {
                    return false;
                }
                IList copy = (IList)Activator.CreateInstance(type);
                map[value] = copy;
                foreach (object element in (IList)value)
                {
                    copy.Add(TryCopy(element, map, out object item) ? item : null);
                }
                result = copy;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                // Dictionaries are copied entry by entry here; Unity does not serialize
                // Dictionary, so in Unity the clone's field keeps only what its initializer made.
                IDictionary copy = (IDictionary)Activator.CreateInstance(type);
                map[value] = copy;
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    if (TryCopy(entry.Key, map, out object key) && key != null)
                    {
                        copy[key] = TryCopy(entry.Value, map, out object item) ? item : null;
                    }
                }
                result = copy;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly)
            {
                object copy = NewInstance(type);
                // Recording the copy in map lets two fields that share one object also share its
                // copy; Unity serializes such objects inline, so a Unity clone gives each field
                // its own copy.
                map[value] = copy;
                CopyFields(value, copy, map);
                result = copy;
                return true;
            }
            return false;
        }

        /// <summary>Runs the parameterless constructor when there is one, so uncopied fields keep their initial values.</summary>
        private static object NewInstance(Type type)
        {
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
        }
    }
}
