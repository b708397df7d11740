/*
 * Generic base for a data table that turns a list of raw rows into typed items. The constructor
 * builds one TItem per row by reflection and keeps them in input order in listData. GetData reads
 * only dicData, which starts empty here. GetName returns the full type name, which
 * DataModuleManger uses as the registry key.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// TTemp 从Excel加载的列表类型
/// TItem 返回DataItemBase的子类
/// </summary>
/// <typeparam name="TTemp"></typeparam>
/// <typeparam name="TItem"></typeparam>
public abstract class DataModuleBase<TTemp, TItem> : ModuleBase where TItem : DataItemBase<TTemp>
{
    /// <summary>
    /// Id为key的text或者map的外键id为key的text
    /// 
    /// </summary>
    protected List<TItem> listData;
    protected Dictionary<int, TItem> dicData;
    public DataModuleBase(IList<TTemp> list)
    {
        this.listData = new List<TItem>();

        this.dicData = new Dictionary<int, TItem>();

        for (int i = 0; i < list.Count; i++)
        {
            // Reflection calls the TItem constructor that takes one TTemp. This is the constructor
            // shape DataItemBase declares, and a TItem without it makes this line throw.
            TItem t = Activator.CreateInstance(typeof(TItem), list[i]) as TItem;
            this.listData.Add(t);
        }
    }
    public virtual TItem GetData(int id)
    {
        TItem t;
        if (dicData.TryGetValue(id, out t))
        {
            return t;
        }
        // An id that is not a key gives null, since TItem is a class.
        return default(TItem);
    }

    /// <summary>
    /// 获取数据数量
    /// </summary>
    /// <returns></returns>
    public int GetDataCount
    {
        get
        {
            return listData.Count;
        }
    }

    public TItem[] GetDataAll()
    {
        // Returns a new array on each call, so changing it leaves listData unchanged.
        return listData.ToArray();
    }

    public override string GetName()
    {
        return GetType().ToString();
    }

    public override void OnRegister()
    {

    }

    public override void OnUnregister()
    {

    }

}
