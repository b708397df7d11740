/*
 * Tells a player-controlled actor apart from an AI-controlled one.
 */
using UnityEngine;
public enum ActorType
{
    Player,
    AI
}
