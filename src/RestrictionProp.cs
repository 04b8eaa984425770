/// <summary>
/// 超值体验中的一个道具：剩余次数和三档特价
/// </summary>
public class RestrictionProp
{
    public string Id;
    public int num;
    public Prop prop;
    /// <summary>
    /// Three prices; per RestrictionManager, the first applies when all three uses are left.
    /// </summary>
    public int[] price;
}
