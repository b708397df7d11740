/*
 * The start screen. InitView wires the buttons, sending start, sound and vibrate to UICtl_MainView
 * and handling the rest here, and subscribes to resource changes so the gold label follows
 * currency id 1. OnOpen hides the start button, awaits level loading, then shows the button with
 * the level label and seeds the gold label by calling the same handler directly. The settings
 * panel is shown and hidden by scaling, and OnClose collapses it if open, so the next open starts
 * with the panel closed.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


/// <summary>
/// 游戏开始UI
/// </summary>
public class UIMainView : UIView<UIMainView, UICtl_MainView>
{
    [UIItem("btnStartGame")]
    private Button btnStartGame;
    [UIItem("lblLevel")]
    private Text lblLevel;
    [UIItem("lblGold")]
    private Text lblGold;

    [UIItem("btnSound")]
    private Button btnSound;

    [UIItem("btnVibrate")]
    private Button btnVibrate;

    [UIItem("SoundDisActive")]
    private Transform SoundDisActive;

    [UIItem("SoundActive")]
    private Transform SoundActive;

    [UIItem("VibrateActive")]
    private Transform VibrateActive;

    [UIItem("VibrateDisActive")]
    private Transform VibrateDisActive;

    [UIItem("Setting")]
    private Transform Setting;

    [UIItem("btnSetting")]
    private Button btnSetting;

    [UIItem("btnSkin")]
    private Button btnSkin;

    [UIItem("btnWord")]
    private Button btnWord;

    /// <summary>
    /// Bound by the same names as the skin and word buttons. Their tweens restart on every open.
    /// </summary>
    [UIItem("btnWord")]
    private DOTweenAnimation twnWord;
    [UIItem("btnSkin")]
    private DOTweenAnimation twnSkin;
    

    /// <summary>
    /// Tracks whether the settings panel is expanded. OnSettingActive flips it.
    /// </summary>
    private bool settingActive = false;
    protected override void InitView()
    {
        base.InitView();
        GameTool.SetBtnFunc(btnStartGame, ViewController.OnBtnStartGameClick);
        GameTool.SetBtnFunc(btnSetting, OnBtnSettingClick);
        GameTool.SetBtnFunc(btnSound, ViewController.OnBtnSoundClick);
        GameTool.SetBtnFunc(btnVibrate, ViewController.OnBtnVibrateClick);
        GameTool.SetBtnFunc(btnSkin,OnBtnSkinClick);
        GameTool.SetBtnFunc(btnWord,OnBtnWordClick);

        EventManager.ActionOnResNumChanged += EventManagerOnActionOnResNumChanged;
    }

    private void EventManagerOnActionOnResNumChanged(PropType propType, int id, int num)
    {
        if(propType == PropType.Currency)
        {
            // Only currency id 1 updates the gold label, and other currencies are ignored.
            if(id  ==1)
            {
                lblGold.text = num.ToString();
            }
        }
    }

    protected override async void OnOpen()
    {
        base.OnOpen();

        twnWord.DORestart();
        twnSkin.DORestart();
        //关卡加载期间隐藏开始按钮
        btnStartGame.gameObject.SetActive(false);
        // The start button stays hidden until the level has loaded, so it cannot be pressed early.
        await SingletonMono<GameManager>.Instance.StartGame_Level();
        //显示按钮并关卡加载结束
        var levelItem = SingletonMono<LevelManager>.Instance.CurLevelData;
        btnStartGame.gameObject.SetActive(true);
        // A level with index 0 gets the reward-level label instead of "Lv.N".
        if (levelItem.DataTemp.Index == 0)
        {
            lblLevel.text = "奖励关";
        }
        else
        {
            lblLevel.text = string.Format("Lv.{0}", levelItem.DataTemp.Index);
        }

        if (SingletonMono<GameApp>.Instance.isDebugLevel)
        {
            lblLevel.text += "\n <color=#FF0000>当前为Debug模式</color>";
            lblLevel.text.Replace("\\n", "\n");
        }


        // Reuses the event handler so the gold label is formatted in one place.
        EventManagerOnActionOnResNumChanged(PropType.Currency, 1,SingletonMono<GameManager>.Instance.PlayerInfo.GetResNum(PropType.Currency,1));
    }

    private void OnBtnSettingClick()
    {
        OnSettingActive();
    }

    /// <summary>
    /// 打开关闭设置按钮
    /// </summary>
    public void OnSettingActive()
    {
        settingActive = !settingActive;
        if(settingActive)
        {
            // The toggles are refreshed before expanding, so the panel opens showing the current
            // flags.
            GetSetting();
            Setting.transform.DOScale(1, 0.3f);
        }
        else
        {
            // Collapses by shrinking Y to 0 over 0.3 s while keeping X and Z at 1. Opening scales
            // all three axes back to 1.
            Setting.transform.DOScale(new Vector3(1f,0,1f), 0.3f);
        }
    }

    /// <summary>
    /// 获取当前设置
    /// </summary>
    public void GetSetting()
    {
        SoundActive.gameObject.SetActive(SoundManager.getInstance.IsSound);
        SoundDisActive.gameObject.SetActive(!SoundManager.getInstance.IsSound);

        VibrateActive.gameObject.SetActive(SoundManager.getInstance.IsVibrate);
        VibrateDisActive.gameObject.SetActive(!SoundManager.getInstance.IsVibrate);
    }

    /// <summary>
    /// 按下皮肤按钮
    /// </summary>
    private void OnBtnSkinClick()
    {
        //显示特效视频
        SDKManager.ShowVideo(ADTrigger.Btn_Skin_Click,null);
        // The video is called with a null callback, and the skin view opens at once without
        // waiting for it.
        SingleBase<UIManager>.getInstance.DoOpen<UISkinView>();
    }

    /// <summary>
    /// 按下集词
    /// </summary>
    private void OnBtnWordClick()
    {
        SingleBase<UIManager>.getInstance.DoOpen<UILevelWordView>();
    }

    protected override void OnClose()
    {
        base.OnClose();
        // Goes through the toggle, so both the flag and the scale are reset together.
        if(settingActive)
        {
            OnSettingActive();
        }
    }
}
