using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 皮肤界面: every skin with its lock, a preview of the chosen one, unlock with gold, equip, and
/// gold for a video.
/// </summary>
public class UISkinView : UIView<UISkinView, UICtl_SkinView>
{
    [UIItem("Content")]
    private Transform content;
    [UIItem("btnUnlock")]
    private Button btnUnlock;
    [UIItem("lblPrice")]
    private Text lblPrice;
    [UIItem("btnEquip")]
    private Button btnEquip;
    [UIItem("picEquiped")]
    private Image picEquiped;
    [UIItem("btnVideo")]
    private Button btnVideo;
    [UIItem("btnClose")]
    private Button btnClose;
    [UIItem("lblGold")]
    private Text lblGold;

    private UIMultiplexList<UIItemSkin, SkinDataItem> _multiplexList;

    private SkinDataItem selectSkin;

    protected override void InitView()
    {
        base.InitView();
        _multiplexList = new UIMultiplexList<UIItemSkin, SkinDataItem>(content);
        _multiplexList.ActionOnSelectChange += OnSelectChange;
        GameTool.SetBtnFunc(btnUnlock, OnBtnUnlockClick);
        GameTool.SetBtnFunc(btnEquip, OnBtnEquipClick);
        GameTool.SetBtnFunc(btnVideo, OnBtnVideoClick);
        GameTool.SetBtnFunc(btnClose, OnBtnCloseClick);
        EventManager.ActionOnResNumChanged += EventManagerOnActionOnResNumChanged;
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        ViewController.ShowActor(true);
        EventManagerOnActionOnResNumChanged(PropType.Currency, 1, SingletonMono<GameManager>.Instance.PlayerInfo.GetResNum(PropType.Currency, 1));
        _multiplexList.OnRefreshList(DataModuleManger.GetDataModule<SkinDataModule>().GetDataAll());
    }

    private void EventManagerOnActionOnResNumChanged(PropType propType, int id, int num)
    {
        if (propType == PropType.Currency && id == 1)
        {
            lblGold.text = num.ToString();
        }
    }

    private void OnSelectChange(int index)
    {
        // Read from the item, since the list adds an item's data only after binding it.
        selectSkin = _multiplexList.ListItem[index].ItemData;
        for (int i = 0; i < _multiplexList.ListItem.Count; i++)
        {
            _multiplexList.ListItem[i].OnSelectChange(index);
        }
        ViewController.SelectSKin(selectSkin.DataTemp.ID);
        RefreshButton();
    }

    /// <summary>
    /// Unlock with the price when the skin is not owned, equip when owned, worn when equipped.
    /// </summary>
    private void RefreshButton()
    {
        var playerInfo = SingletonMono<GameManager>.Instance.PlayerInfo;
        bool isHave = playerInfo.IsHaveSkin(selectSkin.DataTemp.ID);
        bool isEquip = playerInfo.EquipSkinId == selectSkin.DataTemp.ID;
        btnUnlock.gameObject.SetActive(!isHave);
        lblPrice.text = selectSkin.DataTemp.Price.ToString();
        btnEquip.gameObject.SetActive(isHave && !isEquip);
        picEquiped.gameObject.SetActive(isEquip);
    }

    private void OnBtnUnlockClick()
    {
        var playerInfo = SingletonMono<GameManager>.Instance.PlayerInfo;
        playerInfo.OnUnlockSkin(selectSkin.DataTemp.ID);
        // Still locked means the gold was short.
        if (!playerInfo.IsHaveSkin(selectSkin.DataTemp.ID))
        {
            PopupBoxManager.ShowTip("金币不足");
        }
        RefreshButton();
    }

    private void OnBtnEquipClick()
    {
        SingletonMono<GameManager>.Instance.PlayerInfo.OnEquipSKin(selectSkin.DataTemp.ID);
        RefreshButton();
    }

    private void OnBtnVideoClick()
    {
        SDKManager.ShowVideo(ADTrigger.AddGold_SkinUI, delegate
        {
            SingletonMono<GameManager>.Instance.PlayerInfo.AddRes(PropType.Currency, 1, GameConfig.SkinVideoAddGoldValue, true);
        });
    }

    private void OnBtnCloseClick()
    {
        SDKManager.ShowVideo(ADTrigger.Btn_Close_Skin_Click);
        SingleBase<UIManager>.getInstance.DoClose<UISkinView>();
    }
}
