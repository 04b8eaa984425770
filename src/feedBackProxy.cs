/*
 * Keeps the feedback message list and the session state, stored through the Util keys FeedData,
 * SessionClose and lastTime. Start loads all three. While the session is open, Update registers
 * TaskUpdateMsg every 3 seconds. SetLastTime records the latest server time and asks for content
 * when it changes. SendMyMessage and ReveiveMessage append a message, save the list and redraw the
 * feedBackScroll adapter if one exists.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;

public class FeedBackProxy : MonoBehaviour
{
    public const string FeedBackNews = "FeedBackNews";
    public const string FeedBackSendMyData = "FeedBackSendMyData";
    public const string FeedBackUpdateData = "FeedBackUpdateData";
    public static FeedBackProxy Ins;
    public List<FeedbackAdapter.FeedData> data;
    private bool sessionClose;
    public bool isNews;
    /// <summary>
    /// Must be numeric text, since it is parsed as an int. A new time of "0" closes the session.
    /// </summary>
    public static string lastTime = "0";
    // 检查服务端是否有新数据
    private float time = 0f;
    private float cooldown = 3.0f;

    public void SetLastTime(string newTime)
    {
        Util.Log("Time:" + newTime);
        // Compares against the stored time before it is replaced; stored 5 and new 7 differ by 2
        // and fetch content.
        CheckSessionNews(int.Parse(newTime));
        if (!lastTime.Equals(newTime))
        {
            lastTime = newTime;
            isNews = true;
            if (int.Parse(newTime) == 0)
            {
                // Cannot loop: lastTime is already "0" here, so the nested SetLastTime("0") finds
                // no change and only saves.
                SetSessionClose(true);
            }

        }
        SaveLastTime();
    }

    public void CheckSessionNews(int newTime) {
        int last = int.Parse(lastTime);
        if (Mathf.Abs(newTime - last) >= 1) {
            
            HttpServers.RegisterTask(new TaskGetContent());
        }
    }

    public void SetSessionClose(bool isClose)
    {
        sessionClose = isClose;
        if (sessionClose)
        {
            SetLastTime("0");
        }
        SaveSessionClose();
    }

    void SaveSessionClose()
    {
        if (sessionClose)
        {
            Util.SetInt("SessionClose", 1);
        }
        else
        {
            Util.SetInt("SessionClose", 0);
        }
    }

    void GetSession()
    {
        int session = Util.GetInt("SessionClose");
        sessionClose = session > 0;
    }
    void SaveLastTime()
    {
        Util.SetString("lastTime", lastTime);
    }

    void GetLastTime()
    {
        lastTime = Util.GetString("lastTime");
        // An empty stored value falls back to "0".
        if (lastTime.Length < 1)
        {
            lastTime = "0";
        }
    }
    void Update()
    {
        if (!sessionClose)
        {
            this.time += Time.deltaTime;
            if (this.time > this.cooldown)
            {
                // The timer restarts at zero, so time left over past 3 seconds is dropped.
                this.time = 0f;
                HttpServers.RegisterTask(new TaskUpdateMsg());
            }
        }
    }
    void Start()
    {
        Ins = this;
        InitData();
    }

    void InitData()
    {
        GetFeedData();
        GetSession();
        GetLastTime();
    }

    void GetFeedData()
    {
        if (data == null)
        {
            data = new List<FeedbackAdapter.FeedData>();
        }
        if (!Util.HasKey("FeedData"))
        {
            return;
        }
        string localFeed = Util.GetString("FeedData");
        string[] tempData = localFeed.Split('|');
        for (int i = 0; i < tempData.Length; i++)
        {
            // The trailing separator leaves an empty last piece, which is skipped along with any
            // one-character pieces.
            if (tempData[i].Length > 1)
            {
                // Restored entries keep their saved formatted text in localData, so they all
                // become MyFeedBackData whatever their origin.
                FeedbackAdapter.FeedData addData = new FeedbackAdapter.MyFeedBackData();
                addData.localData = tempData[i];
                data.Add(addData);
            }
        }
    }

    void AddFeedData(FeedbackAdapter.FeedData fdata) {
        if (data == null)
        {
            data = new List<FeedbackAdapter.FeedData>();
        }
        // At 31 or more entries, the whole list is cleared before the new one is added, leaving
        // one entry.
        if (data.Count > 30)
        {
            data.Clear();
        }
        data.Add(fdata);
        SaveFeedData();
    }

    void SaveFeedData() {
        string temp = string.Empty;
        for (int i = 0; i < data.Count; i++)
        {
            // Saves the formatted text, not the fields. Any '|' in it becomes a space, so
            // splitting on '|' at load gives back the same entries.
            string content = data[i].BuildContent();
            content = content.Replace('|', ' ');
            temp = temp + content +"|";
        }
        Util.SetString("FeedData", temp);
    }

    public void SendMyMessage(string message)
    {
        FeedbackAdapter.FeedData tempData = new FeedbackAdapter.MyFeedBackData(TaskUserLogin.UserName, System.DateTime.Now.ToString("MMdd-HH:mm"), message);
        AddFeedData(tempData);
        if (GameObject.Find("feedBackScroll")) {
            FeedbackAdapter adapter = GameObject.Find("feedBackScroll").GetComponent<FeedbackAdapter>();
            // Passing the list through the Infos setter redraws the adapter.
            adapter.Infos =data;
        }
    }

    string GetServerTime(string time) {
        // time is parsed as a long and shown in the same MMdd-HH:mm form as local messages.
        return Util.ConvertInt2DateTime(long.Parse(time)).ToString("MMdd-HH:mm");
    }


    public void ReveiveMessage(string message, string sender,string time)
    {
        FeedbackAdapter.FeedData tempData = new FeedbackAdapter.ServerFeedBackData(sender, GetServerTime(time), message);
        AddFeedData(tempData);
        if (GameObject.Find("feedBackScroll")) {
            FeedbackAdapter adapter = GameObject.Find("feedBackScroll").GetComponent<FeedbackAdapter>();
            adapter.Infos = data;
        }
    }

}
