using System;
using UnityEngine;

/// <summary>
/// A UICanvas with one instance, found in the scene or made on a new GameObject. Awake keeps the
/// first instance and applies the class's [Singleton(name, persistent)].
/// </summary>
public class SingletonUICanvas<T> : UICanvas where T : UICanvas
{
    private static T instance;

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

    protected override void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this as T;
        base.Awake();
        SingletonAttribute attribute = (SingletonAttribute)Attribute.GetCustomAttribute(GetType(), typeof(SingletonAttribute));
        if (attribute != null)
        {
            gameObject.name = attribute.name;
            if (attribute.persistent)
            {
                DontDestroyOnLoad(gameObject);
            }
        }
    }
}
