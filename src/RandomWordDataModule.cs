/*
 * Loads RandomWord_Item rows indexed by ID and draws random table words that are not in a given
 * exclusion list.
 */
using System.Collections.Generic;
using LocalModels.Bean;
using UnityEngine;

public class RandomWordDataModule : DataModuleBase<RandomWord_Item, RandomWordDataItem>
{
    public RandomWordDataModule() : base(DataModuleManger.localModelManager.GetRandomWord_ItemModelInstance()
        .GetAllElements())
    {
        for (int i = 0; i < listData.Count; ++i)
        {
            dicData[listData[i].DataTemp.ID] = listData[i];
        }
    }


    /// <summary>
    /// Collects every table word not present in listTemp, then draws count of them, removing each
    /// pick so no pool entry is drawn twice. Example: 10 words with 2 excluded gives a pool of 8,
    /// and count 3 returns 3 different ones. count must not exceed the pool size, because an empty
    /// pool still yields index 0 and list[0] then throws.
    /// </summary>
    public List<string> GetRandomData(List<string> listTemp, int count)
    {
        List<string> list = new List<string>();
        for (int i = 0; i < listData.Count; ++i)
        {
            if (string.IsNullOrEmpty(listTemp.Find(x => listData[i].DataTemp.Word.Equals(x))))
            {
                list.Add(listData[i].DataTemp.Word);
            }
        }

        List<string> listRandom = new List<string>();
        for (int i = 0; i < count; i++)
        {
            int index = Random.Range(0, list.Count);
            listRandom.Add(list[index]);
            list.RemoveAt(index);
        }

        return listRandom;
    }
}

public class RandomWordDataItem : DataItemBase<RandomWord_Item>
{
    public RandomWordDataItem(RandomWord_Item t) : base(t)
    {
    }
}
