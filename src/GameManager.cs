/*
 * Drives the game flow as a singleton: Awake initializes the SDK, player data, game data and
 * sound, then opens the main view. StartGame_Level releases the previous level, builds a local
 * room holding the player and loads the current level. SetCinemachineVirtual(true) moves the
 * camera to the play pose and then calls StartGame, and EndGame records the outcome, switches the
 * actor's behavior and opens the result view after a delay. Every state change goes through
 * ChangeGameState, whose property setter raises the game-state event, and prop use is handled here
 * as well.
 */
using System;
using System.Collections;
using System.Threading.Tasks;
using Cinemachine;
using DG.Tweening;
using UnityEngine;

public class GameManager : SingletonMono<GameManager>
{
    /// <summary>
    /// Created once with the singleton and exposed read-only; StartGame_Match starts matching
    /// through it.
    /// </summary>
    public MatchManager MatchManager { get; } = new MatchManager();
    
    #region Field

    [SerializeField] private Camera _MainCamera;
    /// <summary>
    /// The Start pose is set directly by SetCinemachineVirtual(false); the Target pose is tweened
    /// to over one second when play begins.
    /// </summary>
    [SerializeField] private Vector3 StartPos;
    [SerializeField] private Vector3 StartRotation;
    [SerializeField] private Vector3 TargetPos;
    [SerializeField] private Vector3 TargetRotation;
    [SerializeField] private CinemachineVirtualCamera _CinemachineVirtual;

    private GameState _gameState;

    /// <summary>
    /// Set while a tip effect is flying and cleared in OnTipFlyEnd, so a second tip cannot start
    /// until the current one lands.
    /// </summary>
    private bool isUseTipItem;

    #endregion

    #region Attribute

    /// <summary>
    /// 主摄像机
    /// </summary>
    public Camera MainCamera
    {
        get { return _MainCamera; }
    }

    /// <summary>
    /// 玩家信息
    /// </summary>
    public PlayerInfo PlayerInfo { get; private set; }

    /// <summary>
    /// 房间信息
    /// </summary>
    public Room Room { get;private set; }

    /// <summary>
    /// 游戏数据
    /// </summary>
    public GameData GameData { get; private set; }

    /// <summary>
    /// 游戏状态
    /// </summary>
    public GameState GameState
    {
        get { return _gameState; }
        // Every assignment raises the state-change event, even when the new state equals the old
        // one.
        private set
        {
            _gameState = value;
            EventManager.Trigger_ActionOnGameStateChange(value);
        }
    }

    /// <summary>
    /// 是否完成关卡
    /// </summary>
    public bool IsLevelComplete { get; private set; }

    #endregion
    
    #region Unity
    
    protected override async void Awake()
    {
        base.Awake();

        SDKManager.Init();

        PlayerInfo = PlayerInfo.Init();
        GameData = GameData.Init();

      
        SoundManager.getInstance.Init();
        SoundManager.getInstance.PlaySound(SoundName.BGM,true);
        UIManager.getInstance.DoOpen<UIMainView>();
    }
    
    #endregion
    
    #region 流程 - 1.匹配流程

    public void StartGame_Match()
    {
        // Removed before it is added, so repeated matches keep one subscription.
        EventManager.ActionOnMatchResult -= EventManagerOnActionOnMatchResult;
        EventManager.ActionOnMatchResult += EventManagerOnActionOnMatchResult;
        MatchManager.StartMatch();
    }

    /// <summary>
    /// Only a successful match stores the room; any other result code leaves Room unchanged.
    /// </summary>
    private void EventManagerOnActionOnMatchResult(MatchResultCode code, Room room)
    {
        if (code == MatchResultCode.Success)
        {
            Room = room;
        }
    }
    #endregion

    #region 流程 - 2.游戏前准备流程
    
    /// <summary>
    /// 开始关卡
    /// </summary>
    public async System.Threading.Tasks.Task StartGame_Level()
    {
        // The state becomes Ready and the camera returns to its start pose before the old level is
        // released and the new one is loaded.
        ChangeGameState(GameState.Ready);
        SetCinemachineVirtual(false);

        // Clears the room and the level and empties the play view's word list, so the new room and
        // level start fresh.
        RelaseGame();
        int userId = 10001;
        // The room is rebuilt locally with the fixed user id and 1, then the player's UserInfo is
        // added; LevelItem.LoadActor later reads this as the first user.
        Room = new Room(userId, 1); 
        Room.AddUser(PlayerInfo.UserInfo);
        // Callers can await this to know when the level load has finished.
        await LevelManager.Instance.LoadLevel(GameData.LevelId);
    }

   
    #endregion

