/*
 * Controller for the pause screen. Both buttons set timeScale back to 1, undoing
 * UICtl_PlayView.OnGameStop, and close the pause view. The home button also opens the main view.
 */
using UnityEngine;

/// <summary>
/// 暂停界面
/// </summary>
public class UICtl_StopView : UIControllerBase<UIStopView>
{
    public void OnBtnBackGameClick()
    {
        Time.timeScale = 1f;
        SingleBase<UIManager>.getInstance.DoClose<UIStopView>();
    }

    public void OnBtnBackHomeClick()
    {
        Time.timeScale = 1;
        SingleBase<UIManager>.getInstance.DoClose<UIStopView>();
        SingleBase<UIManager>.getInstance.DoOpen<UIMainView>();
    }
}
