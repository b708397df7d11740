/*
 * Generic MonoBehaviour singleton. Instance first looks for a T already in the loaded scenes; if
 * none exists, it creates a GameObject carrying one. Awake makes the first instance to wake the
 * singleton and destroys the GameObject of any later duplicate. The setter lets code replace the
 * cached instance directly.
 */
using UnityEngine;

/// <summary>
/// 泛型的无法继承MonoBehavior 写法选择
/// 泛型的单例基础类
/// 继承!!!!!!!此泛型的类构造方法必须是空构造方法
/// </summary>
/// <typeparam name="T"></typeparam>
public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;
    private static readonly object _lock = new object();

    public static T Instance
    {
        get
        {
            lock (_lock)
            {
                if (_instance == null)
                {
                    // This search runs only while nothing is cached; later reads return the cached
                    // instance.
                    _instance = (T)FindObjectOfType(typeof(T));

                    if (FindObjectsOfType(typeof(T)).Length > 1)
                    {
                        // When several exist, the message is logged and the first one found is
                        // returned without creating another.
                        Debug.Log("[Singleton] Something went really wrong " +
                                  " - there should never be more than 1 singleton!" +
                                  " Reopening the scene might fix it.");
                        return _instance;
                    }

                    if (_instance == null)
                    {
                        GameObject singleton = new GameObject();
                        // AddComponent runs Awake immediately, which also sets _instance and
                        // applies DontDestroyOnLoad when isDontDestroy is true.
                        _instance = singleton.AddComponent<T>();
                        singleton.name = "(singleton) " + typeof(T).ToString();
                        Debug.Log("[Singleton] An instance of " + typeof(T) +
                                  " is needed in the scene, so '" + singleton +
                                  "' was created with DontDestroyOnLoad.");
                    }
                    else
                    {
                        Debug.Log("[Singleton] Using instance already created: " + _instance.gameObject.name);
                    }
                }

                return _instance;
            }
        }
        set { _instance = value; }
    }

    /// <summary>
    /// Read only in Awake, so it has to be set beforehand, for example in the inspector.
    /// </summary>
    public bool isDontDestroy = true;

    protected virtual void Awake()
    {
        if (_instance == null)
        {
            _instance = GetComponent<T>();
        }
        else
        {
            if (this != _instance)
            {
                // The whole GameObject is destroyed, including any other components on it.
                Destroy(gameObject);
            }
            return;
        }

        if (isDontDestroy)
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
