/*
 * Holds a player's user info and battle gold; AddGold adds an obstacle's gold reward, multiplied
 * while an AddIncome buff is active, and raises the gold-change event.
 */
using UnityEngine;


/// <summary>
/// 玩家战斗数据
/// </summary>
public class User_BattleData
{
    public int RoomId { get; private set; }
    public UserInfo UserInfo { get; private set; }

    private int gold;

    public int Gold => gold;

    public User_BattleData(UserInfo userInfo)
    {
        UserInfo = userInfo;
    }

    public void AddGold(ObsBase obs)
    {
        int addValue = obs.ObsDataItem.DataTemp.AddGold;
        ActorBuff actorBuff = LevelManager.Instance.CurLevelItem.ActorComponent.GetActorComponent<ActorBuff>();
        
        if (actorBuff.IsHasBuff(BuffType.AddIncome))
        {
            // With an AddIncome BuffValue of 2, an obstacle worth 5 adds 10 gold and plays the
            // larger gold sound.
            addValue *= actorBuff.GetBuff(BuffType.AddIncome).BuffTemp.BuffValue;
            SoundManager.getInstance.PlaySound(SoundName.AddMoreGold);
        }
        else
        {
            SoundManager.getInstance.PlaySound(SoundName.AddGold);
        }
        
        gold += addValue;

        EventManager.Trigger_ActionOnGameGoldChange(obs, addValue);
    }
}
