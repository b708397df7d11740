using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 词语详情: a phrase, its meaning and its characters.
/// </summary>
public class UIWordInfoView : UIView<UIWordInfoView, UICtl_WordInfoView>
{
    [UIItem("lblPhrase")]
    private Text lblPhrase;
    [UIItem("lblMeaning")]
    private Text lblMeaning;
    [UIItem("Content")]
    private Transform content;
    [UIItem("btnClose")]
    private Button btnClose;

    private UIMultiplexList<UIItemWordInfo, string> _multiplexList;

    protected override void InitView()
    {
        base.InitView();
        _multiplexList = new UIMultiplexList<UIItemWordInfo, string>(content);
        GameTool.SetBtnFunc(btnClose, OnBtnCloseClick);
    }

    public void RefreshView(ThesaurusDataItem dataItem)
    {
        lblPhrase.text = dataItem.DataTemp.Word;
        lblMeaning.text = dataItem.DataTemp.Meaning;
        _multiplexList.OnRefreshList(dataItem.ListWord.ToArray());
    }

    private void OnBtnCloseClick()
    {
        SingleBase<UIManager>.getInstance.DoClose<UIWordInfoView>();
    }
}
