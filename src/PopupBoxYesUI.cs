/*
 * A one-button popup. Open shows the view and fills the title, text and button label. It spawns
 * one pooled reward item per entry under the content transform and wires Yes to run its callback
 * and ask the manager to close. OnClose returns the spawned reward items to the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UICtl_PopupBoxYesUI : UIControllerBase<PopupBoxYesUI>
{
    
}

public class PopupBoxYesUI : PopupBoxUIBase<PopupBoxYesUI, UICtl_PopupBoxYesUI>
{
    [UIItem("btnYes")]
    protected Button btnYes;

    [UIItem("lblTitle")]
    protected Text lblTitle;

    [UIItem("lblInfo")]
    protected Text lblInfo;

    [UIItem("lblBtnYesText")]
    protected Text lblBtnYesText;

    [UIItem("Content")]
    protected Transform content;

    private List<UIItemReward> listRewardItem = new List<UIItemReward>();
    protected override void InitView()
    {
        base.InitView();
        // The manager uses this type in Close to choose which cached view plays its close.
        // Subclasses overwrite it after calling this method.
        _popupBoxType = PopupBoxType.Yes;
    }

    public override void Open(PopupBoxData popupBoxData)
    {
        base.Open(popupBoxData);
        Show(popupBoxData);
    }

    protected virtual async void Show(PopupBoxData data)
    {
        lblInfo.text = data.info;
        lblTitle.text = data.title;

        lblBtnYesText.text = data.btnYesText;

        // Each spawn is awaited in turn, so items appear in list order. The Yes button is wired
        // only after the last one has spawned.
        for (int i = 0; i < data.listItem.Count; i++)
        {
            var item = await PoolManager.Spawn<UIItemReward>("UIItemReward", "Prefab/UI/Item/", Vector3.zero, content);
            GameTool.InitTrans(item.transform);
            item.RefreshItem(data.listItem[i]);
            listRewardItem.Add(item);
        }

        GameTool.SetBtnFunc(btnYes,delegate 
        {
            data.btnYesEvent?.Invoke();
            // The callback is cleared after it runs, so a second click before the close finishes
            // does not run it again.
            data.btnYesEvent = null;
            PopupBoxManager.Close(_popupBoxType);
        });
    }

    protected override void OnClose()
    {
        base.OnClose();
        // Returns every spawned reward to the pool, so the reused view starts empty on its next
        // Open.
        for (int i=0;i < listRewardItem.Count;i++)
        {
            PoolManager.Despawn(listRewardItem[i].gameObject);
        }

        listRewardItem.Clear();
    }
}
