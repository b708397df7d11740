/*
 * Names three game phases: ready, in play and showing the result.
 */
using UnityEngine;
public enum GameState
{
    Ready,
    Gameing,
    Result
}
