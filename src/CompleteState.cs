/*
 * Shared Complete state: on entering, after the base records timing and raises Enter, it sets the
 * Complete animation variable.
 */
using UnityEngine;

public class CompleteState : StateBase<CompleteState>
{
    public CompleteState()
    {
        ActorBehavior = ActorBehavior.Complete;
    }

    public override void OnEnter(IFSM_Actor fsmActor, bool isLoop = true, float time = 0)
    {
        base.OnEnter(fsmActor, isLoop, time);

        _fsmActor.ActorComponent.GetActorComponent<Cmp_Animation>().SetAnimationVariable(AnimationVariable.Complete);
    }
}
