/*
 * The collected-words screen. Each time it opens it builds one row per entry in
 * GameData.DicThesaurus, keyed by level with a list of word ids as the value. It sums the id
 * counts into the total label and hands the rows to a multiplex list. The close button closes it
 * through UIManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UILevelWordView : UIView<UILevelWordView, UICtl_LevelWordView>
{
    [UIItem("btnClose")]
    private Button btnClose;

    [UIItem("lblTotal")]
    private Text lblTotal;

    [UIItem("Content")]
    private Transform content;
    private UIMultiplexList<UIItemLevelWord, (int, List<int>)> multiplexList;

    private int total;
    protected override void InitView()
    {
        base.InitView();
        multiplexList = new UIMultiplexList<UIItemLevelWord, (int, List<int>)>(content);
        GameTool.SetBtnFunc(btnClose,OnBtnCloseClick);

        total = DataModuleManger.GetDataModule<ThesaurusDataModule>().GetDataCount;
    }
    protected override void OnOpen()
    {
        base.OnOpen();
        RefreshView();
    }

    private void RefreshView()
    {
        int count = 0;
        List<(int, List<int>)> dics = new List<(int, List<int>)>();
        // Rows follow the dictionary's enumeration order.
        foreach (var item in SingletonMono<GameManager>.Instance.GameData.DicThesaurus)
        {
            dics.Add((item.Key,item.Value));
            // Example: levels holding 3 and 5 ids give a total of 8. Duplicate ids in a list are
            // each counted.
            count+=item.Value.Count;
        }
        lblTotal.text = string.Format("{0}", count);
        multiplexList.OnRefreshList(dics.ToArray());
    }

    private void OnBtnCloseClick()
    {
        SingleBase<UIManager>.getInstance.DoClose<UILevelWordView>();
    }
}
