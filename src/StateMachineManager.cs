/*
 * Holds current and previous ActorBehavior values, which only this class can set.
 */
using UnityEngine;

public class StateMachineManager : MonoBehaviour
{
    public ActorBehavior ActorBehavior { get; private set; }

    public ActorBehavior ActorLastBehavior { get; private set; }

    

    public void DoStateMachine(ActorBehavior actorBehavior, bool isLoop = true, float time = 0)
    {

    }

    private void OnEnterStateMachine(ActorBehavior actorBehavior)
    {
        
    }
}
