/// <summary>
/// Shared HitBack state: on entering, after base timing and the Enter event, it sets the HitBack
/// animation variable.
/// </summary>
public class HitBackState : StateBase<HitBackState>
{
    public HitBackState()
    {
        ActorBehavior = ActorBehavior.HitBack;
    }

    public override void OnEnter(IFSM_Actor fsmActor, bool isLoop = true, float time = 0)
    {
        base.OnEnter(fsmActor, isLoop, time);
        _fsmActor.ActorComponent.GetActorComponent<Cmp_Animation>().SetAnimationVariable(AnimationVariable.HitBack);
    }
}
