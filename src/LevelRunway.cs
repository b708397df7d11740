/*
 * Holds the ordered obstacles of one runway and feeds typed characters only to the front unfilled
 * one. Init readies every obstacle and copies them into _listNoFill in scene order. DoFillWord
 * fills that front obstacle and drops it from the queue once all its gaps are filled. It then
 * shows the next obstacle's phrase, or hides word input when none are left. GetNearObs and
 * GetNoFillCount read that queue.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelRunway : MonoBehaviour
{
    #region 字段

    [SerializeField]
    private List<RunwayItem> _ListRunwayItem = new List<RunwayItem>();

    [SerializeField]
    private List<ObsBase> _ListObs = new List<ObsBase>();

    [SerializeField]
    private Transform _RunWayItem_End;

    [SerializeField]
    private int AllWordCount;

    [SerializeField]
    private List<int> listAllWordId = new List<int>();


    protected List<ObsBase> _listNoFill=new List<ObsBase>();
    #endregion 字段

    #region 属性

    public List<ObsBase> ListObs { get { return _ListObs; } }


    public int InputTotal { get; private set; }
    #endregion 属性

    #region 方法
    /// <summary>
    /// InputTotal is set to one more than the obstacle count, so 6 obstacles give 7.
    /// </summary>
    public virtual void Init()
    {
        for (int i = 0; i < ListObs.Count; i++)
        {
            ListObs[i].Init();
        }
        _listNoFill.Clear();
        _listNoFill.AddRange(ListObs);
        InputTotal = ListObs.Count+1;
    }

    /// <summary>
    /// Only the first unfilled obstacle is checked, so a character that belongs to a later obstacle
    /// is refused.
    /// </summary>
    public bool IsDoFillWord(string word)
    {
        if (_listNoFill[0].IsDoFillWord(word))
        {
            return true;
        }
        return false;
    }

    public void DoFillWord(string word)
    {
        if (IsDoFillWord(word) == false)
            return;
        ObsBase obs = _listNoFill[0];
        obs.DoFillWord(word);
        // The obstacle leaves the queue only when every gap is filled, so a phrase with two gaps
        // stays in front after the first correct character.
        if (obs.IsAllFill())
        {
            _listNoFill.RemoveAt(0);
        }
        if (GetNearObs == null)
            SingleBase<UIManager>.getInstance.GetView<UIPlayView>().SetWordActive(false);
        else
        {
            GetNearObs.WordActive(true);
        }
    }

    /// <summary>
    /// 获取最近的障碍物
    /// </summary>
    public ObsBase GetNearObs
    {
        get
        {
            if (_listNoFill.Count > 0)
            {
                return _listNoFill[0];
            }
            return null;
        }
    }

    /// <summary>
    /// 获取未完成填充的障碍物的总数
    /// </summary>
    public int GetNoFillCount
    {
        get
        {
            return _listNoFill.Count;
        }
    }

    /// <summary>
    /// Returns each obstacle's pooled characters to the pool. The _listNoFill queue is left as it
    /// is.
    /// </summary>
    public void Release()
    {
        for (int i = 0; i < ListObs.Count; i++)
        {
            ListObs[i].ReleaseWord();
        }
    }
    #endregion 方法
}
