/*
 * Abstract view base. It adds inspector settings for a close delay in seconds and for mutual
 * exclusion, plus the open flag, view name, rect transform and the two DoShow forms that UIView
 * implements.
 */
using System;
using UnityEngine;

public abstract class UIViewBase : UIBase,IViewBase
{
    [SerializeField]
    private float _DelayCloseTime;

    public float DelayCloseTime { get { return _DelayCloseTime; } }

    [SerializeField]
    private bool _IsMutex;

    public bool IsMutex { get { return _IsMutex; } }

    public bool IsOpen { get; protected set; }

    public string ViewName { get; protected set; }

    public RectTransform RectTransform { get; protected set; }

    public abstract void DoShow(bool isShow);

    public abstract void DoShow(bool isShow, Action closeCallBackEvent);
}
