/*
 * A two-button popup built on the one-button popup. It reuses the title, text, reward and Yes
 * setup, and adds a No button that runs its callback once and then closes the box.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupBoxYesOrNoUI : PopupBoxYesUI
{
    [UIItem("lblBtnNoText")]
    protected Text lblBtnNoText;

    [UIItem("btnNo")]
    protected Button btnNo;
    protected override void InitView()
    {
        base.InitView();
        // Runs after the base sets Yes, so this view asks the manager to close the YesOrNo box.
        _popupBoxType = PopupBoxType.YesOrNo;
    }

    protected override void Show(PopupBoxData data)
    {
        base.Show(data);
        lblBtnNoText.text = data.btnNoText;

        GameTool.SetBtnFunc(btnNo, delegate
        {
            data.btnNoEvent?.Invoke();
            data.btnNoEvent = null;
            PopupBoxManager.Close(_popupBoxType);
        });
    }
}
