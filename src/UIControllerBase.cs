/// <summary>
/// Base for a view's controller. UIView creates it, passes in the view on init, and forwards open,
/// close and destroy to overridable hooks. Destroy also drops the view reference.
/// </summary>
public abstract class UIControllerBase<V> where V : UIViewBase
{
    protected V mView;

    public void OnViewInit(V view)
    {
        this.mView = view;
        OnViewInitEvent();
    }

    public void OnViewOpen()
    {
        OnViewOpenEvent();
    }

    public void OnViewClose()
    {
        OnViewCloseEvent();
    }

    public void OnViewDestroy()
    {
        OnViewDestroyEvent();
        mView = default(V);
    }

    protected virtual void OnViewInitEvent(){
    }
    protected virtual void OnViewOpenEvent(){
    }
    protected virtual void OnViewCloseEvent() {
    }
    protected virtual void OnViewDestroyEvent() {
    }
}
