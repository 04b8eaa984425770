/*
 * Runs a nine-box lottery screen: keys, bought three at a time for 25 diamonds, each open one box,
 * whose prize is granted at once and then animated from the box toward the matching currency
 * label. Awake scales the view, loads the effect prefabs and calls Init, which draws gifts from
 * LotteryManager, resets the widgets and wires the button listeners. A box click takes the next
 * gift from OpenBoxAndReturnData, spends a key and hands off to ShowGiftAnimation, which runs the
 * surprise or the normal animation. The normal path ends in CheckKeyState and UpdateBoxInfo, which
 * draws a fresh set once openboxNum reaches 9. Each box's open state lives in its tag ("1" open,
 * "0" closed), and the key count in Show_key_num, written back to PlayerConfig after each spend or
 * purchase.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Plugins;
using System.Collections.Generic; 

public class LotteryView : View
{
    public GameObject     btnKey;                   //购买钥匙
    public GameObject[] obj_box;                 //9个宝箱
    public Button btn_share;                 //分享按钮
    public Button btn_close;                 //关闭按钮

    public GameObject key_price_alert;        //钥匙价格（钻石）
    public Text key_num_txt;                 //钥匙数量

    public List<Gift> box_gifts;          //宝箱的礼物

    public Image gift_icon;                  //礼物的图标
    public Text coins_Txt;                        //金钱
    public Text diamond_Txt;                      //钻石
    public Text energy_Txt;                       //能量

    public GameObject EffectCpy;                  //效果的复制品
    public GameObject keyIcon;                    //钥匙

    public Text insPropNum;                      //用于创建数量的实例

    private int show_key_num = 0;            //当前显示的钥匙数量
    /// <summary>
    /// Setting the count also refreshes key_num_txt. ShowBuyKeyStyle writes "+3" into that same
    /// label, so the label does not always show the count.
    /// </summary>
    public int Show_key_num
    {
        get { return show_key_num; }
        set{ 
            show_key_num = value;
            if( key_num_txt != null)
            {
                key_num_txt.text = show_key_num.ToString();
            }
            
        }
    }

    void Awake()
    {
        isOpenSuprise = false;

        RemoveMessage(this, MessageList);
        RegisterMessage(this, MessageList);


        // Scales the view so its width is always 640 while keeping the screen's aspect ratio. For
        // example, on a 1080x1920 view f is about 0.593, giving a size of about 640x1138.
        RectTransform rct = this.GetComponent<RectTransform>();//等比例宽高
        Vector2 viewSize = Util.GetMainGameViewSize();
        float f = 640f / viewSize.x;
        rct.sizeDelta = new Vector3(viewSize.x * f, viewSize.y * f, 0);

        // The template is hidden before AddPropNum clones it, because each clone starts as a copy
        // of this object.
        if (insPropNum != null)
        {
            //默认是隐藏的
            insPropNum.gameObject.SetActive(false);
        }
        // Loaded before Init so that CheckKeyState in WidgetInit already sees the stored key
        // count.
        Show_key_num = (int)PlayerConfig.GetInstance().boxKeyNum;
       

        InitEffect();
        Init();
    }

    /// <summary>
    /// 初始化要创建的特效2D
    /// </summary>
    private void InitEffect()
    {
        // These three prefabs are the templates for AddEffect; they must load before any box is
        // opened.
        effect_guiji = Resources.Load("effect/lottery_effect_guiji") as GameObject;
        effect_open_box = Resources.Load("effect/lottery_effect_kaibaoxiang") as GameObject;
        effect_glow = Resources.Load("effect/lottery_effect_glow") as GameObject;
    }


    /// <summary>
    /// Builds a new list on each get, so RegisterMessage and RemoveMessage each receive their own
    /// list instance.
    /// </summary>
    protected List<string> MessageList
    {
        get
        {
            return new List<string>();
        }
    }

    public override void OnMessage(IMessage message)
    {
        base.OnMessage(message);
        string name = message.Name;
        object data = message.Body;
        switch( name)
        {
            case "LOTTERY_CHANGE_BOXS":
                ChangeBoxs();
                break;
            case "LOTTERY_OPEN_BOXS"://打开所有的宝箱
                break;
        } 
    }

    void OnDestory()
    {
        RemoveMessage(this, MessageList);
    }

    /// <summary>
    /// After the ninth opening, openboxNum is 9, so ChangeBoxs draws a new gift set and resets the
    /// counter. The currency labels are refreshed in either case.
    /// </summary>
    public void UpdateBoxInfo()
    {
        if( openboxNum>=9)
        {
            ChangeBoxs();
        }
        UpdateSource();
    }

    /// <summary>
    /// objbox初始化
    /// </summary>
    private void objBoxInit()
    {
        // Runs only when the first slot is empty. It then fills slots 0 to 8 with the scene
        // objects named Box1 to Box9.
        if (obj_box == null || obj_box[0]==null)
        {
            for(int i=1;i<10;i++)
            {
                obj_box[i-1] = GameObject.Find("Box"+i);
            }
        }
    }

    /// <summary>
    /// 切换宝箱
    /// </summary>
    private void ChangeBoxs()
    {
        // The boxes are closed and new gifts drawn before the slide starts, so the closed boxes
        // are what slides off screen.
        objBoxInit();
        DataInit();
        SetAllBoxShow(false);
        

        // Moves the container two levels above Box1, which is taken to hold all nine boxes.
        GameObject obj_gift = obj_box[0].transform.parent.parent.gameObject;
        Vector3 initPos = obj_gift.transform.localPosition;

        Vector3 rotatePos1 = new Vector3(initPos.x - Screen.width * 2, initPos.y, initPos.z);
        Vector3 rotatePos2 = new Vector3(initPos.x + Screen.width * 2, initPos.y, initPos.z);

        Sequence changBoxPos = DOTween.Sequence();
        // Slides left by two screen widths over 0.8s, jumps to two widths right instantly, then
        // slides back over 0.8s. With x 0 and a 720-pixel screen, the path is 0 to -1440, a jump
        // to 1440, then back to 0.
        changBoxPos.Append(obj_gift.transform.DOLocalMove(rotatePos1, 0.8f)).Append(obj_gift.transform.DOLocalMove(rotatePos2, 0)).Append(obj_gift.transform.DOLocalMove(initPos, 0.8f));
    }

    /// <summary>
    /// 初始化整个界面
    /// </summary>
    public void Init()
    {
        // Order matters: DataInit fills box_gifts before WidgetInit's SetAllBoxShow loops over it,
        // and EventInit adds listeners only once, from here.
        SourceDataInit();
        DataInit();
        WidgetInit();
        EventInit();
    }

    /// <summary>
    /// Unlike SourceDataInit, this sets AutoUpScore.num and leaves the label text to that
    /// component.
    /// </summary>
    private void UpdateSource()
    {
        coins_Txt.gameObject.GetComponent<AutoUpScore>().num =(int)PlayerConfig.GetInstance().coinNum;
        diamond_Txt.gameObject.GetComponent<AutoUpScore>().num =(int)PlayerConfig.GetInstance().diamondNum;
        // Energy is shown capped at 20: a value of 35 shows "20", while 12 shows "12".
        if ((int)PlayerConfig.GetInstance().physicalNum > 20)
        {
            energy_Txt.text = "20";
        }
        else
        {
            energy_Txt.text = PlayerConfig.GetInstance().physicalNum.ToString();
        }
    }


    /// <summary>
    /// 加载玩家资源数据
    /// </summary>
    private void SourceDataInit()
    {
        // Sets both the plain text and AutoUpScore through SetNum, so the labels show the current
        // values right away.
        coins_Txt.text = PlayerConfig.GetInstance().coinNum.ToString();
        diamond_Txt.text = PlayerConfig.GetInstance().diamondNum.ToString();
        coins_Txt.gameObject.GetComponent<AutoUpScore>().SetNum((int)PlayerConfig.GetInstance().coinNum);
        diamond_Txt.gameObject.GetComponent<AutoUpScore>().SetNum((int)PlayerConfig.GetInstance().diamondNum);
        if ((int)PlayerConfig.GetInstance().physicalNum > 20)
        {
            energy_Txt.text = 20 + "";
        }
        else
        {
            energy_Txt.text = PlayerConfig.GetInstance().physicalNum.ToString();
        }
    }

    /// <summary>
    /// 数据初始化
    /// </summary>
    void DataInit()
    {
        //获取9个随机的宝箱的奖励
        box_gifts = LotteryManager.Ins.GetRandomBoxGifts();
        // The counter restarts with each new draw. OpenBoxAndReturnData uses it to pick which gift
        // the next click receives.
        openboxNum = 0;
    }

    
    /// <summary>
    /// 获取先显示的宝箱数
    /// </summary>
    /// <returns></returns>
    private int GetShowOpenBoxNum()
    {
        int count = 0;
        for (int i=0;i<box_gifts.Count;i++)
        {
            Gift gt = box_gifts[i];
            if(gt.IsGet && !gt.IsOpen )
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// 如果剩余的钥匙数量大于0则打开先显示的
    /// </summary>
    void GetDefaultGiftDatas()
    {
        if (Show_key_num > 0)
        {
            for (int i = 0; i < box_gifts.Count; i++)
            {
                Gift gt = box_gifts[i]; 
                if (!gt.IsGet)
                {
                    GetGift(gt);
                    box_gifts[i].IsGet = true;
                    Show_key_num--;
                    PlayerConfig.GetInstance().SetKeyNum(Show_key_num);
                }

                if (Show_key_num==0)
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 控件初始化
    /// </summary>
    void WidgetInit()
    {
        CheckKeyState();
        SetAllBoxShow(false);
        // gift_icon stays hidden as a template; GenertGiftIcon clones it for each prize.
        gift_icon.gameObject.SetActive(false);//初始化的时候隐藏，用于选定礼物后创建新的礼物，播动画.
    }


    /// <summary>
    /// With no keys, this shows the pulsing buy button, locks every box and shows the close button.
    /// With keys, it shows the count, unlocks every box and hides the close button. Unlocking
    /// includes boxes already opened; their clicks are turned away by the tag check in BoxEvent.
    /// </summary>
    public void CheckKeyState()
    {
        if(Show_key_num==0)
        {
            ShowBuyKeyStyle();
            SetBoxIsCanOpen(false);
            btn_close.gameObject.SetActive(true);
        }
        else
        {
            ShowKeyInfo();
            SetBoxIsCanOpen(true); //设置宝箱的状态
            btn_close.gameObject.SetActive(false);
        }
    }

    private Sequence keySequence;
    void ShowBuyKeyStyle()
    {
        // Kills any scale tween on the button without completing it, then resets the scale so the
        // pulse starts from 1.
        btnKey.transform.DOKill(false);
        btnKey.transform.localScale = Vector3.one;
        
            // A running sequence takes no more tweens, so each call starts a new one. It is killed
            // and cleared in ShowKeyInfo.
            if (keySequence != null)
            {
                keySequence.Kill();
            }
            keySequence = DOTween.Sequence();
            // Pulses the button 1 to 0.8 to 1, 0.8s each way, looping forever (-1) until
            // ShowKeyInfo kills it.
            keySequence.Append(btnKey.transform.DOScale(0.8f,0.8f)).Append(btnKey.transform.DOScale(1f,0.8f)).SetLoops(-1);
        
        btnKey.GetComponent<Button>().interactable = true;
        key_num_txt.text = "+3";
        key_price_alert.SetActive(true);
    }

    void ShowKeyInfo()
    {
        btnKey.GetComponent<Button>().interactable = false;
        key_num_txt.text = show_key_num.ToString();
        key_price_alert.SetActive(false);
        btnKey.transform.localScale = Vector3.one;
        if (keySequence != null)
        {
            // Kill(true) completes the sequence before killing it. Clearing the field lets
            // ShowBuyKeyStyle build a new one next time.
            keySequence.Kill(true);
            keySequence = null;
        }
    }

    

    /// <summary>
    /// 事件初始化
    /// </summary>
    void EventInit()
    {
        BtnExitEvent();
        BtnShareEvent();
        BoxEvent();
        BuyKeyEvent();
    }

    /// <summary>
    /// 打开宝箱，得到一个值
    /// </summary>
    /// <returns></returns>
    Gift OpenBoxAndReturnData()
    {
        box_gifts[openboxNum].IsOpen = true;
        Gift gt = box_gifts[openboxNum % 9];
        openboxNum++;

        return gt ;
    }

    //购买钥匙按钮事件
    void BuyKeyEvent()
    {
        btnKey.GetComponent<Button>().onClick.AddListener(delegate() //给btnkey添加点击的侦听方法
        {
            // Buying works only when no keys are left. For example, 0 keys and 100 diamonds become
            // 3 keys and 75 diamonds.
            if( show_key_num == 0)
            {
                // When the player cannot afford 25 diamonds, a localized toast is shown and
                // nothing is spent.
                bool canReduce = PlayerConfig.GetInstance().canReduceDiamond(25);//减少25钻石后判定玩家资源图能否允许购买
                if(!canReduce)
                {
                    Toast.ShowToast(MyLocalization.ins.Translate(AttributeTabel.GetString("diamondUnable")));
                    return;
                }
                PlayerConfig.GetInstance().reduceDiamond(25);
                SourceDataInit();
            
                btnKey.GetComponent<Button>().interactable = false;
                // The button is disabled while the keys are granted and the state switches.
                GetDefaultGiftDatas();
                Show_key_num += 3;
                PlayerConfig.GetInstance().SetKeyNum(Show_key_num);
                CheckKeyState();

                btnKey.GetComponent<Button>().interactable = true;
                
            }
        });
    }

    //宝箱事件
    void BoxEvent()
    {
        // btn is declared inside the loop, so each listener captures its own box's button.
        for (int i = 0; i < obj_box.Length; i++)
        {
            Button btn = obj_box[i].GetComponent<Button>();
            btn.onClick.AddListener(delegate() //给宝箱按钮添加点击的侦听方法
            {
                //如果已经打开
                if (GetBoxState(btn.gameObject))
                    return;
                //如果能打开
                if (show_key_num > 0 && isOpenSuprise == false)
                {
                    Gift gt = OpenBoxAndReturnData();
                    if (gt != null)
                    {
                        // The tag is set at once, so a second click during the animation is
                        // rejected before SetBoxState runs.
                        btn.gameObject.tag = "1";
                        Show_key_num--;
                        PlayerConfig.GetInstance().SetKeyNum(Show_key_num);
                        // The key is spent and saved before the animation starts, so the stored
                        // count is already lower while the prize flies.
                        ShowGiftAnimation(gt, btn.gameObject);
                    }
                    else//如果箱子已经打开完了，就切换箱子
                    {
                        ChangeBoxs();
                    }
                }
            });
        }
    }

    //btn share 点击事件
    void BtnShareEvent()
    {
        btn_share.onClick.AddListener(delegate() //分享按钮
        {
            ShareTools.Ins.ShareSuccess();//分享成功
        });
    }

    //退出事件
    void BtnExitEvent()
    {
        btn_close.onClick.AddListener(delegate() //退出按钮
        {
            // Closes the canvas windows, then asks the app, through the CLOSE_LOTTERY_PAGE
            // command, to close this page.
            UITools.CloseCanvansWindows();//退出canvas

            AppFacade.Instance.SendMessageCommand("CLOSE_LOTTERY_PAGE", null);//关闭LotteryView
        });
    }


    /// <summary>
    /// Creates the surprise panel and fills it with the prop's localized name, count and icon. It
    /// also passes the box's world position, the fly target and this view to the panel.
    /// </summary>
    void ShowSuprisePanle(Gift gift, GameObject boxPos, Vector3 flyTarPos)
    {
        GameObject panle = UITools.AddPanleToCanvasWindows("Panel/SuprisePanle", false);
        SuprisePanle supriSc = panle.GetComponent<SuprisePanle>();

        Prop prop = PropDAO.Instance.getOneProp(gift.Prop_id.ToString());
        supriSc.prop_name.text = MyLocalization.ins.Translate(prop.name);
        supriSc.prop_num_txt.text = gift.Num.ToString();
        supriSc.propIcon.sprite = ResTools.CreateUiSprite(prop.iconId);

        supriSc.boxPos = boxPos.transform.position;
        supriSc.flyTarger = flyTarPos;

        supriSc.lotteryView = this;
        
    }

    /// <summary>
    /// Maps the prop type to the label its icon flies to: cash to the diamond label, coins and any
    /// other type to the coin label, and energy to the energy label.
    /// </summary>
    Vector3 GetFlyTargerPos(Prop prop)
    {
        Vector3 flyTarget = Vector3.zero;
        switch (prop.PropType)
        {
            case PropManager.PropType.cash:
                flyTarget = diamond_Txt.transform.position;
                break;
            case PropManager.PropType.coins:
                flyTarget = coins_Txt.transform.position;
                break;
            case PropManager.PropType.energy:
                flyTarget = energy_Txt.transform.position;
                break;
            default:
                flyTarget = coins_Txt.transform.position;
                break;
        }
        return flyTarget;
    }


    /// <summary>
    /// Clones the hidden insPropNum template as a "count" label at the box position. The clone
    /// starts hidden, and the caller decides when to show it.
    /// </summary>
    private Text AddPropNum(int num,Vector3 pos)
    {
        Text insNum = Instantiate(insPropNum);
        insNum.text = num.ToString();
        insNum.transform.SetParent(gift_icon.transform.parent);
        insNum.transform.localScale = Vector3.one;
        insNum.transform.position = pos;
        insNum.gameObject.SetActive(false);//这个是从insPropNum初始化而来的，默认隐藏
        insNum.gameObject.AddComponent<AutoDestory>();
        return insNum;

    }

    /// <summary>
    /// 添加鬼火路径特效
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="pos"></param>
    /// <returns></returns>
    public GameObject AddEffect_Guiji(Transform parent, Vector3 pos)
    {
        // Places the trail at (-x, -2y - 50, -100). For example, pos (10, 20, 0) gives (-10, -90,
        // -100). ProcessOpenBox then moves it to the box position.
        return AddEffect(effect_guiji, parent, new Vector3(-pos.x, -pos.y * 2 - 50, -100));
    }

    private GameObject AddEffect_Glow(Transform parent, Vector3 pos)
    {
        return AddEffect(effect_glow, parent, pos);
    }

    private GameObject AddEffect_OpenBox(Transform parent, Vector3 pos)
    {
        return AddEffect(effect_open_box, parent, pos);
    }


    /// <summary>
    /// 添加一个效果
    /// </summary>
    /// <param name="parent">父物体</param>
    /// <param name="effect"></param>
    /// <param name="pos"></param>
    /// <returns></returns>
    private GameObject AddEffect(GameObject effect, Transform parent, Vector3 pos)
    {
        // The clone stays inactive until the animation switches it on. Its scale is reset after
        // SetParent, because SetParent keeps the world transform and can change the local scale.
        GameObject go = Instantiate(effect);
        go.transform.SetParent(parent);
        go.AddComponent<AutoDestory>();
        go.SetActive(false);
        go.transform.position = pos;
        go.transform.localScale = Vector3.one;
        return go;
    }

    /// <summary>
    /// 开出来的礼物为惊喜的时候
    /// </summary>
    /// <param name="gift"></param>
    void ProcessSuprise(Gift gift, GameObject boxPos, Prop prop)
    {
        //1,将钥匙移动至宝箱出现的位置,
        //2,惊喜礼盒移动到钥匙处，弹起，出现随机奖品panle，弹出
        //3, panle 飞去礼品栏
        //4，礼物栏图标+数目
        isOpenSuprise = true;

        GameObject key = AddKey();//在boxPos处创建一个钥匙，然后移动到当前位置0.8f

        Vector3 flyTarget = GetFlyTargerPos(prop);

        gift_icon.sprite = ResTools.CreateUiSprite(prop.iconId);
        Image newicon = GenertGiftIcon(boxPos.transform.position);

        Text propNum = AddPropNum(gift.Num, boxPos.transform.position);

        // The target is the icon's own current position, so this ObjToTarget has no distance to
        // cover. Its Task opens the surprise panel and removes the icon and count label.
        ObjToTarget obj2Tar = newicon.gameObject.AddComponent<ObjToTarget>();
        obj2Tar.targetPos = newicon.gameObject.transform.position;
        obj2Tar.Task = delegate() 
        {
            ShowSuprisePanle(gift, boxPos, flyTarget);
            
            Destroy(propNum.gameObject);
            Destroy(newicon.gameObject); 
        };

        //特效生成的挂玩家中心为parent,位置我们可以获得，是因为两个的位置的中心是重合的。
        Vector3 effectPos = newicon.transform.TransformPoint(GetOpenBoxPos(boxPos, newicon.transform));
        GameObject effect_glow = AddEffect_Glow(transform.parent, effectPos);
        GameObject effect_openBox = AddEffect_OpenBox(newicon.transform.parent, effectPos);

        Sequence seq = DOTween.Sequence();
        Debug.Log(string.Format("当前开出了{0},数量{1}", prop.id, gift.Num));
        // The key clone flies from the key icon to the box in 0.8s. Then the icon is shown, the
        // box switches to its open look and the key clone is destroyed.
        seq.Append(key.transform.DOMove(boxPos.transform.position, 0.8f)).AppendCallback(delegate() 
        {
            newicon.gameObject.SetActive(true);
            SetBoxState(boxPos, true);
            Destroy(key);
        });

    }

    /// <summary>
    /// 创建钥匙
    /// </summary>
    /// <returns></returns>
    GameObject AddKey()
    {
        GameObject go = Instantiate(keyIcon);
        go.transform.SetParent(keyIcon.transform.parent);
        go.transform.position = keyIcon.transform.position;
        go.transform.localScale = Vector3.one;
        return go;
    }

    /// <summary>
    /// 播放动画 开现常冠宝箱
    /// </summary>
    /// <param name="gift"></param>
    void ProcessOpenBox(Gift gift, GameObject boxPos, Prop prop)
    {
        GameObject key = AddKey();//在boxPos处创建一个钥匙，然后移动到当前位置0.8f
        Vector3 flyTarget = GetFlyTargerPos(prop);

        gift_icon.sprite = ResTools.CreateUiSprite(prop.iconId);
        Image newicon = GenertGiftIcon(boxPos.transform.position);
        // The icon starts at 0.8 scale and grows to 1.5 while it flies, through the DOScale
        // inserted at 1.9s.
        newicon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

        //加个东西到那个小图标上，当飞达的时候删除即可
        ObjToTarget obj2Tar = newicon.gameObject.AddComponent<ObjToTarget>();
        // The icon flies to the label chosen by GetFlyTargerPos, which matches the prize's prop
        // type.
        obj2Tar.targetPos = flyTarget;
        obj2Tar.Task = delegate()
        {
            //停止icon上的放大事件
            newicon.transform.DOKill(false);
            Destroy(newicon.gameObject);
            //用来添加钥匙，宝箱消失,增加礼物栏物品,判定是否全部开完宝箱
            CheckKeyState();
            UpdateBoxInfo();
        };
        
        //特效相对于playerCenter的坐标
        Vector3 effectPos = newicon.transform.TransformPoint(GetOpenBoxPos(boxPos, newicon.transform));
        GameObject effect_guiji = AddEffect_Guiji(transform.parent, effectPos);
        // Overrides the position computed by AddEffect_Guiji, so the trail starts on the box.
        effect_guiji.transform.position = boxPos.transform.position;
        GameObject effect_glow = AddEffect_Glow(transform.parent, boxPos.transform.position);
        GameObject effect_openBox = AddEffect_OpenBox(newicon.transform.parent, boxPos.transform.position);
        Text propNum = AddPropNum(gift.Num, boxPos.transform.position);

        Sequence seq = DOTween.Sequence();//创建一个动画序列
        Debug.Log(string.Format("当前开出了{0},数量{1}", prop.id, gift.Num));
        seq.Append(key.transform.DOMove(boxPos.transform.position, 0.8f)).AppendCallback(delegate() 
        {
            Destroy(key);
            SetBoxState(boxPos, true);
            effect_openBox.SetActive(true);
            newicon.gameObject.SetActive(true);//显示图标
            propNum.gameObject.SetActive(true);
            AudioManager.Instance.audioSource.PlayOneShot(AudioManager.Instance.otherEffect[4]);
        }).AppendInterval(0.8f).AppendCallback(
            delegate() 
        {
            effect_glow.SetActive(true);
            // The alpha is set to 0 so the DOFade that follows fades the icon in from invisible.
            newicon.color = new Color(newicon.color.r, newicon.color.g, newicon.color.b,0);
        }).Append(newicon.DOFade(1f, 0.3f)).AppendCallback(delegate()
        {
            AudioManager.Instance.audioSource.PlayOneShot(AudioManager.Instance.otherEffect[5]);
            // 1.9s (0.8 + 0.8 + 0.3) is the time of the fly step; Insert uses absolute sequence
            // time.
            effect_guiji.SetActive(true);
        }).Append(newicon.transform.DOMove(flyTarget, 1f)).Insert(1.9f,effect_guiji.transform.DOMove(flyTarget, 1f)).Insert(1.9f,newicon.transform.DOScale(1.5f, 1f));

    }

    /// <summary>
    /// 获取打开宝箱的位置
    /// </summary>
    /// <param name="boxPos"></param>
    /// <param name="newpos"></param>
    Vector3 GetOpenBoxPos(GameObject boxPos, Transform newpos)
    {
        int index = int.Parse(boxPos.name.Replace("Box", string.Empty));
        float width = newpos.GetComponent<RectTransform>().rect.width;
        float height = newpos.GetComponent<RectTransform>().rect.height;
        float x = 0;
        float y = 0;
        switch (index)
        {
            //第1,2,3个是上方开启
            case 1:
            case 2:
            case 3:
                y =- height / 2;
                break;
            //第4,5,6个是中间开启
            //7,8,9个是下方开启
            case 7:
            case 8:
            case 9:
                y = height / 2;
                break;
        }
        //第1，4,7个是左侧开启
        //3,6,9个是右侧开启
        switch (index)
        {
            case 1:
            case 4:
            case 7:
                x =  height / 2;
                break;
            case 3:
            case 6:
            case 9:
                x = -height / 2;
                break;
        }
        return new Vector3(x, y, 0);
    }


    /// <summary>
    /// 显示动画
    /// 飞的时候
    /// </summary>
    /// <param name="gift"></param>
    void ShowGiftAnimation(Gift gift, GameObject boxPos)
    {
        // The prize is added to the player's props before any animation, so it counts even if the
        // animation is interrupted.
        GetGift(gift);
        Prop prop = PropDAO.Instance.getOneProp(gift.Prop_id.ToString());

        if (gift.Is_surprise)//这个步骤是惊喜
        {
            ProcessSuprise(gift, boxPos, prop);

        }
        else
        {
            ProcessOpenBox(gift, boxPos, prop);
        }

    }

    //--------辅助函数--------------

    /// <summary>
    /// 生成一个特效
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    GameObject CpyEffect(Vector3 pos)
    {
        GameObject go = Instantiate(effect_glow);
        go.transform.SetParent(this.transform.parent);
        go.gameObject.SetActive(false);
        go.transform.localScale = Vector3.one;
        go.transform.position = new Vector3(pos.x, pos.y, -100);
        return go;
    }

    /// <summary>
    /// 生产一个礼物的icon
    /// </summary>
    /// <returns></returns>
    Image GenertGiftIcon(Vector3 pos)
    {
        // Clones the hidden gift_icon template next to it at the given world position. The clone
        // stays hidden until the animation shows it.
        Image image = Instantiate(gift_icon);
        image.transform.parent = gift_icon.transform.parent;
        image.gameObject.SetActive(false);
        image.transform.localScale = Vector3.one;
        image.transform.position = pos;
        return image;
    }

    /// <summary>
    /// Returns true only when every gift is open, and also for an empty list.
    /// </summary>
    bool ALlGiftOpen()
    {
        for(int i=0;i<box_gifts.Count;i++)
        {
            if(!box_gifts[i].IsOpen)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 获得礼物 存储之属性
    /// </summary>
    void GetGift(Gift gift)
    {
        // Looks up the prop by its id as a string and adds the gift's Num to the player's stock of
        // that prop type.
        Prop prop = PropDAO.Instance.getOneProp(gift.Prop_id.ToString());
        PropManager.Ins.addProp(prop.PropType, gift.Num);
    }

    /// <summary>
    /// 设置宝箱是否可以打开
    /// </summary>
    /// <param name="canOpen"></param>
    void SetBoxIsCanOpen(bool canOpen)
    {
        if (obj_box == null) return;
        for(int i=0;i<obj_box.Length;i++)
        {
            obj_box[i].GetComponent<Button>().interactable = canOpen;
        }
    }

    /// <summary>
    /// 设置所有宝箱显示与不显示
    /// </summary>
    /// <param name="isOpen"></param>
    void SetAllBoxShow(bool isOpen)
    {
        // Loops over box_gifts but indexes obj_box, so obj_box must have at least as many boxes as
        // there are gifts.
        for (int i = 0; i < box_gifts.Count; i++)
        {
            SetBoxState(obj_box[i], isOpen);
        }
    }

    /// <summary>
    /// 设置为打开或者关闭
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="isOpen"></param>
    void SetBoxState(GameObject obxObj, bool isOpen)
    {
        // The tag "1" or "0" is the open flag that GetBoxState reads. Unity requires both tags to
        // be defined in the project's tag list. The box needs children named "Open" and "Close".
        if (isOpen)
        {
            obxObj.GetComponent<Button>().interactable = false;
            obxObj.transform.FindChild("Open").gameObject.SetActive(true);
            obxObj.transform.FindChild("Close").gameObject.SetActive(false);
            obxObj.tag = "1";

        }
        else
        {
            obxObj.GetComponent<Button>().interactable = true;
            obxObj.transform.FindChild("Open").gameObject.SetActive(false);
            obxObj.transform.FindChild("Close").gameObject.SetActive(true);
            obxObj.tag = "0";
        }
    }

    bool GetBoxState(GameObject obj)
    {
        return "1".Equals(obj.tag);
    }

    /// <summary>
    /// Set to true by ProcessSuprise. While it is true, BoxEvent ignores box clicks.
    /// </summary>
    public bool isOpenSuprise = false;

    /// <summary>
    /// Assigned from Resources in InitEffect during Awake, which replaces any value set in the
    /// inspector.
    /// </summary>
    public GameObject effect_guiji;                  //鬼火路径特效
    public GameObject effect_open_box;               //打开宝箱特效
    public GameObject effect_glow;                   //发光效果特效

    /// <summary>
    /// Count of boxes opened in the current set, from 0 up to 9. DataInit resets it, and reaching 9
    /// triggers a redraw in UpdateBoxInfo.
    /// </summary>
    public int openboxNum;
}
