/*
 * Base for a reusable list row. The list binds a data value, the owning list and an index, and
 * then OnRefresh redraws the row. OnSelect reports a selection through the owning list's event.
 */
using System;
using UnityEngine;

public abstract class UIMultiplexItemBase<Data> : UIItemBase
{
    private UIMultiplexListBase _listBase;
    private Data _data;
    public int Index { get; private set; }
    public Data ItemData
    {
        get { return _data; }
    }

    public virtual void OnBindingData(Data data, UIMultiplexListBase listBase, int index)
    {
        _listBase = listBase;
        _data = data;
        Index = index;
        OnRefresh();
    }

    protected abstract void OnRefresh();

    public virtual void OnSelectChange(int dataId)
    {
    }

    protected void OnSelect(int index)
    {
        // Needs OnBindingData to have run first, because that is where the owning list is set.
        _listBase.OnSelect(index);
    }
}
