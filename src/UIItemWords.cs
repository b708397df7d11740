/*
 * A word button on the play screen. A tap must pass checks in order: the game state is Gameing,
 * the level's input word count is above zero, the actor has no Sprint buff, the play view's
 * cooldown allows it, and the actor's behaviour is Move. Only then does it call
 * SetInputWordCount(1) and try DoFillWord, playing the success sound, or restarting the background
 * tween and playing the fail sound.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class UIItemWords : UIMultiplexItemBase<string>
{
    [UIItem("lblWord")]
    private Text lblWord;

    [UIItem("btnClick")]
    private Button btnClick;

    private LevelRunway runway;

    [UIItem("Tip")]
    private Transform Tip;

    [UIItem("picBg")]
    private DOTweenAnimation bgTween;
    [UIItem("picProhibit")]
    private Image picProhibit;
    protected override void InitView()
    {
        base.InitView();
        btnClick.onClick.AddListener(OnBtnClick);
        runway = SingletonMono<LevelManager>.Instance.CurLevelItem.LevelRunway;
    }

    private void OnBtnClick()
    {
        if(SingletonMono<GameManager>.Instance.GameState != GameState.Gameing)
        {
            return;
        }
        #region 无法填词
        if (SingletonMono<LevelManager>.Instance.InputWordCount <= 0 )
        {
            return;
        }

        var selfActor = SingletonMono<LevelManager>.Instance.CurLevelItem.ActorComponent;

        //跑酷角色在冲刺时触发
        if (selfActor.GetActorComponent<ActorBuff>().IsHasBuff(BuffType.Sprint))
        {
            return;
        }
        #endregion

        //检查消息延迟发送
        if (!SingleBase<UIManager>.getInstance.GetView<UIPlayView>().ViewController.CheckClickCD())
        {
            return;
        }

        if (selfActor.GetActorComponent<FSM_Actor>().FsmController.ActorBehavior != ActorBehavior.Move)
        {
            return;
        }

        // Called before the fill attempt, so it runs whether the word is accepted or rejected.
        SingletonMono<LevelManager>.Instance.SetInputWordCount(1);

        if (selfActor.GetActorComponent<Cmp_ActorController>().DoFillWord(ItemData))//填写词语
        {
            SoundManager.getInstance.PlaySound(SoundName.UIFillWordTrue);
        }
        else
        {
            //出错
            bgTween.DORestart();
            SoundManager.getInstance.PlaySound(SoundName.UIFillWordFail);
        }
    }

    public void ShowTip()
    {
        Tip.gameObject.SetActive(true);
    }

    protected override void OnRefresh()
    {
        lblWord.text = ItemData;
        // The tip is hidden on every refresh, so ShowTip has to be called again after the data
        // changes.
        Tip.gameObject.SetActive(false);
    }

    public void SetClickEnable(bool isEnable)
    {
        // Passing true shows the prohibit image, and passing false hides it.
        picProhibit.gameObject.SetActive(isEnable);
    }
}
