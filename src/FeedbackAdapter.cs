/*
 * Shows a chat-style feedback list in a ScrollRect. Start finds the content and its first child as
 * the row template, then assigns the list held by FeedBackProxy.Ins to Infos. The setter redraws
 * through FillContent, which reuses or clones rows, sizes each by its text width and sets the
 * content height to their sum. FeedData and its two subclasses turn a message into rich text, or
 * return saved text unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FeedbackAdapter : MonoBehaviour
{
    public static FeedbackAdapter Ins;

    public List<FeedbackAdapter.FeedData> infos;
    public Transform ItemStyle;
    public Transform contentView;
    public float height;
    public float windowHeight;
    public float windowWidth;
    public float itemHeight;
    public enum Direction
    {
        Horizontal,
        Vertical,
    }
    private ScrollRect m_ScrollRect;

    public Direction direction = Direction.Vertical;
    /// <summary>
    /// The getter creates an empty list on first read. The setter stores the given list and refills
    /// at once, so assigning the same list again forces a redraw.
    /// </summary>
    public List<FeedbackAdapter.FeedData> Infos
    {
        get  
        {
            if (infos == null)
            {
                infos = new List<FeedbackAdapter.FeedData>();
            }
            return infos;
        }
        set
        {
            infos = value;
            FillContent();
        }
    }

    void Start()
    {
        Ins = this;
        m_ScrollRect = GetComponentInParent<ScrollRect>();
        // Only the scroll axis matching direction stays enabled.
        m_ScrollRect.horizontal = direction == Direction.Horizontal;
        m_ScrollRect.vertical = direction == Direction.Vertical;

        // When contentView is set in the Inspector, ItemStyle and the sizes keep their Inspector
        // values too.
        if (contentView == null)
        {
            contentView = transform.FindChild("Content");
            if (contentView == null)
            {
                return;
            }
            // The first child serves as the template and is never destroyed, since trimming only
            // destroys rows above index 4.
            ItemStyle = contentView.GetChild(0);
            height = contentView.GetComponent<RectTransform>().rect.height;
            windowHeight = GetComponent<RectTransform>().rect.height;
            windowWidth = GetComponent<RectTransform>().rect.width;
            itemHeight = 40;

        }
        // FeedBackProxy.Ins must already be set. This assignment draws the list before
        // TaskGetContent is registered.
        Infos = FeedBackProxy.Ins.data;
        HttpServers.RegisterTask(new TaskGetContent());

    }

    void FillContent()
    {
        contentView.gameObject.SetActive(true);
        float allHeight = 0;
        if (infos.Count > 0)
        {
            for (int i = 0; i < infos.Count; i++)
            {
                Transform tempItem = null;
                // GetChild fails once i passes the existing children, and the catch turns that
                // into null so a new row is cloned.
                try
                {
                    tempItem = contentView.GetChild(i);
                }
                catch (Exception e)
                {
                    Util.Log(e.ToString());
                    tempItem = null;
                }
                if (tempItem == null)
                {
                    tempItem = AddItem(i);
                }
                // Each row's height is added, so the content ends as tall as all rows together.
                allHeight += FillItem(infos[i], tempItem);

            }
            Vector3 initSize = contentView.GetComponent<RectTransform>().sizeDelta;
            contentView.GetComponent<RectTransform>().sizeDelta = new Vector3(windowWidth, allHeight, initSize.z);
        }
        int childCount = contentView.childCount;
        // Rows past the message count are hidden, and those above index 4 are detached and
        // destroyed, so up to five hidden rows stay for reuse. With 8 children and 3 messages,
        // rows 7, 6 and 5 are destroyed and rows 3 and 4 are hidden.
        for (int i = childCount - 1; i >= infos.Count; i--)
        {
            Transform tempItem = null;
            try
            {
                tempItem = contentView.GetChild(i);
            }
            catch (Exception e)
            {
                Util.Log(e.ToString());
                tempItem = null;
            }
            if (tempItem == null)
            {
                continue;
            }
            tempItem.gameObject.SetActive(false);
            if (i > 4)
            {
                tempItem.SetParent(null);
                Destroy(tempItem.gameObject);
            }
        }
        Util.Log("rect:" + contentView.GetComponent<RectTransform>().rect.height);
        Util.Log("localPosition:" + contentView.transform.localPosition.y);
        // Reads the height after any resize above, so it uses the new total.
        contentView.transform.localPosition = new Vector3(0, contentView.GetComponent<RectTransform>().rect.height / 2, 0);

    }
    Transform AddItem(int idx)
    {
        GameObject g = Instantiate(ItemStyle.gameObject);
        RectTransform rt = g.GetComponent<RectTransform>();

        // Anchors and pivot go to the top-left corner of the parent.
        rt.anchorMax = Vector2.up;
        rt.anchorMin = Vector2.up;
        rt.pivot = Vector2.up;
        g.transform.SetParent(contentView);
        g.transform.localPosition = Vector3.zero;
        g.transform.localRotation = Quaternion.identity;
        g.transform.localScale = Vector3.one;
        return g.transform;
    }
    float FillItem(FeedbackAdapter.FeedData info, Transform item)
    {
        Text sendName = item.FindChild("SenderName").GetComponent<Text>();
        sendName.text = info.BuildContent();
        // Width is measured at font size 22, the size set in BuildContent.
        float strWidth = Util.GetTextWidth(22, sendName.text);
        // Line count is text width over window width plus one, in float, at 25 units a line. A
        // width of 600 in a 400-wide window gives (1.5 + 1) * 25 = 62.5.
        float height = (strWidth / windowWidth + 1) * 25;
        item.GetComponent<RectTransform>().sizeDelta = new Vector2(windowWidth, height);
        sendName.GetComponent<RectTransform>().sizeDelta = new Vector2(windowWidth, height);
        item.gameObject.SetActive(true);
        return height;
    }
    /// <summary>
    /// Reloads Infos from the proxy only for the FeedBackUpdateData type; other types are ignored.
    /// </summary>
    void Message(string msgType) {
        if (FeedBackProxy.FeedBackUpdateData.Equals(msgType)) {
            Infos = FeedBackProxy.Ins.data;
        }
    }


    /// <summary>
    /// Holds sender, time and text, plus localData, which replaces the formatted output whenever it
    /// is set.
    /// </summary>
    public abstract class FeedData
    {
        public string sendName;
        public string sendTime;
        public string SendContent;
        public string localData;
        public FeedData()
        {
            localData = null;
        }
        public FeedData(string sendNam, string sendTim, string sendcon)
        {
            this.sendName = sendNam;
            this.sendTime = sendTim;
            this.SendContent = sendcon;
            localData = null;
        }

        public virtual string BuildContent()
        {
            if (localData != null)
            {
                return localData;
            }
            return string.Empty;
        }

    }

    /// <summary>
    /// The parameterless constructor serves entries restored from storage, whose localData holds
    /// the saved text.
    /// </summary>
    public class MyFeedBackData : FeedData
    {
        public MyFeedBackData()
            : base()
        { }

        public MyFeedBackData(string sendNam, string sendTim, string sendcon)
            : base(sendNam, sendTim, sendcon)
        { }
        public override string BuildContent()
        {
            if (localData != null)
            {
                return localData;
            }
            // A header of time and name, then the message on its own line, each in its own color
            // at size 22.
            return string.Format("<size=22><color=#6e6e6e>{0}{1}:\n</color><color=#000000>{2}</color></size>", this.sendTime, sendName, this.SendContent);
        }
    }

    public class ServerFeedBackData : FeedData
    {
        public ServerFeedBackData(string sendNam, string sendTim, string sendcon)
            : base(sendNam, sendTim, sendcon)
        { }
        public override string BuildContent()
        {
            if (localData != null)
            {
                return localData;
            }
            // Time on the first line, then name and message, all in one color.
            return string.Format("<size=22><color=#844ee7>{0}\n{1}:{2}</color></size>", sendTime, this.sendName, this.SendContent);
        }
    }

}
