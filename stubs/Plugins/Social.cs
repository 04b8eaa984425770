// Stands in for the Umeng social share SDK (Social, Platform). Nothing is ever shared: the share
// call answers its callback with a failure code.
using System;

public enum Platform
{
    DOUBAN,
    INSTAGRAM,
    QQ,
    TWITTER,
    SINA,
    LAIWANG
}

public class Social
{
    /// <summary>
    /// stCode 200 means success.
    /// </summary>
    public delegate void ShareDelegate(Platform platform, int stCode, string errorMsg);

    /// <summary>
    /// Code given to every share callback: no share service exists on this host.
    /// </summary>
    public const int ShareFailedCode = -1;

    public static void SetAppKey(string appKey)
    {
    }

    public static void OpenLog(bool open)
    {
    }

    public static void OpenInstagram()
    {
    }

    public static void OpenTwitter()
    {
    }

    public static void SetTargetUrl(string url)
    {
    }

    public static void SetQQAppIdAndAppKey(string appId, string appKey)
    {
    }

    public static void SetLaiwangAppInfo(string appId, string appSecret, string appName)
    {
    }

    /// <summary>
    /// Shares nothing; calls back once with a failure code (for the first platform, if any).
    /// </summary>
    public static void OpenShareWithImagePath(Platform[] platforms, string text, string imagePath, ShareDelegate callback)
    {
        if (callback == null)
        {
            return;
        }
        Platform platform = platforms != null && platforms.Length > 0 ? platforms[0] : default(Platform);
        callback(platform, ShareFailedCode, "share is not available");
    }
}
