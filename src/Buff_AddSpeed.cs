using UnityEngine;
/// <summary>
/// Adds BuffValue to move speed and removes the same amount on release, e.g. 5 + 3 gives 8, then
/// back to 5.
/// </summary>
public class Buff_AddSpeed : BuffBase
{
    private Transform effect;
    public Buff_AddSpeed(BuffData buffData, Cmp_ActorController controller, ObsBase obs = null) : base(buffData, controller, obs)
    {
    }

    protected override async void Do()
    {
        float moveSpeed = controller.MoveSpeed + buffData.BuffTemp.BuffValue;
        controller.SetMoveSpeed(moveSpeed);
        // Speed is raised before the await, so a release during the spawn still subtracts it.
        effect = await PoolManager.Spawn<Transform>("Jiasu", "Effect/", Vector3.zero, this.controller.transform);
        // A buff released during the spawn has no data left, so its effect goes straight back.
        if (buffData == null)
        {
            PoolManager.Despawn(effect.gameObject);
            effect = null;
            return;
        }
        effect.transform.localPosition = new Vector3(0, 1.2f, 0.5f);
        SingleBase<SoundManager>.getInstance.PlaySound(SoundName.AddSpeed, false);
    }

    protected override void Release()
    {
        // The effect is null if the release comes before the spawn finishes; Do returns it then.
        if (effect != null)
        {
            PoolManager.Despawn(effect.gameObject);
            effect = null;
        }

        controller.SetMoveSpeed(controller.MoveSpeed - buffData.BuffTemp.BuffValue);
    }

 
}
