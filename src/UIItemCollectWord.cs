/*
 * A cell holding a thesaurus id. Refresh looks up the entry and shows its word, and a click opens
 * the word info view and passes the entry to it once the open completes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIItemCollectWord : UIMultiplexItemBase<int>
{
    [UIItem("picSelectBg")]
    private Image picSelectBg;
    [UIItem("lblWord")]
    private Text lblWord;
    [UIItem("btnClick")]
    private Button btnClick;

    private ThesaurusDataItem _dataItem;
    protected override void InitView()
    {
        base.InitView();
        GameTool.SetBtnFunc(btnClick,OnBtnClick);
    }

    protected override void OnRefresh()
    {
        _dataItem = DataModuleManger.GetDataModule<ThesaurusDataModule>().GetData(ItemData);
        lblWord.text = _dataItem.DataTemp.Word;
    }

    private async void OnBtnClick()
    {
        // If the cell is refreshed while the view is opening, the entry held at that later moment
        // is the one passed.
        var wordInfoView = await SingleBase<UIManager>.getInstance.DoOpen<UIWordInfoView>();
        wordInfoView.RefreshView(_dataItem);
    }
}
