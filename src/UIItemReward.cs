/*
 * Shows one reward. It loads the icon atlas, sets the background and icon only when their sprite
 * names are given, and writes the amount after an X, so Num 5 shows X5.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIItemReward : UIItemBase
{
    [UIItem("picItemIcon")]
    private Image picItemIcon;
    [UIItem("picItemBg")]
    private Image picItemBg;
    [UIItem("lblNum")]
    private Text lblNum;

    public async void RefreshItem(RewardItemData data)
    {
        var atlas = await ResourcesManager.GetSpriteAtlas("Atlas_GameIcon");
        // An empty name leaves that image with whatever sprite it had before.
        if (!string.IsNullOrEmpty(data.BgName))
        {
            picItemBg.sprite = atlas.GetSprite(data.BgName);
        }
        if (!string.IsNullOrEmpty(data.IconName))
        {
            picItemIcon.sprite = atlas.GetSprite(data.IconName);
        }

        lblNum.text = $"X{data.Num}";
    }
}
