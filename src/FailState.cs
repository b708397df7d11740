/*
 * Shared Fail state: on entering, after base timing and the Enter event, it sets the Fail
 * animation variable.
 */
using UnityEngine;

public class FailState : StateBase<FailState>
{
    public FailState()
    {
        ActorBehavior = ActorBehavior.Fail;
    }

    public override void OnEnter(IFSM_Actor fsmActor, bool isLoop = true, float time = 0)
    {
        base.OnEnter(fsmActor, isLoop, time);

        _fsmActor.ActorComponent.GetActorComponent<Cmp_Animation>().SetAnimationVariable(AnimationVariable.Fail);
    }
}