    #region 流程 - 3.游戏流程逻辑

    public void StartGame()
    {
        UIManager.getInstance.DoOpen<UIPlayView>();
        ChangeGameState(GameState.Gameing);
    }

    public void ResurrectionGame()
    {
        // If no input words remain, the count is refilled from the runway's unfilled words before
        // play resumes; for example, 0 remaining with 3 unfilled words gives 3.
        if (LevelManager.Instance.InputWordCount == 0)
        {
            LevelManager.Instance.SetInputWordCount(LevelManager.Instance.CurLevelItem.LevelRunway.GetNoFillCount,true);
        }

        UIManager.getInstance.DoClose<UIResultVIew>();
        UIManager.getInstance.DoOpen<UIPlayView>();

        ChangeGameState(GameState.Gameing);
    }

    #endregion

    #region 流程 - 4.结果流程

    /// <summary>
    /// 结束游戏（输赢）
    /// </summary>
    public void EndGame(bool isComplete)
    {
        // Set before the state change, so the value already holds the outcome when the Result
        // state event fires.
        IsLevelComplete = isComplete;
        ChangeGameState(GameState.Result);

        if (isComplete)
        {
            // On a win, level progress is recorded, the actor's buffs are released and its
            // behavior goes to Idle and then Complete; on a loss it goes to Die.
            GameData.LevelComplete();

            LevelManager.Instance.CurLevelItem.ActorComponent.GetActorComponent<ActorBuff>().OnRelease();
            LevelManager.Instance.CurLevelItem.ActorComponent.GetActorComponent<FSM_Actor>()
                .DOChangeBehavior(StateBase<IdleState>.Instance);
            LevelManager.Instance.CurLevelItem.ActorComponent.GetActorComponent<FSM_Actor>()
                .DOChangeBehavior(StateBase<CompleteState>.Instance);
        }
        else
        {
            LevelManager.Instance.CurLevelItem.ActorComponent.GetActorComponent<FSM_Actor>()
                .DOChangeBehavior(StateBase<DieState>.Instance);
        }

        // The result view is opened by a coroutine run as a task, after a delay, rather than
        // immediately.
        TaskManager.CreateTask(OpenGameResultUI(), true);
    }

    IEnumerator OpenGameResultUI()
    {
        // Two waits of GameConfig.WaitForSeconds_One come first; the idle animation and the
        // position reset run only after the result view's open has been yielded.
        yield return GameConfig.WaitForSeconds_One;
        yield return GameConfig.WaitForSeconds_One;

        yield return UIManager.getInstance.DoOpen<UIResultVIew>();
        
        LevelManager.Instance.CurLevelItem.ActorComponent.GetActorComponent<Cmp_Animation>().PlayAnimation("HumanoidIdle");
        LevelManager.Instance.CurLevelItem.ActorComponent.GetActorComponent<Cmp_ActorController>().OnResetPosition();
    }
    #endregion
    
    public void ChangeGameState(GameState gameState)
    {
        GameState = gameState;
        
        // Entering Gameing restarts the actor with the idle animation and Move behavior and
        // activates the nearest obstacle's words; other states only store the value.
        if (gameState == GameState.Gameing)
        {
            LevelManager.Instance.CurLevelItem.ActorComponent.GetActorComponent<Cmp_Animation>().PlayAnimation("HumanoidIdle");
            LevelManager.Instance.CurLevelItem.ActorComponent.GetActorComponent<FSM_Actor>()
                .DOChangeBehavior(StateBase<MoveState>.Instance);
            LevelManager.Instance.CurLevelItem.LevelRunway.GetNearObs.WordActive(true);
        }
    }
    
