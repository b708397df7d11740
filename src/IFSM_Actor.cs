/*
 * Describes an actor run by an FSMController, with a loop flag and enter and exit times set
 * together by SetStateParams, and animation playback per behavior.
 */
using UnityEngine;
public interface IFSM_Actor
{
    FSMController FsmController { get; }
    bool IsLoop { get; }
    float EnterTime { get; }
    float ExitTime { get; }
    void OnPlayAnimation(ActorBehavior actorBehavior);
    void SetStateParams(bool isLoop, float enterTime, float exitTime);
}
