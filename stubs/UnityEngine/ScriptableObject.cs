// Stand-in for UnityEngine.ScriptableObject: a data asset, not in any scene.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        /// <summary>New instance; Awake and OnEnable run at once, as in Unity.</summary>
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T instance = (T)Activator.CreateInstance(typeof(T), true);
            Engine.Send(instance, "Awake");
            Engine.Send(instance, "OnEnable");
            return instance;
        }
    }
}
