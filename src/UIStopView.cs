using UnityEngine.UI;

/// <summary>
/// 暂停界面
/// </summary>
public class UIStopView : UIView<UIStopView, UICtl_StopView>
{
    [UIItem("btnBackGame")]
    private Button btnBackGame;
    [UIItem("btnBackHome")]
    private Button btnBackHome;

    protected override void InitView()
    {
        base.InitView();
        GameTool.SetBtnFunc(btnBackGame, ViewController.OnBtnBackGameClick);
        GameTool.SetBtnFunc(btnBackHome, ViewController.OnBtnBackHomeClick);
    }
}
