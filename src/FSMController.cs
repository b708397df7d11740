/*
 * Per-actor controller that drives the shared singleton states. OnEnterState exits the current
 * state, keeps it as LastState, subscribes to the new state's events and enters it. OnUpdate
 * forwards each frame to OnExecute. Events from the state feed back: Enter updates ActorBehavior,
 * raising ActionOnActorBehaviorChange and the actor's animation hook, and Exit unsubscribes. Init
 * must run before any state is entered.
 */
using UnityEngine;

public class FSMController
{
    private ActorBehavior _actorBehavior;

    private BehaviorState _behaviorState;

    private IFSM_Actor _fsmActor;

    public IState LastState { get; private set; }

    public IState CurState { get; private set; }

    public event System.Action<ActorBehavior> ActionOnActorBehaviorChange;

    public ActorBehavior ActorBehavior
    {
        get => _actorBehavior;
        private set
        {
            _actorBehavior = value;
            ActionOnActorBehaviorChange?.Invoke(_actorBehavior);
        }
    }

    public void Init(FSM_Actor actor)
    {
        _fsmActor = actor;
    }

    public void OnEnterState(IState state, bool isLoop = true, float time = 0)
    {
        // States are singletons, so entering the current type again does nothing and does not
        // restart it.
        if (CurState == state)
        {
            return;
        }

        if (CurState != null)
        {
            // Raised while CurState is still the outgoing state, so the Exit handler unsubscribes
            // from that state.
            CurState.OnExit(_fsmActor);
        }

        // LastState is where StateBase sends a non-loop state once its time runs out.
        LastState = CurState;
        CurState = state;
        // States are shared singletons; handlers are added on every enter and removed only on this
        // actor's Exit behavior event.
        state.ActionOnExecuteBehavior += StateOnActionOnExecuteBehavior;
        state.ActionOnBehaviorStateChange += StateOnActionOnBehaviorStateChange;


        // Entered after subscribing, so the Enter event reaches this controller.
        CurState.OnEnter(_fsmActor, isLoop, time);
    }

    private void StateOnActionOnBehaviorStateChange(ActorBehavior behavior, BehaviorState state)
    {
        // The state is shared, so events it raises for another actor are ignored.
        if (CurState.FsmActor != _fsmActor)
        {
            return;
        }
        _behaviorState = state;
        switch (state)
        {
            case BehaviorState.Enter:
                OnBehaviorEnter(behavior);
                break;
            case BehaviorState.Execute:
                OnBehaviorExecute(behavior);
                break;
            case BehaviorState.Exit:
                OnBehaviorExit(behavior);
                break;
        }
    }

    private void OnBehaviorEnter(ActorBehavior behavior)
    {
        // Setting the property raises ActionOnActorBehaviorChange.
        ActorBehavior = behavior;
        OnPlayAnimation(behavior);
    }

    private void OnBehaviorExecute(ActorBehavior behavior)
    {
    }

    private void OnBehaviorExit(ActorBehavior behavior)
    {
        CurState.ActionOnBehaviorStateChange -= StateOnActionOnBehaviorStateChange;
        CurState.ActionOnExecuteBehavior -= StateOnActionOnExecuteBehavior;
    }

    private void StateOnActionOnExecuteBehavior(ActorBehavior behavior, float time)
    {
    }

    public void OnUpdate()
    {
        if (CurState != null)
        {
            // Runs every frame; StateBase may switch states from inside this call.
            CurState.OnExecute(_fsmActor);
        }
    }

    private void OnPlayAnimation(ActorBehavior behavior)
    {
        _fsmActor.OnPlayAnimation(behavior);
    }

    public void Release()
    {
        // If the last state already raised Exit its handlers are gone, so they are detached only
        // otherwise, and only when a state was ever entered.
        if (_behaviorState != BehaviorState.Exit && CurState != null)
        {
            CurState.ActionOnBehaviorStateChange -= StateOnActionOnBehaviorStateChange;
            CurState.ActionOnExecuteBehavior -= StateOnActionOnExecuteBehavior;
        }

        _fsmActor = null;
        CurState = null;
        LastState = null;
    }
}
