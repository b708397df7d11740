/// <summary>
/// Gold is numbered 1, so the default value 0 matches no named member.
/// </summary>
public enum CurrencyType
{
    Gold = 1
}
