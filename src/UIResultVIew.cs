using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 结算界面: the win or the loss, the run's gold, the prop offered for a video on a win and the
/// revive on a loss.
/// </summary>
public class UIResultVIew : UIView<UIResultVIew, UICtl_ResultVIew>
{
    [UIItem("Win")]
    private Transform win;
    [UIItem("Fail")]
    private Transform fail;
    [UIItem("lblGold")]
    private Text lblGold;
    [UIItem("btnContinue")]
    private Button btnContinue;
    [UIItem("btnVideo")]
    private Button btnVideo;
    [UIItem("btnResurrection")]
    private Button btnResurrection;
    [UIItem("picPropIcon")]
    private Image picPropIcon;
    [UIItem("lblPropNum")]
    private Text lblPropNum;

    protected override void InitView()
    {
        base.InitView();
        GameTool.SetBtnFunc(btnContinue, ViewController.OnBtnContinueClick);
        GameTool.SetBtnFunc(btnVideo, ViewController.OnBtnVideoClick);
        GameTool.SetBtnFunc(btnResurrection, ViewController.OnBtnResurrectionClick);
    }

    protected override void OnOpen()
    {
        // The controller's open event reads the result and the gold first.
        base.OnOpen();
        bool isComplete = ViewController.IsComplete;
        win.gameObject.SetActive(isComplete);
        fail.gameObject.SetActive(!isComplete);
        btnVideo.gameObject.SetActive(isComplete);
        btnResurrection.gameObject.SetActive(!isComplete);
        lblGold.text = ViewController.AddGold.ToString();
        SoundManager.getInstance.PlaySound(isComplete ? SoundName.LevelComplete : SoundName.LevelFail);
        ViewController.ShowActor(isComplete);
    }

    /// <summary>
    /// 显示视频奖励的道具
    /// </summary>
    public async void ShowPropIcon(string icon, int num)
    {
        lblPropNum.text = $"X{num}";
        var atlas = await ResourcesManager.GetSpriteAtlas(GameConfig.Atlas_GameIcon);
        picPropIcon.sprite = atlas.GetSprite(icon);
    }
}
