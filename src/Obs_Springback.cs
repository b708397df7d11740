/*
 * An obstacle that bounces an unfilled runner back and shatters once its phrase is complete. A hit
 * counts only while the game is running, and a second hit within 10 seconds of the last ends the
 * game as lost. A crush records the phrase as done for the level, plays effects, adds gold and
 * hides the obstacle.
 */
using DG.Tweening;
using UnityEngine;

public class Obs_Springback : ObsBase
{
    [SerializeField]
    private int _HitForce=300;

    protected override void OnHit(Cmp_ActorController actor)
    {
        if(SingletonMono<GameManager>.Instance.GameState== GameState.Gameing)
        {
            SingleBase<SoundManager>.getInstance.PlaySound(SoundName.Hit);
            // The Time.time >= 10 guard means a hit in the first ten seconds never ends the game.
            // For example, hits at 30 s and 38 s end it, while hits at 30 s and 41 s do not.
            if (Time.time >= 10 && Time.time - actor.LastHitBackTime <= GameConfig.NotToleranceFillWordFailDieDuration)
            {
                SingletonMono<GameManager>.Instance.EndGame(false);
                return;
            }
            actor.LastHitBackTime = Time.time;
            actor.ActorComponent.GetActorComponent<FSM_Actor>().DOChangeBehavior(StateBase<HitBackState>.Instance);
            // The push is _HitForce along the actor's backward direction, 300 by default.
            actor.ActorComponent.Rigidbody.AddForce(actor.ActorComponent.ActorTransform.forward * -1 * _HitForce);
        }
    }

    protected async override void OnCrush(Cmp_ActorController actor)
    {
        base.OnCrush(actor);
        SingleBase<SoundManager>.getInstance.PlaySound(SoundName.FillWord);
        SingletonMono<GameManager>.Instance.GameData.AddLevelThesaurus(SingletonMono<LevelManager>.Instance.CurLevelId, ThesaurusDataItem.DataTemp.ID);
        // The Boom effect spawns one unit below the obstacle's centre.
        PoolManager.Spawn<Transform>("Boom", "Effect/", transform.position - new Vector3(0, 1, 0));
        ShowGoldTip();

        SingletonMono<GameManager>.Instance.MainCamera.DOShakeRotation(0.2f, Vector3.one * 3f);
        SingleBase<SoundManager>.getInstance.Vibrate();
        gameObject.SetActive(false);

        // The active AddSpeed buff is dropped only while obstacles remain, so crushing the last
        // one keeps it.
        if (SingletonMono<LevelManager>.Instance.CurLevelItem.LevelRunway.GetNearObs != null)
        {
            ActorBuff actorBuff = actor.ActorComponent.GetActorComponent<ActorBuff>();
            BuffData data = actorBuff.GetBuff(BuffType.AddSpeed, BuffReleaseType.Active);
            if (data!=null)
            {
                SingletonMono<BuffManager>.Instance.ReleaseBuff(actorBuff, data);
            }
        }
    }
}
