/// <summary>
/// 兑换码：游戏里没有兑换码方案，所有兑换码都被拒绝
/// </summary>
public class CDKeyManager
{
    private static CDKeyManager ins;

    public static CDKeyManager Ins
    {
        get
        {
            if (ins == null)
            {
                ins = new CDKeyManager();
            }
            return ins;
        }
    }

    /// <summary>
    /// The private constructor leaves Ins as the only way to get an instance.
    /// </summary>
    private CDKeyManager()
    {
    }

    /// <summary>
    /// 兑换：总是失败
    /// </summary>
    public bool ExchangeKey(string keyCode)
    {
        return false;
    }

    /// <summary>
    /// 兑换码对应的礼包类型；-1 为无效
    /// </summary>
    public int CheckKeyIsValid(string keyCode)
    {
        // The key is never read, so every input, null or empty included, gives -1.
        return -1;
    }
}
