/// <summary>
/// Gathers string key constants, each value spelled exactly like its field name, for sound, music,
/// vibration, language, login and offline times, several JSON data blocks and the last battle
/// result; renaming a field leaves stored keys unchanged as long as the string itself stays the
/// same.
/// </summary>
public static class PlayerPrefsKey
{
    public const string SoundKey = "SoundKey";
    public const string MusicKey = "MusicKey";
    public const string VibrateKey = "VibrateKey";
    public const string NowLanguage = "NowLanguage";
    //离线时间
    public const string LastLoginTimeKey = "LastLoginTimeKey";
    public const string OffLineTimeKey = "OffLineTimeKey";
    public const string GameDataJson = "GameDataJson";
    public const string GameTaskJson = "GameTaskJson";
    public const string PlayerInfoDataJson = "PlayerInfoDataJson";
    public const string RankingDataJson = "RankingDataJson";
    public const string MatchingDataJson = "MatchingDataJson";
    public const string LastBattleResult = "LastBattleResult";
}
