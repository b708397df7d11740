/// <summary>
/// Empty controller binding UIControllerBase to the UIGoldTweenView type.
/// </summary>
public class UICtl_GoldTweenView : UIControllerBase<UIGoldTweenView>
{

}
