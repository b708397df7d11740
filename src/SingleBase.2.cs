public class SingleBase<T> where T : SingleBase<T>, new()
{
    private static T _instance;

    /// <summary>
    /// Created lazily on first access; there is no lock, so access from one thread only.
    /// </summary>
    public static T getInstance
    {
        get {
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Not called by getInstance; callers decide when to initialise.
    /// </summary>
    public virtual void Init(){ }
}
