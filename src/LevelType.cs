/// <summary>
/// Tells a normal level apart from a reward level.
/// </summary>
public enum LevelType
{
    Normal,
    Reward
}
