/*
 * Moves the actor forward by MoveSpeed times the frame time on each OnMoveStay call.
 */
using UnityEngine;

/// <summary>
/// 移动组件
/// </summary>
public class Cmp_Movement : ComponentBase<Cmp_Movement>
{
    public void OnMoveStay()
    {
        float speed = ActorComponent.GetActorComponent<Cmp_ActorController>().MoveSpeed;
        transform.position += transform.forward * Time.deltaTime * speed;
        // Scales the run animation to the speed. For example, 10 / 5 gives 2, and a reward level's
        // 20 / 5 gives 4.
        ActorComponent.GetActorComponent<Cmp_Animation>().SetAnimationVariable(AnimationVariable.MoveAniSpeed,speed / ActorComponent.GetActorComponent<Cmp_ActorController>().MoveAniSpeedBase);

    }
}
