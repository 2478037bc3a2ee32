/*
 * Gives a MonoBehaviour subclass one shared instance: the instance getter returns the cached
 * object, or else one found in the scene, or else a new GameObject carrying T.
 */
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T m_Instance;

    protected MonoSingleton(){}

    static MonoSingleton()
    {}

    public static T instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType(typeof(T)) as T;

                if (m_Instance == null)
                {
                    // Initialize runs only on this creation path, not for instances found in the
                    // scene or set by Awake.
                    m_Instance = new GameObject("Singleton of " + typeof(T).ToString(), typeof(T)).GetComponent<T>();
                    m_Instance.Initialize();
                }
            }

            return m_Instance;
        }
    }

    void Awake()
    {
        if (m_Instance == null)
        {
            m_Instance = this as T;
        }
    }

    public virtual void Initialize()
    { }

    
    void OnApplicationQuit()
    {
        m_Instance = null;
    }
}
