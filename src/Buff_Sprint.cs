/*
 * Sprint buff: when its delay ends it adds BuffValue to the controller's move speed, spawns a
 * pooled effect on the actor transform, plays a sound and shows the sprint overlay. Release
 * reverses these. For example, speed 5 with BuffValue 3 becomes 8 and returns to 5 on release, if
 * nothing else changed it in between.
 */
using UnityEngine;
public class Buff_Sprint : BuffBase
{
    
    private Transform effect;
    public Buff_Sprint(BuffData buffData, Cmp_ActorController controller, ObsBase obs = null) : base(buffData, controller, obs)
    {
    }

    protected override async void Do()
    {
        float moveSpeed = controller.MoveSpeed + buffData.BuffTemp.BuffValue;
        controller.SetMoveSpeed(moveSpeed);
        // The await yields, so the buff can be released before the effect arrives; both Do and
        // Release check for this.
        effect = await PoolManager.Spawn<Transform>("Jiasu", "Effect/", Vector3.zero, controller.ActorComponent.ActorTransform);
        // A buff released during the spawn has no data left: its effect goes straight back and the
        // overlay stays hidden.
        if (buffData == null)
        {
            PoolManager.Despawn(effect.gameObject);
            effect = null;
            return;
        }
        effect.transform.localPosition = new Vector3(0, 1.2f, 0.5f);
        SingleBase<SoundManager>.getInstance.PlaySound(SoundName.AddSpeed, false);
        SingleBase<UIManager>.getInstance.GetView<UIPlayView>().ShowSprintEffect(true);
    }

    protected override void Release()
    {
        if (effect != null)
        {
            PoolManager.Despawn(effect.gameObject);
            effect = null;
        }

        // The overlay is hidden even if Do never got to show it.
        SingleBase<UIManager>.getInstance.GetView<UIPlayView>().ShowSprintEffect(false);
        controller.SetMoveSpeed(controller.MoveSpeed - buffData.BuffTemp.BuffValue);
    }
}
