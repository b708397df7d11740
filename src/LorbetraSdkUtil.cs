/*
 * Bridges C# to methods on the Android activity for rewarded ads, ad availability checks and event
 * logging. GetInstance lazily creates a persistent GameObject named CALLBACK_OBJ to host the
 * component. CreateAd stores the caller's callback under the ad position name. It then passes
 * CALLBACK_OBJ and "OnAdCallback" to Java, so results come back to OnAdCallback as "position|code"
 * strings. Each Java call goes through UnityPlayer.currentActivity, and exceptions are caught and
 * logged.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class LorbetraSdkUtil : MonoBehaviour
{
    static LorbetraSdkUtil instance;
    /// <summary>
    /// The created GameObject gets this name, and the same string is passed to Java as the callback
    /// target.
    /// </summary>
    public const string CALLBACK_OBJ = "LorbetraSdkUtil";

    //广告激励回调
    private Dictionary<string, Action<bool>> callbackMap = new Dictionary<string, Action<bool>>();

    public static LorbetraSdkUtil GetInstance()
    {
        if (instance == null)
        {
            // AddComponent runs Awake at once, which sets instance, so this call returns the new
            // component.
            new GameObject(CALLBACK_OBJ).AddComponent<LorbetraSdkUtil>();
        }

        return instance;
    }

    private void Awake()
    {
        GameObject.DontDestroyOnLoad(this.gameObject);
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    public void OnAdCallback(string positionAdResult)
    {
        // For "reward|0" the position is "reward" and the code is "0", which reports success.
        // "reward|1" reports failure, and "reward" with no separator counts as code "0" and
        // reports success.
        string[] results = positionAdResult.Split('|');
        string adPostionName = results[0];
        string code = results.Length > 1 ? results[1] : "0";
        // Results for unknown positions or null callbacks are ignored. The callback stays in the
        // map, so a later result for the same position calls it again.
        if (callbackMap.ContainsKey(adPostionName) && callbackMap[adPostionName] != null)
        {
            callbackMap[adPostionName](code == "0");
        }
    }

    /// <summary>
    /// 展示广告
    /// </summary>
    /// <param name="adPostionName"></param>
    /// <param name="callback"></param>
    public void CreateAd(string adPostionName, Action<bool> callback = null)
    {
        callbackMap[adPostionName] = callback;
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                // Showing an ad returns nothing here; the outcome arrives later through
                // OnAdCallback.
                jo.Call("unityShowAd", adPostionName, CALLBACK_OBJ, "OnAdCallback");
            }
        }
        catch (Exception e)
        {
            // Failures are logged and answered as a failed ad.
            Debug.LogError("Unity-ShowAD:" + e);
            callback?.Invoke(false);
        }

    }

    /// <summary>
    /// 检查广告是否存在
    /// </summary>
    /// <param name="adPostionName"></param>
    /// <returns></returns>
    public bool IsEnabledAd(string adPostionName)
    {
        // Stays false when the Java call throws, so a failed check reads as no ad available.
        bool hasAd = false;
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                hasAd = jo.Call<bool>("unityIsEnabledAd", adPostionName);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Unity-IsEnabledAd:" + e);
        }

        return hasAd;
    }

    /// <summary>
    /// 事件统计
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    public void LogEvent(string key, string value = "")
    {
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("unityLogEvent", key, value);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Unity-LogEvent:" + e);
        }
    }

    public void LogEvent(string key, Dictionary<string, string> dic)
    {
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                // Java supplies the map object, which is filled with put and then passed as the
                // event's second argument.
                AndroidJavaObject map = jo.Call<AndroidJavaObject>("unityLogEventMap");
                foreach(KeyValuePair<string, string> keyValuePair in dic) {
                    map.Call("put", keyValuePair.Key, keyValuePair.Value);
                }
                
                jo.Call("unityLogEvent", key, map);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Unity-LogEvent:" + e);
        }
    }
}
