/*
 * Base for one data row, keeping the raw row passed at construction.
 */
using UnityEngine;

public abstract class DataItemBase<TTemp>
{
    public TTemp DataTemp { get; protected set; }

    protected bool isInit = true;
    public DataItemBase(TTemp t)
    {
        this.DataTemp = t;
    }
}
