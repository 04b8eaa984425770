/// <summary>
/// 帮助页：count 为下一次打开的帮助页编号
/// </summary>
public class Button_readDescription
{
    public static int count = 1;
}
