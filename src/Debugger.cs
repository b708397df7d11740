using UnityEngine;

/// <summary>
/// 日志通用脚本
/// </summary>
public static class Debugger
{
    private static bool IsOpenAllLog = true;
    private static bool IsOpenAndroidLog = true;
    private static bool IsOpenIosLog = true;

    public static void Log(object message)
    {
        if (!IsOpenAllLog) return;
#if UNITY_ANDROID
        if (!IsOpenAndroidLog) return;
#endif
#if UNITY_IOS
        if (!IsOpenIosLog) return;
#endif
        Debug.Log(message);
    }
    public static void LogError(object message)
    {
        if (!IsOpenAllLog) return;
#if UNITY_ANDROID
        if (!IsOpenAndroidLog) return;
#endif
#if UNITY_IOS
        if (!IsOpenIosLog) return;
#endif
        Debug.LogError(message);
    }
    public static void LogWaring(object message)
    {
        if (!IsOpenAllLog)
        {
            return;
        }

#if UNITY_ANDROID
        if (!IsOpenAndroidLog)
        {
            return;
        }
#endif
#if UNITY_IOS
        if (!IsOpenIosLog)
        {
            return;
        }
#endif
        Debug.LogWarning(message);
    }

    public static void SetAllLog(bool isOpen)
    {
        IsOpenAllLog = isOpen;
    }

    public static void SetAndroidLog(bool isOpen)
    {
        IsOpenAndroidLog = isOpen;
    }

    public static void SetIosLog(bool isOpen)
    {
        IsOpenIosLog = isOpen;
    }

}
