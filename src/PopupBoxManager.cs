/*
 * Shows popup requests one at a time from a queue. Show enqueues a request and calls ShowPopupBox,
 * which dequeues only while no box is open. Each box view is loaded the first time its type is
 * needed and is reused after that. Close plays the box's close, and its callback clears the open
 * flag and shows the next queued request. ShowTip bypasses the queue and spawns a pooled tip at
 * once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PopupBoxManager : SingleBase<PopupBoxManager>
{
    public RectTransform PopubRoot
    {
        get { return UIManager.getInstance.PopupRoot; }
    }

    /// <summary>
    /// Requests wait here in arrival order until the box before them has finished closing.
    /// </summary>
    private Queue<PopupBoxData> listPopupBoxDatas = new Queue<PopupBoxData>();

    private PopupBoxYesUI _popupBoxYesUi;

    private PopupBoxYesOrNoUI _popupBoxYesOrNoUi;

    /// <summary>
    /// True from dequeue until the shown box's close callback runs. This is what keeps a second box
    /// from opening over the first.
    /// </summary>
    private bool isPopupOpen;

    public async static void Show(PopupBoxData data)
    {
        getInstance.listPopupBoxDatas.Enqueue(data);
        getInstance.ShowPopupBox();
    }

    public async static void ShowTip(string text)
    {
        getInstance.ShowTips(text);
    }

    public static void Close(PopupBoxType type)
    {
        getInstance.ClosePopupBox(type);
    }

    private async void ShowTips(string text)
    {
        // Tips are not queued and are not tracked by the open flag, so several can be on screen
        // together.
        PopupBoxTipUI tip = await PoolManager.Spawn<PopupBoxTipUI>("PopupBoxTipUI", "Prefab/UI/View/", Vector3.zero, UIManager.getInstance.PopupRoot);
        tip.Open(text);
    }

    public async void ShowPopupBox()
    {
        // With an empty queue, or with a box still open, nothing happens and the request stays
        // queued for the close callback to pick up.
        if (listPopupBoxDatas.Count > 0 && !isPopupOpen)
        {
            // The flag is set before the view load is awaited, so a Show call made during the load
            // only enqueues its request.
            isPopupOpen = true;
            var data = listPopupBoxDatas.Dequeue();
            switch (data.PopupBoxType)
            {
                case PopupBoxType.Yes:
                    // The view is loaded once per type and then kept, so later requests reuse the
                    // same object.
                    if (_popupBoxYesUi == null)
                    {
                        _popupBoxYesUi = await UIManager.getInstance.LoadView<PopupBoxYesUI>("PopupBoxYesUI", UIManager.getInstance.PopupRoot);
                    }
                    _popupBoxYesUi.Open(data);
                    break;
                case PopupBoxType.YesOrNo:
                    if (_popupBoxYesOrNoUi == null)
                    {
                        _popupBoxYesOrNoUi = await UIManager.getInstance.LoadView<PopupBoxYesOrNoUI>("PopupBoxYesOrNoUI", UIManager.getInstance.PopupRoot);
                    }

                    _popupBoxYesOrNoUi.Open(data);
                    break;
            }
        }
    }

    private void ClosePopupBox(PopupBoxType type)
    {
        // Chains the queue: the flag clears and the next request is shown after this box finishes
        // closing.
        Action callBack = delegate
        {
            isPopupOpen = false;
            ShowPopupBox();
        };

        switch (type)
        {
            case PopupBoxType.Yes:
                _popupBoxYesUi.DoShow(false,callBack);
                break;
            case PopupBoxType.YesOrNo:
                _popupBoxYesOrNoUi.DoShow(false, callBack);
                break;
        }
    }
}
