/*
 * Triggers device vibration on Android. It fetches the current Unity activity and passes it, with
 * the duration t (100 by default), to the static Vibrate method of com.tool.VibrationTool.
 */
using UnityEngine;

public class VibrateManager : MonoBehaviour
{
    /// <summary>
    /// 振动效果
    /// </summary>
    /// <param name="t">持续时间</param>
    public static void Vibrate(long t = 100)
    {
        using (AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        using (AndroidJavaClass VibrationTool = new AndroidJavaClass("com.tool.VibrationTool"))
        {
            VibrationTool.CallStatic("Vibrate", currentActivity, t);
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public static void Init()
    {
    }

    /// <summary>
    /// 停止震动
    /// </summary>
    public static void End()
    {
    }
}
