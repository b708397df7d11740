/*
 * One row of the collected-words screen. The tuple's first item is the level number shown as
 * "第N关", and the second is the list of thesaurus ids shown through a nested list of
 * UIItemCollectWord cells.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIItemLevelWord : UIMultiplexItemBase<(int,List<int>)>
{
    [UIItem("lblLevel")]
    private Text lblLevel;

    [UIItem("List")]
    private Transform content;

    private UIMultiplexList<UIItemCollectWord, int> _multiplexList;
    protected override void InitView()
    {
        base.InitView();
        _multiplexList = new UIMultiplexList<UIItemCollectWord, int>(content);
    }
    protected override void OnRefresh()
    {
        lblLevel.text = string.Format("第{0}关",ItemData.Item1);
        // A copy of the id list is passed to the nested list.
        _multiplexList.OnRefreshList(ItemData.Item2.ToArray());
    }
}
