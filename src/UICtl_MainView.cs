/*
 * Controller for the start screen. The start button enables the virtual camera through
 * GameManager, and the sound and vibrate buttons flip SoundManager flags and then ask the view to
 * redraw its toggles.
 */
using UnityEngine;

/// <summary>
/// 游戏开始UI的控制器
/// </summary>
public class UICtl_MainView : UIControllerBase<UIMainView>
{
    /// <summary>
    /// 按下开始按钮
    /// </summary>
    public void OnBtnStartGameClick()
    {
        SingletonMono<GameManager>.Instance.SetCinemachineVirtual(true);
    }

    public void OnBtnSoundClick()
    {
        SoundManager.getInstance.IsSound = !SoundManager.getInstance.IsSound;
        mView.GetSetting();
    }

    public void OnBtnVibrateClick()
    {
        SoundManager.getInstance.IsVibrate = !SoundManager.getInstance.IsVibrate;
        mView.GetSetting();
    }
}
