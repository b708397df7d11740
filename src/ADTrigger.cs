/// <summary>
/// Names the eight points in the game from which an ad can be requested.
/// </summary>
public enum ADTrigger
{
    InsertVideo,
    AddProp,
    AddGold_SkinUI,
    AddProp_ResultUI,
    AddInputCount,
    Resurrection,
    Btn_Skin_Click,
    Btn_Close_Skin_Click,
}
