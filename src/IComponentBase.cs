/*
 * Describes a part bound to an ActorComponent that has a release hook.
 */
using UnityEngine;

public interface IComponentBase
{
    ActorComponent ActorComponent { get; }
    void OnRelease();
}
