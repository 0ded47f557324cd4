        /*
         * Gives each derived type T one instance that survives scene loads. Instance finds an
         * existing T or creates a GameObject named after T, and Awake keeps the first instance and
         * destroys the whole GameObject of any later one.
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
                    var obj = new GameObject();
                    obj.name = typeof(T).Name;
                    instance = obj.AddComponent<T>();
                }
            }
            return instance;
        }
    }

    protected virtual void Awake()
    {
        // Instance may have found this object before its Awake ran; it is kept then too.
        if (instance == null || instance == this)
        {
            // This gives null when T is not the deriving class.
            instance = this as T;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
