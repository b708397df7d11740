/*
 * Builds one playable level under this transform. Init loads the player's actor at the start
 * point, then instantiates and initializes the runway and sets the input-word count from the
 * runway's total. Release releases the runway and the actor, then destroys the level object.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;


public class LevelItem : LevelItemBase
{
    [SerializeField]private Transform UserRoot;
    [SerializeField] private float _LevelUserInsert = 4f;

    [SerializeField] private Transform _StartPoint;

    public Transform StartPoint => _StartPoint;

    /// <summary>
    /// 关卡管理
    /// </summary>
    public LevelRunway LevelRunway { get; private set; }

    /// <summary>
    /// 演员组件 -- 玩家
    /// </summary>
    public ActorComponent ActorComponent { get; private set; }

    /// <summary>
    /// 玩家战斗数据
    /// </summary>
    public User_BattleData UserData { get; private set; }
    
    public async System.Threading.Tasks.Task Init()
    {
       await LoadActor();
        await LoadRunway();
    }

    public async System.Threading.Tasks.Task LoadRunway()
    {
        LevelRunway = await ResourcesManager.Instantiate<LevelRunway>(LevelManager.Instance.CurLevelData.DataTemp.RunwayPrefab,"Prefab/Level/LevelRunway/", transform);
        LevelRunway.Init();

        LevelManager.Instance.SetInputWordCount(LevelRunway.InputTotal,true);
    }
    
    /// <summary>
    /// 加载
    /// </summary>
    public async System.Threading.Tasks.Task LoadActor()
    {
        // Takes the first user in the room, which StartGame_Level fills with the local player, so
        // Room must be set before Init runs.
        UserData = GameManager.Instance.Room.ListUser[0];
        
        ActorComponent = await SingleBase<ActorManager>.getInstance.LoadActor(UserData,"Actor");
        // Cmp_Input is added at runtime to the loaded actor, which is then placed at the start
        // point.
        ActorComponent.gameObject.AddComponent<Cmp_Input>();
         ActorComponent.transform.position = StartPoint.position;

    }
    
    /// <summary>
    /// 释放自己
    /// </summary>
    public void Release()
    {
        LevelRunway.Release();
        ActorComponent.OnRelease();

        // References are nulled after release and before the GameObject is destroyed.
        ActorComponent = null;
        LevelRunway = null;
        UserData = null;
        
        Destroy(this.gameObject);
    }
}
