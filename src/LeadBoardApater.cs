/*
 * Shows a leaderboard that pages in more rows as the user drags to its end. Start finds the
 * content, takes the fifth child as the row template and reads the view and row heights. OnDrag
 * and OnEndDrag decide when to register TaskGetMainLeadData. Assigning Infos refills the rows
 * through FillContent, and IsLoading shows the loading panel and blocks new requests until the
 * fill ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LeadBoardApater : MonoBehaviour,
    IDragHandler, IEndDragHandler {

    /// <summary>
    /// One leaderboard row; rank and score arrive as strings and are parsed in FillItem.
    /// </summary>
    public class PlayerLeadInfo {
        public string rank;
        public string score;
        public string name;
        
    }
    public static LeadBoardApater Ins;
  
    List<PlayerLeadInfo> infos;
    private int myRank;
    private int myScore;
    private bool isLoading;
    /// <summary>
    /// Setting it also toggles the loading child, when one was found.
    /// </summary>
    public bool IsLoading
    {
        get { return isLoading; }
        set
        {
            isLoading = value;
            if (loadingPanle != null)
            {
                loadingPanle.SetActive(isLoading);
            }
        }
    }
    public List<PlayerLeadInfo> Infos {
        get {
            if (infos == null) {
                infos = new List<PlayerLeadInfo>();
            }
            return infos;
        }
        set {
            infos = value;
            FillContent();
        }
    }

    public Transform ItemStyle;

    public Transform contentView;
    public float height;
    public float windowHeight;

    public float itemHeight;

    GameObject loadingPanle;

   

	// Use this for initialization
	void Start () {
        Ins = this;
        if (contentView == null) {
            contentView = transform.FindChild("Content");
            if (contentView == null) {
                return;
            }
            // Child 4 survives trimming in FillContent, which only destroys rows above index 4.
            ItemStyle = contentView.GetChild(4);
            height = contentView.GetComponent<RectTransform>().rect.height;
            windowHeight = GetComponent<RectTransform>().rect.height;
            itemHeight = ItemStyle.GetComponent<RectTransform>().rect.height;
            loadingPanle = transform.FindChild("loading").gameObject;
           
        }
    }
    float dragY;
    public void OnDrag(PointerEventData eventData) {
        Util.Log("OnDrag:    --"+ contentView.localPosition.y);
        // Keeps the content position of the latest drag event for OnEndDrag to compare.
        dragY = contentView.localPosition.y;
    }
    public void OnEndDrag(PointerEventData eventData) {
        Util.Log("OnEndDrag:  --"+ contentView.localPosition.y);
        // Acts only when the last step did not move the content down and no request is pending.
        if (contentView.localPosition.y >= dragY && !isLoading)
        {
            // With height 1000, window 400 and y 810, this gives 1000 - 810 - 200 = -10, which is
            // under 10 and starts a load.
            float distanceToBottom = height - contentView.localPosition.y - windowHeight / 2;
            Util.Log("tempDistance:  --" + distanceToBottom);
            // Loading stops once 100 rows are held. Each request passes the current count and 10.
            if (distanceToBottom < 10f && Infos != null && infos.Count < 100) {
                HttpServers.RegisterTask(new TaskGetMainLeadData("gkCount",infos.Count,10));
                IsLoading = true;
            }
        }
    }

    void FillContent() {
        // IsLoading is true during the fill and false after it, which reopens the gate in
        // OnEndDrag.
        IsLoading = true;
        contentView.gameObject.SetActive(true);
        
        if (infos.Count > 0) {
            for (int i = 0; i < infos.Count; i++) {
                Transform tempItem=null;
                try
                {
                    tempItem = contentView.GetChild(i);
                }
                catch(Exception e) {
                    Util.Log(e.ToString());
                    tempItem = null;
                }
                if (tempItem == null) {
                    tempItem = AddItem();
                }
                FillItem(infos[i], tempItem);
            }
            Vector3 initSize = contentView.GetComponent<RectTransform>().sizeDelta;
            // All rows share itemHeight, so the content height is itemHeight times the row count,
            // and the width is kept.
            contentView.GetComponent<RectTransform>().sizeDelta = new Vector3(initSize.x, itemHeight*infos.Count, initSize.z);
        }
        int childCount = contentView.childCount;
        // Walks from the last row down to the first unused one.
        for (int i = childCount - 1; i >= infos.Count; i--) {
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
        IsLoading = false;
    }
    void FillItem(PlayerLeadInfo info, Transform item) {
        Text playerName = item.FindChild("playerName").GetComponent<Text>();
        Text score = item.FindChild("scoreNum").GetComponent<Text>();
        playerName.text = info.name;
        // The score is parsed as a double and truncated, so "1234.7" shows 1234.
        int wholeScore = (int)(double.Parse(info.score));
        score.text = wholeScore.ToString();
        // rank must parse as an integer. Only ranks above 3 write the number; rows ranked 1 to 3
        // leave that text as it is.
        if (int.Parse(info.rank) > 3) {
            Text rank = item.FindChild("prideIcon/rangeNum").GetComponent<Text>();
            rank.text = info.rank;
        }
        item.gameObject.SetActive(true);
    }


    /// <summary>
    /// Clones the template under the content with a reset local transform; anchors come from the
    /// template.
    /// </summary>
    Transform AddItem() {
        GameObject g = Instantiate(ItemStyle.gameObject);
        g.transform.SetParent(contentView);
        g.transform.localPosition = Vector3.zero;
        g.transform.localRotation = Quaternion.identity;
        g.transform.localScale = Vector3.one;
        return g.transform;
    }
}
