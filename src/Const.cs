/*---------------------------------------------*/
//框架常量
/*---------------------------------------------*/
public static class Const
{
    /// <summary>
    /// Name of Unity's special streaming-assets folder.
    /// </summary>
    public const string AssetDirname = "StreamingAssets";
}
