/// <summary>
/// Gathers event-name constants in blank-line groups: game and mode entry, level start and outcome,
/// screen navigation and retries, key pickup and key clicks with or without video, and deaths in
/// levels or endless mode. Each value matches its field name character for character, including
/// case and spelling, so any code comparing event names must use these exact strings rather than
/// retyped ones.
/// </summary>
public static class PointName
{

    public const string entergametotal = "entergametotal";
    public const string entermission = "entermission";
    public const string enterEndless = "enterEndless";
    public const string skinunlock = "skinunlock";

    public const string enterlevel = "enterlevel";
    public const string completeLevel = "completeLevel";
    public const string faildLevel = "faildLevel";
    public const string endLessFail = "endLessFail";

    public const string EnterShopGold = "EnterShopGold";
    public const string EnterSitting = "EnterSitting";
    public const string EnterBattle = "EnterBattle";
    public const string BackMain = "BackMain";
    public const string EnterNext = "EnterNext";
    public const string FaildBackMain = "FaildBackMain";
    public const string FaildRetry = "FaildRetry";
    public const string ReStartGold = "ReStartGold";
    public const string Endless_ReStart = "Endless_ReStart";

    public const string PickKey = "PickKey";
    public const string Show3key = "Show3key";
    public const string click3key = "click3key";
    public const string click3keynovideo = "click3keynovideo";

    public const string DieLevel = "DieLevel";
    public const string endlessDie = "endlessDie";
}
