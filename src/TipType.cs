/// <summary>
/// Lists the tip kinds; Gold is the only one.
/// </summary>
public enum TipType
{
    Gold
}
