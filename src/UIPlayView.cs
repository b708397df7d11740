using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏中UI: the word buttons, the input count, the prop buttons, pause, the sprint and coin
/// overlays and the run's gold.
/// </summary>
public class UIPlayView : UIView<UIPlayView, UICtl_PlayView>
{
    [UIItem("WordList")]
    private Transform wordContent;
    [UIItem("lblInputCount")]
    private Text lblInputCount;
    [UIItem("btnStop")]
    private Button btnStop;
    [UIItem("SprintEffect")]
    private Transform sprintEffect;
    [UIItem("PropGoldEffect")]
    private Transform propGoldEffect;
    [UIItem("GroupAddGold")]
    private Transform groupAddGold;
    [UIItem("picAddGold")]
    private Image picAddGold;
    [UIItem("lblAddGold")]
    private Text lblAddGold;
    [UIItem("ItemProp1")]
    private ItemProp itemProp1;
    [UIItem("ItemProp2")]
    private ItemProp itemProp2;
    [UIItem("ItemProp3")]
    private ItemProp itemProp3;

    private UIMultiplexList<UIItemWords, string> _multiplexList;
    private List<ItemProp> listItemProp;

    public Transform GroupAddGold { get { return groupAddGold; } }
    public Image PicAddGold { get { return picAddGold; } }
    public Text LblAddGold { get { return lblAddGold; } }

    protected override void InitView()
    {
        base.InitView();
        _multiplexList = new UIMultiplexList<UIItemWords, string>(wordContent);
        listItemProp = new List<ItemProp> { itemProp1, itemProp2, itemProp3 };
        GameTool.SetBtnFunc(btnStop, ViewController.OnGameStop);
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        SetWordActive(true);
        RefreshList();
        for (int i = 0; i < listItemProp.Count; i++)
        {
            listItemProp[i].RefreshNum();
        }
        lblAddGold.text = SingletonMono<LevelManager>.Instance.CurLevelItem.UserData.Gold.ToString();
        RefreshInputCount(SingletonMono<LevelManager>.Instance.InputWordCount);
    }

    /// <summary>
    /// 刷新词语按钮
    /// </summary>
    public void RefreshList()
    {
        _multiplexList.OnRefreshList(ViewController.GetWordList().ToArray());
    }

    public void RefreshInputCount(int count)
    {
        lblInputCount.text = count.ToString();
    }

    public void SetWordActive(bool isActive)
    {
        wordContent.gameObject.SetActive(isActive);
    }

    public void ShowSprintEffect(bool isShow)
    {
        sprintEffect.gameObject.SetActive(isShow);
    }

    public void ShowPropGoldEffect(bool isShow)
    {
        propGoldEffect.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// The first word button that shows word, or null.
    /// </summary>
    public UIItemWords FindItem(string word)
    {
        return _multiplexList.ListItem.Find(x => x.ItemData == word);
    }

    public ItemProp GetItemProp(int propId)
    {
        return listItemProp.Find(x => x.PropId == propId);
    }
}
