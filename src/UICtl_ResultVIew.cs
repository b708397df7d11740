/*
 * Controller for the result screen. On open it records whether the level was completed; if it was,
 * it rolls a reward item id and amount from weighted lists and shows that item's icon. AddGold is
 * always read from the level's user data. The continue, video and resurrection paths all release
 * the showcase actor that ShowActor spawns. Continue and video return to the main view and grant
 * the gold only when the level is complete, and video also grants the rolled item. Resurrection
 * resumes play through GameManager after its video.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 结算界面
/// </summary>
public class UICtl_ResultVIew : UIControllerBase<UIResultVIew>
{
    /// <summary>
    /// 视频获取的道具id
    /// </summary>
    private int AddPropId;

    /// <summary>
    /// 视频获取的道具数量
    /// </summary>
    private int AddPropNum;

    /// <summary>
    /// 可以随机的道具数量权重(基数0)
    /// </summary>
    private List<int> listPropNumWeight;

    /// <summary>
    /// 可以随机的道具id权重(基数0)
    /// </summary>
    private List<int> listPropIdWeight;
    /// <summary>
    /// 可获得的金币数量
    /// </summary>
    public int AddGold { get; private set; }

    /// <summary>
    /// 游戏是否完成
    /// </summary>
    public bool IsComplete { get; private set; }


    /// <summary>
    /// Set only after the async spawn in ShowActor finishes, so it is null until then.
    /// </summary>
    private ActorShow _actorShow;

    public UICtl_ResultVIew()
    {
        //道具数量随机权重
        List<int> listTempNumWeight = new List<int>();
        // Each entry is one equally likely outcome, so repetition acts as weight. Of 20 entries,
        // 17 are 1, 2 are 2 and one is 3, which gives 85%, 10% and 5%.
        listTempNumWeight.Add(1);
        listTempNumWeight.Add(1);
        listTempNumWeight.Add(1);
        listTempNumWeight.Add(1);
        listTempNumWeight.Add(1);
        listTempNumWeight.Add(1);
        listTempNumWeight.Add(1);
        listTempNumWeight.Add(1);
        listTempNumWeight.Add(1);
        listTempNumWeight.Add(1);
        listTempNumWeight.Add(1);
        listTempNumWeight.Add(1);
        listTempNumWeight.Add(1);
        listTempNumWeight.Add(1);
        listTempNumWeight.Add(1);
        listTempNumWeight.Add(1);
        listTempNumWeight.Add(1);
        listTempNumWeight.Add(2);
        listTempNumWeight.Add(2);
        listTempNumWeight.Add(3);
        listPropNumWeight = listTempNumWeight;

        //道具随机权重
        List<int> listTempIdWeight = new List<int>();
        // Ten entries: 3 appears five times (50%), 1 three times (30%) and 2 twice (20%).
        listTempIdWeight.Add(3);
        listTempIdWeight.Add(3);
        listTempIdWeight.Add(3);
        listTempIdWeight.Add(3);
        listTempIdWeight.Add(3);
        listTempIdWeight.Add(1);
        listTempIdWeight.Add(1);
        listTempIdWeight.Add(2);
        listTempIdWeight.Add(2);
        listTempIdWeight.Add(1);

        listPropIdWeight = listTempIdWeight;
    }

    protected override void OnViewOpenEvent()
    {
        base.OnViewOpenEvent();
        // Snapshot for the view. OnAddGold reads GameManager again rather than this property.
        IsComplete = SingletonMono<GameManager>.Instance.IsLevelComplete;
        if (IsComplete)
        {
            //获取视频的道具id和数量
            GetVideoPropId();

        }
        // Assigned whether the level was won or lost. OnAddGold grants it only on completion.
        AddGold = SingletonMono<LevelManager>.Instance.CurLevelItem.UserData.Gold;
    }

    /// <summary>
    /// 获取观看视频奖励的道具id
    /// </summary>
    private void GetVideoPropId()
    {
        //提取道具id
        int index = UnityEngine.Random.Range(0, listPropIdWeight.Count);
        // The int overload of Random.Range excludes its upper bound, so the index stays within 0
        // to Count-1.
        AddPropId = listPropIdWeight[index];


        //提取道具数量
        index = UnityEngine.Random.Range(0, listPropNumWeight.Count);
        // A second roll, independent of the id roll.
        AddPropNum = listPropNumWeight[index];


        //更改广告视频获取的物品Icon
        ItemDataItem itemDataItem = DataModuleManger.GetDataModule<ItemDataModule>().GetData(AddPropId);
        // The icon comes from the item data for the rolled id and is shown with the rolled amount.
        mView.ShowPropIcon(itemDataItem.DataTemp.ItemIcon, AddPropNum);

    }

    /// <summary>
    /// 按下继续按钮
    /// </summary>
    public void OnBtnContinueClick()
    {
        // Releases the actor and opens the main view before granting gold.
        RelarseActor();
        SingleBase<UIManager>.getInstance.DoOpen<UIMainView>();
        OnAddGold();
    }

    /// <summary>
    /// 按下复活按钮
    /// </summary>
    public void OnBtnResurrectionClick()
    {
        // Nothing changes until the video callback fires.
        SDKManager.ShowVideo(ADTrigger.Resurrection, ResurrectionCallBack);
    }

    private void ResurrectionCallBack()
    {
        RelarseActor();
        SingletonMono<GameManager>.Instance.ResurrectionGame();
    }

    /// <summary>
    /// 按下视频按钮
    /// </summary>
    public void OnBtnVideoClick()
    {
        SDKManager.ShowVideo(ADTrigger.AddProp_ResultUI, OnVideoCallBack);
    }

    /// <summary>
    /// 发放视频奖励物品
    /// </summary>
    private void OnVideoCallBack()
    {
        // Grants the rolled item first, then follows the same steps as the continue button.
        SingletonMono<GameManager>.Instance.PlayerInfo.AddRes(PropType.Item, AddPropId, AddPropNum);
        RelarseActor();
        SingleBase<UIManager>.getInstance.DoOpen<UIMainView>();
        OnAddGold();
    }

    /// <summary>
    /// 发放当前获取的物品
    /// </summary>
    private void OnAddGold()
    {
        if (SingletonMono<GameManager>.Instance.IsLevelComplete)
        {
            // Currency id 1 is the id UIMainView watches to update its gold label.
            SingletonMono<GameManager>.Instance.PlayerInfo.AddRes(PropType.Currency, 1, AddGold);
        }
    }

    /// <summary>
    /// 显示演员
    /// </summary>
    /// <param name="isComplete"></param>
    public async void ShowActor(bool isComplete)
    {
        // Spawned at y 10000, well away from the play area. Because this is async void, a release
        // that runs before the spawn finishes finds _actorShow still null.
        _actorShow = await PoolManager.Spawn<ActorShow>("ActorShow","Prefab/Actor/",new Vector3(0,10000f,0));
        _actorShow.ShowAnimation(isComplete?"WinIdle":"FailIdle");
    }

    /// <summary>
    /// 释放演员
    /// </summary>
    private void RelarseActor()
    {
        // The null check covers a release before ShowActor was called or before its spawn
        // finished.
        if (_actorShow != null)
        {
            PoolManager.Despawn(_actorShow.gameObject); 
        }
    }
}
