/*
 * Loads every Item_Item row as an ItemDataItem and indexes it in dicData by ID. PlayerInfo looks
 * up names and icons here when showing rewards.
 */
using LocalModels.Bean;

public class ItemDataModule : DataModuleBase<Item_Item, ItemDataItem>
{
    public ItemDataModule() : base(DataModuleManger.localModelManager.GetItem_ItemModelInstance()
        .GetAllElements())
    {
        for (int i = 0; i < listData.Count; ++i)
        {
            dicData[listData[i].DataTemp.ID] = listData[i];
        }
    }
}

public class ItemDataItem : DataItemBase<Item_Item>
{
    public ItemDataItem(Item_Item t) : base(t)
    {
    }
}
