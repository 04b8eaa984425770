/*
 * Connects the game to an online leaderboard through a message bus and HTTP tasks. Awake keeps the
 * first instance across scene loads and registers the component for the "Leadboard_Event" message.
 * Login, score submission and page requests each queue a task on HttpServers. A returned page
 * arrives through OnMessage, and WpOnLeaderBoard fills the open ranking panel's rows and passes
 * the page on to any globalLeaderboardEvent subscribers.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class LeaderBoardManager : View
{
    public static LeaderBoardManager ins;

    public void OpenWpLeaderBoardPanle()
    {
    }

    public delegate void GlobalLeaderboardEvent(KTPlayLeaderboard.KTLeaderboardPaginator paginator);

    /// <summary>
    /// Raised with every page that reaches WpOnLeaderBoard, after the panel has been updated.
    /// </summary>
    public static event GlobalLeaderboardEvent globalLeaderboardEvent;
    /// <summary>
    /// Each read builds a new one-item list; Awake passes it to both removal and registration.
    /// </summary>
    private List<string> MessageList
    {
        get
        {
            List<string> list = new List<string>();
            list.Add("Leadboard_Event");
            return list;
        }
    }
    void Start()
    {
        Init();
    }

    void Awake()
    {
        if (ins == null)
        {
            ins = this;
            // Keeps the first manager's object alive across scene loads; later copies are neither
            // stored in ins nor destroyed.
            DontDestroyOnLoad(ins);
        }
        // Runs on every instance, not only the one kept in ins, so each copy is registered for the
        // message.
        RemoveMessage(this, MessageList);
        RegisterMessage(this, MessageList);
    }
    public override void OnMessage(IMessage message)
    {
        base.OnMessage(message);

        string name = message.Name;
        System.Object body = message.Body;

        switch (name)
        {
            case "Leadboard_Event":
                // The as cast gives null when the body is of another type.
                WpOnLeaderBoard(body as KTPlayLeaderboard.KTLeaderboardPaginator);
                break;
        }
    }
    public GameObject rangePanel;

    static private Dictionary<string, int> fy;


    void Init()
    {
    }


    public bool isLogin()
    {
        // Being logged in means only that TaskUserLogin.session has been set.
        if (TaskUserLogin.session != null)
        {
            return true;
        }
        return false;
    }

    //弹出账号选择界面
    public void showLoginView()
    {
        // Queues a login task only when there is no session, so calling this while logged in does
        // nothing.
        if (!isLogin())
        {
            HttpServers.RegisterTask(new TaskUserLogin());
        }
    }

    //提交分数
    public void ReportScore(int score , string LeaderBoard_id)
    {
        // Only queues the submission; nothing here reports whether it succeeded.
        HttpServers.RegisterTask(new TaskSubmitScore(LeaderBoard_id, score));
    }


    /// <summary>
    /// 全球排行榜
    /// </summary>
    /// <param name="leaderboardId"></param>
    /// <param name="startIndex">0</param>
    /// <param name="count">10</param>
    /// <param name="callbackMethod"></param>
    public void GlobalLeadboard(string leaderboardId , int startIndex, int count, KTPlayLeaderboard.Callback callbackMethod)
    {
        HttpServers.RegisterTask(new TaskGetLeadboradData(leaderboardId, 0, 10));
    }

    public void GlobalLeadboard(string leaderboardId, int startIndex, int count)
    {
        HttpServers.RegisterTask(new TaskGetLeadboradData(leaderboardId, 0, 10));
    }


    //好友排行榜，
    public void FriendLeadboard(string leaderboardId, int startIndex, int count, KTPlayLeaderboard.Callback callbackMethod)
    {
    }



    //排行榜监听回调，KTLeaderboardRetrieveCompleteListener
    public void WpOnLeaderBoard(KTPlayLeaderboard.KTLeaderboardPaginator paginator)
    {
        // The open leaderboard panel shows the page in its list's rows, with the player's own rank.
        if (rangePanel != null && rangePanel.activeInHierarchy)
        {
            fillPanel(LeadBoardApater.Ins.contentView, paginator.items);
            // The translated "myRank" text is used as a format string, with the player's rank as
            // its argument.
            rangePanel.transform.Find("myRank").GetComponent<Text>().text = string.Format(MyLocalization.ins.Translate(AttributeTabel.GetString("myRank")), paginator.myRank);
        }
        // Subscribers are notified even when the panel is closed.
        if (globalLeaderboardEvent != null)
        {
            globalLeaderboardEvent.Invoke(paginator);
        }

    }
    /// <summary>
    /// content must have a row child for each user, and more users than rows throws at GetChild.
    /// </summary>
    private void fillPanel(Transform content, System.Collections.ArrayList users)
    {
        // Rows are reused by position: row i shows user i, so a page's order is its display order.
        int count = users.Count;
        Util.Log("count:" + count);

        for (int i = 0; i < count; i++)
        {
            KTUser item = (KTUser)users[i];
            Transform tf = content.GetChild(i);
            tf.gameObject.SetActive(true);
            Text rankText = tf.Find("prideIcon/rangeNum").GetComponent<Text>();
            Image headImg = tf.FindChild("playerIcon").GetComponent<Image>();
            Text name = tf.FindChild("playerName").GetComponent<Text>();
            Text scoreNum = tf.FindChild("scoreNum").GetComponent<Text>();

            rankText.text = item.rank.ToString();
            name.text = item.nickname.ToString();
            scoreNum.text = item.score.ToString();

            Util.Log("KTPlayLeaderboardEventGameLeaderboard:::---------4---------   currentUser:" + item.userId + "  headerUrl:" + item.headerUrl + "   nickname:" + item.nickname + "   gender:" + item.gender + "   city:" + item.city + "   score:" + item.score + "  rank:" + item.rank + "   snsUserId:" + item.snsUserId + "    loginType:" + item.loginType);

        }

        // Hides the rows past the page.
        for (int i = count; i < content.childCount; i++)
        {
            Transform child = content.GetChild(i);
            child.gameObject.SetActive(false);
        }

        // Sets the content height to 40 per shown user and keeps its current width; for example, 7
        // users give a height of 280.
        content.GetComponent<RectTransform>().sizeDelta = new Vector2(content.GetComponent<RectTransform>().rect.width, 40 * count);

    }

}
