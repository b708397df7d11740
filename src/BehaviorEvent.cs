/*
 * Pairs a Time value with a UnityEvent wired in the Inspector. BehaviourInfo holds one as its
 * Event.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// BUFF事件
/// </summary>
[Serializable]
public class BehaviorEvent
{
    public float Time;
    public UnityEvent Event;
}
