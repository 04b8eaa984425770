/*
 * Lets the player buy up to three props with coins before a stage. InitPanel fills the rows from
 * the prop order for the stage's game type. It sets both selection flags to "000" and records the
 * coin balance. Other code flips characters of curSelectFlag. Update passes the change to
 * updateCoins, which recharges the whole selection against the starting balance and gives or takes
 * props. On success updatePanel redraws; on failure the flag reverts and buyFailPanel opens.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class propPurpseInGoal : MonoSingleton<propPurpseInGoal>
{
    public Transform[] items;
    public Text CoinsCount;

    public string curSelectFlag { get; set; }
    public Sprite idle { get; set; }
    public Sprite select { get; set; }

    /// <summary>
    /// Holds prop ids in sort order; index i matches items[i] and character i of both flags.
    /// </summary>
    private List<string> props { get; set; }

    /// <summary>
    /// The balance when the panel was set up. Each selection is charged against this value, not
    /// against the current balance.
    /// </summary>
    public int curCoinNum { get; set; }

    private string preSelectFlag;

    private PlayerConfig playerConfig;

    public GameObject secConfirmPanel { get; set; }

    // Use this for initialization
    void Awake()
    {
        idle = ResTools.CreateUiSprite("idleGoal");
        select = ResTools.CreateUiSprite("selectGoal");
        playerConfig = PlayerConfig.GetInstance();
        base.Awake();
    }
    
    void Start()
    {
        InitPanel();
    }
    
    void OnEnable()
    {
        // Each time the panel is shown again, the selection and the coin baseline reset.
        InitPanel();
    }

    private void InitPanel()
    {
        StageData.GameType gameType;
        // If reading the stage data throws, the error is logged and the normal game type is used.
        try
        {
            gameType = StageManager.GetInstance().GetCurStageData().GetGameType();
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.ToString());
            gameType = StageData.GameType.normal;
        }

        CoinsCount.text = "0";

        props = SortDAO.Instance.GetOneSort((int)gameType).GetSortProp();
        for (int i = 0; i < items.Length; i++)
        {
            Transform item = items[i];
            // The prop order must hold at least as many ids as there are rows.
            string propId = props[i];
            Prop prop = PropDAO.Instance.getOneProp(propId);
            Image panle = item.FindChild("frameImg").GetComponent<Image>();
            panle.overrideSprite = idle;
            Text name = item.FindChild("propName").GetComponent<Text>();
            name.text = MyLocalization.ins.Translate(prop.name);
            Image icon = item.FindChild("propIcon").GetComponent<Image>();
            icon.overrideSprite = ResTools.CreateUiSprite(prop.iconId);
            Transform isSelect = item.FindChild("isSelect");
            isSelect.gameObject.SetActive(false);
            Text priceText = item.FindChild("coinPanel/propPrice").GetComponent<Text>();
            priceText.text = prop.coinPrice.ToString();
            Transform isMore = item.FindChild("isMore");
            isMore.gameObject.SetActive(false); 
        }

        // Both flags match, so Update does nothing until a selection changes.
        preSelectFlag = "000";
        curSelectFlag = "000";
        curCoinNum = (int)playerConfig.coinNum;
    }

    // Update is called once per frame
    void Update()
    {
        bool result = false;
        if (!curSelectFlag.Equals(preSelectFlag))
        {
            // On success the new flag becomes the applied one. On failure the flag goes back to
            // the applied one, so the same change is not retried every frame.
            result = updateCoins();
            if (result)
            {
                updatePanel();
                preSelectFlag = curSelectFlag;
            }
            else {
                curSelectFlag = preSelectFlag;
                buyFailPanel();
            }
        }
    }

    private void buyFailPanel() {
        // The panel is created before it is parented under Canvas_window. Setting descripTxt here
        // works because the panel's Start copies it into its text later.
        secConfirmPanel = GameObject.Instantiate(ResManager.GetInstance().Load("secConfirmPanel") as GameObject);
        GameObject canvas = GameObject.Find("Canvas_window");
        UGUITool.Ins.addChild(secConfirmPanel, canvas);
        seConfirmPanelController sec = seConfirmPanelController.Instance;
        sec.descripTxt = MyLocalization.ins.Translate(AttributeTabel.GetString("buyCoinTips"));
        sec.BtnOk.gameObject.AddComponent<Button_coins>();
        Transform mask = canvas.transform.FindChild("mask");
        if (mask != null) {
            mask.gameObject.SetActive(true);
        }

    }


    /// <summary>
    /// Prices 100, 200 and 300 with a baseline of 1000 work like this. Flag "101" costs 400 and
    /// saves a balance of 600. Changing it to "001" costs 300, saves 700 and takes prop 0 back.
    /// </summary>
    private bool updateCoins()
    {
        bool result = false;
        List<string> addProps = new List<string>();
        int totalCost = 0;
        for (int i = 0; i < curSelectFlag.Length; i++)
        {
            if ('1'.Equals(curSelectFlag[i]))
            {
                int coinPrice = PropDAO.Instance.GetCoinPriceById(props[i]);
                // A price of -1 adds no cost, but the prop is still queued to be given.
                if (coinPrice != -1)
                {
                    totalCost += coinPrice;
                }

                addProps.Add(props[i]);
            }
            if ('0'.Equals(curSelectFlag[i]))
            {
                if ('1'.Equals(preSelectFlag[i]))
                {
                    // A prop deselected since the last applied flag is taken back here, before the
                    // coin check.
                    PlayerConfig.GetInstance().cutProp(props[i], 1);
                }

            }

        }




        int subCoinNum = curCoinNum - totalCost;
        // The whole new balance is saved. False makes this method return false, so Update reverts
        // the flag.
        bool curResult = playerConfig.saveCoins(subCoinNum);
        if (curResult)
        {
            for (int i = 0; i < addProps.Count; i++)
            {
                int propIndex = PropDAO.Instance.GetIndexByPropId(addProps[i], (int)(StageManager.GetInstance().GetCurStageData().GetGameType()));
                // Only props not already selected in preSelectFlag are given, so a prop that stays
                // selected is not granted twice.
                if (!'1'.Equals(preSelectFlag[propIndex]))
                {  
                    bool addResult = PlayerConfig.GetInstance().addProp(addProps[i], 1);
                    if (!addResult)
                    {
                        // If the prop cannot be added, its flag character goes back to '0', its
                        // price is refunded and an error toast shows. Update then stores this
                        // corrected flag as the applied one.
                        curSelectFlag = curSelectFlag.Remove(propIndex, 1);
                        curSelectFlag = curSelectFlag.Insert(propIndex, "0");
                        int coinPrice = PropDAO.Instance.GetCoinPriceById(addProps[i]);
                        playerConfig.addCoins(coinPrice);
                        Toast.ShowToast(PropDAO.Instance.GetErrorTxtByPropId(addProps[i]));
                    }
                }

            }
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Marks the selected rows and sums their coin prices into CoinsCount. For flag "101" with
    /// prices 100 and 300 it shows 400.
    /// </summary>
    private void updatePanel()
    {
        int curConSumCoinsCount = 0;
        for (int i = 0; i < curSelectFlag.Length; i++)
        {
            Transform isSelect = items[i].FindChild("isSelect");
            Transform isMore = items[i].FindChild("isMore");
            Image panle = items[i].FindChild("frameImg").GetComponent<Image>(); ;           
            char ch = curSelectFlag[i];

            if ('1'.Equals(curSelectFlag[i]))
            {
                isSelect.gameObject.SetActive(true);
                panle.overrideSprite = select;
                Prop prop = PropDAO.Instance.getOneProp(props[i]);
                curConSumCoinsCount = curConSumCoinsCount + prop.coinPrice;
            }
            else if ('0'.Equals(curSelectFlag[i]))
            {
                isSelect.gameObject.SetActive(false);

                panle.overrideSprite = idle;
            }
            else
            {
                Util.LogError("PropPurpseInGoal...");
            }
        }
        CoinsCount.text = curConSumCoinsCount.ToString();
    }


    
}
