using UnityEngine;

/// <summary>
/// MonoBehaviour singleton. Instance is made on first use: a new GameObject named after T carrying
/// T, kept across scene loads. A subclass reached as Sub.Instance and as
/// UnitySingleton&lt;Sub&gt;.Instance gives the same object.
/// </summary>
public class UnitySingleton<T> : MonoBehaviour where T : Component
{
    private static T instance;

    public static T Instance
    {
        get
        {
            // T is a Component, so this uses the engine's null test: a destroyed instance is made
            // again.
            if (instance == null)
            {
                GameObject obj = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(obj);
                instance = obj.AddComponent<T>();
            }
            return instance;
        }
    }
}
