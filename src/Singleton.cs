using System;
using UnityEngine;

/// <summary>
/// Lazy singleton: Instance is the first live instance, found in the scene or made on a new
/// GameObject. A later duplicate flags isDestroy in Awake and destroys its GameObject.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    protected bool isDestroy;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            if (instance == null)
            {
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return instance;
        }
    }

    public virtual void Awake()
    {
        if (instance == null)
        {
            instance = this as T;
        }
        else if (instance != this)
        {
            isDestroy = true;
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Applies the class's [Singleton(name, persistent)]: names the object, and keeps it across
    /// scene loads when persistent.
    /// </summary>
    public virtual void Init()
    {
        SingletonAttribute attribute = (SingletonAttribute)Attribute.GetCustomAttribute(GetType(), typeof(SingletonAttribute));
        if (attribute == null)
        {
            return;
        }
        gameObject.name = attribute.name;
        if (attribute.persistent)
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
