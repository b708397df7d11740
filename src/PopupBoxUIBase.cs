/*
 * Shared base for popup views. Open only shows the view, and subclasses fill it from the data.
 */
using UnityEngine;

public class PopupBoxUIBase<V, C> : UIView<V, C>
    where V : UIView<V, C>
    where C : UIControllerBase<V>
{
    protected PopupBoxType _popupBoxType;
    public virtual void Open(PopupBoxData popupBoxData)
    {
        DoShow(true);
    }
}
