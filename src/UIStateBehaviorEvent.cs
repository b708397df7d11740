/*
 * An animator state behaviour that re-raises Unity's state enter and exit callbacks as events
 * carrying the state info. UIAnimationTools subscribes to these events.
 */
using System;
using UnityEngine;

public class UIStateBehaviorEvent :StateMachineBehaviour
{
    public event Action<AnimatorStateInfo> ExitEvent;
    public event Action<AnimatorStateInfo> EnterEvent;

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateExit(animator, stateInfo, layerIndex);
        ExitEvent?.Invoke(stateInfo);
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);
        EnterEvent?.Invoke(stateInfo);
    }
}
