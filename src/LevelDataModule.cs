/*
 * Loads every Level_Item row, indexes it by ID, and derives each level's type from its Index while
 * the row is wrapped.
 */
using LocalModels.Bean;

/// <summary>
/// 关卡数据模块
/// </summary>
public class LevelDataModule : DataModuleBase<Level_Item, LevelDataItem>
{
    public LevelDataModule() : base(DataModuleManger.localModelManager.GetLevel_ItemModelInstance()
        .GetAllElements())
    {
        for (int i = 0; i < listData.Count; ++i)
        {
            dicData[listData[i].DataTemp.ID] = listData[i];
        }
    }
}

/// <summary>
/// 关卡数据单元
/// </summary>
public class LevelDataItem : DataItemBase<Level_Item>
{
    public LevelDataItem(Level_Item t) : base(t)
    {
        // Index 0 marks a reward level, which Cmp_ActorController runs at double speed. Positive
        // values are normal levels, and a negative Index leaves LevelType at the enum default.
        if (DataTemp.Index == 0)
        {
            LevelType = LevelType.Reward;
        }
        else if (DataTemp.Index > 0)
        {
            LevelType = LevelType.Normal;
        }
    }

    public LevelType LevelType { get; private set; }
}
