/*
 * Pops a tip in from zero to full scale over 0.3 s and sets its text at once. The gold icon
 * appears only once its atlas has loaded, and other tip types keep their icon.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TipItem : MonoBehaviour
{
    public Text lblText;
    public Image picIcon;

    public async void ShowTip(string text, TipType type)
    {
        transform.localScale = Vector3.zero;
        transform.DOScale(1, 0.3f);
        lblText.text = text;
        switch (type)
        {
            case TipType.Gold:
                UnityEngine.U2D.SpriteAtlas atlasGameIcon = await ResourcesManager.GetSpriteAtlas("Atlas_GameIcon");
                picIcon.sprite = atlasGameIcon.GetSprite("gold");
                break;
            default:
                break;
        }
    }
}
