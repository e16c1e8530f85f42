/*
 * Singleton base that always yields an instance: it finds an existing component or, failing that,
 * creates a GameObject named after the type and adds one. The first instance to wake persists
 * across scene loads; later duplicates destroy their GameObject.
 */
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : Component
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    GameObject obj = new GameObject();
                    obj.name = typeof(T).Name;
                    instance = obj.AddComponent<T>();
                }
            }

            return instance;
        }
    }

    protected virtual void Awake()
    {
        // Instance may already have found this object before its own Awake ran.
        if (instance == null || instance == this)
        {
            instance = this as T;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
