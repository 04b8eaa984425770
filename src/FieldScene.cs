/*
 * Runs the user interface of one puzzle stage. Start shows a loading panel and runs LoadRes, which
 * waits for the asset manifest, loads guide prefabs when a guide is needed, then adds a Field
 * component to Fieldobj and passes this scene to it through Field.ins.myScene. SetGameBeginUi
 * stores curStageData and reads the star thresholds into scoreStar; SetBeginGameUI then hides the
 * stage info panel and shows the play panels. During play, SetTime drives the countdown text, and
 * Update moves the score text and slider toward PlayerState's total every third frame while
 * isRunScoreAnimator is set. SetWinPanleReslut ends the stage: it sets scoreResult and lvReslut,
 * then runs the win or lose coroutine, which fills the result panel, rewards and leaderboard.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System;
using System.Collections.Generic;

/// <summary>
/// Scene component for the stage screen; most fields are scene references, and scoreStar,
/// scoreResult, lvReslut and gobackCount carry state between the setup, play and result steps.
/// </summary>
public class FieldScene : Scene {
    /// <summary>
    /// Scores needed for one, two and three stars, filled by SetGameStarScore; ProcessWin,
    /// SetWinPanleReslut and UpdateScoreSlide compare against these values in index order, so they
    /// are read as ascending.
    /// </summary>
    public int[] scoreStar = new int[3];
    public Transform fieldTopLeftPoint;
    public Transform fieldBottomRightPoint;
    public Transform inventoryTopLeftPoint;

    public GameObject gridBg;
    public GameObject Fieldobj;
    public GameObject winPanle;
    public Text TopPanle_right_ScoreTxt;
    public Text BottomPanle_right_labelStage;
    /// <summary>
    /// While true, Update steps the top score text toward the player's total; UpdateScoreAnimatior
    /// sets it and SetScore clears it.
    /// </summary>
    public bool isRunScoreAnimator;
    public Image WinPanel_result_Txt;
    public Text ColorBanner_center_TotalTxt;
    public GameObject[] xingArray;
    public GameObject[] btnArray;
    public GameObject TopPanle;
    public GameObject PropPanle;
    public GameObject BottomPanle;
    public Text ScoreTxt;
    public GameObject Top_other_model;
    public GameObject Btn_last_step;
    public Text Top_left_time_Txt;
    public Slider ScoreSlider;
    /// <summary>
    /// Final score for the result panel, equal to the raw score plus any ScoreUp prop bonus; set in
    /// SetWinPanleReslut.
    /// </summary>
    public int scoreResult = 0;
    /// <summary>
    /// Number of stars earned (0 to 3), set by ProcessWin and read by SetWinTxt, the star animation
    /// and the reward lookup.
    /// </summary>
    public int lvReslut = 0;
    public StageData curStageData;
    public GameObject GkInfoPanle;
    public Text GkinfoName;
    public Text GkLimitTxt;
    public Text GoBackCoutTxt;
    public GameObject[] PlayerBestStar;
    public GameObject BuyGoBackCountPanle;
    public GameObject presentPhyPanel;
    public GameObject BuyTimePanle;
    public GameObject BuyCleanPanle;
    public GameObject BuyStepPanle;
    public GameObject usePropConfirmPanel;
    public Text BuyGobackTxt;
    public Text BuyTimeTxt;
    public Text BuyCleanTxt;
    public Text BuyStepTxt;


    public Text rebackPanelTxt;

    public Text BuyGobackTitle;
    public Text BuyTimeTitle;
    public Text BuyCleanTitle;
    public Text BuyStepTitle;

    public GameObject LosePanle;
    public Text loseMyScore;
    public Text losePassGkLimitTxt;
    public Text loseGkNameTxt;

    /// <summary>
    /// Count shown on the last-step prop button; SetPropItem loads it for whichever prop type that
    /// button was given, so it is not limited to GoBack.
    /// </summary>
    public int gobackCount;
    public int presentCount;
    public GameObject PowerPanel;
    public GameObject alarmPanel;
    public GameObject stepPanel;

    public GameObject[] guidePrefabs;
    public Transform guidePanel;

    private GameObject loading_panle;

    public GameObject functionIcon;

    public Transform[] rewardItem;

    public Text gkInfoTitle_title;
    public Text gkInfoTitle_des;
    public Transform pausePanel;


    public Image[] propButtonImg;

    public Transform[] propPorItems;
    public Transform contentPanelGoal;
    public Transform contentPanelWin;
    public GameObject LoadingPanle;
    /// <summary>
    /// Resting scale of the time text, captured in InitPanle before any pulse tween so
    /// RestTimeWidget and HideNotifyStep can restore it.
    /// </summary>
    private float TimeTextScale = 1.0f;

    public GameObject infinite_mask_panle;

    public Text keyNumTxt;
    public GameObject keyPanle;
    public GameObject Result_function_panle;

    /// <summary>
    /// Shows the loading panel before starting the asynchronous LoadRes, so the loader covers the
    /// screen until HideLoding runs.
    /// </summary>
    void Start() {
        LoadingPanleInit();
        this.WidgetInit();
        StartCoroutine(LoadRes());
        if (PlayerConfig.GetInstance().isMusic) {
            AudioManager.Instance.PlayBackground(AudioManager.BackgroundMusic.game);
        }
        UGUITool.Ins.InitData(GameObject.Find("Canvas"));
    }

    private void WidgetInit() {
        
    }

    /// <summary>
    /// Unregisters this scene from GuiManager so nothing keeps a reference to the destroyed object.
    /// </summary>
    void OnDestroy() {
        isRun = false;
        GuiManager.ins.scene = null;
    }

    /// <summary>
    /// Points the resource manager at the app content path and waits for the manifest operation; if
    /// Initialize returns null, nothing is awaited and LoadRes continues at once.
    /// </summary>
    IEnumerator Initialize() {
        SimpleFramework.Manager.ResourceManager.BaseDownloadingURL = Util.AppContentPath();
        SimpleFramework.Manager.AssetBundleManifestOperation request = SimpleFramework.Manager.ResourceManager.Initialize(Const.AssetDirname);
        if (request != null) {
            yield return StartCoroutine(request);
        }
    }

    /// <summary>
    /// Sets the Field pause flag and pauses the "otherAudio" source if that object exists;
    /// resumeGame reverses both.
    /// </summary>
    public void pauseGame() {
        Field.ins.isPause = true;
        var otherAudio = GameObject.Find("otherAudio");
        if (otherAudio != null) {
            otherAudio.GetComponent<AudioSource>().Pause();
        }
    }

    public void resumeGame() {
        Field.ins.isPause = false;
        var otherAudio = GameObject.Find("otherAudio");
        if (otherAudio != null) {
            otherAudio.GetComponent<AudioSource>().UnPause();
        }
    }

    /// <summary>
    /// Each SetBuy*Panle method follows one pattern: toggle the panel, redo its layout only when it
    /// is shown, raise it above its siblings, and fill the price text from a localized format using
    /// the diamond cost in Tag. The text is written on hide as well.
    /// </summary>
    public void SetBuyCleanPanle(bool isShow) {
        if (BuyCleanPanle != null) {
            BuyCleanPanle.SetActive(isShow);

            if (isShow) {
                UGUITool.Ins.InitData(BuyCleanPanle);
            }

            // A sibling index larger than the child count puts the panel last, so it draws over
            // the other children.
            BuyCleanPanle.GetComponent<RectTransform>().SetSiblingIndex(500);
            BuyCleanTxt.text = string.Format(MyLocalization.ins.Translate(AttributeTabel.GetString("BuyGobackTxt")), Tag.cleanDiaCount);
        }
    }


    public void playEffectPayProp() {
        StartCoroutine(playUnlock());
    }

    /// <summary>
    /// For each prop slot that has a lock mask, shows the "kaisuo" effect, waits 0.5 s, destroys
    /// the mask and waits another 0.5 s; slots with no mask are skipped without delay, so three
    /// locked slots take about 3 s.
    /// </summary>
    IEnumerator playUnlock() {
        for (int a = 0; a < propPorItems.Length; ++a) {
            Transform isMask = propPorItems[a].FindChild("isMask(Clone)");
            if (isMask == null) {
                continue;
            }
            Transform effect = isMask.FindChild("kaisuo");
            if (effect != null) {
                effect.gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(0.5f);

            Destroy(isMask.gameObject);
            yield return new WaitForSeconds(0.5f);
        }
        // The tip effect is attached to the first slot only after every unlock has finished.
        Transform item = propPorItems[0];
        GameObject tipsEffect = UnityEngine.Object.Instantiate(ResManager.GetInstance().Load("propTips") as GameObject);
        UGUITool.Ins.addChild(tipsEffect, item);
    }
    public void SetBuyStepPanle(bool isShow) {
        if (BuyStepPanle != null) {
            BuyStepPanle.SetActive(isShow);

            if (isShow) {
                UGUITool.Ins.InitData(BuyStepPanle);
            }
            BuyStepPanle.GetComponent<RectTransform>().SetSiblingIndex(500);
            BuyStepTxt.text = string.Format(MyLocalization.ins.Translate(AttributeTabel.GetString("BuyGobackTxt")), Tag.stepDiaCount);
        }
    }
    public void SetBuyTimePanle(bool isShow) {
        if (BuyTimePanle != null) {
            BuyTimePanle.SetActive(isShow);

            if (isShow) {
                UGUITool.Ins.InitData(BuyTimePanle);
            }

            BuyTimePanle.GetComponent<RectTransform>().SetSiblingIndex(500);

            if (PropManager.Ins.CanUse(PropManager.PropType.Time)) {
                BuyTimeTxt.text = string.Format(MyLocalization.ins.Translate(AttributeTabel.GetString("BuyGobackTxt")), Tag.timeDiaCount);
            } else {
                BuyTimeTxt.text = string.Format(MyLocalization.ins.Translate(AttributeTabel.GetString("BuyGobackTxt")), Tag.timeDiaCount);
            }
        }
    }

    /// <summary>
    /// A positive key count swaps the result function panel and the GotoGk button for the key
    /// panel; zero or less restores them. ShowLosePanle passes 0.
    /// </summary>
    public void SetKeyNum(int keyNum) {

        if (keyNum > 0) {
            Result_function_panle.SetActive(false);
            winPanle.transform.FindChild("Btn_GotoGk").gameObject.SetActive(false);
            keyPanle.SetActive(true);
        } else {
            Result_function_panle.SetActive(true);
            winPanle.transform.FindChild("Btn_GotoGk").gameObject.SetActive(true);
            keyPanle.SetActive(false);

        }

        keyNumTxt.text = keyNum.ToString();
    }

    /// <summary>
    /// An index at or past the array length returns and leaves every sprite unchanged; a negative
    /// index matches no slot, so all slots become idle.
    /// </summary>
    public void highlightFrame(int index) {
        if (index >= propButtonImg.Length) {
            return;
        }

        for (int a = 0; a < propButtonImg.Length; ++a) {
            if (index == a) {
                propButtonImg[a].overrideSprite = ResTools.CreateUiSprite("highlight");
            } else {
                propButtonImg[a].overrideSprite = ResTools.CreateUiSprite("idle");
            }
        }
    }

    public void idleReset() {
        for (int a = 0; a < propButtonImg.Length; ++a) {
            propButtonImg[a].overrideSprite = ResTools.CreateUiSprite("idle");
        }
    }

    /// <summary>
    /// Hides children named "mask" and destroys every other child of Canvas_window. Destroy takes
    /// effect at the end of the frame, so childCount and the indices stay stable during this loop.
    /// </summary>
    public void clearPanel() {
        GameObject canvasPanel = GameObject.Find("Canvas_window");
        for (var a = 0; a < canvasPanel.transform.childCount; ++a) {
            GameObject obj = canvasPanel.transform.GetChild(a).gameObject;
            if (obj.name == "mask") {
                obj.SetActive(false);
                continue;
            }
            Destroy(obj);


        }

        var otherAudio = GameObject.Find("otherAudio");
        if (otherAudio != null) {
            Destroy(otherAudio);
        }
    }


    /// <summary>
    /// Reads the count again from PropManager instead of decrementing it; a result of zero or less
    /// is logged and stored as 0.
    /// </summary>
    public void SubGoBackCount() {
        gobackCount = PropManager.Ins.GetPropCount(PropManager.PropType.GoBack);
        UpdatePropCout();
        if (gobackCount <= 0) {
            Debug.LogError("Prop Count error:" + gobackCount);
            gobackCount = 0;
        }
    }

    /// <summary>
    /// Sets the displayed count to exactly 1 whatever it was before, then closes the present panel.
    /// </summary>
    public void UsePresentBackCount() {
        gobackCount = 1;
        UpdatePropCout();
        SetPresentBackPanel(false);
    }

    public void SetBuyGoBackPanle(bool isShow) {
        if (BuyGoBackCountPanle != null) {
            BuyGoBackCountPanle.SetActive(isShow);

            if (isShow) {
                UGUITool.Ins.InitData(BuyGoBackCountPanle);
            }

            BuyGoBackCountPanle.GetComponent<RectTransform>().SetSiblingIndex(500);
            BuyGobackTxt.text = string.Format(MyLocalization.ins.Translate(AttributeTabel.GetString("BuyGobackTxt")), Tag.gobackDiaCount);
        }
    }

    /// <summary>
    /// When shown, fills the description for the prop type, tells the submit button which prop to
    /// use, and gives the cancel button the game type mapped from that prop.
    /// </summary>
    public void SetUsePropConfirmPanel(bool isShow, PropManager.PropType type) {
        if (usePropConfirmPanel != null) {
            usePropConfirmPanel.SetActive(isShow);

            if (isShow) {
                UGUITool.Ins.InitData(usePropConfirmPanel);
                Text descriptionTxt = usePropConfirmPanel.transform.FindChild("descriptionTxt").GetComponent<Text>();
                descriptionTxt.text = GetDescriptionTxtBuyType(type);
                var submitBtnTran = usePropConfirmPanel.transform.FindChild("submitBtn");
                gamesePropBtn submitBtn = submitBtnTran.GetComponent<gamesePropBtn>();
                submitBtn.propType = type;
                var cancleBtnTran = usePropConfirmPanel.transform.FindChild("cancleBtn");
                Button_buyTimePanel cancleBtn = cancleBtnTran.GetComponent<Button_buyTimePanel>();
                cancleBtn.gameType = GetGameTypeByPropType(type);
            }

            usePropConfirmPanel.GetComponent<RectTransform>().SetSiblingIndex(500);
        }
    }

    /// <summary>
    /// Maps Time to time, Clean to clean and Move to move; any other prop type falls back to clean.
    /// </summary>
    public StageData.GameType GetGameTypeByPropType(PropManager.PropType type) {
        StageData.GameType gameType = StageData.GameType.clean;
        switch (type) {

            case PropManager.PropType.Time:
                gameType = StageData.GameType.time;
            break;
            case PropManager.PropType.Clean:
                gameType = StageData.GameType.clean;

            break;
            case PropManager.PropType.Move:
                gameType = StageData.GameType.move;

            break;
        }

        return gameType;

    }

    /// <summary>
    /// Returns the localized confirm text for Clean, Time or Move, and an empty string for any
    /// other type.
    /// </summary>
    private string GetDescriptionTxtBuyType(PropManager.PropType type) {
        string des = string.Empty;
        switch (type) {
            case PropManager.PropType.Clean:
            des = MyLocalization.ins.Translate(AttributeTabel.GetString("cleanConfirm"));
            break;
            case PropManager.PropType.Time:
            des = MyLocalization.ins.Translate(AttributeTabel.GetString("timeConfirm"));

            break;
            case PropManager.PropType.Move:
            des = MyLocalization.ins.Translate(AttributeTabel.GetString("stepConfirm"));

            break;
        }

        return des;

    }

    /// <summary>
    /// On show, writes the player's rebackCount into the localized panel text.
    /// </summary>
    public void SetPresentBackPanel(bool isShow) {
        if (presentPhyPanel != null) {
            presentPhyPanel.SetActive(isShow);

            if (isShow) {
                UGUITool.Ins.InitData(presentPhyPanel);
                rebackPanelTxt.text = string.Format(MyLocalization.ins.Translate(AttributeTabel.GetString("rebackPanelTxt")), PlayerConfig.GetInstance().rebackCount.ToString());
            }

            presentPhyPanel.GetComponent<RectTransform>().SetSiblingIndex(500);
        }
    }

    /// <summary>
    /// Opens the buy panel that matches the prop type; any other type does nothing.
    /// </summary>
    public void ShowBuyPropPanle(PropManager.PropType item) {
        switch (item) {
            case PropManager.PropType.Clean:
                SetBuyCleanPanle(true);
                break;
            case PropManager.PropType.GoBack:
                SetBuyGoBackPanle(true);
                break;
            case PropManager.PropType.Move:
                SetBuyStepPanle(true);
                break;
            case PropManager.PropType.Time:
                SetBuyTimePanle(true);
                break;
            default:
                break;
        }
    }

    public void SetStageName(string name) {
        BottomPanle_right_labelStage.text = name;
    }

    /// <summary>
    /// Writes the total score straight to the text and stops the animation; UpdateScore later
    /// parses this text, so it must stay a plain integer.
    /// </summary>
    public void SetScore() {

        int score = (int)PlayerState.GetInstance().totalScore;
        TopPanle_right_ScoreTxt.text = score + string.Empty;
        isRunScoreAnimator = false;
    }

    /// <summary>
    /// Activates best-star objects 1 to lv and hides the rest; for example lv 2 shows the first two
    /// and hides the third. A null info counts as zero stars.
    /// </summary>
    public void SetGameStart(StageInfo info) {
        int lv = 0;
        if (info != null) {
            lv = info.lv;
        }
        for (int a = 1; a <= 3; ++a) {
            GameObject obj = PlayerBestStar[a - 1];
            if (obj != null) {

                if (a <= lv) {
                    obj.SetActive(true);
                } else {
                    obj.SetActive(false);
                }
            }
        }
    }

    public void UpdateScoreAnimatior() {
        isRunScoreAnimator = true;
    }

    /// <summary>
    /// stageNo is stored as a string and parsed here to look up the player's saved stage record.
    /// </summary>
    void SetPlayerLevel() {
        SetGameStart(PlayerConfig.GetInstance().GetPlayerStageInfo(int.Parse(curStageData.stageNo)));
    }

    /// <summary>
    /// Plays the remaining-time sound and starts the pulsing time text.
    /// </summary>
    public void NotifyTime() {
        AudioManager.Instance.addOther(AudioManager.Other.remainTime);
        TimeNotify();
    }

    public void HideNofityTime() {
    }

    /// <summary>
    /// DOKill(false) stops the time text's tweens without jumping them to their end; the colour and
    /// the captured scale are then restored by hand.
    /// </summary>
    public void RestTimeWidget() {
        Top_left_time_Txt.transform.DOKill(false);
        Top_left_time_Txt.color = Color.white;
        Top_left_time_Txt.transform.localScale = new Vector3(TimeTextScale, TimeTextScale, TimeTextScale);
    }

    public void NotifyStep() {
        TimeNotify();
    }

    public void HideNotifyStep() {

        GameObject step = GameObject.Find("stepPanel(Clone)");
        if (step != null) {
            Top_left_time_Txt.transform.DOScale(TimeTextScale, 0.1f);

        }
    }

    /// <summary>
    /// Loops forever, restarting a one-second InBack scale to 1; only the DOKill in RestTimeWidget
    /// stops it.
    /// </summary>
    public void TimeNotify() {

        Top_left_time_Txt.transform.DOScale(1, 1).SetLoops(-1).SetEase(Ease.InBack);
    }

    public void KillAudio() {
        var otherAudio = GameObject.Find("otherAudio");
        if (otherAudio != null) {
            Destroy(otherAudio);
        }
    }

    /// <summary>
    /// Acts only when the value changes. For time, move and limited gknormal stages, a value above
    /// 10 resets the widget and the effect audio, 10 starts the warning on time stages only, 5
    /// turns the text red, and 0 resets the widget and sends TimeOver to the Field state machine.
    /// </summary>
    public void SetTime(int time) {
        // InitPanle leaves the text empty, which the first test catches before int.Parse would see
        // it.
        if (Top_left_time_Txt.text == string.Empty || int.Parse(Top_left_time_Txt.text) != time) {
            Top_left_time_Txt.text = time + string.Empty;


            if (Field.ins.fieldStageData.GetGameType() == StageData.GameType.time ||
                Field.ins.fieldStageData.GetGameType() == StageData.GameType.move ||
                (Field.ins.fieldStageData.GetGameType() == StageData.GameType.gknormal &&
                Field.ins.fieldStageData.passLimit > 0)) {
                if (time > 10) {
                    KillAudio();
                    RestTimeWidget();
                }

                if (time == 10 && Field.ins.fieldStageData.GetGameType() == StageData.GameType.time) {
                    NotifyTime();
                }

                if (time == 5) {

                    Top_left_time_Txt.color = Color.red;
                }
                if (time == 0) {
                    HideNofityTime();
                    RestTimeWidget();
                    Field.ins.fsm.HandleMessage(new FSMMessage(this, MSGType.TimeOver));
                }
            }
        }
    }

    /// <summary>
    /// Each threshold met overwrites lvReslut with its star count. With thresholds 100/200/300 and
    /// a score of 250, the first two pass, giving 2. The result is then saved, and the remaining
    /// win steps follow.
    /// </summary>
    private void ProcessWin() {
        lvReslut = 0;
        for (int a = 0; a < 3; ++a) {

            if (scoreStar[a] <= scoreResult) {
                lvReslut = a + 1;
            }
        }


        StageInfo info = new StageInfo();
        info.lv = lvReslut;
        info.number = int.Parse(curStageData.stageNo);
        info.score = scoreResult;
        PlayerConfig.GetInstance().Save(info);

        AudioManager.Instance.addOther(AudioManager.Other.success);

        // Stamina for finishing a level is not granted while the guide is running.
        if (!GuiManager.ins.needGuid) {
            PlayerConfig.GetInstance().AddLevelPhysical();
        }

        // 友盟统计
        try {
            UmengAnalytics.ins.Use(1, Field.ins.gobackCount);
            UmengAnalytics.ins.FinishLevel(curStageData.stageNo);
        } catch (Exception ex) {
            Util.Log(ex.ToString());
        }
        StartCoroutine(ShowWinResultPanel());
        HttpServers.RegisterTask(new TaskGetLeadboradData(LeaderBoardType.gk_level.ToString(), 0, 1));
    }

    /// <summary>
    /// Returns the ScoreUp prop's bonus if the field holds that prop, or 0 if it does not; if the
    /// prop is not a ScoreUpProp, it logs an error and returns 0. GetTimeReflux, GetHammer and
    /// GetBomb follow the same pattern.
    /// </summary>
    private int GetScoreUp() {
        BaseProp scoreUpProp1 = Field.ins.GetProp(PropManager.PropType.ScoreUp);
        if (scoreUpProp1 != null) {
            ScoreUpProp scoreUpProp2 = scoreUpProp1 as ScoreUpProp;
            if (scoreUpProp2 == null) {
                Util.LogError("转换有问题!!!!!!!!!!");
                return 0;
            } else {
                return scoreUpProp2.GetScoreUp();
            }
        }

        return 0;
    }

    public int GetTimeReflux() {
        BaseProp timeReflux1 = Field.ins.GetProp(PropManager.PropType.TimeReflux);
        if (timeReflux1 != null) {
            TimeRefluxProp timeReflux2 = timeReflux1 as TimeRefluxProp;
            if (timeReflux2 == null) {
                Util.LogError("转换有问题!!!!!!!!!!");
                return 0;
            } else {
                return timeReflux2.GetScoreImp();
            }
        }

        return 0;
    }

    /// <summary>
    /// 使用了多少道具.
    /// </summary>
    /// <returns>The consume prop number.</returns>
    /// <param name="propType">Prop type.</param>
    public int GetConsumePropNum(PropManager.PropType propType) {
        // Returns the UseNum of the field's prop of this type, or 0 if the field has none.
        BaseProp uselessProp = Field.ins.GetProp(propType);
        if (uselessProp != null) {
            return uselessProp.UseNum;
        }

        return 0;
    }


    public int GetHammer() {

        BaseProp hammerProp1 = Field.ins.GetProp(PropManager.PropType.Hammer);
        if (hammerProp1 != null) {
            HammerProp hammerProp2 = hammerProp1 as HammerProp;
            if (hammerProp2 == null) {
                Util.LogError("转换有问题!!!!!!!!!!");
                return 0;
            } else {
                return hammerProp2.GetScoreImp();
            }
        }

        return 0;
    }

    public int GetBomb() {
        BaseProp bomb1 = Field.ins.GetProp(PropManager.PropType.Bomb);
        if (bomb1 != null) {
            BombProp bomb2 = bomb1 as BombProp;
            if (bomb2 == null) {
                Util.LogError("转换有问题!!!!!!!!!!");
                return 0;
            } else {
                return bomb2.GetScoreImp();
            }
        }

        return 0;
    }


    /// <param name="score">Score.</param>
    /// <param name="isEmpty">is clean top?</param>
    public void SetWinPanleReslut(int score, bool isEmpty) {
        // The pass test uses the raw score, while scoreResult adds the ScoreUp bonus. With a 100
        // threshold, a score of 90 and a bonus of 20, scoreResult is 110 but the stage still
        // fails. A gknormal stage also needs isEmpty to win.
        TopPanle.SetActive(false);
        PropPanle.SetActive(false);
        scoreResult = score + GetScoreUp();
        // Subscribing here lets the result panel's leaderboard rows fill in; SetBeginGameUI
        // removes the handler when play begins.
        LeaderBoardManager.globalLeaderboardEvent += GlobalLeaderboardEvent;
        if (score >= scoreStar[0] && curStageData.GetGameType() != StageData.GameType.gknormal) {
            ProcessWin();
        } else if (score >= scoreStar[0] && curStageData.GetGameType() == StageData.GameType.gknormal && isEmpty) {
            ProcessWin();
        } else {
            ProcessFail();
            // 友盟统计
            UmengAnalytics.ins.Use(2, Field.ins.gobackCount);
            UmengAnalytics.ins.FaildLevel(curStageData.stageNo);
        }
        // Removes the InfiniteEnergyWidget that AddInfiniteWidgetMask attached at the start of
        // play.
        RemoveInfiniteMask();
    }

    private void RemoveInfiniteMask() {
        InfiniteEnergyWidget inf = infinite_mask_panle.GetComponent<InfiniteEnergyWidget>();
        Destroy(inf);
    }

    private void ProcessFail() {
        AudioManager.Instance.addOther(AudioManager.Other.fail);
        StartCoroutine(ShowLosePanle());
    }

    /// <summary>
    /// Reuses the win panel for a loss. It shows only the first button, hides the second reward
    /// item, and fills the fail image, the total, zeroed rewards and the stage title before layout.
    /// </summary>
    IEnumerator ShowLosePanle() {
        this.winPanle.gameObject.SetActive(true);
        Transform item2 = winPanle.transform.FindChild("propRewardItem/item2");
        if (item2 != null) {
            item2.gameObject.SetActive(false);
        }
        for (int a = 0; a < btnArray.Length; ++a) {
            GameObject obj = btnArray[a];
            if (a == 0) {
                obj.SetActive(true);
            } else {
                obj.SetActive(false);
            }
        }

        SetKeyNum(0);
        SetFailTxt();
        ShowTotalTxt();
        showFailRewardTxt();
        setGkInfo();
        UGUITool.Ins.InitData(winPanle); // set width height 
        yield return 0;
    }

    private void SetFailTxt() {
        string failPath = LocalizedAsset.Ins.TranslateAssetPath("fail");

        WinPanel_result_Txt.sprite = ResTools.createLocalSprite(failPath);
        WinPanel_result_Txt.gameObject.SetActive(true);
    }

    /// <summary>
    /// lvReslut 1, 2 and 3 select the Good, Cool and Perfect sprites; at 0 the current sprite is
    /// kept and still shown.
    /// </summary>
    private void SetWinTxt() {
        ResTools.UIRes[] resArray = new ResTools.UIRes[3] {
            ResTools.UIRes.GoodTxt,
            ResTools.UIRes.CoolTxt,
            ResTools.UIRes.PerfectTxt
        };
        if (lvReslut > 0) {
            WinPanel_result_Txt.sprite = ResTools.CreateUiSprite(resArray[lvReslut - 1].ToString());
        }
        WinPanel_result_Txt.gameObject.SetActive(true);
    }

    /// <summary>
    /// Reads score1 to score3 as strings; if a key is missing or a value fails to cast or parse,
    /// that threshold alone falls back to a*10.
    /// </summary>
    private void SetGameStarScore() {
        for (int a = 1; a <= 3; ++a) {
            try {
                scoreStar[a - 1] = int.Parse((string)this.curStageData.stageAttributeList["score" + a]);
            } catch (Exception ex) {
                Debug.LogWarning(ex.ToString());
                scoreStar[a - 1] = a * 10; //10,20,30
            }
        }
    }

    /// <summary>
    /// Hides every buy panel and the lose panel, clears the time text, and records the time text's
    /// resting scale.
    /// </summary>
    private void InitPanle() {
        BuyGoBackCountPanle.SetActive(false);
        presentPhyPanel.SetActive(false);
        BuyTimePanle.SetActive(false);
        BuyCleanPanle.SetActive(false);
        BuyStepPanle.SetActive(false);
        LosePanle.SetActive(false);

        Top_left_time_Txt.text = string.Empty;
        TimeTextScale = Top_left_time_Txt.transform.localScale.x;
    }

    /// <summary>
    /// curStageData must be set first because every helper below reads it; SetGameStarScore fills
    /// scoreStar before any slider update runs.
    /// </summary>
    public void SetGameBeginUi(StageData data) {
        curStageData = data;
        this.InitPanle();

        this.SetGkInfoPanle(true);

        SetStageName(data.stageNo);
        SetGameTypeModel(data);
        SetPlayerLevel();
        SetGkObject();
        SetGameStarScore();

        ScoreSlider.value = 0;


        UpdatePropCout();
        GuiManager.ins.GameStartInit();

        PropBuffInit();
    }

    /// <summary>
    /// Adds AutoUpScore to the "propBuffer" object only if it is missing, so repeated calls reuse
    /// one component and just call init again.
    /// </summary>
    private void PropBuffInit() {
        GameObject propBuffer = GameObject.Find("propBuffer");
        if (propBuffer != null && propBuffer.GetComponent<AutoUpScore>() == null) {
            propBuffer.AddComponent<AutoUpScore>();
        }
        var buff = propBuffer.GetComponent<AutoUpScore>();
        buff.init();



    }


    /// <summary>
    /// Stage type picks the button's icon and prop: 0 GoBack, 3 Time, 2 Move, 4 Clean. Type 1 and
    /// unknown types keep whatever prop type the button already had. The count is then read for
    /// that type.
    /// </summary>
    public void SetPropItem() {

        GameObject propUse = Btn_last_step.gameObject;
        BtnUseProp propBtn = propUse.GetComponent<BtnUseProp>();
        Image icon = propUse.transform.FindChild("img").GetComponent<Image>();
        switch (curStageData.type) {
            case 0:
                icon.sprite = ResTools.CreateUiSprite("10001");
                propBtn.propType = PropManager.PropType.GoBack;
                gobackCount = PropManager.Ins.GetPropCount(propBtn.propType);
                break;
            case 3:
                icon.sprite = ResTools.CreateUiSprite("10002");
                propBtn.propType = PropManager.PropType.Time;
                break;
            case 2:

                icon.sprite = ResTools.CreateUiSprite("10004");
                propBtn.propType = PropManager.PropType.Move;

                break;
            case 1:
                break;
            case 4:
                icon.sprite = ResTools.CreateUiSprite("10003");
                propBtn.propType = PropManager.PropType.Clean;

                break;
            default:

                break;
        }

        gobackCount = PropManager.Ins.GetPropCount(propBtn.propType);

        UpdatePropCout();
    }

    /// <summary>
    /// Shows gobackCount on the prop button; every path that changes the count calls this.
    /// </summary>
    public void UpdatePropCout() {
        GoBackCoutTxt.text = gobackCount + string.Empty;
    }

    /// <summary>
    /// score1 and passCont are read in one try, so if either is missing both become the defaults
    /// 500 and 100. Types 0 and 1 format the score alone; types 2, 3 and 4 format the pass count
    /// and then the score.
    /// </summary>
    void SetGkObject() {
        int type = curStageData.type;
        string txt = string.Empty;
        string score = string.Empty;
        string passCount = string.Empty;


        try {
            score = curStageData.stageAttributeList["score1"].ToString();
            passCount = curStageData.stageAttributeList["passCont"].ToString();
        } catch (System.Exception) {
            score = "500";
            passCount = "100";
        }

        try {
            switch (type) {

                case 0:
                    txt = string.Format(MyLocalization.ins.Translate(AttributeTabel.GetString("NormalGkString")), score);
                    break;
                case 1:
                    txt = string.Format(MyLocalization.ins.Translate(AttributeTabel.GetString("EndLessGkString")), score);
                    break;
                case 4:
                    txt = string.Format(MyLocalization.ins.Translate(AttributeTabel.GetString("StepGkString")), passCount, score);
                    break;
                case 3:
                    txt = string.Format(MyLocalization.ins.Translate(AttributeTabel.GetString("TimeGkString")), passCount, score);
                    break;
                case 2:
                    txt = string.Format(MyLocalization.ins.Translate(AttributeTabel.GetString("BlockGkString")), passCount, score);
                    break;
                default:

                    break;
            }
        } catch (System.Exception ex) {
            Debug.LogWarning(ex.ToString());
        }
        GkLimitTxt.text = txt;
    }

    /// <summary>
    /// On hide, also removes leftover lock masks and tip effects from the prop slots. In both cases
    /// it sets the stage title and calls setRangePanel.
    /// </summary>
    public void SetGkInfoPanle(bool isShow) {
        GkInfoPanle.SetActive(isShow);
        if (isShow) {
            UGUITool.Ins.InitData(GkInfoPanle);
        } else {
            //clear prop init
            for (var a = 0; a < propPorItems.Length; ++a) {
                Transform parent = propPorItems[a];
                Transform mask = parent.FindChild("isMask(Clone)");
                if (mask != null) {
                    Destroy(mask.gameObject);
                }

                Transform effect = parent.FindChild("propTips(Clone)");
                if (effect != null) {
                    Destroy(effect.gameObject);
                }

            }
        }
        GkinfoName.text = string.Format(MyLocalization.ins.Translate(AttributeTabel.GetString("GkInfoName")), curStageData.stageNo);
        setRangePanel(isShow, GkInfoPanle);
    }

    /// <summary>
    /// OnEnable adds and OnDisable removes the leaderboard handler, so no event reaches a disabled
    /// scene.
    /// </summary>
    void OnEnable() {
        LeaderBoardManager.globalLeaderboardEvent += GlobalLeaderboardEvent;
    }

    void OnDisable() {
        LeaderBoardManager.globalLeaderboardEvent -= GlobalLeaderboardEvent;
    }


    /// <summary>
    /// Drops the leaderboard handler for play. The prop panel appears only when the current stage
    /// number is above 3, and stays hidden if reading that number throws.
    /// </summary>
    public void SetBeginGameUI() {

        LeaderBoardManager.globalLeaderboardEvent -= GlobalLeaderboardEvent;

        SetGkInfoPanle(false);
        TopPanle.SetActive(true);

        int count = 0;
        try {
            count = StageManager.GetInstance().curStageNo;
        } catch (Exception ex) {
            Util.LogError(ex.ToString());
            Util.LogError(StageManager.GetInstance().curStageNo.ToString());

        }
        if (count > 3) {
            PropPanle.SetActive(true);
        } else {
            PropPanle.SetActive(false);
        }
        LosePanle.SetActive(false);
        SetPropItem();
        AddInfiniteWidgetMask();
    }

    /// <summary>
    /// Adds InfiniteEnergyWidget only if it is missing, so calling this again does not stack
    /// components.
    /// </summary>
    private void AddInfiniteWidgetMask() {
        InfiniteEnergyWidget inf = infinite_mask_panle.GetComponent<InfiniteEnergyWidget>();

        if (inf == null) {
            inf = infinite_mask_panle.AddComponent<InfiniteEnergyWidget>();
        }
    }


    /// <summary>
    /// Fills the leaderboard rows under RangeScroll/Content and returns early if RangeScroll or
    /// myRange is missing. An empty result hides ScorePanel and returns if that panel exists. Each
    /// user's score string is parsed as a double and truncated to int.
    /// </summary>
    public void GlobalLeaderboardEvent(KTPlayLeaderboard.KTLeaderboardPaginator paginator) {
        if (GameObject.Find("RangeScroll") == null) {
            return;
        }

        Transform panle = GameObject.Find("RangeScroll").transform.FindChild("Content");
        Transform panleLoading = GameObject.Find("RangeScroll").transform.FindChild("loading");
        if (GameObject.Find("myRange") == null) {
            return;
        }
        Text myRank = GameObject.Find("myRange").GetComponent<Text>();
        if (myRank == null) {
            Debug.Log("myRank: this is null...");
        } else {
            Util.Log("myRank: this is not null..." + myRank.gameObject.name);
        }
        ArrayList items = paginator.items;
        int count = items == null ? 0 : items.Count;
        if ((items == null) || (items.Count == 0)) {
            GameObject scorePanel = GameObject.Find("ScorePanel");
            if (scorePanel != null) {
                scorePanel.SetActive(false);
                return;
            }
        }
        for (int a = 0; a < panle.childCount; ++a) {
            KTUser user = null;
            try {
                user = (KTUser)items[a];
            } catch (Exception) {
                user = null;
            }

            // Rows past the number of entries are skipped here; the loop below hides them.
            if (a >= count || a >= panle.childCount) { continue; }
            Transform target = panle.GetChild(a);
            if (user == null) {
                if (target != null) {
                    target.gameObject.SetActive(false);
                }

                continue;
            } else {
                target.gameObject.SetActive(true);
                Util.Log("item name:-------" + target.gameObject.name);
                Text childRank = target.Find("prideIcon/rangeNum").GetComponent<Text>();
                Image child_playerIcon = target.FindChild("playerIcon").GetComponent<Image>();
                Text child_playerName = target.FindChild("playerName").GetComponent<Text>();
                Text child_scoreNum = target.FindChild("scoreNum").GetComponent<Text>();
                child_playerName.text = user.nickname.ToString();
                int score;
                try {
                    score = (int)(double.Parse(user.score));
                    child_scoreNum.text = score.ToString();
                } catch (Exception) {
                    Util.LogError(" translate error!!!!");
                    score = (int)(double.Parse(user.score));
                    child_scoreNum.text = score.ToString();
                }
            }
        }

        // Hides rows from count up to index 4, matching the five entries that setRangePanel
        // requests.
        for (int a = count; a < 5; ++a) {
            Transform target = panle.GetChild(a);
            target.gameObject.SetActive(false);
        }
        //根据 list count 重置高度
        panle.GetComponent<RectTransform>().sizeDelta = new Vector2(
            panle.GetComponent<RectTransform>().rect.width, 80 * count);

        // A rank that prints as empty or "0" hides the player's own rank line.
        if (paginator.myRank.ToString() == string.Empty || paginator.myRank.ToString() == "0") {
            myRank.gameObject.SetActive(false);
        } else {
            myRank.text = string.Format(MyLocalization.ins.Translate(AttributeTabel.GetString("myRange")), paginator.myRank);
        }

        panleLoading.gameObject.SetActive(false);
        panle.gameObject.SetActive(true);
        GameObject myGk = GameObject.Find("myGk");
        // && binds tighter than ||, so this reads (myGk != null && empty score) || score == "0".
        // The final else runs only when myGk is missing and the score is non-empty and not "0".
        if (myGk != null && paginator.myScore.ToString() == string.Empty || paginator.myScore.ToString() == "0") {
            if (myGk != null) {
                myGk.SetActive(false);
            }
        } else if (myGk != null) {
            int passCount = (int)(double.Parse(paginator.myScore.ToString()));
            myGk.GetComponent<Text>().text = string.Format(MyLocalization.ins.Translate(AttributeTabel.GetString("myGk")), passCount.ToString());
        } else {
            PlayerConfig.GetInstance().isNewLeader = true;
        }
    }

    /// <summary>
    /// Does nothing unless the leaderboard is logged in. It toggles obj's ScorePanel and requests
    /// entries 0 to 5 of the board named "gk" plus the stage number, even when hiding.
    /// </summary>
    private void setRangePanel(bool isShow, GameObject obj) {
        if (!LeaderBoardManager.ins.isLogin()) {
            return;
        }
        Transform myPanle = obj.transform.FindChild("ScorePanel");
        myPanle.gameObject.SetActive(isShow);
        if (isShow) {
            UGUITool.Ins.InitData(myPanle.gameObject);
        }
        LeaderBoardManager.ins.GlobalLeadboard("gk" + Field.ins.fieldStageData.stageNo.ToString(), 0, 5);
    }

    /// <summary>
    /// Type 0 shows the counter only with a positive passLimit outside the guide; type 3 also seeds
    /// the time text with passLimit; types 2 and 4 show it; type 1 hides it and leaves the
    /// last-step button as it was.
    /// </summary>
    void SetGameTypeModel(StageData data) {
        int type = data.type;
        switch (type) {

            case 0:
                if (data.passLimit > 0 && !GuiManager.ins.needGuid) {
                    Top_other_model.SetActive(true);
                } else {
                    Top_other_model.SetActive(false);
                }
                Btn_last_step.SetActive(true);
                break;
            case 3:
                Top_other_model.SetActive(true);
                Top_left_time_Txt.text = data.passLimit + string.Empty;
                Btn_last_step.SetActive(true);

                break;
            case 2:
                Top_other_model.SetActive(true);
                Btn_last_step.SetActive(true);
                break;
            case 1:
                Top_other_model.SetActive(false);
                break;
            case 4:
                Top_other_model.SetActive(true);
                Btn_last_step.SetActive(true);
                break;
            default:

                break;
        }
    }

    /// <summary>
    /// Adds UpdateNumAnim on first use and sets its target to scoreResult.
    /// </summary>
    private void ShowTotalTxt() {
        ColorBanner_center_TotalTxt.gameObject.SetActive(true);

        UpdateNumAnim update_numAnim = ColorBanner_center_TotalTxt.gameObject.GetComponent<UpdateNumAnim>();
        if (update_numAnim == null) {
            update_numAnim = ColorBanner_center_TotalTxt.gameObject.AddComponent<UpdateNumAnim>();
        }
        update_numAnim.DesNum = scoreResult;
    }

    /// <summary>
    /// Resets and hides the stars, then opens the panel. After 0.4 s it shows the result image;
    /// after another 0.3 s it shows the total, the rewards (crediting them), the title and the
    /// leaderboard. Each earned star then animates 0.3 s apart. With two stars the ad check comes
    /// about 1.5 s in.
    /// </summary>
    IEnumerator ShowWinResultPanel() {
        {
            for (var a = 0; a < xingArray.Length; a++) {
                xingArray[a].transform.localScale = Vector3.one;
                xingArray[a].SetActive(false);
            }
        }
        this.winPanle.gameObject.SetActive(true);


        ShowGameOverBtn();


        Transform item2 = winPanle.transform.FindChild("propRewardItem/item2");
        if (item2 != null) {
            item2.gameObject.SetActive(false);
        }

        UGUITool.Ins.InitData(winPanle); // set width height 
        yield return new WaitForSeconds(0.4f);
        SetWinTxt();
        yield return new WaitForSeconds(0.3f);
        ShowTotalTxt();
        showSuccesRewardTxt();

        setGkInfo();
        setRangePanel(true, winPanle);

        {
            for (var a = 0; a < xingArray.Length; a++) {
                GameObject obj = xingArray[a];
                if ((a + 1) <= lvReslut) {
                    obj.SetActive(true);
                    obj.GetComponent<Animator>().Play("xiaoxingxing");

                    yield return new WaitForSeconds(0.3f);
                } else {
                    obj.SetActive(false);
                }

            }
        }


        yield return new WaitForSeconds(0.2f);
        // Outside the guide, an ad is shown after stages whose number is divisible by 3: 3, 6, 9
        // and so on.
        if (!GuiManager.ins.needGuid && (curStageData.GetStageNo() % 3 == 0)) {
            AdTools.ShowAd();
        }
        yield return 0;
    }

    /// <summary>
    /// Shows every button; the last one is made clickable and its Next component is enabled.
    /// </summary>
    private void ShowGameOverBtn() {
        for (int a = 0; a < btnArray.Length; ++a) {
            GameObject obj = btnArray[a];
            obj.SetActive(true);
            if (a == btnArray.Length - 1) {
                obj.GetComponent<Button>().interactable = true;
                obj.GetComponent<Next>().enabled = true;
            }
        }
    }

    public void setGkInfo() {
        string number = string.Format(MyLocalization.ins.Translate(AttributeTabel.GetString("GkInfoName")), curStageData.stageNo);
        gkInfoTitle_title.text = number;
    }

    /// <summary>
    /// Looks up the reward for this stage and star count, falling back to the one-star reward. It
    /// fills coin, stamina and prop counts into rewardItem 0 to 2, then credits the player. If
    /// addCoins returns false, coins are saved as 999999; if addProp returns false, that prop is
    /// saved as 99.
    /// </summary>
    public void showSuccesRewardTxt() {

        RewardItem rewardInfo = SingletonTemplate<RewardDAO>.Instance.GetOneReward(int.Parse(curStageData.stageNo), lvReslut);

        if (rewardItem == null || rewardItem.Length == 0) {
            return;
        }
        if (rewardInfo == null) {
            rewardInfo = SingletonTemplate<RewardDAO>.Instance.GetOneReward(int.Parse(curStageData.stageNo), 1);
        }
        Transform coin = rewardItem[0];
        Text itemNum = coin.FindChild("itemNum").GetComponent<Text>();
        itemNum.text = rewardInfo.coinNum.ToString();

        Transform phy = rewardItem[1];
        itemNum = phy.FindChild("itemNum").GetComponent<Text>();
        itemNum.text = rewardInfo.phyNum.ToString();

        Transform prop = rewardItem[2];
        Image icon = prop.FindChild("itemIcon").GetComponent<Image>();
        itemNum = prop.FindChild("itemNum").GetComponent<Text>();
        prop.gameObject.SetActive(true);

        Prop propData = SingletonTemplate<PropDAO>.Instance.getOneProp(rewardInfo.propId);
        if (propData != null) {
            icon.overrideSprite = ResTools.CreateUiSprite(propData.iconId);
        }
        itemNum.text = rewardInfo.propNum.ToString();
        PlayerConfig player = PlayerConfig.GetInstance();
        bool isAddCoins = player.addCoins(rewardInfo.coinNum);

        if (!isAddCoins) {
            player.saveCoins(999999);
        }
        bool isAddPhy = player.AddPhysical(rewardInfo.phyNum);
        bool isAddProp = player.addProp(rewardInfo.propId, rewardInfo.propNum);
        if (!isAddProp) {
            player.saveProp(rewardInfo.propId, 99);
        }
    }

    /// <summary>
    /// Shows the one-star reward's prop icon with every count set to 0; nothing is credited on a
    /// loss. stageNo is trimmed before parsing.
    /// </summary>
    public void showFailRewardTxt() {
        if (rewardItem == null || rewardItem.Length == 0) {
            return;
        }
        Util.Log("stageNo:" + this.curStageData + "\t lvReslut:" + lvReslut);
        int stageno = int.Parse(this.curStageData.stageNo.Trim());

        RewardItem rewardInfo = SingletonTemplate<RewardDAO>.Instance.GetOneReward(stageno, 1);
        Transform coin = rewardItem[0];
        Text itemNum = coin.FindChild("itemNum").GetComponent<Text>();
        itemNum.text = 0.ToString();

        Transform phy = rewardItem[1];
        itemNum = phy.FindChild("itemNum").GetComponent<Text>();
        itemNum.text = 0.ToString();

        Transform prop = rewardItem[2];
        Image icon = prop.FindChild("itemIcon").GetComponent<Image>();
        itemNum = prop.FindChild("itemNum").GetComponent<Text>();
        prop.gameObject.SetActive(true);

        Prop propData = SingletonTemplate<PropDAO>.Instance.getOneProp(rewardInfo.propId);
        icon.overrideSprite = ResTools.CreateUiSprite(propData.iconId);
        itemNum.text = 0.ToString();
    }

    /// <summary>
    /// Puts the play panels back using the same stage-above-3 rule as SetBeginGameUI, hides the
    /// result parts, and returns each star's animator to its idle state before hiding it.
    /// </summary>
    public void RestWinPanle() {
        TopPanle.SetActive(true);
        int count = 0;
        try {
            count = StageManager.GetInstance().curStageNo;
        } catch (Exception ex) {
            Util.LogError(ex.ToString());
            Util.LogError(StageManager.GetInstance().curStageNo.ToString());

        }
        if (count > 3) {
            PropPanle.SetActive(true);
        } else {
            PropPanle.SetActive(false);
        }
        winPanle.gameObject.SetActive(false);
        WinPanel_result_Txt.gameObject.SetActive(false);
        ColorBanner_center_TotalTxt.gameObject.SetActive(false);
        for (var a = 0; a < xingArray.Length; a++) {
            GameObject obj = xingArray[a];
            obj.GetComponent<Animator>().Play("xiaoxingxingzuo_daiji");
            obj.SetActive(false);
        }

        for (var a = 0; a < btnArray.Length; ++a) {
            GameObject obj = btnArray[a];
            obj.SetActive(false);
        }
    }

    /// <summary>
    /// Moves the shown score a quarter of the remaining gap toward the total, at least 8, and never
    /// past it. From 100 toward 200 the first step is 25; at 195 the step of 1 is raised to 8 and
    /// clamped to 200. If the shown score is above the total, nothing changes.
    /// </summary>
    void UpdateScore() {

        int target = int.Parse(TopPanle_right_ScoreTxt.text);
        int totalScore = (int)PlayerState.GetInstance().totalScore;
        if (target <= totalScore) {
            int add = (int)((totalScore - target) * 0.25f);
            if (add < 8) {
                add = 8;
            }

            if (target + add > totalScore) {
                target = totalScore;
            } else {
                target += add;
            }
            TopPanle_right_ScoreTxt.text = "" + target;
        }
    }

    /// <summary>
    /// Maps the total onto the slider in three bands: 0 to one star fills 0 to 0.2, one to two
    /// stars 0.2 to 0.5, and two to three stars 0.5 to 1. With thresholds 100/200/300, a score of
    /// 150 gives 0.2 + 50/100 × 0.3 = 0.35.
    /// </summary>
    public void UpdateScoreSlide() {
        int target = (int)PlayerState.GetInstance().totalScore;
        int level = 0;
        for (int a = 3; a > 0; --a) {
            if (scoreStar[a - 1] <= target) {
                level = a;
                break;
            }
        }
        float fill = 0;
        if (level == 0) {
            fill = ((float)target / scoreStar[0]) * 0.2f;
        } else if (level == 1) {
            fill = 0.2f + (float)(target - scoreStar[0]) / (float)(scoreStar[1] - scoreStar[0]) * 0.3f;
        } else if (level == 2) {
            if (target >= scoreStar[2]) {
                fill = 1.0f;
            } else {
                fill = 0.5f + (float)(target - scoreStar[1]) / (float)(scoreStar[2] - scoreStar[1]) * 0.5f;
            }
        } else if (level == 3) {
            fill = 1.0f;
        }
        if (fill > 1) {
            fill = 1;
        }
        ScoreSlider.value = fill;
    }

    /// <summary>
    /// Updating every third frame slows the score count-up and the slider.
    /// </summary>
    void Update() {
        if (isRunScoreAnimator && (Time.frameCount % 3) == 0) {
            UpdateScore();
            UpdateScoreSlide();
        }
    }

    /// <summary>
    /// Clears and stops the source on the "audio" object when the app quits.
    /// </summary>
    public void OnApplicationQuit() {
        AudioSource source = GameObject.Find("audio").GetComponent<AudioSource>();
        source.clip = null;
        source.Stop();
    }

    /// <summary>
    /// Looks for loading_center under this object's parent; if any step throws, loading_panle stays
    /// null and HideLoding logs instead of animating.
    /// </summary>
    private void LoadingPanleInit() {
        try {
            loading_panle = this.gameObject.transform.parent.FindChild("loading_center").gameObject;
            loading_panle.SetActive(true);
        } catch (System.Exception) {
            Util.LogError("loading not show");
        }
    }

    public void HideLoding() {
        if (loading_panle != null) {
            StartCoroutine(showGraduall());
        } else {
            Util.LogError("loding panle not found");
        }
    }

    /// <summary>
    /// Fires the hide animation and deactivates the panel 0.5 s later, giving the animation time to
    /// play.
    /// </summary>
    IEnumerator showGraduall() {
        loading_panle.GetComponent<Animator>().SetTrigger("isHide");
        yield return new WaitForSeconds(0.5f);
        loading_panle.SetActive(false);
    }

    /// <summary>
    /// In guide mode, loads each named prefab from the "block" bundle into guiPrefabsArrays at the
    /// same index; repeated names are loaded again into their own slots. A missing asset is logged
    /// and its slot left null. Field.ins is read right after AddComponent, which in Unity runs the
    /// new component's Awake at once.
    /// </summary>
    IEnumerator LoadRes() {

        yield return StartCoroutine(Initialize());
        if (GuiManager.ins.NeedGuid()) {
            string[] prefabsNames = new string[] { "start", "Gk1_1", "Gk1_2", "Gk1_3", "next", "start", "upToYou", "Gk3_2", "next",
                "start", "Gk5_1", "Gk5_2", "next", "start", "upToYou", "next", "Gk5_1_new", "start",
                "prop2", "Gk5_3_new", "prop1", "Gk5_5_new", "prop0", "upToYou", "Gk5_7_new", "GK6_6", "GK6_7",
                "wordTeach", "Gktime_2", "willDone", "GkEndless_1"};
            GuiManager.ins.guiPrefabsArrays = new GameObject[prefabsNames.Length];
            for (var a = 0; a < prefabsNames.Length; ++a) {
                SimpleFramework.Manager.AssetBundleAssetOperation request = SimpleFramework.Manager.ResourceManager.LoadAssetAsync("block", prefabsNames[a] + ".prefab", typeof(GameObject));
                // A null request ends the coroutine here, before Field is added or this scene is
                // handed to it.
                if (request == null) { yield break; }
                yield return StartCoroutine(request);
                GuiManager.ins.guiPrefabsArrays[a] = request.GetAsset<GameObject>();
                if (GuiManager.ins.guiPrefabsArrays[a] == null) {
                    print(prefabsNames[a] + " not find ");
                }
            }
        }


        this.name = "FieldScene";
        this.Fieldobj.AddComponent<Field>();

        Field.ins.myScene = this;

        winPanle.SetActive(false);
    }

    /// <summary>
    /// Closes the result panel and resets the field for another round.
    /// </summary>
    public void Next() {
        winPanle.SetActive(false);
        Field.ins.Reset();
    }




}
