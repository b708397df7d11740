/*
 * Holds the player's saved progress (unlocked skins, the equipped skin, user info, and item and
 * currency counts) as one object. Init loads it from PlayerPrefs as JSON, and OnSerializable
 * writes it back under the same key. Every gain or spend goes through OnAddRes or CostRes, which
 * fire EventManager.TriggerActionOnResNumChanged with the new total so listeners see each change.
 * Unlocking and equipping skins spend currency and raise skin events, which ActorShow and
 * ActorComponent answer by swapping textures. None of the mutators save, so changes stay in memory
 * until OnSerializable runs.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// With OptIn, only members marked JsonProperty are written or read. The three data module
/// references are not stored and are filled by InitData after every load.
/// </summary>
[JsonObject(MemberSerialization.OptIn)] //使用OptIn序列化方式记录玩家数据
public class PlayerInfo
{
    //已解锁皮肤列表
    [JsonProperty] private List<int> listUnlockSkin = new List<int>();
    protected ItemDataModule ItemDataModule;
    protected PackageDataModule PackageDataModule;
    protected CurrencyDataModule CurrencyDataModule;
    [JsonProperty]
    public int EquipSkinId { get; private set; } = 1;

    //道具信息
    [JsonProperty] protected Dictionary<PropType, Dictionary<int, int>> dicPlayerPackge = new Dictionary<PropType, Dictionary<int, int>>();

    /// <summary>
    /// Builds the profile in one of three ways. No saved JSON gives a new player with one each of
    /// items 1, 2 and 3, a default user and skin 1 unlocked. Readable JSON restores the saved
    /// members. JSON that throws while parsing falls back to a new profile with the default user
    /// and skin 1. InitData runs in every case.
    /// </summary>
    public static PlayerInfo Init()
    {
        PlayerInfo Model = null;
        string json = PlayerPrefsTools.GetData("PlayerInfoDataJson", "");
        if (string.IsNullOrEmpty(json))
        {
            Model = new PlayerInfo();
            // isShowTip stays false here, so no popup is built while the data module references
            // are still unset.
            Model.AddRes(PropType.Item,1,1);
            Model.AddRes(PropType.Item,2,1);
            Model.AddRes(PropType.Item,3,1);
            //初始化用户信息、道具、初始皮肤解锁
            Model.UserInfo = new UserInfo(10001, "默认名字");
            // A new PlayerInfo starts with an empty list, so skin 1 is always added on this path.
            if (Model.listUnlockSkin.Count == 0)
            {
                Model.listUnlockSkin.Add(1); //默认解锁初始皮肤
            }
        }
        else
        {
            try
            {
                Model = JsonConvert.DeserializeObject<PlayerInfo>(json);
            }
            catch
            {
                Model = new PlayerInfo();
                //初始化用户信息、初始皮肤解锁
                Model.UserInfo = new UserInfo(10001, "默认名字");
                if (Model.listUnlockSkin.Count == 0)
                {
                    Model.listUnlockSkin.Add(1); //默认解锁初始皮肤
                }
            }
        }

        // Must follow construction or deserialization, because neither sets these module
        // references.
        Model.InitData();
        return Model;
    }

    [JsonProperty]
    public UserInfo UserInfo { get; private set; }

    private void InitData()
    {
        ItemDataModule = DataModuleManger.GetDataModule<ItemDataModule>();
        PackageDataModule = DataModuleManger.GetDataModule<PackageDataModule>();
        CurrencyDataModule = DataModuleManger.GetDataModule<CurrencyDataModule>();
    }


    /// <summary>
    /// 解锁皮肤
    /// </summary>
    /// <param name="skinId">皮肤id</param>
    public void OnUnlockSkin(int skinId)
    {
        if (IsHaveSkin(skinId))
        {
            return;
        }

        // The price is charged in currency id 1 through CostRes. If the balance is short, nothing
        // is unlocked and no event fires.
        var dataItem = DataModuleManger.GetDataModule<SkinDataModule>().GetData(skinId);

        //检测是否拥有足够的货币
        if (!CostRes(PropType.Currency, 1, dataItem.DataTemp.Price))
        {
            return;
        }

        // Stores the table's ID from the row that GetData returned for skinId.
        listUnlockSkin.Add(dataItem.DataTemp.ID);
        EventManager.Trigger_ActionOnUnlockSkin(dataItem.DataTemp.ID);
    }

    /// <summary>
    /// 是否拥有皮肤
    /// </summary>
    /// <returns></returns>
    public bool IsHaveSkin(int id)
    {
        if (listUnlockSkin.Contains(id))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 装备皮肤
    /// </summary>
    /// <param name="id"></param>
    public void OnEquipSKin(int id)
    {
        // Equipping an unowned id is ignored. On success, ActionOnSkinChange lets every subscribed
        // actor reload its skin texture.
        if (IsHaveSkin(id))
        {
            EquipSkinId = id;
            EventManager.Trigger_ActionOnSkinChange(id);
        }
    }

    /// <summary>
    /// Spends exactly one of item id and only then raises the use event with user and target. A
    /// false result means the player had none left.
    /// </summary>
    public bool OnUseProp(int id, ActorComponent user, ActorComponent target)
    {
        if (CostRes(PropType.Item, id, 1))
        {
            EventManager.Trigger_ActionOnUseProp(id, user, target);
            return true;
        }

        return false;
    }

    #region 资源获得或扣除

    /// <summary>
    /// 刷新资源附加
    /// </summary>
    /// <param name="dicRes"></param>
    public void AddResList(Dictionary<PropType, Dictionary<int, int>> dicRes, bool isShowTip = false)
    {
        // Every entry is added before the popup, which then lists the whole batch in one window.
        foreach (var item in dicRes)
        {
            foreach (var res in item.Value)
            {
                OnAddRes(item.Key, res.Key, res.Value);
            }
        }
        //展示获得资源UI弹窗
        if (isShowTip)
        {
            ShowResTip(dicRes);
        }
    }

    public void AddRes(PropType propType, int id, int num,bool isShowTip = false)
    {
        OnAddRes(propType, id, num);
        //展示获得资源UI弹窗
        if (isShowTip)
        {
            // Wraps the single gain in the same nested shape AddResList takes, so ShowResTip
            // handles both.
            Dictionary<PropType, Dictionary<int, int>> dicRes = new Dictionary<PropType, Dictionary<int, int>>();
            dicRes[propType] = new Dictionary<int, int>();
            dicRes[propType][id] = num;
            ShowResTip(dicRes);
        }
    }

    /// <summary>
    /// 资源增加
    /// </summary>
    /// <param name="propType">资源类型</param>
    /// <param name="itemId">物品ID</param>
    /// <param name="num">数量</param>
    private void OnAddRes(PropType propType, int itemId, int num)
    {
        if (!dicPlayerPackge.ContainsKey(propType))
        {
            dicPlayerPackge[propType] = new Dictionary<int, int>();
        }

        // A missing entry starts at 0 so the += below works. num is added unchecked, so a negative
        // num lowers the count. Example: holding 2 of item 3 and adding 3 leaves 5, and the event
        // reports 5.
        int tempNum = 0;
        if (!dicPlayerPackge[propType].TryGetValue(itemId, out tempNum))
        {
            dicPlayerPackge[propType][itemId] = 0;
        }

        dicPlayerPackge[propType][itemId] += num;

        EventManager.TriggerActionOnResNumChanged(propType, itemId, dicPlayerPackge[propType][itemId]);
    }

    /// <summary>
    /// 展示获得物品的弹窗
    /// </summary>
    /// <param name="dicRes"></param>
    private async void ShowResTip(Dictionary<PropType, Dictionary<int, int>> dicRes)
    {
        List<RewardItemData> listReward = new List<RewardItemData>();
        foreach (var item in dicRes)
        {
            foreach (var res in item.Value)
            {
                RewardItemData rewarditem = new RewardItemData();
                // Only Item and Currency rows are looked up. Any other kind still adds an entry
                // with default name, icon and count.
                switch (item.Key)
                {
                    case PropType.Item:
                        rewarditem.itemName = ItemDataModule.GetData(res.Key).DataTemp.ItemName;
                        rewarditem.IconName = ItemDataModule.GetData(res.Key).DataTemp.ItemIcon;
                        rewarditem.Num = res.Value;
                        break;
                    case PropType.Currency:
                        rewarditem.itemName = CurrencyDataModule.GetData(res.Key).DataTemp.ItemName;
                        rewarditem.IconName = CurrencyDataModule.GetData(res.Key).DataTemp.ItemIcon;
                        rewarditem.Num = res.Value;
                        break;
                }
                listReward.Add(rewarditem);
            }
        }
        // 展示界面
        PopupBoxManager.Show(new PopupBoxData()
        {
            PopupBoxType = PopupBoxType.Yes,
            title = "获得奖励",
            listItem = new List<RewardItemData>(listReward),
            btnYesText = "确定",
        });
    }

    /// <summary>
    /// 是否拥有足够资源
    /// </summary>
    /// <param name="propType"></param>
    /// <param name="itemId"></param>
    /// <param name="num"></param>
    /// <returns></returns>
    public bool IsHaveRes(PropType propType, int itemId, int num)
    {
        Dictionary<int, int> propInfo;
        int itemNum = 0;
        // A missing kind or id counts as not owned, even when num is 0.
        if (!dicPlayerPackge.TryGetValue(propType, out propInfo))
        {
            return false;
        }

        if (!propInfo.TryGetValue(itemId, out itemNum))
        {
            return false;
        }

        // True when the stored count covers num. For example, holding 3 and asking for 3 gives 0
        // <= 0, which is true; asking for 4 gives false.
        return 0 <= itemNum - num;
    }

    /// <summary>
    /// Returns 0 for any kind or id never gained.
    /// </summary>
    public int GetResNum(PropType propType, int itemId)
    {
        Dictionary<int, int> propInfo;
        int itemNum = 0;
        if (dicPlayerPackge.TryGetValue(propType, out propInfo))
        {
            propInfo.TryGetValue(itemId, out itemNum);
        }

        return itemNum;
    }

    /// <summary>
    /// 扣除资源
    /// </summary>
    /// <param name="propType"></param>
    /// <param name="itemId"></param>
    /// <param name="num"></param>
    /// <returns></returns>
    public bool CostRes(PropType propType, int itemId, int num)
    {
        // Deducts only after the check passes, so this method never takes a count below zero. The
        // event reports the remaining amount.
        if (IsHaveRes(propType, itemId, num))
        {
            dicPlayerPackge[propType][itemId] -= num;
            EventManager.TriggerActionOnResNumChanged(propType, itemId, dicPlayerPackge[propType][itemId]);
            return true;
        }

        return false;
    }

    #endregion


    // 序列化
    public void OnSerializable()
    {
        // Writes only the opt-in members, under the key Init reads.
        var json = JsonConvert.SerializeObject(this);
        PlayerPrefsTools.SetData("PlayerInfoDataJson", json);
    }
}


/// <summary>
/// Plain user record; Init creates it with a fixed id and a default name.
/// </summary>
public class UserInfo : IUser
{
    [JsonProperty] public int Id { get; private set; }
    [JsonProperty] public string Name { get; private set; }

    [JsonProperty] public int Level { get; private set; }

    public UserInfo()
    {
    }

    public UserInfo(int id, string name)
    {
        this.Id = id;
        this.Name = name;
    }
}
