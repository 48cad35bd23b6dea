// Stand-in for Unity's player loop (host-only API): frames, messages, destruction, 2D triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The host drives the game with Step. One frame: pending Start calls; Update; coroutines;
    /// OnFrame; 2D trigger enter/exit; LateUpdate; then Destroy() calls and a requested scene load.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        internal static readonly List<MonoBehaviour> starting = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static string pendingScene;
        internal static bool inStep;
        internal static int frame;
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Raised every frame after coroutines (DOTween and bullets tick here).</summary>
        public static event Action OnFrame;

        /// <summary>Folder of the data/ files read by Resources.Load.</summary>
        public static string DataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "data");

        /// <summary>Exceptions thrown by game code during messages, coroutines or OnFrame (logged, then the frame goes on, as in Unity).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        public static void Step(float deltaTime)
        {
            if (inStep)
            {
                throw new InvalidOperationException("Engine.Step called from inside a frame.");
            }
            inStep = true;
            frame++;
            try
            {
                Time.Advance(deltaTime);
                foreach (MonoBehaviour mb in starting.ToArray())
                {
                    if (Runs(mb))
                    {
                        starting.Remove(mb);
                        mb.started = true;
                        Send(mb, "Start");
                    }
                }
                Broadcast("Update");
                foreach (Coroutine c in coroutines.ToArray())
                {
                    c.Tick();
                }
                coroutines.RemoveAll(c => c.done);
                foreach (Action tick in OnFrame?.GetInvocationList() ?? Array.Empty<Delegate>())
                {
                    try
                    {
                        tick();
                    }
                    catch (Exception e)
                    {
                        Report(e);
                    }
                }
                // Triggers run here after Update and the coroutines; in Unity, OnTriggerEnter2D
                // and OnTriggerExit2D come from the physics step, before Update.
                Collider2D.RunTriggers();
                Broadcast("LateUpdate");
                FlushDestroys();
                if (pendingScene != null)
                {
                    string scene = pendingScene;
                    pendingScene = null;
                    SceneManager.Load(scene);
                    FlushDestroys();
                }
            }
            finally
            {
                inStep = false;
            }
        }

        public static void Run(float seconds, float dt = 0.02f)
        {
            int steps = (int)Math.Ceiling(seconds / dt - 1e-4);
            for (int i = 0; i < steps; i++)
            {
                Step(dt);
            }
        }

        /// <summary>Destroys every object (OnDisable/OnDestroy run), empties PlayerPrefs, Time back to 0.</summary>
        public static void Reset()
        {
            inStep = false;
            pendingScene = null;
            for (int pass = 0; pass < 3 && objects.Count > 0; pass++)
            {
                objects.FindAll(go => go.transform.parentTransform == null).ForEach(DestroyNow);
            }
            objects.ForEach(go => go.isDestroyed = true);
            objects.Clear();
            behaviours.Clear();
            colliders.Clear();
            starting.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            Exceptions.Clear();
            Collider2D.touching.Clear();
            frame = 0;
            Time.Reset();
            PlayerPrefs.DeleteAll();
            SceneManager.Reset();
        }

        private static bool Runs(MonoBehaviour mb)
        {
            return !mb.isDestroyed && mb.isEnabled && mb.owner.activeInHierarchy;
        }

        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started && Runs(mb))
                {
                    Send(mb, message);
                }
            }
        }

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
            }
            else if (c is Collider2D col)
            {
                colliders.Add(col);
            }
        }

        /// <summary>Awake the first time, then OnEnable when enabled and still active.</summary>
        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                starting.Add(mb);
                Send(mb, "Awake");
            }
            if (mb.isEnabled && !mb.isDestroyed && mb.owner.activeInHierarchy)
            {
                Send(mb, "OnEnable");
            }
        }

        /// <summary>The tree's activeInHierarchy changed: OnEnable (after a first Awake) or OnDisable, depth first.</summary>
        internal static void SendActivation(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !c.isDestroyed && active && go.activeInHierarchy)
                {
                    Wake(mb);
                }
                else if (c is MonoBehaviour sleeper && !c.isDestroyed && !active)
                {
                    if (sleeper.awoken && sleeper.isEnabled)
                    {
                        Send(sleeper, "OnDisable");
                    }
                    StopCoroutines(sleeper);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.active && !child.isDestroyed)
                {
                    SendActivation(child.gameObject, active);
                }
            }
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine c in coroutines)
            {
                if (c.owner == mb)
                {
                    c.Stop();
                }
            }
        }

        private static void FlushDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                Array.ForEach(batch, DestroyNow);
            }
        }

        /// <summary>OnDisable (if it was enabled) then OnDestroy, for a GameObject's whole tree.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj == null || obj.isDestroying || (obj is Component part && part.owner.isDestroying))
            {
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the Transform component is not allowed: destroy the GameObject.");
                return;
            }
            obj.isDestroying = true;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    SendActivation(go, false);
                }
                Teardown(go);
                go.transform.parentTransform?.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.awoken && mb.isEnabled && c.owner.activeInHierarchy)
                {
                    Send(mb, "OnDisable");
                }
                Finish(c);
                c.owner.components.Remove(c);
            }
            else
            {
                obj.isDestroyed = true;
            }
        }

        private static void Teardown(GameObject go)
        {
            go.isDestroying = true;
            foreach (Component c in go.components.ToArray())
            {
                if (!c.isDestroyed)
                {
                    Finish(c);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Teardown(child.gameObject);
            }
            go.isDestroyed = true;
            objects.Remove(go);
        }

        /// <summary>Stops the component's coroutines, sends OnDestroy (after an Awake) and drops it from the lists.</summary>
        private static void Finish(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb);
                if (mb.awoken)
                {
                    Send(mb, "OnDestroy");
                }
                behaviours.Remove(mb);
                starting.Remove(mb);
            }
            else if (c is Collider2D col)
            {
                colliders.Remove(col);
            }
            c.isDestroyed = true;
        }

        /// <summary>Calls a Unity message found on the most-derived type first, any access level.</summary>
        internal static void Send(Object target, string message, Collider2D other = null)
        {
            MethodInfo method = FindMessage(target.GetType(), message);
            if (method == null)
            {
                return;
            }
            try
            {
                object result = method.Invoke(target, method.GetParameters().Length == 1 ? new object[] { other } : null);
                // Here any message that returns an IEnumerator starts a coroutine, Awake and
                // Update included; Unity does this for messages such as Start, but not for Awake
                // or Update.
                if (result is IEnumerator routine && target is MonoBehaviour mb)
                {
                    mb.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e);
            }
        }

        private static MethodInfo FindMessage(Type type, string message)
        {
            if (messages.TryGetValue((type, message), out MethodInfo found))
            {
                return found;
            }
            bool takesCollider = message.StartsWith("OnTrigger", StringComparison.Ordinal);
            const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    bool fits = takesCollider
                        ? ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(typeof(Collider2D))
                        : ps.Length == 0;
                    if (m.Name == message && fits && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
                }
            }
            messages[(type, message)] = found;
            return found;
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }
    }
}
