// Stand-in for UnityEngine.Object: identity, Unity null semantics, Instantiate/Destroy/Find.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private static int nextInstanceId;
        private readonly int instanceId = ++nextInstanceId;
        private string objectName = "";
        internal bool isDestroyed;
        internal bool isDestroying;
        public virtual string name { get { return objectName; } set { objectName = value; } }
        public int GetInstanceID() { return instanceId; }
        private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.isDestroyed; }

        /// <summary>Unity equality: a destroyed object equals null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public override bool Equals(object other)
        {
            // Two distinct destroyed objects are not Equals here even though == calls them equal;
            // Unity's Equals applies the same null rule as ==, so it returns true for them.
            return ReferenceEquals(this, other) || (other == null && isDestroyed);
        }

        public override int GetHashCode() { return instanceId; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Instantiate(original, null);
        }

        /// <summary>The clone is made a child of parent, keeping the original's local values.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Instantiate(original, parent);
        }

        /// <summary>Takes effect at the end of the current frame, or at once outside Engine.Step.</summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj))
            {
                return;
            }
            if (Engine.inStep)
            {
                Engine.pendingDestroy.Add(obj);
            }
            else
            {
                Engine.DestroyNow(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                // For a child this stub marks the root, so the whole tree survives a load; Unity's
                // call only works on root objects or components on them, and logs a warning for a
                // child.
                go.transform.Root().gameObject.dontDestroyOnLoad = true;
            }
        }

        /// <summary>First live object of type T on an active GameObject, in creation order.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (T found in FindAll<T>())
            {
                return found;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object { return new List<T>(FindAll<T>()).ToArray(); }

        private static IEnumerable<T> FindAll<T>() where T : Object
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.isDestroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                if (go is T asT)
                {
                    yield return asT;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (c is T t && !c.isDestroyed)
                    {
                        yield return t;
                    }
                }
            }
        }
    }
}
