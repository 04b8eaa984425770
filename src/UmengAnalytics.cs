using System.Collections.Generic;

/// <summary>
/// Plain stand-in for the Umeng analytics service (no SDK on this host): events are logged and kept
/// in memory, nothing is sent.
/// </summary>
public class UmengAnalytics
{
    public static UmengAnalytics ins = new UmengAnalytics();
    public List<string> events = new List<string>();

    private void Record(string e)
    {
        events.Add(e);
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
