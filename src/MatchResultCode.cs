/// <summary>
/// Success is 0 and the other results follow as 1, 2 and 3.
/// </summary>
public enum MatchResultCode
{
    Success = 0,
    Cancel,
    OverTime,
    Error
}
