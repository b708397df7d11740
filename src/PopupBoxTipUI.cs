/*
 * A pooled tip view that writes its text and starts closing straight away. Its close callback
 * returns the object to the pool.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICtl_PopupBoxTipUI : UIControllerBase<PopupBoxTipUI>
{
    
}

public class PopupBoxTipUI : PopupBoxUIBase<PopupBoxTipUI, UICtl_PopupBoxTipUI>
{
    private Text lblText;
    protected override void InitView()
    {
        base.InitView();
        lblText = GetChildElement<Text>("lblText");
    }

    public void Open(string text)
    {
        DoShow(true);
        transform.localPosition = Vector3.zero;
        lblText.text = text;
        // Closing starts right after opening, so how long the text stays visible depends on the
        // close animation or the view's close delay in UIView.
        Close();
    }

    private void Close()
    {
        System.Action closeCallback = delegate
        {
            PoolManager.Despawn(gameObject);
        };

        DoShow(false, closeCallback);
    }
}
