/// <summary>
/// Lists the three ad outcomes: a click, a success and a failure.
/// </summary>
public enum ADEvent
{
    Click,
    Success,
    Fail
}
