/*
 * A cell that shows one string as its word label.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIItemWordInfo : UIMultiplexItemBase<string>
{
    [UIItem("lblWord")]
    private Text lblWord;
    protected override void OnRefresh()
    {
        lblWord.text = ItemData;
    }
}
