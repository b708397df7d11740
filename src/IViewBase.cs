/*
 * Describes a UI view with open state, name and RectTransform, shown or hidden by DoShow,
 * optionally with a close callback.
 */
using System;
using UnityEngine;

public interface IViewBase
{
    bool IsOpen { get; }
    string ViewName { get; }
    RectTransform RectTransform { get; }//RectTransform就是继承Transform
    void DoShow(bool isShow);
    void DoShow(bool isShow, Action closeCallBackEvent);
}
