/*
 * Holds one popup request: its type, title and text, button labels with preset defaults, optional
 * button callbacks and reward entries to list.
 */
using System;
using System.Collections.Generic;

public class PopupBoxData
{
    public PopupBoxType PopupBoxType;
    public string title;
    public string info;
    
    public string btnYesText = "确定";
    public Action btnYesEvent;

    public string btnNoText = "取消";
    public Action btnNoEvent;

    public List<RewardItemData> listItem = new List<RewardItemData>();
}
