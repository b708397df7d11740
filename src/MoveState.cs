/*
 * Shared Move state: on entering it sets IsRun to true, and each frame it runs the base execute
 * logic and then the actor's Cmp_Movement.OnMoveStay.
 */
using UnityEngine;

public class MoveState : StateBase<MoveState>
{
    public MoveState()
    {
        ActorBehavior = ActorBehavior.Move;
    }

    public override void OnEnter(IFSM_Actor fsmActor, bool isLoop = true, float time = 0)
    {
        base.OnEnter(fsmActor, isLoop, time);
        _fsmActor.ActorComponent.GetActorComponent<Cmp_Animation>().SetAnimationVariable(AnimationVariable.IsRun, true);  
    }

    public override void OnExecute(IFSM_Actor fsmActor)
    {
        base.OnExecute(fsmActor);
        // Runs even in a frame where the base call has just switched a non-loop state back to
        // LastState.
        _fsmActor.ActorComponent.GetActorComponent<Cmp_Movement>().OnMoveStay();
    }

    public override void OnExit(IFSM_Actor fsmActor)
    {
        base.OnExit(fsmActor);
        
    }
}
