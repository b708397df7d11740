using UnityEngine;

/// <summary>
/// Base of list items and item widgets: the item's own transform, also as a RectTransform.
/// </summary>
public abstract class UIItemBase : UIBase
{
    public Transform BaseTransform
    {
        get { return transform; }
    }

    public RectTransform RectTransform
    {
        get { return transform as RectTransform; }
    }
}
