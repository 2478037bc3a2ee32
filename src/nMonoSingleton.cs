using UnityEngine;

/// <summary>
/// Singleton for the game's managers. Instance finds the T already in the scene, or creates a
/// GameObject named after T holding one. Init is never called here: Applications calls it once
/// for each manager at start.
/// </summary>
public abstract class nMonoSingleton<T> : MonoBehaviour where T : nMonoSingleton<T>
{
    private static T instance_ = null;

    public static T Instance
    {
        get
        {
            if (instance_ == null)
            {
                instance_ = FindObjectOfType(typeof(T)) as T;

                if (instance_ == null)
                {
                    instance_ = new GameObject(typeof(T).Name, typeof(T)).GetComponent<T>();
                }
            }

            return instance_;
        }
    }

    /// <summary> 초기화 </summary>
    public virtual bool Init()
    {
        return true;
    }

    /// <summary> 종료: 인스턴스를 비우고 오브젝트를 지운다 </summary>
    public void Destroy()
    {
        if (instance_ == this)
        {
            instance_ = null;
        }

        Destroy(gameObject);
    }
}
