/*
 * Base for MonoBehaviour singletons: Instance finds the live component or puts it on a new
 * GameObject named after the type. The object is kept across level loads.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T mInstance = null;

    public static T Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = Object.FindObjectOfType<T>();
                if (mInstance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    mInstance = go.AddComponent<T>();
                }
                Object.DontDestroyOnLoad(mInstance.gameObject);
            }
            return mInstance;
        }
    }
}
