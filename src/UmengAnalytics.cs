/// <summary>
/// Plain stand-in for the Umeng analytics service (no SDK on this host): events are logged, nothing is
/// sent.
/// </summary>
public class UmengAnalytics
{
    public static UmengAnalytics ins = new UmengAnalytics();

    private void Record(string e)
    {
        Util.Log("Umeng " + e);
    }

    public void Use(int item, int number, int price)
    {
        Record("use " + item + " " + number + " " + price);
    }

    public void Use(int item, int number)
    {
        Record("use " + item + " " + number);
    }

    public void StartLevel(string level)
    {
        Record("start " + level);
    }

    public void FinishLevel(string level)
    {
        Record("finish " + level);
    }

    public void FaildLevel(string level)
    {
        Record("fail " + level);
    }
}
