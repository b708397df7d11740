/*
 * Describes a user by a numeric Id, a display name and a level.
 */
using UnityEngine;
using UnityEngine.Events;

public interface IUser
{
    int Id { get; }
    string Name { get; }
    int Level { get; }
}