    public void SetCinemachineVirtual(bool isGame)
    {
        if (isGame)
        {
            var target = LevelManager.Instance.CurLevelItem.ActorComponent;
            
            // Position and rotation both tween over one second; only the rotation's completion
            // parents the camera to the player actor and starts the game.
            MainCamera.transform.DOMove(TargetPos,1);
            MainCamera.transform.DORotate(TargetRotation,1).OnComplete(() =>
            {
                MainCamera.transform.SetParent(target.transform);
                StartGame();
            });
                
            UIManager.getInstance.DoClose<UIMainView>();
        }
        else
        {
            // The camera is unparented before StartGame_Level releases the level, then the start
            // pose is applied at once without a tween.
            MainCamera.transform.SetParent(null);
            MainCamera.transform.position = StartPos;
            MainCamera.transform.eulerAngles = StartRotation;
        }
    }

    /// <summary>
    /// 使用道具
    /// </summary>
    /// <param name="propId"></param>
    public void UsePropItem(int propId, ActorComponent user, ActorComponent targer)
    {
        // Props act only when the target's user id matches the local player's; otherwise the call
        // does nothing.
        if (targer.GetActorComponent<Cmp_ActorData>().BattleUserData.UserInfo.Id ==
            PlayerInfo.UserInfo.Id)
        {
            var actorBuff = targer.GetActorComponent<ActorBuff>();
            switch (propId)
            {
                case 1: //Tip

                    // A tip is refused while one is flying or while Sprint is active, and
                    // OnUseProp runs only once a nearest obstacle exists, so a refused tip is not
                    // charged.
                    if (isUseTipItem || actorBuff.IsHasBuff(BuffType.Sprint)) return;
                    ObsBase obs = LevelManager.Instance.CurLevelItem.LevelRunway.GetNearObs;
                    if (obs != null && PlayerInfo.OnUseProp(propId, user, targer))
                    {
                        isUseTipItem = true;
                        UseTipProp(targer,obs);
                    }
                    break;
                case 2: //Speed
                    // OnUseProp is evaluated only when Sprint is not already active, so a refused
                    // speed prop is not charged.
                    if (actorBuff.IsHasBuff(BuffType.Sprint) || !PlayerInfo.OnUseProp(propId, user, targer)) return; 
                    BuffManager.Instance.DoBuff(actorBuff, BuffType.Sprint, BuffReleaseType.Time);
                    break;
                case 3: //Coin
                    // On success, the gold effect is shown and a timed AddIncome buff is applied,
                    // which User_BattleData.AddGold uses to multiply gold rewards.
                    if (PlayerInfo.OnUseProp(propId, user, targer))
                    {
                       UIManager.getInstance.GetView<UIPlayView>().ShowPropGoldEffect(true);
                       BuffManager.Instance.DoBuff(actorBuff, BuffType.AddIncome, BuffReleaseType.Time);
                    }
                    break;
            }
        }
    }

    private async void UseTipProp(ActorComponent targer,ObsBase nearObs)
    {
        // Finds the word item that matches the obstacle's unfilled word and the tip prop's item,
        // then flies a pooled effect from the prop to the word over 0.5 seconds.
        UIItemWords itemWords = UIManager.getInstance.GetView<UIPlayView>().FindItem(nearObs.GetNotFillWord());
        ItemProp itemProp = UIManager.getInstance.GetView<UIPlayView>().GetItemProp(1);
        
        var effect = await PoolManager.Spawn<Transform>("TipFlyEffect","Effect/", Vector3.zero);
        effect.transform.position = itemProp.transform.position;
        effect.transform.DOMove(itemWords.transform.position, 0.5f).OnComplete(()=> OnTipFlyEnd(effect, itemWords));
        SoundManager.getInstance.PlaySound(SoundName.TipProp);
    }

    private void OnTipFlyEnd(Transform effect,UIItemWords itemWords)
    {
        // Tips are enabled again only after the effect lands, the word's tip is shown and the
        // effect is returned to the pool.
        isUseTipItem = false;
        itemWords.ShowTip();
        PoolManager.Despawn(effect.gameObject);
    }
    private void RelaseGame()
    {
        // Room is cleared before the level is released; StartGame_Level builds a new room right
        // after.
        Room = null;
        LevelManager.Instance.Release();
        
        var playView = UIManager.getInstance.GetView<UIPlayView>();
        // The word list is cleared only when a play view is found.
        if (playView != null)
        {
            playView.ViewController.ClearListWord();
        }
    }
    
    /// <summary>
    /// 保存序列化数据
    /// </summary>
    public void OnSerializable()
    {
        // Saves player info first, then game data.
        PlayerInfo.OnSerializable();
        GameData.OnSerializable();
    }
}
