/*
 * Wraps every Skin_Item row and indexes it in dicData by ID. PlayerInfo reads skin prices from it,
 * and ActorShow and ActorComponent read texture names.
 */
using LocalModels.Bean;

public class SkinDataModule : DataModuleBase<Skin_Item, SkinDataItem>
{
    public SkinDataModule() : base(DataModuleManger.localModelManager.GetSkin_ItemModelInstance().GetAllElements())
    {
        for (int i = 0; i < listData.Count; ++i)
        {
            dicData[listData[i].DataTemp.ID] = listData[i];
        }
    }
}

public class SkinDataItem : DataItemBase<Skin_Item>
{
    public SkinDataItem(Skin_Item t) : base(t)
    {
    }
}
