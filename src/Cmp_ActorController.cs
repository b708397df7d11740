/*
 * Controls the running character's speed, word filling and collisions. Start sets MoveSpeed from
 * the Inspector value, and DoFillWord passes the chosen character to the runway's nearest
 * obstacle. Trigger hits either hand an obstacle this controller or end the game at the finish.
 * Cmp_Movement reads MoveSpeed and MoveAniSpeedBase each frame, and SetMoveSpeed lets other code
 * replace the speed.
 */
using UnityEngine;

public class Cmp_ActorController : ComponentBase<Cmp_ActorController>
{
    [SerializeField] private float _MoveSpeed = 10;
    [SerializeField] private float _MoveAniSpeedBase = 5;
    [SerializeField] private float _NearObsDistance = 7;

    private ObsBase triggerObs;
    public float MoveSpeed { get; private set; }
    public float MoveAniSpeedBase { get { return _MoveAniSpeedBase; } }
    public float NearObsDistance { get { return _NearObsDistance; } }

    public float NearObsPosZ { get; set; } = 0;

    public float LastHitBackTime { get; set; } = 0;

    private void Start()
    {
        // Reward levels run twice as fast; for example, the default 10 becomes 20.
        if (SingletonMono<LevelManager>.Instance.CurLevelData.LevelType == LevelType.Reward)
        {
            MoveSpeed = _MoveSpeed * 2;
        }
        else
        {
            MoveSpeed = _MoveSpeed;
        }
    }
    
    public bool DoFillWord(string word)
    {
        // Filling only works while the actor's state machine is in Move.
        if (ActorComponent.GetActorComponent<FSM_Actor>().FsmController.ActorBehavior != ActorBehavior.Move)
        {
            return false;
        }

        var obsBase = SingletonMono<LevelManager>.Instance.CurLevelItem.LevelRunway.GetNearObs;
        if (obsBase == null)
        {
            return false;
        }

        SingletonMono<LevelManager>.Instance.CurLevelItem.LevelRunway.DoFillWord(word);

        // Returns true, and grants an active AddSpeed buff, only when this fill completes the
        // obstacle. A partial fill returns false.
        if (obsBase.IsAllFill())
        {
            SingletonMono<BuffManager>.Instance.DoBuff(ActorComponent.GetActorComponent<ActorBuff>(),BuffType.AddSpeed,BuffReleaseType.Active);
            return true;
        }

        return false;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Obs"))
        {
            // Obstacles are ignored outside the Move state. The hit one is kept for
            // OnResetPosition.
            if (ActorComponent.GetActorComponent<FSM_Actor>().FsmController.ActorBehavior == ActorBehavior.Move)
            {
                var obs = other.gameObject.GetComponentInParent<ObsBase>();
                obs.OnTrigger(this);
                triggerObs = obs;
            }
        }
        else if (other.gameObject.CompareTag("End"))
        {
            // The finish only ends the game while it is still in the Gameing state, and reports a
            // win.
            if (SingletonMono<GameManager>.Instance.GameState == GameState.Gameing)
            {
                SingletonMono<GameManager>.Instance.EndGame(true);
            }
        }
    }

    public void OnResetPosition()
    {
        if (triggerObs != null)
        {
            // Places the actor at x and y zero, NearObsDistance in front of the last hit obstacle.
            // For example, obstacle z 50 and distance 7 gives z 43. Nothing moves if no obstacle
            // has been hit.
            ActorComponent.ActorTransform.position =
                new Vector3(0, 0, triggerObs.transform.position.z - _NearObsDistance);
        }
    }

    public void SetMoveSpeed(float speed)
    {
        MoveSpeed = speed;
    }

    public override void OnRelease()
    {
        base.OnRelease();
        triggerObs = null;
        NearObsPosZ = 0f;
        LastHitBackTime = 0;
    }
}
