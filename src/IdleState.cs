/*
 * Shared Idle state: on entering, after the base Enter event, it sets the IsRun animation variable
 * to false.
 */
using UnityEngine;

public class IdleState : StateBase<IdleState>
{
    public IdleState()
    {
        ActorBehavior = ActorBehavior.Idle;
    }

    public override void OnEnter(IFSM_Actor fsmActor, bool isLoop = true, float time = 0)
    {
        base.OnEnter(fsmActor, isLoop, time);

        _fsmActor.ActorComponent.GetActorComponent<Cmp_Animation>().SetAnimationVariable(AnimationVariable.IsRun, false);
    }
}
