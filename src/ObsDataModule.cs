/*
 * Loads every Obs_Item row as an ObsDataItem and indexes it in dicData by ID, so a repeated ID
 * keeps only the last row.
 */
using LocalModels.Bean;

public class ObsDataModule : DataModuleBase<Obs_Item, ObsDataItem>
{
    public ObsDataModule() : base(DataModuleManger.localModelManager.GetObs_ItemModelInstance()
        .GetAllElements())
    {
        for (int i = 0; i < listData.Count; ++i)
        {
            dicData[listData[i].DataTemp.ID] = listData[i];
        }
    }
}

public class ObsDataItem : DataItemBase<Obs_Item>
{
    public ObsDataItem(Obs_Item t) : base(t)
    {
    }
}
