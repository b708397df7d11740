/*
 * Component that owns an FSMController and feeds per-behavior settings into it. Awake binds the
 * controller to this actor, Start enters Idle, and Update ticks it each frame. DOChangeBehavior
 * looks up the BehaviourInfo for a state: looping states get duration 0, others their ClipLength.
 * The timing values that states write through SetStateParams are stored here and read back while
 * they execute.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 状态机核心
/// </summary>
public class FSM_Actor : ComponentBase<FSM_Actor>, IFSM_Actor
{
    [SerializeField] private Dictionary<ActorBehavior, BehaviourInfo> _DicBehavioutInfo =
        new Dictionary<ActorBehavior, BehaviourInfo>();
    
    [SerializeField] private Dictionary<ActorBehavior, string> dicBehaviorAnimationName =
        new Dictionary<ActorBehavior, string>();

    public FSMController FsmController { get; private set; } = new FSMController();

    protected override void Awake()
    {
        base.Awake();
        FsmController.Init(this);
    }

    protected void Start()
    {
        DOChangeBehavior(IdleState.Instance);
    }

    public void DOChangeBehavior(IState state)
    {
        // A state whose behavior has no entry is not entered and nothing is reported.
        if (_DicBehavioutInfo.TryGetValue(state.ActorBehavior, out var info))
        {
            // For example, a non-loop clip of 0.8 s entered at time 10 gets an ExitTime of 10.8.
            FsmController.OnEnterState(state, info.IsLoop, info.IsLoop ? 0 : info.ClipLength);
        }
    }

    protected void Update()
    {
        if (FsmController != null)
        {
            FsmController.OnUpdate();
        }
    }

    /// <summary>
    /// 是否循环播放
    /// </summary>

    public bool IsLoop { get; private set; }

    /// <summary>
    /// 进入时间
    /// </summary>
    public float EnterTime { get; private set; }


    public float ExitTime { get; private set; }

    public void OnPlayAnimation(ActorBehavior actorBehavior)
    {
    }

    public void SetStateParams(bool isLoop, float enterTime, float exitTime)
    {
        IsLoop = isLoop;
        EnterTime = enterTime;
        ExitTime = exitTime;
    }

    private string GetBehaviorAnimationName(ActorBehavior behavior)
    {
        if (!dicBehaviorAnimationName.ContainsKey(behavior))
        {
            // The enum name is used and cached on first request.
            dicBehaviorAnimationName[behavior] = behavior.ToString();
        }

        return dicBehaviorAnimationName[behavior];
    }

    /// <summary>
    /// 触发事件
    /// </summary>
    public void TriggerEvent(int eventId)
    {
    }

    public BehaviourInfo GetBehaviourInfo(ActorBehavior actorBehavior)
    {
        // Returns null when the behavior is not configured.
        if (_DicBehavioutInfo.TryGetValue(actorBehavior, out var value))
        {
            return value;
        }
        else
        {
            return null;
        }
    }

    public override void OnRelease()
    {
        base.OnRelease();
        // Detaches the controller's handlers from the shared states so they stop calling into this
        // actor.
        FsmController.Release();
    }
}
