/*
 * Plays the coin-fly effect. ShowTween splits an amount into coins, samples a quadratic Bézier
 * curve from start to end, and gives one GoldTweenData per coin to a multiplex list of
 * UIItemGoldtween items, which move along the path. Each coin's completion reaches OnCallBack,
 * which passes the coin's value to the caller and closes the view once showCount coins have
 * landed. Both StopTween and every new ShowTween reset the counters and kill the item tweens still
 * running.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Per-coin payload. ShowTween uses the path constructor, and StartPos and EndPos are set only by
/// the other constructor.
/// </summary>
public class GoldTweenData
{
    public int Gold;

    public Vector3[] Path;

    public Vector3 StartPos;

    public Vector3 EndPos;

    public System.Action<int> CallBack;

    public GoldTweenData(int gold,Vector3[] path,System.Action<int> callBack)
    {
        Gold = gold;
        Path = path;
        CallBack = callBack;
    }

    public GoldTweenData(int gold, Vector3 startPos, Vector3 endPos, System.Action<int> callBack)
    {
        Gold = gold;
        StartPos = startPos;
        EndPos = endPos;
        CallBack = callBack;
    }
}

public class UIGoldTweenView : UIView<UIGoldTweenView, UICtl_GoldTweenView>
{
    /// <summary>
    /// 飘字显示数量
    /// </summary>
    [SerializeField]
    private int _ShowGoldCount = 10;

    /// <summary>
    /// 飘字滑动到目标地点坐标时使用的平滑度值
    /// </summary>
    [SerializeField]
    private int _Smooth = 10;

    private UIMultiplexList<UIItemGoldtween, GoldTweenData> _multiplexList;
    protected override void InitView()
    {
        base.InitView();
        _multiplexList = new UIMultiplexList<UIItemGoldtween, GoldTweenData>(transform);
    }

    private void InitParams()
    {
        completeCount = 0;
        showCount = 0;
        viewCallBack = null;
        for (int i = 0; i < _multiplexList.ListItem.Count; i++)
        {
            // Killing the item tweens stops their OnComplete from firing, so leftover coins from
            // an earlier show cannot raise completeCount.
            _multiplexList.ListItem[i].transform.DOKill();
        }
    }

    /// <summary>
    /// Coins landed in the current show. OnCallBack compares it with showCount.
    /// </summary>
    private int completeCount = 0;

    /// <summary>
    /// 最终显示多少个
    /// </summary>
    private int showCount;

    //视图回调给外部
    private System.Action<int> viewCallBack = null;

    /// <summary>
    /// 展示飘字效果
    /// </summary>
    /// <param name="addGold">添加金币</param>
    /// <param name="startPos">开始点</param>
    /// <param name="endPos">结束点</param>
    /// <param name="callBack">结束回调</param>
    public void ShowTween(int addGold,Vector3 startPos,Vector3 endPos, System.Action<int> callBack)
    {
        InitParams();
        viewCallBack = callBack;

        int delta = 0;
        // Example: addGold 25 with _ShowGoldCount 10 gives 10 coins of 2 each by integer division.
        // addGold 7, zero or a negative value gives a single coin carrying the whole amount.
        if(addGold >= 10)
        {
            showCount= _ShowGoldCount;

            delta =  addGold / showCount;
        }
        else
        {
            showCount = 1;
            delta = addGold;
        }

        GoldTweenData[] dataTweens = new GoldTweenData[showCount];

        #region 贝塞尔飘动值
        Vector3[] paths = new Vector3[3];
        // 起始点
        paths[0] = startPos;
        // 终点
        paths[2] = endPos;
        // 中间点，在两点中间向左偏移
        Vector3 direction =  (endPos - startPos).normalized;
        float distance = Vector3.Distance(startPos, endPos);
        // The control point sits halfway along the straight line, shifted two units toward
        // negative x, which bends the curve to one side.
        paths[1] = direction * (distance  * 0.5f) + startPos + Vector3.left*2;

        float maxNumber = _Smooth;

        List<Vector3> points = new List<Vector3>();
        //贝塞尔飘动计算
        for (int i = 0; i <= _Smooth; i++)
        {
            points.Add(GetBezierPath(paths, i, maxNumber)[0]);
        }
        #endregion

        for (int i = 0; i < showCount; i++)
        {
            int val = delta;
            if (addGold  < val)
            {
                val -= addGold;//减去多余的金币
            }

            dataTweens[i] = new GoldTweenData(val, points.ToArray(), OnCallBack);
        }
        _multiplexList.OnRefreshList(dataTweens);
    }

    private void OnCallBack(int gold)
    {
        completeCount++;
        viewCallBack?.Invoke(gold);
        // The IsOpen check stops the view from being closed again after StopTween or an outside
        // close.
        if (completeCount == showCount &&IsOpen)
        {
            SingleBase<UIManager>.getInstance.DoClose<UIGoldTweenView>();
        }
    }
    /// <summary>
    /// 贝塞尔曲线计算
    /// </summary>
    private Vector3[] GetBezierPath(Vector3[] array, int pointNumber, float maxNumber)
    {
        // Recursive Bézier evaluation: each level lerps neighbouring points at t = pointNumber /
        // maxNumber and drops one point, until one remains. Three control points take two levels.
        if (array.Length == 1)
        {
            return array;
        }
        Vector3[] newArray = new Vector3[array.Length - 1];
        for (int i = 0; i < newArray.Length; i++)
        {
            newArray[i] = Vector3.Lerp(array[i], array[i + 1], pointNumber / maxNumber);
        }
        return GetBezierPath(newArray, pointNumber, maxNumber);
    }

    /// <summary>
    /// 强制停止
    /// </summary>
    public void StopTween()
    {
        // Clears the callback and counters before closing, so no coin reports gold afterwards.
        InitParams();
        if(IsOpen)
        {
            SingleBase<UIManager>.getInstance.DoClose<UIGoldTweenView>();
        }
    }
}
