/// <summary>
/// Defines data, process data and return data
/// </summary>
public abstract class ModuleBase
{
    /// <summary>
    /// Return the module's name
    /// </summary>
    /// <returns></returns>
    public abstract string GetName();
    /// <summary>
    /// Load all resource and the listening message
    /// </summary>
    public abstract void OnRegister();
    /// <summary>
    /// Unload data and stop listening message
    /// </summary>
    public abstract void OnUnregister();
}
