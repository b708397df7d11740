using System;
using UnityEngine;

public interface IState
{
    ActorBehavior ActorBehavior { get; }
    /// <summary>
    /// The actor whose enter, execute or exit the state is running.
    /// </summary>
    IFSM_Actor FsmActor { get; }
    /// <summary>
    /// isLoop defaults to true and time to 0 when a caller passes neither.
    /// </summary>
    void OnEnter(IFSM_Actor fsmActor, bool isLoop = true, float time = 0);
    void OnExecute(IFSM_Actor fsmActor);
    void OnExit(IFSM_Actor fsmActor);
    /// <summary>
    /// Raised as a behavior moves through Enter, Execute and Exit; the float event carries a value
    /// during execution.
    /// </summary>
    event Action<ActorBehavior,BehaviorState> ActionOnBehaviorStateChange;
    event Action<ActorBehavior, float> ActionOnExecuteBehavior;
    string GetName();
}
