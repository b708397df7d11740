/*
 * Shared Die state: it sets the Die animation on enter and clears IsRun on exit. StateBase also
 * calls OnExit once the Die clip time passes, so IsRun is cleared then as well.
 */
using UnityEngine;

public class DieState : StateBase<DieState>
{
    public DieState()
    {
        ActorBehavior = ActorBehavior.Die;
    }

    public override void OnEnter(IFSM_Actor fsmActor, bool isLoop = true, float time = 0)
    {
        base.OnEnter(fsmActor, isLoop, time);

        _fsmActor.ActorComponent.GetActorComponent<Cmp_Animation>().SetAnimationVariable(AnimationVariable.Die);
    }

    public override void OnExit(IFSM_Actor fsmActor)
    {
        base.OnExit(fsmActor);
        _fsmActor.ActorComponent.GetActorComponent<Cmp_Animation>().SetAnimationVariable(AnimationVariable.IsRun, false);
    }
}
