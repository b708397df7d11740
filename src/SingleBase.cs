using UnityEngine;

/// <summary>
/// 泛型的无法继承MonoBehavior 写法选择
/// 泛型的单例基础类
/// 继承!!!!!!!此泛型的类构造方法必须是空构造方法
/// </summary>
/// <typeparam name="T"></typeparam>
public class SingleBase<T> where T : new()
{
    /// <summary>
    /// Created lazily on first access and never cleared; there is no locking, so first access is
    /// meant to come from one thread.
    /// </summary>
    private static T instance;
    //单例属性
    public static T getInstance
    {
        get
        {
            if (instance == null)
                instance = new T();
            return instance;
        }
    }

    /// <summary>
    /// Not called by getInstance; callers decide when to initialise.
    /// </summary>
    public virtual void Init(){ }
}
