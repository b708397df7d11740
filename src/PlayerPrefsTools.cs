/*
 * Typed wrappers over Unity PlayerPrefs where the overload chosen by the value's type decides how
 * it is stored: strings, ints and floats natively, bools as the ints 1 and 0, and doubles as
 * invariant round-trip strings.
 */
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsTools
{
    /// <summary>
    /// 存储
    /// </summary>
    public static void SetData(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static void SetData(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static void SetData(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    public static void SetData(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    public static void SetData(string key, double value)
    {
        // Written with the invariant culture, so it reads back under any locale.
        PlayerPrefs.SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// 读取
    /// </summary>
    public static string GetData(string key, string defValue = "")
    {
        return PlayerPrefs.GetString(key, defValue);
    }

    public static int GetData(string key, int defValue = 0)
    {
        return PlayerPrefs.GetInt(key, defValue);
    }

    public static float GetData(string key, float defValue = 0f)
    {
        return PlayerPrefs.GetFloat(key, defValue);
    }

    public static bool GetData(string key, bool defValue = false)
    {
        if (PlayerPrefs.HasKey(key))
        {
            // Only a stored 1 reads as true; any other stored int reads false, and a missing key
            // returns defValue.
            return PlayerPrefs.GetInt(key) == 1 ? true : false;
        }
        return defValue;
    }

    public static double GetData(string key, double defValue = 0d)
    {
        if (PlayerPrefs.HasKey(key))
        {
            double value = 0;
            // When the key exists but its text does not parse, TryParse leaves value at 0, so 0
            // comes back instead of defValue.
            double.TryParse(PlayerPrefs.GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
            return value;
        }
        return defValue;
    }
}
