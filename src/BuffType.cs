/// <summary>
/// Defines how a buff ends, by time or actively, and four buff kinds.
/// </summary>
public enum BuffReleaseType
{
    Time,
    Active
}

public enum BuffType
{
    AddSpeed,
    Invincible,
    AddIncome,
    Sprint
}
