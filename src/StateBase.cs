/*
 * Generic base for singleton states: each subclass has one lazily built instance shared by all
 * actors. Per-actor timing therefore lives on the actor through SetStateParams, and _fsmActor is
 * reset on each call. OnEnter records enter and exit times and raises Enter. OnExecute raises
 * Execute once per entry and reports elapsed time each frame. When a non-loop state's ExitTime
 * passes, it returns to LastState, or for Die holds.
 */
using System;
using UnityEngine;

public abstract class StateBase<T> : IState where T : StateBase<T>, new()
{
    public ActorBehavior ActorBehavior { get; protected set; }

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
            }

            return _instance;
        }
    }

    public event Action<ActorBehavior, BehaviorState> ActionOnBehaviorStateChange;
    public event Action<ActorBehavior, float> ActionOnExecuteBehavior;

    protected FSM_Actor _fsmActor;

    public IFSM_Actor FsmActor => _fsmActor;

    private static T _instance;

    protected bool isTriggerExecuteEvent = false;

    public virtual void OnEnter(IFSM_Actor fsmActor, bool isLoop = true, float time = 0)
    {
        isTriggerExecuteEvent = false;
        _fsmActor = (FSM_Actor)fsmActor;

        var enterTime = Time.time;
        // For example, Time.time 12 and time 0.8 give an exit time of 12.8; a loop passes 0.
        fsmActor.SetStateParams(isLoop, enterTime, enterTime + time);
        ActionOnBehaviorStateChange?.Invoke(ActorBehavior, BehaviorState.Enter);
    }

    public virtual void OnExecute(IFSM_Actor fsmActor)
    {
        _fsmActor = (FSM_Actor)fsmActor;
        if (!isTriggerExecuteEvent)
        {
            ActionOnBehaviorStateChange?.Invoke(ActorBehavior, BehaviorState.Execute);
            isTriggerExecuteEvent = true;
        }

        // The float is the seconds since this actor entered the state.
        ActionOnExecuteBehavior?.Invoke(ActorBehavior, Time.time - fsmActor.EnterTime);
        if (!fsmActor.IsLoop)
        {
            if (Time.time >= fsmActor.ExitTime)
            {
                if (ActorBehavior == ActorBehavior.Die)
                {
                    // Die only raises Exit, once, and stays current as a loop, so the actor holds its
                    // death pose.
                    OnExit(fsmActor);
                    // Marking the state as looping stops this check from firing again.
                    fsmActor.SetStateParams(true, fsmActor.EnterTime, fsmActor.ExitTime);
                }
                else
                {
                    // Entered with the default loop and zero duration, so the state returned to
                    // runs as a loop.
                    fsmActor.FsmController.OnEnterState(fsmActor.FsmController.LastState);
                }
            }
        }
    }

    public virtual void OnExit(IFSM_Actor fsmActor)
    {
        _fsmActor = (FSM_Actor)fsmActor;
        ActionOnBehaviorStateChange?.Invoke(ActorBehavior, BehaviorState.Exit);
    }

    public string GetName()
    {
        return ActorBehavior.ToString();
    }
}
