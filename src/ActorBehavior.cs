/*
 * Lists six actor behaviors, from idle and moving through completion, failure and death.
 */
using UnityEngine;
public enum ActorBehavior
{
    Idle,
    Move,
    HitBack,
    Complete,
    Fail,
    Die
}
