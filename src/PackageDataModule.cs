/*
 * Loads every Package_Item row, indexes it by ID, and parses each row's reward list once at load
 * time.
 */
using System.Collections.Generic;
using LocalModels.Bean;

public class PackageDataModule : DataModuleBase<Package_Item, PackageDataItem>
{
    public PackageDataModule() : base(DataModuleManger.localModelManager.GetPackage_ItemModelInstance()
        .GetAllElements())
    {
        for (int i = 0; i < listData.Count; ++i)
        {
            dicData[listData[i].DataTemp.ID] = listData[i];
        }
    }
}

public class PackageDataItem : DataItemBase<Package_Item>
{
    public Dictionary<int, int> dicReward;

    public PackageDataItem(Package_Item t) : base(t)
    {
        // dicReward is filled by GameTool.SplitDicInfo from the PackageID and PackageNum strings,
        // with ',' passed as both separators.
        GameTool.SplitDicInfo(DataTemp.PackageID, DataTemp.PackageNum, ',', ',' ,out dicReward);
    }
}
