/*
 * A skin cell. Refresh loads the icon from an atlas asynchronously, shows the lock when the player
 * does not own the skin, and clears the highlight; the cell at index 0 then selects itself. An
 * unlock event updates only the cell whose skin id matches. OnSelectChange receives the selected
 * index from the list and highlights only the matching cell.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;

public class UIItemSkin : UIMultiplexItemBase<SkinDataItem>
{
    [UIItem("btnSelect")]
    private Button btnSelect;

    [UIItem("picSelect")]
    private Image picSelect;

    [UIItem("picIcon")]
    private Image picIcon;
    [UIItem("picLock")]
    private Image picLock;

    protected override void InitView()
    {
        base.InitView();
        GameTool.SetBtnFunc(btnSelect,OnBtnSelectClick);
        EventManager.ActionOnUnlockSkin += EventManagerOnActionOnUnlockSkin;
    }

    private void OnDestroy()
    {
        EventManager.ActionOnUnlockSkin -= EventManagerOnActionOnUnlockSkin;
    }

    private void EventManagerOnActionOnUnlockSkin(int skinId)
    {
        // Ignores unlocks for other skins, and rechecks ownership instead of assuming the skin is
        // now owned.
        if(skinId == ItemData.DataTemp.ID)
        {
            picLock.gameObject.SetActive(!SingletonMono<GameManager>.Instance.PlayerInfo.IsHaveSkin(ItemData.DataTemp.ID));
        }
    }

    protected override async void OnRefresh()
    {
        var atlas = await ResourcesManager.GetSpriteAtlas("Atlas_SkinIcon");
        picIcon.sprite =  atlas.GetSprite(ItemData.DataTemp.Icon);

        picLock.gameObject.SetActive(!SingletonMono<GameManager>.Instance.PlayerInfo.IsHaveSkin(ItemData.DataTemp.ID));

        picSelect.gameObject.SetActive(false);

        // Runs after the atlas await, so the first cell's default selection happens only once its
        // icon has loaded.
        if(Index == 0)
        {
            OnBtnSelectClick();
        }
    }

    public override void OnSelectChange(int index)
    {
        base.OnSelectChange(index);

        // Each cell gets the same index and compares it with its own, so exactly one cell shows
        // the highlight.
        bool isActive = index == Index;
        picSelect.gameObject.SetActive(isActive);
    }

    private void OnBtnSelectClick()
    {
        OnSelect(Index);
    }
}
