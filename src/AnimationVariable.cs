/*
 * Names seven animation parameters, covering run state, move speed, outcomes and idle index.
 */
using UnityEngine;
public enum AnimationVariable
{
    IsRun,
    MoveAniSpeed,
    HitBack,
    Complete,
    Fail,
    Die,
    IdleIndex
}
