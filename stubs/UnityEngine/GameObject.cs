// Stand-in for UnityEngine.GameObject: a named, taggable holder of components in the scene.
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool dontDestroyOnLoad;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }
        /// <summary>
        /// Any string is accepted as a tag in this stub, whereas Unity throws when the assigned tag
        /// is not defined in the project's tag list, so code here can run with a tag the real
        /// project lacks.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parentTransform;
                return active && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        /// <summary>Sends OnEnable/OnDisable down the tree when the object's activeInHierarchy changes.</summary>
        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy)
            {
                Engine.SendActivation(this, value);
            }
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found && !c.isDestroyed)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
            {
                if (c is T found && !c.isDestroyed)
                {
                    list.Add(found);
                }
            }
            return list.ToArray();
        }

        /// <summary>Depth first, this object included; inactive objects are skipped unless asked.</summary>
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return default(T);
            }
            T own = GetComponent<T>();
            if (own != null)
            {
                return own;
            }
            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>
        /// On an object active in hierarchy a new MonoBehaviour gets Awake and OnEnable at once;
        /// otherwise they wait for its first activation. Adding a RectTransform replaces the Transform.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            Component c = Create(typeof(T));
            if (c is MonoBehaviour mb && activeInHierarchy)
            {
                Engine.Wake(mb);
            }
            return (T)c;
        }

        internal Component Create(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transform is RectTransform))
                {
                    ReplaceTransform(new RectTransform());
                }
                return transform;
            }
            Component c;
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            else
            {
                // A script with only a parameterised constructor: Unity makes it without calling that
                // constructor, so only the nearest parameterless base constructor runs.
                c = (Component)RuntimeHelpers.GetUninitializedObject(type);
                Type b = type.BaseType;
                while (b.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                {
                    b = b.BaseType;
                }
                b.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(c, null);
            }
            Attach(c);
            return c;
        }

        private void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
            Engine.Register(c);
        }

        private void ReplaceTransform(Transform replacement)
        {
            Transform old = transform;
            replacement.owner = this;
            replacement.CopyLocal(old);
            replacement.parentTransform = old.parentTransform;
            replacement.children.AddRange(old.children);
            foreach (Transform child in replacement.children)
            {
                child.parentTransform = replacement;
            }
            if (old.parentTransform != null)
            {
                List<Transform> siblings = old.parentTransform.children;
                siblings[siblings.IndexOf(old)] = replacement;
            }
            components[components.IndexOf(old)] = replacement;
            transform = replacement;
            old.isDestroyed = true;
        }

        /// <summary>First active object with this name.</summary>
        public static GameObject Find(string name)
        {
            // This stub compares whole names only, whereas Unity reads a name containing '/' as a
            // path through the hierarchy; here such a name matches only an object whose own name
            // holds that slash.
            foreach (GameObject go in Engine.objects)
            {
                if (!go.isDestroyed && go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }
}
