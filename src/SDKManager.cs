/*
 * Routes ad requests and analytics events to the SDK utility singleton. Each ad request logs an
 * AD_<trigger>_click event, then _success or _fail from the SDK's result, and the caller's
 * callback runs only on success. Trigger names are the ADTrigger enum names, so InsertVideo is
 * sent as InsertVideo and logged as AD_InsertVideo_click.
 */
using System.Collections.Generic;
using UnityEngine;

public static class SDKManager
{
    /// <summary>
    /// Reused for every parameterised event and cleared at the start of each LogEvent call, so its
    /// contents describe only the latest event.
    /// </summary>
    static Dictionary<string, string> dicValue = new Dictionary<string, string>();
    static Dictionary<string, object> dicFBValue = new Dictionary<string, object>();


    public static void Init()
    {
    }

    /// <summary>
    /// ShowVideo logs the click.
    /// </summary>
    public static void ShowInsertVideo()
    {
        ShowVideo(ADTrigger.InsertVideo);
    }

    public static void ShowVideo(ADTrigger aDTrigger, System.Action VideoCallBack = null)
    {
        OnAdLogEvent(aDTrigger, ADEvent.Click);
        LorbetraSdkUtil.GetInstance().CreateAd(GetTriggerName(aDTrigger), (result) =>
        {
            if (result)
            {
                OnAdLogEvent(aDTrigger, ADEvent.Success);
                VideoCallBack?.Invoke();
            }
            else
            {
                OnAdLogEvent(aDTrigger, ADEvent.Fail);
            }
        });
    }

    static void OnAdLogEvent(ADTrigger adTrigger, ADEvent adEvent)
    {
        switch (adEvent)
        {
            case ADEvent.Click:
                LogEvent(GetTriggerPointName(adTrigger) + "_click");
                break;
            case ADEvent.Fail:
                LogEvent(GetTriggerPointName(adTrigger) + "_fail");
                break;
            case ADEvent.Success:
                LogEvent(GetTriggerPointName(adTrigger) + "_success");
                break;
            default:
                break;
        }
    }

    public static void ShowBanner(bool isShow = true)
    {
    }

    /// <summary>
    /// 查询广告是否可以用
    /// </summary>
    public static bool IsEnabledAd(ADTrigger aDTrigger)
    {
        // Passes the trigger name to the SDK's IsEnabledAd and returns its answer.
        return LorbetraSdkUtil.GetInstance().IsEnabledAd(GetTriggerName(aDTrigger));
    }

    public static void LogEvent(string pointName, string value = "")
    {
        // pointName and value are joined only for the Unity console; the SDK receives them as
        // separate arguments.
        Debug.Log(pointName + value);
        LorbetraSdkUtil.GetInstance().LogEvent(pointName, value);
    }

    public static void LogEvent(string pointName, params LogEventParams[] value)
    {
        string realValue = "";
        for (int i = 0; i < value.Length; i++)
        {
            realValue += string.Format("Param-{0}: Key = {1},Value = {2}", i + 1, value[i].Key, value[i].Value);
        }


        dicValue.Clear();
        for (int i = 0; i < value.Length; i++)
        {
            // A key repeated in value keeps its last Value.
            dicValue[value[i].Key] = value[i].Value;
        }

        dicFBValue.Clear();
        for (int i = 0; i < value.Length; i++)
        {
            dicFBValue[value[i].Key] = value[i].Value;
        }

        LorbetraSdkUtil.GetInstance().LogEvent(pointName, dicValue);
    }

    public static string GetTriggerPointName(ADTrigger aDTrigger)
    {
        return "AD_" + aDTrigger.ToString();
    }

    public static string GetTriggerName(ADTrigger adTrigger)
    {
        return adTrigger.ToString();
    }
}

/// <summary>
/// A key/value pair for LogEvent whose setters are private, so both parts are fixed at
/// construction; Value defaults to an empty string.
/// </summary>
public class LogEventParams
{
    string key;
    string value;

    public string Key
    {
        get
        {
            return key;
        }

        private set
        {
            key = value;
        }
    }

    public string Value
    {
        get
        {
            return value;
        }

        private set
        {
            this.value = value;
        }
    }

    public LogEventParams(string key, string value = "")
    {
        Key = key;
        Value = value;
    }

}
