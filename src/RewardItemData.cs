/// <summary>
/// One reward entry: a name, an amount shown after an X, and the names of its icon and background
/// sprites in the icon atlas.
/// </summary>
public class RewardItemData
{
    public string itemName;
    public double Num;
    public string IconName;
    public string BgName;
}
