/*
 * Base classes for singleton components with one-time setup. Instance finds the single active
 * object of type T on first use and caches it, running its Init once through InitIfNeeded. Awake
 * is sealed so every instance checks itself against Instance and logs an error when it is not the
 * cached one. Subclasses put setup in Init instead of Awake.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviourWithInit where T : MonoBehaviourWithInit
{
    private static T _instance;
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                // Lookup happens only while nothing is cached; if no object exists, an error is
                // logged and null is returned, and the next access searches again.
                _instance = (T)FindObjectOfType(typeof(T));

                if (_instance == null)
                {
                    Debug.LogError(typeof(T) + " is nothing");
                }
                else
                {
                    _instance.InitIfNeeded();
                }
            }

            return _instance;
        }
    }

    protected sealed override void Awake()
    {
        // Reading Instance here caches the first object found, so the first instance to awake
        // passes and any other one logs a duplicate error.
        if (this == Instance)
        {
            return;
        }

        Debug.LogError(typeof(T) + " is duplicated");
    }
}

public class MonoBehaviourWithInit : MonoBehaviour
{
    private bool _isInitialized;

    /// <summary>
    /// _isInitialized makes Init run at most once per object, however often Instance triggers it.
    /// </summary>
    public void InitIfNeeded()
    {
        if (_isInitialized)
        {
            return;
        }

        Init();
        _isInitialized = true;
    }

    protected virtual void Init() { }
    /// <summary>
    /// Virtual and empty so the singleton base can seal it.
    /// </summary>
    protected virtual void Awake() { }
}
