/*
 * Static hub of game-wide notifications. Each event has a Trigger method that raises it with
 * null-conditional invoke, so triggering with no subscribers does nothing. GameApp raises the
 * pause and quit events. Handlers run synchronously in subscription order on the caller's thread,
 * and an exception in one handler stops the later ones.
 */
using System;
using UnityEngine;

public static class EventManager
{
    //释放和消耗的充值与通知
    public static event Action<PropType, int, int> ActionOnResNumChanged;
    public static void TriggerActionOnResNumChanged(PropType propType, int itemId, int num)
    {
        // The arguments pass through unchanged in the order prop type, item id, amount.
        ActionOnResNumChanged?.Invoke(propType, itemId, num);
    }


    //application  pause
    public static event Action<bool> ActionOnApplicationPause;
    public static void TriggerOnApplicationPause(bool isPause)
    {
        // Raised on both pause and resume, after GameApp has saved on a pause.
        ActionOnApplicationPause?.Invoke(isPause);
    }

    //application  quit
    public static event Action ActionOnApplicationQuit;
    public static void TriggerOnApplicationQuit()
    {
        ActionOnApplicationQuit?.Invoke();
    }
    //加载场景progress
    public static Action<float> ActionOnLoadSceneProgress;
    public static void TriggerActionOnLoadSceneProgress(float progress)
    {
        ActionOnLoadSceneProgress?.Invoke(progress);
    }


    //匹配时间
    public static event Action<int> ActionOnMatching;
    public static void Trigger_ActionOnMatching(int time)
    {
        ActionOnMatching?.Invoke(time);
    }

    //匹配结果
    public static event Action<MatchResultCode, Room> ActionOnMatchResult;
    /// <summary>
    /// Passes the match result code together with its Room.
    /// </summary>
    public static void Trigger_ActionOnMatchResult(MatchResultCode code, Room room)
    {
        ActionOnMatchResult?.Invoke(code, room);
    }

    //游戏状态与场景逻辑通知
    public static event Action<GameState> ActionOnGameStateChange;
    public static void Trigger_ActionOnGameStateChange(GameState gameState)
    {
        ActionOnGameStateChange?.Invoke(gameState);
    }

    //玩家金币变化通知 
    public static event Action<ObsBase, int> ActionOnGameGoldChange;
    /// <summary>
    /// Carries the ObsBase whose gold changed and the gold value.
    /// </summary>
    public static void Trigger_ActionOnGameGoldChange(ObsBase obs, int gold)
    {
        ActionOnGameGoldChange?.Invoke(obs, gold);
    }


    //皮肤变化通知
    public static event Action<int> ActionOnSkinChange;
    public static void Trigger_ActionOnSkinChange(int equipSkinId)
    {
        ActionOnSkinChange?.Invoke(equipSkinId);
    }
    //皮肤解锁
    public static event Action<int> ActionOnUnlockSkin;
    public static void Trigger_ActionOnUnlockSkin(int skinId)
    {
        ActionOnUnlockSkin?.Invoke(skinId);
    }


    //使用道具通用事件
    public static event Action<int, ActorComponent, ActorComponent> ActionOnUseProp;
    /// <summary>
    /// One event serves every prop; handlers tell props apart by propId, with the user and target
    /// actors.
    /// </summary>
    public static void Trigger_ActionOnUseProp(int propId, ActorComponent user, ActorComponent target)
    {
        ActionOnUseProp?.Invoke(propId, user, target);
    }


}
