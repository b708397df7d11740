/*
 * Non-generic base that lets items report a selection: OnSelect raises ActionOnSelectChange with
 * the index.
 */
using System;
using UnityEngine;

public abstract class UIMultiplexListBase
{
    protected string _itemPrefabName;
    protected Transform _content;

    public event Action<int> ActionOnSelectChange;

    public void OnSelect(int index)
    {
        ActionOnSelectChange?.Invoke(index);
    }
}
