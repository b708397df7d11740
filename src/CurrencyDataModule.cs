/*
 * Loads every Currency_Item row as a CurrencyDataItem and indexes it in dicData by ID. PlayerInfo
 * reads currency names and icons from it for reward popups.
 */
using LocalModels.Bean;

public class CurrencyDataModule : DataModuleBase<Currency_Item, CurrencyDataItem>
{
    public CurrencyDataModule() : base(DataModuleManger.localModelManager.GetCurrency_ItemModelInstance()
        .GetAllElements())
    {
        for (int i = 0; i < listData.Count; ++i)
        {
            dicData[listData[i].DataTemp.ID] = listData[i];
        }
    }
}

public class CurrencyDataItem : DataItemBase<Currency_Item>
{
    public CurrencyDataItem(Currency_Item t) : base(t)
    {
    }
}
