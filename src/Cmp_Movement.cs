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
        float speed = base.ActorComponent.GetActorComponent<Cmp_ActorController>().MoveSpeed;
        base.transform.position += base.transform.forward * Time.deltaTime * speed;
        // Scales the run animation to the speed. For example, 10 / 5 gives 2, and a reward level's
        // 20 / 5 gives 4.
        base.ActorComponent.GetActorComponent<Cmp_Animation>().SetAnimationVariable(AnimationVariable.MoveAniSpeed,speed / base.ActorComponent.GetActorComponent<Cmp_ActorController>().MoveAniSpeedBase);

    }
}
