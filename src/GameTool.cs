/*
 * Static helpers and extension methods shared across the game for number and time formatting,
 * string and vector conversion, weighted random picks and small Unity chores. Gold values are
 * shortened by repeated division by 1000 with a suffix table. The server-time request and the
 * NavMeshAgent arrival check run as coroutines handed to TaskManager, and a static flag keeps a
 * single server-time request in flight.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public static class GameTool
{
    #region 金币
    /// <summary>
    /// 单位缩写字典
    /// </summary>
    private static Dictionary<int, string> dicUnitAbbreviate = new Dictionary<int, string>
    {
        {1,"K"},
        {2,"M"},
        {3,"B"},
        {4,"T"},
        {5,"aa"},
        {6,"ab"},
        {7,"ac"},
        {8,"ad"},
        {9,"ae"},
        {10,"af"},
        {11,"ag"},
        {12,"ah"},
        {13,"ai"},
        {14,"aj"},
        {15,"ak"},
        {16,"al"},
        {17,"am"},
        {18,"an"},
        {19,"ao"},
        {20,"ap"},
        {21,"aq"},
        {22,"ar"},
        {23,"as"},
        {24,"at"},
        {25,"au"},
        {26,"av"},
        {27,"aw"},
        {28,"ax"},
        {29,"ay"},
        {30,"az"},
        {31,"ba"},
        {32,"bb"},
        {33,"bc"},
        {34,"bd"},
        {35,"be"},
        {36,"bf"},
        {37,"bg"},
        {38,"bh"},
        {39,"bi"},
        {40,"bj"},
        {41,"bk"},
        {42,"bl"},
        {43,"bm"},
        {44,"bn"},
        {45,"bo"},
        {46,"bp"},
        {47,"bq"},
        {48,"br"},
        {49,"bs"},
        {50,"bt"},
        {51,"bu"},
        {52,"bv"},
        {53,"bw"},
        {54,"bx"},
        {55,"by"},
        {56,"bz"},
        {57,"ca"},
        {58,"cb"},
        {59,"cc"},
        {60,"cd"},
    };
    #endregion

    /// <summary>
    /// Transform.Find returns null for a missing child, so GetComponent then throws; n may be a
    /// slash-separated path below transform.
    /// </summary>
    public static T FindObj<T>(this Transform transform, string n)
    {
        return transform.Find(n).GetComponent<T>();
    }

    #region 金币
    /// <summary>
    /// 金币值转换为字符串
    /// </summary>
    public static string GoldToString(this int gold)
    {
        string str = "";
        int context = 0;
        // context counts the divisions by 1000 and picks the suffix: 1500 gives 1.5 with context 1
        // (K). An int tops out near 2.1 billion, so context never exceeds 3 (B) here.
        double newGold = UnitConversion(gold, ref context);
        if (context > 0)
        {
            //90万需要将9返回回去
            //90.5万
            double num = Math.Floor(newGold);
            // Three whole digits print without decimals (905,000 gives 905K), one digit keeps two
            // decimals (1500 gives 1.50K) and two digits keep one (12,340 gives 12.3K). Rounding
            // happens after the case is chosen, so 99,960 prints as 100.0K.
            if (num.ToString().Length >= 3)
            {
                str = string.Format("{0}{1}", num.ToString(), dicUnitAbbreviate[context]);
            }
            else
            {
                switch (num.ToString().Length)
                {
                    case 1:
                        str = string.Format("{0}{1}", newGold.ToString("0.00"), dicUnitAbbreviate[context]);
                        break;
                    case 2:
                        str = string.Format("{0}{1}", newGold.ToString("0.0"), dicUnitAbbreviate[context]);
                        break;
                }
            }
        }
        else
        {
            str = newGold.ToString("0");
        }
        return str;
    }

    /// <summary>
    /// 单位转换
    /// </summary>
    private static double UnitConversion(double value, ref int count)
    {
        if (value >= 1000)
        {
            count++;
            value /= 1000;
            value = UnitConversion(value, ref count);
        }
        return value;
    }
    #endregion

    #region 获取时间
    /// <summary>
    /// True while a request is in flight; calls to GetServetTime made meanwhile are ignored and
    /// their callbacks never run.
    /// </summary>
    private static bool isGetServerTiming = false;
    public static void GetServetTime(Action<bool, DateTime> callBack)
    {
        if (!isGetServerTiming)
        {
            isGetServerTiming = true;
            TaskManager.CreateTask(GetSeverTime(callBack), true);
        }
    }

    static IEnumerator GetSeverTime(Action<bool, DateTime> callBack)
    {
        string url = @"https://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=1";
        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {
            //有的链接下载需要一些时间，用下面这句设置超时时间
            www.timeout = 2;
            yield return www.SendWebRequest();

            // Cleared before any checks, so a failed or timed-out request also lets the next call
            // start a new one.
            isGetServerTiming = false;
            //如果有任何网络问题或是HTTP错误则回传
            if (www.error != null || www.isNetworkError || www.isHttpError)
            {
                callBack?.Invoke(false, DateTime.Now);
                yield break;
            }

            if (www.isDone && www.downloadHandler != null)
            {
                // The first two characters of the response are skipped and the rest is parsed as
                // milliseconds since the Unix epoch. Text that is too short or not numeric fails
                // like a network error.
                string strTime = www.downloadHandler.text;
                if (strTime.Length < 2 || !double.TryParse(strTime.Substring(2), NumberStyles.Float, CultureInfo.InvariantCulture, out double milliseconds))
                {
                    callBack?.Invoke(false, DateTime.Now);
                    yield break;
                }
                DateTime nowTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddMilliseconds(milliseconds);

                // Converts the local-converted epoch to UTC, then applies the device's
                // UTC-to-local offset, which gives the device's local time.
                DateTime returnTime = nowTime.ToUniversalTime();
                DateTime utc = DateTime.UtcNow;
                DateTime now = DateTime.Now;
                // t is UTC minus local time, e.g. −8 hours on a device at UTC+8, so subtracting it
                // adds those 8 hours.
                TimeSpan t = utc - now;
                DateTime endTime = returnTime - t;

                callBack(true, endTime);
            }
        }
    }
    #endregion

    #region 设置按钮绑定事件
    public static Button SetBtnFunc(this Button btn, Action events)
    {
        // Removing existing listeners first makes a repeat call replace the action instead of
        // adding a second; the click sound plays before events runs, and the button is returned
        // for chaining.
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            SingleBase<SoundManager>.getInstance.PlaySound(SoundName.ButtonClick);
            events();
        });
        return btn;
    }
    #endregion

    #region 世界坐标转换为UI坐标
    public static Vector3 WorldToUI(this Vector3 woldPos)
    {
        //UI界面有个根结点CanvaRoot=SceneCamera.ScreenPointToRay(UI人物头像在三位场景中的位置)，所以根据SceneCamera的方位计算出UI人物头像的位置并赋值
        Vector3 pox = SingletonMono<GameManager>.Instance.MainCamera.WorldToScreenPoint(woldPos);
        Vector3 uiWorldToScreenPoint = SingleBase<UIManager>.getInstance.UICamera.ScreenToWorldPoint(pox);
        uiWorldToScreenPoint.z = SingleBase<UIManager>.getInstance.ViewCanvaas.planeDistance;
        return uiWorldToScreenPoint;
    }
    #endregion

    #region Hex 颜色转换
    /// <summary>
    /// Expects at least eight hex digits in RRGGBBAA order with no leading '#'; six digits throw at
    /// the alpha substring. Example: FF000080 gives red 1, green 0, blue 0, alpha 128/255 ≈ 0.5.
    /// </summary>
    public static Color HexToColor(string hex)
    {
        byte br = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte bg = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte bb = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        byte ba = byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
        float r = br / 255f;
        float g = bg / 255f;
        float b = bb / 255f;
        float a = ba / 255f;
        return new Color(r, g, b, a);
    }
    #endregion

    #region 绑定NavMeshAgent的回调
    public static void SetCallBack(this UnityEngine.AI.NavMeshAgent nav, Transform trans, Action callBack)
    {
        TaskManager.CreateTask(YieldCheckNavCallBack(nav, trans, callBack), true);
    }

    static IEnumerator YieldCheckNavCallBack(this UnityEngine.AI.NavMeshAgent nav, Transform trans, Action callBack)
    {
        // Only the XZ gap between the agent's destination and trans counts, so height never delays
        // the callback; destination is re-read every frame, and callBack fires once the gap drops
        // to 0.05 or less.
        float distance = Vector3.Distance(new Vector3(nav.destination.x, 0, nav.destination.z), new Vector3(trans.position.x, 0, trans.position.z));
        while (distance > 0.05f)
        {
            distance = Vector3.Distance(new Vector3(nav.destination.x, 0, nav.destination.z), new Vector3(trans.position.x, 0, trans.position.z));
            yield return null;
        }

        callBack?.Invoke();
    }
    #endregion

    #region 初始化坐标信息
    /// <summary>
    /// 初始化坐标信息
    /// </summary>
    public static void InitTrans(this Transform t)
    {
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
    }
    #endregion

    #region 相机可视范围
    public static Vector3[] GetCameraFovPositionByDistance(this Camera cam, float distance, Transform cameraTrans)
    {
        // Corners of the view rectangle at distance along cameraTrans.forward, in order top-left,
        // top-right, bottom-left, bottom-right; the pose comes from cameraTrans, field of view and
        // aspect from cam.
        Vector3[] points = new Vector3[4];

        float vHalfAngleInRadian = (cam.fieldOfView / 2.0f) * Mathf.Deg2Rad;

        // height and width are half extents: fieldOfView 60, distance 10 and aspect 16/9 give
        // height 10 × tan 30° ≈ 5.77 and width ≈ 10.26.
        float height = distance * Mathf.Tan(vHalfAngleInRadian);
        float width = height * cam.aspect;

        Transform camTransform = cameraTrans;
        points[0] = camTransform.position - camTransform.right * width;
        points[0] += camTransform.up * height;
        points[0] += camTransform.forward * distance;

        points[1] = camTransform.position + camTransform.right * width;
        points[1] += camTransform.up * height;
        points[1] += camTransform.forward * distance;

        points[2] = camTransform.position - camTransform.right * width;
        points[2] -= camTransform.up * height;
        points[2] += camTransform.forward * distance;

        points[3] = camTransform.position + camTransform.right * width;
        points[3] -= camTransform.up * height;
        points[3] += camTransform.forward * distance;

        return points;
    }

    /// <summary>
    /// 指定的数组是否在相机视线范围内
    /// </summary>
    public static bool IsVisible(Camera camera, Vector3[] worldPositions)
    {
        Matrix4x4 cullingMatrix = camera.cullingMatrix;
        foreach (Vector3 item in worldPositions)
        {
            Vector4 point = (Vector4)item;
            point.w = 1f;
            // w is set to 1 so the matrix's translation applies; the clip-space point is inside
            // the frustum when x, y and z all lie strictly between −w and w, the first such point
            // returns true, and an empty array returns false.
            Vector4 clipPoint = cullingMatrix * point;
            if (clipPoint.w > clipPoint.x && -clipPoint.w < clipPoint.x &&
                clipPoint.w > clipPoint.y && -clipPoint.w < clipPoint.y &&
                clipPoint.w > clipPoint.z && -clipPoint.w < clipPoint.z)
            {
                return true;
            }
        }
        return false;
    }
    #endregion

    public static string Vector3ToString(this Vector3 from)
    {
        // Rounded to two decimals and written with a point, so StringToVector3's comma split holds
        // under any culture.
        string x = ((float)Math.Round(from.x, 2)).ToString(CultureInfo.InvariantCulture);
        string y = ((float)Math.Round(from.y, 2)).ToString(CultureInfo.InvariantCulture);
        string z = ((float)Math.Round(from.z, 2)).ToString(CultureInfo.InvariantCulture);

        return string.Format("{0},{1},{2}", x, y, z);
    }

    public static Vector3 StringToVector3(this string from)
    {
        // Needs at least three comma-separated numbers in invariant format; extra parts are
        // ignored and fewer throw. Round trip: (1.234, −0.5, 3) is written as 1.23,-0.5,3 and
        // reads back as (1.23, −0.5, 3).
        string[] strings = from.Split(new char[] { ',' });
        return new Vector3(float.Parse(strings[0], CultureInfo.InvariantCulture), float.Parse(strings[1], CultureInfo.InvariantCulture), float.Parse(strings[2], CultureInfo.InvariantCulture));
    }

    public static string PointNameFirst(this string pointName, bool isLevel)
    {
        if (isLevel)
            return pointName.ToString() + "_First_Level";
        else
            return pointName.ToString() + "_First";
    }

    public static float AngleSigned(Vector3 v1, Vector3 v2, Vector3 n)
    {
        // Signed angle from v1 to v2 in degrees, from −180 to 180, positive when Cross(v1, v2)
        // points along n. Example: v1 right, v2 forward, n up gives Cross (0, −1, 0), so atan2(−1,
        // 0) = −90. n should be unit length, since its length scales only the first atan2
        // argument.
        return Mathf.Atan2(Vector3.Dot(n, Vector3.Cross(v1, v2)), Vector3.Dot(v1, v2)) * Mathf.Rad2Deg;


    }

    #region 分割功能
    /// <summary>
    /// 分割道具数量
    /// </summary>
    public static void SplitListInfo(string info, char sep, out List<int> list)
    {
        list = new List<int>();
        int result = 0;
        string[] datas = info.Split(sep);
        for (int i = 0; i < datas.Length; i++)
        {
            // Empty and non-integer pieces are skipped silently, so 1,,x,3 split on ',' gives [1,
            // 3].
            if (!string.IsNullOrEmpty(datas[i]))
            {
                if (int.TryParse(datas[i], out result))
                {
                    list.Add(result);
                }
            }
        }
    }

    /// <summary>
    /// 分割道具数量
    /// </summary>
    public static void SplitDicInfo(string infoKey, string infoValue, char sepKey, char sepValue, out Dictionary<int, int> dic)
    {
        dic = new Dictionary<int, int>();
        int id = 0;
        int count = 0;
        // If the value list is shorter than the key list, the index throws.
        string[] datasKey = infoKey.Split(sepKey);
        string[] datasValue = infoValue.Split(sepValue);
        for (int i = 0; i < datasKey.Length; i++)
        {
            if (!string.IsNullOrEmpty(datasKey[i]))
            {
                // A key is stored only when it and the value at the same index both parse; a
                // repeated key keeps the later count. Example: keys 1|2 with values 10|20 give
                // {1:10, 2:20}.
                if (int.TryParse(datasKey[i], out id) && int.TryParse(datasValue[i], out count))
                {
                    dic[id] = count;
                }
            }
        }
    }
    #endregion

    #region 根据权重索引随机数
    /// <summary>
    /// 根据权重索引随机id
    /// </summary>
    public static List<int> GetRandomIdByWeight(List<int> listId, List<int> listWeight, int count, bool canRepeat)
    {
        // Returns null when listId is null, the lists differ in length, count is zero or less, or
        // count exceeds the number of ids.
        if (listId == null || listId.Count != listWeight.Count || listId.Count < count || count <= 0) return null;
        List<int> listResult = new List<int>();
        //权重总和
        int totalWeight = 0;

        //复制一个权重id 用于随机抽取 一个id 代表一次权重
        //1号权重为1   2号权重为3   总共为4
        //多次随机的概念为  1 2 3 4 中取一个数
        List<int> randomList = new List<int>();
        int weight = 0;
        for (int i = 0; i < listWeight.Count; i++)
        {
            weight = listWeight[i];
            totalWeight += weight;
            // Each id enters the pool once per unit of weight: ids [5, 7] with weights [1, 3] give
            // [5, 7, 7, 7], so 7 is drawn three times in four; a weight of zero adds nothing.
            for (int j = 0; j < weight; j++)
            {
                randomList.Add(listId[i]);
            }
        }

        // Reseeds Unity's shared generator from the clock, which also resets the sequence every
        // other UnityEngine.Random caller sees.
        UnityEngine.Random.InitState((int)DateTime.Now.Ticks);
        int n = 0;
        for (int i = 0; i < count; i++)
        {
            //取得随机数
            n = UnityEngine.Random.Range(0, randomList.Count);
            int id = randomList[n];
            listResult.Add(id);
            if (canRepeat == false)
            {
                // Without repeats every copy of the drawn id leaves the pool; drawing 7 above
                // leaves [5].
                randomList.RemoveAll(o => o == id);
            }
        }
        return listResult;

    }
    private static int GetRandomSeed()
    {
        byte[] bytes = new byte[4];
        System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider();
        rng.GetBytes(bytes);
        return BitConverter.ToInt32(bytes, 0);
    }
    #endregion

    /// <summary>
    /// 时间系转字符串
    /// </summary>
    public static string TimeToString(this int time)
    {
        // time is whole seconds. One day or more shows only whole days with 天 (90,000 gives 1天),
        // one hour or more shows hh:mm:ss (3725 gives 01:02:05), anything shorter mm:ss (125 gives
        // 02:05).
        TimeSpan span = new TimeSpan(0, 0, time);
        string str;
        if (span.TotalDays >= 1)
        {
            str = string.Format("{0}天", span.Days);
        }
        else if (span.TotalHours >= 1)
        {
            str = span.ToString("hh':'mm':'ss");
        }
        else
        {
            str = span.ToString("mm':'ss");
        }
        return str;
    }

    /// <summary>
    /// 获得类中的所有字段（会获得所有的字段,存到listInfo中）
    /// A null listInfo gets a new dictionary, which is returned.
    /// </summary>
    public static Dictionary<string, System.Reflection.FieldInfo> GetAllFieldInfo(Type type, Dictionary<string, System.Reflection.FieldInfo> listInfo)
    {
        if (listInfo == null)
        {
            listInfo = new Dictionary<string, System.Reflection.FieldInfo>();
        }
        // These flags skip private fields declared on base types, so the method recurses up
        // BaseType to collect them.
        foreach (var item in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public))
        {
            // Base types are visited after the derived type, so when two levels declare a field of
            // the same name, the base type's FieldInfo is kept.
            listInfo[item.Name] = item;
        }
        if (type.BaseType != null)
            GetAllFieldInfo(type.BaseType, listInfo);
        return listInfo;
    }

    /// <summary>
    /// 权重算法
    /// </summary>
    /// <param name="dicWeight">权重</param>
    /// <param name="count">随机总数</param>
    /// <param name="isReset">抽选后是否重制</param>
    public static Dictionary<K, int> GetListByWeight<K>(Dictionary<K, int> dicWeight, int count, bool isReset)
    {
        // Picking without reset removes keys, so a copy protects the caller's dictionary; with
        // isReset true nothing is removed and the caller's dictionary is only read.
        if (!isReset) dicWeight = new Dictionary<K, int>(dicWeight);
        Dictionary<K, int> returnDic = new Dictionary<K, int>();
        //复制一个权重id 用于随机抽取 一个id 代表一次权重
        //1号权重为1   2号权重为3   总共为4
        //多次随机的概念为  1 2 3 4 中取一个数
        int totalWeight = CalculateWeight(dicWeight);
        float value = 0;
        int random = 0;
        for (int i = 0; i < count; i++)
        {
            // random lies in [0, totalWeight) and selects the first key whose running total
            // exceeds it: {A:1, B:3} maps 0 to A and 1 to 3 to B.
            random = UnityEngine.Random.Range(0, totalWeight);
            value = 0;
            foreach (var item in dicWeight)
            {
                value += item.Value;
                if (random < value)
                {
                    if (!returnDic.ContainsKey(item.Key))
                    {
                        returnDic[item.Key] = 0;
                    }
                    returnDic[item.Key]++;
                    //抽取后是否重制
                    if (isReset) break;
                    //抽取后即排除
                    dicWeight.Remove(item.Key);
                    // break must follow the Remove, since continuing a foreach over a dictionary
                    // just changed throws. Once all keys are gone totalWeight is 0,
                    // Random.Range(0, 0) returns 0 and the empty loop picks nothing, so remaining
                    // draws add nothing.
                    totalWeight = CalculateWeight(dicWeight);
                    break;
                }
            }
        }
        return returnDic;
    }
    /// <summary>
    /// 计算总权重
    /// </summary>
    /// <param name="dicWeight">需计算的权重</param>
    private static int CalculateWeight<T>(Dictionary<T, int> dicWeight)
    {
        int totalWeight = 0;
        foreach (var item in dicWeight)
        {
            totalWeight += item.Value;
        }
        return totalWeight;
    }

    public static void PlayNumberRollTween(float oldValue, int newValue, float time, Text lblText = null)
    {
    }
}
