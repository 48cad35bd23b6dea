/*
 * Lazily resolves a single instance per type: first by searching the scene, then by creating a new
 * GameObject named after the type.
 */
using UnityEngine;

public class UbhSingletonMonoBehavior<T> : UbhMonoBehaviour where T : UbhMonoBehaviour
{
    private static T m_instance;

    public static T instance
    {
        get
        {
            // 無い場合はシーンから探す
            if (m_instance == null)
            {
                m_instance = FindObjectOfType<T>();
            }

            // それでも無い場合は Instantiate する
            if (m_instance == null)
            {
                m_instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }

            return m_instance;
        }
    }

    protected virtual void Awake()
    {
        // Any other copy that wakes up destroys itself and its GameObject, so the first instance
        // resolved stays the instance.
        if (this != instance)
        {
            GameObject go = this.gameObject;
            Destroy(this);
            Destroy(go);
            return;
        }
    }
}
