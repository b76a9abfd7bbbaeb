/*
 * Generic base that gives each component type one shared instance. The first Instance read looks
 * for an existing object of that type in the scene and, failing that, creates a new GameObject
 * with the component attached; later reads return the cached reference.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T _instance;
    static object _lock = new object();

    public static T Instance
    {
        get
        {
            //Only one thread can access at a time
            lock (_lock)
            {
                // A destroyed Unity object compares equal to null, so the lookup runs again.
                if (_instance == null)
                {
                    _instance = (T)FindObjectOfType(typeof(T));

                    if (_instance == null)
                    {
                        GameObject singleton = new GameObject();
                        _instance = singleton.AddComponent<T>();
                        singleton.name = "(singleton) " + typeof(T).ToString();
                    }
                }
                return _instance;
            }
        }
    }

}
