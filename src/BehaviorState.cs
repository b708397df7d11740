/*
 * Names the three phases of a behavior: enter, execute and exit.
 */
using UnityEngine;
public enum BehaviorState
{
    Enter,
    Execute,
    Exit
}
