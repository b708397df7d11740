/// <summary>
/// Tells a popup with only Yes from one offering Yes or No.
/// </summary>
public enum PopupBoxType
{
    Yes,
    YesOrNo
}
