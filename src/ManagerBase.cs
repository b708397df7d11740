/// <summary>
/// 管理器基类 名称取泛型类型名
/// </summary>
/// <typeparam name="T"></typeparam>
public abstract class ManagerBase<T> : IManagerBase where T : ManagerBase<T>
{
    private string name = string.Empty;

    /// <summary>
    /// The name is built once from T's full type name and then cached. Since T is the subclass
    /// itself, the name identifies the manager.
    /// </summary>
    public string GetName()
    {
        if (string.IsNullOrEmpty(name))
        {
            name = typeof(T).ToString();
        }
        return name;
    }
}
