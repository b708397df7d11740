/// <summary>
/// Base for buff behaviors: the constructor hooks Do onto ActionDoBuff, and DoRelease runs Release,
/// unhooks Do, releases the data, then drops both references.
/// </summary>
public abstract class BuffBase
{
    protected Cmp_ActorController controller;
    public BuffData buffData { get; protected set; }
    protected abstract void Do();

    protected abstract void Release();

    public BuffBase(BuffData buffData, Cmp_ActorController controller, ObsBase obs = null)
    {
        this.controller = controller;
        this.buffData = buffData;
        buffData.ActionDoBuff += Do;
    }

    public virtual void DoRelease()
    {
        Release();
        buffData.ActionDoBuff -= Do;
        buffData.ReleaseBuff();
        buffData = null;
        controller = null;
    }
}
