/*
 * Static wrappers over Unity logging, screen size, the streaming assets path and PlayerPrefs, plus
 * time and text-width helpers.
 */
using System;
using UnityEngine;

/*---------------------------------------------*/
//工具类：日志、时间、本地存储
/*---------------------------------------------*/
public static class Util
{
    public static void Log(string str)
    {
        Debug.Log(str);
    }

    public static void LogError(string str)
    {
        Debug.LogError(str);
    }

    /// <summary>
    /// 当前时间，秒（Unix 时间）
    /// </summary>
    public static long GetNormalTime()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    /// <summary>
    /// 秒数转成 mm:ss
    /// </summary>
    public static string SecondToTime(int seconds)
    {
        // Minutes are not capped at 59: 125 gives "02:05", and 3700 gives "61:40".
        return (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
    }

    public static DateTime ConvertInt2DateTime(long seconds)
    {
        // The result is in the device's local time zone, not UTC.
        return DateTimeOffset.FromUnixTimeSeconds(seconds).LocalDateTime;
    }

    public static Vector2 GetMainGameViewSize()
    {
        return new Vector2(Screen.width, Screen.height);
    }

    /// <summary>
    /// 文字宽度：全角字符一个字号宽，其余半个
    /// </summary>
    public static float GetTextWidth(int fontSize, string text)
    {
        float width = 0;
        foreach (char c in text)
            width += c > 0xFF ? fontSize : fontSize / 2f;
        return width;
    }

    /// <summary>
    /// 资源包所在目录
    /// </summary>
    public static string AppContentPath()
    {
        // The trailing slash lets callers append a file name directly.
        return Application.streamingAssetsPath + "/";
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static int GetInt(string key)
    {
        // PlayerPrefs returns 0 for a key that was never set, so use HasKey to tell a missing key
        // from a stored 0.
        return PlayerPrefs.GetInt(key);
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static string GetString(string key)
    {
        return PlayerPrefs.GetString(key);
    }
}
