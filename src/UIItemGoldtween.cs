/*
 * One flying coin. On refresh it hides at the path start with a random tilt, then moves along the
 * path in 0.15 s after a delay set by its list index. It appears on the first waypoint, and on
 * completion it reports its gold and hides again.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 金币飘动对象
/// </summary>
public class UIItemGoldtween : UIMultiplexItemBase<GoldTweenData>
{
    protected override async void OnRefresh()
    {
        gameObject.SetActive(false);
        transform.position = ItemData.Path[0];
        // The int overload excludes the upper bound, so the tilt ranges from 0 to 179 degrees.
        int angle = UnityEngine.Random.Range(0, 180);
        transform.localEulerAngles = new Vector3(0, 0, angle);
        
        // The delay staggers coins by 0.1 s each, so with 10 coins the last one starts 0.9 s after
        // the first.
        transform.
            DOPath(ItemData.Path, 0.15f, PathType.Linear, PathMode.Full3D, 10, null).
            SetDelay(Index * 0.1f).
            OnWaypointChange(index =>
            {
                // The coin stays hidden through the delay and shows only once the path starts.
                if (index == 0)
                    gameObject.SetActive(true);
            }).
            OnComplete(() =>
            {
                ItemData.CallBack?.Invoke(ItemData.Gold);
                gameObject.SetActive(false);
            });
    }
}
