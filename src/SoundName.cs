/// <summary>
/// Names twelve sounds: music, gold, speed, clicks, hits, word filling, tips and level results.
/// </summary>
public enum SoundName
{
    BGM,
    AddGold,
    AddMoreGold,
    AddSpeed,
    ButtonClick
    , Hit,
    FillWord,
    TipProp,
    LevelComplete,
    LevelFail,
    UIFillWordFail,
    UIFillWordTrue
}
