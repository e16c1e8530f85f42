/*
 * Singleton base that only finds an existing instance: when none exists, Instance logs an error
 * and returns null instead of creating one. The first instance to wake survives scene loads; any
 * later one destroys its whole GameObject.
 */
using UnityEngine;

public abstract class MonoBehaviourSingleton<T> : MonoBehaviour where T : Component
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
                    Debug.LogErrorFormat("Trying to access an uninitialized MonoBehaviourSingleton!!!");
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
