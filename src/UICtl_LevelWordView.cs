/// <summary>
///  关卡匹配视图
/// </summary>
public class UICtl_LevelWordView : UIControllerBase<UILevelWordView>
{
   
}
