/*
 * A prop button that shows how many of one item the player holds and, when pressed, either uses
 * the item or plays a rewarded video first. InitView wires the click and subscribes to
 * resource-count changes, and OnDestroy removes that subscription. RefreshNum reads the current
 * count and pushes it through the same handler the event uses, so the label and the video icon are
 * always set by one code path. Using a prop passes the current level's actor as both the user and
 * the target.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 道具按钮组件
/// </summary>
public class ItemProp : UIItemBase
{
    [SerializeField]
    private int propId;

    [UIItem("btnClick")]
    private Button btnClick;
    [UIItem("lblNum")]
    private Text lblNum;
    [UIItem("picVideo")]
    private Image picVideo;

    /// <summary>
    /// 当前道具数量
    /// </summary>
    private int propNum;

    /// <summary>
    /// 道具id
    /// </summary>
    public int PropId
    {
        get { return propId; }
    }

    protected override void InitView()
    {
        base.InitView();
        GameTool.SetBtnFunc(btnClick, OnBtnClick);

        EventManager.ActionOnResNumChanged += EventManagerOnActionOnResNumChanged;
    }

    private void OnDestroy()
    {
        EventManager.ActionOnResNumChanged -= EventManagerOnActionOnResNumChanged;
    }
	
	
	public void RefreshNum()
    {
		 // Calls the event handler directly, so a manual refresh and a broadcast change update the
		 // view in the same way.
		 propNum = SingletonMono<GameManager>.Instance.PlayerInfo.GetResNum(PropType.Item, propId);
        EventManagerOnActionOnResNumChanged(PropType.Item, propId, propNum);
	}

    /// <summary>
    /// 资源数量刷新
    /// </summary>
    private void EventManagerOnActionOnResNumChanged(PropType prop, int id, int num)
    {
        if (prop == PropType.Item)
        {
            if (id == propId)
            {
                propNum = num;

                // A count above zero shows the number and hides the video icon. Zero or less hides
                // the label and shows the icon, and the label text is left as it was.
                bool isActive = propNum > 0;
                if (isActive)
                {
                    lblNum.text = num.ToString();
                }

                picVideo.gameObject.SetActive(!isActive);
                lblNum.gameObject.SetActive(isActive);
            }
        }
    }

    private void OnBtnClick()
    {
        if (propNum > 0)
        {
            var selfActor = SingletonMono<LevelManager>.Instance.CurLevelItem.ActorComponent;
            SingletonMono<GameManager>.Instance.UsePropItem(propId, selfActor, selfActor);
        }
        else
        {
            // With no items left, the video callback grants one item and uses it straight away.
            SDKManager.ShowVideo(ADTrigger.AddProp, OnVideoCallBack);
        }
    }

    private void OnVideoCallBack()
    {
        // Adds exactly one item before using it, so the use is funded by the reward.
        SingletonMono<GameManager>.Instance.PlayerInfo.AddRes(PropType.Item, propId, 1);

        var selfActor = SingletonMono<LevelManager>.Instance.CurLevelItem.ActorComponent;
        SingletonMono<GameManager>.Instance.UsePropItem(propId, selfActor, selfActor);
    }
}
