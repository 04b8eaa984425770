/*
 * Holds the player's saved state in one lazily created instance and persists most of it through
 * ObscuredPrefs: settings, stage results, currencies, energy and eight booster counts. GetInstance
 * builds the instance. Its constructor sets the prefs crypto key before Load reads any stored
 * value, so every later read and write uses that key. Booster and currency changes go through id-
 * or type-based dispatchers. The add, cut and consume dispatchers range-check, write the new value
 * at once, then queue an UpdateBag task with the new count when Field.ins exists. Stage results
 * pass through Save(StageInfo), which decides whether a result improves on the stored one, awards
 * keys, rewrites the serialized stage list and recomputes stars.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class PlayerConfig
{
    /// <summary>
    /// Field initializers run before the constructor body, so this value is already set when the
    /// constructor passes it to ObscuredPrefs.SetNewCryptoKey.
    /// </summary>
    public string encryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";

    /// <summary>
    /// Stored under the "version" key with "0.0" as its default; read through getVersion and
    /// written through setVersion.
    /// </summary>
    private ObscuredString version;

    public UserPayRecord UserPayRecord;

    /// <summary>
    /// Computed at runtime by setCurrentTime and reset to false on every load; it has no prefs key
    /// of its own.
    /// </summary>
    public bool isSign;

    /// <summary>
    /// Box key count. Stage results raise it through AddKeyNum and SetKeyNum overwrites it; both
    /// rewrite the prefs value until a read-back matches.
    /// </summary>
    public ObscuredInt boxKeyNum;

    /// <summary>
    /// Created on the first GetInstance call; every caller then shares this one object.
    /// </summary>
    private static PlayerConfig ins;

    /// <summary>
    /// Persisted as 1 or 0 under "isPresent" by saveFlag and Save.
    /// </summary>
    public bool isPresent;

    /// <summary>
    /// Holds the Util.GetNormalTime value at which unlimited energy was activated, or 0 when
    /// inactive. While it is positive, ReduceLevelPhysical deducts nothing.
    /// </summary>
    public ObscuredLong no_limit_energy;

    /// <summary>
    /// Same scheme as no_limit_energy, for undo: a positive activation time lets reduceRebackCount
    /// and consumeProp(GoBack) succeed without spending a charge.
    /// </summary>
    public ObscuredLong no_limit_reback;

    /// <summary>
    /// Undo charge count for prop id "1001", kept between 0 and 99 by its add and save methods.
    /// </summary>
    public ObscuredInt rebackCount;

    /// <summary>
    /// Read in IsNeedProcessStageNeed: when a stage result does not beat the stored score and this
    /// is true, the score is still reported to the leaderboard once and the flag is cleared.
    /// </summary>
    public bool isNewLeader;

    /// <summary>
    /// Private, so instances come only from GetInstance. The crypto key is set here so the Load
    /// call that follows reads prefs with it.
    /// </summary>
    private PlayerConfig()
    {
        uStageInfos = new List<StageInfo>();
        UserPayRecord = new UserPayRecord();
        ObscuredPrefs.SetNewCryptoKey(encryptionKey);
    }

    public ObscuredBool isAudio
    {
        get;
        set;
    }

    public ObscuredBool isMusic
    {
        get;
        set;
    }

    public ObscuredInt maxScore
    {
        get;
        set;
    }

    public ObscuredInt curStageNo
    {
        get;
        set;
    }

    public List<StageInfo> uStageInfos
    {
        get;
        set;
    }

    public ObscuredString milliseconds
    {
        get;
        set;
    }

    public ObscuredInt physicalNum
    {
        get;
        set;
    }

    /// <summary>
    /// 玩家的钻石数量
    /// </summary>
    /// <value>玩家的钻石数量.</value>
    public ObscuredInt diamondNum
    {
        get;
        set;
    }

    public ObscuredInt lastLeftSecond
    {
        get;
        set;
    }

    /// <summary>
    /// Not persisted; setLeftSecond keeps it between 0 and 36000.
    /// </summary>
    public float leftSecond
    {
        get;
        set;
    }

    public ObscuredString needString
    {
        get;
        set;
    }

    public ObscuredBool hasNew
    {
        get;
        set;
    }

    public ObscuredInt starNum
    {
        get;
        set;
    }

    public ObscuredBool isLock
    {
        get;
        set;
    }

    public ObscuredInt nextStarNum
    {
        get;
        set;
    }

    /// <summary>
    /// Last recorded sign-in date in slash-separated form; setCurrentTime compares it part by part
    /// with the current date.
    /// </summary>
    public string lastSignData
    {
        get;
        set;
    }

    /// <summary>
    /// Sign-in count. saveSign writes it, and setCurrentTime reloads it from prefs when the first
    /// date part matches.
    /// </summary>
    public int signCount
    {
        get;
        set;
    }

    public string currentTime
    {
        get;
        set;
    }

    public ObscuredInt timeCount
    { get; set; }

    public ObscuredInt chanceCount
    { get; set; }

    public ObscuredInt stepCount
    { get; set; }

    public ObscuredInt spaceTimeCount
    { get; set; }

    public ObscuredInt hammerCount
    { get; set; }

    public ObscuredInt bombCount
    { get; set; }

    public ObscuredInt scoreUpCount
    { get; set; }

    public ObscuredString lastStarReward
    { get; set; }

    /// <summary>
    /// The reward StarRewardDAO returns after lastStarReward; updateCurrentReward keeps the old
    /// value when the DAO returns none.
    /// </summary>
    public StarReward currentStarReward
    {
        get;
        set;
    }

    public ObscuredInt coinNum
    { get; set; }

    public ObscuredInt renameTimes
    { get; set; }

    /// <summary>
    /// On the first call builds the instance and loads all stored values into it; later calls
    /// return the same object without reloading.
    /// </summary>
    public static PlayerConfig GetInstance()
    {
        if (ins == null)
        {
            ins = new PlayerConfig();
            ins.Load();
        }
        return ins;
    }

    /// <summary>
    /// Linear search by stage number; returns the first match, or null when that stage has no
    /// stored result.
    /// </summary>
    public StageInfo GetPlayerStageInfo(int StageNum)
    {
        Util.Log("StageNum" + StageNum);
        for (int i = 0; i < uStageInfos.Count; i++)
        {
            StageInfo stageInfo = uStageInfos[i];
            if (stageInfo.number == StageNum)
            {
                Util.Log(string.Concat(new object[] { "stageInfo message:", stageInfo.number, "\t", stageInfo.lv }));
                return stageInfo;
            }
        }
        return null;
    }

    /// <summary>
    /// Treats an empty string like null, so callers need only one check for "no time received".
    /// </summary>
    public string GetCurrentTime()
    {
        if (currentTime == null || currentTime == string.Empty)
        {
            return null;
        }
        return currentTime;
    }

    /// <summary>
    /// 如果返回的数量等于0,说明服务器发过来的道具ID是不正确的
    /// </summary>
    /// <returns>The for any type.</returns>
    /// <param name="propId">Prop identifier.</param>
    public int getNumForAnyType(string propId)
    {
        // The ObscuredInt counters convert implicitly to int when assigned to result below.
        int result = 0;
        // Prop ids 1001-1008 map to the eight booster counters and 2001-2003 to diamonds, energy
        // and coins; any other id falls through and returns 0.
        switch (propId)
        {
            case "1001":
                result = rebackCount;
                break;
            case "1002":
                result = timeCount;
                break;
            case "1003":
                result = chanceCount;
                break;
            case "1004":
                result = stepCount;
                break;
            case "1005":
                result = spaceTimeCount;
                break;
            case "1006":
                result = hammerCount;
                break;
            case "1007":
                result = bombCount;
                break;
            case "1008":
                result = scoreUpCount;
                break;
            case "2001":
                result = diamondNum;
                break;
            case "2002":
                result = physicalNum;
                break;
            case "2003":
                result = coinNum;
                break;
        }
        return result;
    }

    /// <summary>
    /// Spends one charge of a booster given by its string id. Ids outside 1001-1008 leave status
    /// false, yet the bag update still runs with the parsed id.
    /// </summary>
    public bool consumeProp(string propId)
    {
        bool status = false;
        switch (propId)
        {
            case "1001":
                status = reduceRebackCount(1);
                break;
            case "1002":
                status = cutTime(1);
                break;
            case "1003":
                status = cutChance(1);
                break;
            case "1004":
                status = cutStep(1);
                break;
            case "1005":
                status = cutSpaceTime(1);
                break;
            case "1006":
                status = cutHammer(1);
                break;
            case "1007":
                status = cutBomb(1);
                break;
            case "1008":
                status = cutScoreUp(1);
                break;
        }
        UpdateBagById(propId);
        return status;
    }

    /// <summary>
    /// Casts the numeric id straight to PropType, so the id must be a number whose value matches an
    /// enum member, e.g. "1006" becomes the type CanAddProp handles as 1006.
    /// </summary>
    private void UpdateBagById(string propId)
    {
        PropManager.PropType propType = (PropManager.PropType)int.Parse(propId);
        UpdateBagByType(propType);
    }

    /// <summary>
    /// Returns without doing anything when Field.ins is null. Otherwise it queues an UpdateBag task
    /// whose jsonData is a one-entry JSON object. That entry is keyed by the enum member's name and
    /// holds the current count as its value.
    /// </summary>
    private void UpdateBagByType(PropManager.PropType propType)
    {
        if (Field.ins == null)
        {
            return;
        }
        string propName = propType.ToString();
        // The count is looked up by the numeric id: types 1001-1008, coins, cash and energy report
        // their real count.
        string count = getNumForAnyType(((int)propType).ToString()).ToString();

        System.Collections.Hashtable hashtable = new Hashtable();
        Dictionary<string, JSONObject> jsonDict = new Dictionary<string, JSONObject>();
        jsonDict.Add(propName, new JSONObject(count, -2, false, false));
        JSONObject obj = new JSONObject(jsonDict);
        hashtable.Add("jsonData", obj.ToString());
        TaskFactory.RegisterTask(TaskFactory.TaskType.UpdateBag, hashtable);


    }

    /// <summary>
    /// Unlike the string overload, GoBack succeeds without spending while unlimited undo is active.
    /// The other seven booster types defer to their cut method with a count of 1. The bag update
    /// runs even when the spend fails.
    /// </summary>
    public bool consumeProp(PropManager.PropType propType)
    {
        bool status = false;
        switch (propType)
        {
            case PropManager.PropType.GoBack:
                if (no_limit_reback>0)
                {
                    status = true;
                }
                else
                {
                    status = reduceRebackCount(1);
                }
                break;
            case PropManager.PropType.Time:
                status = cutTime(1);
                break;
            case PropManager.PropType.Clean:
                status = cutChance(1);
                break;
            case PropManager.PropType.Move:
                status = cutStep(1);
                break;
            case PropManager.PropType.TimeReflux:
                status = cutSpaceTime(1);
                break;
            case PropManager.PropType.Hammer:
                status = cutHammer(1);
                break;
            case PropManager.PropType.Bomb:
                status = cutBomb(1);
                break;
            case PropManager.PropType.ScoreUp:
                status = cutScoreUp(1);
                break;
        }
        UpdateBagByType(propType);
        return status;
    }

    /// <summary>
    /// Decides whether today's sign-in is already done. It returns before any comparison when no
    /// sign-in has ever been recorded, and the fixed date value below marks sign-in as done without
    /// comparing. Otherwise both dates are split on '/' and compared part by part: a matching first
    /// part restores signCount from prefs, and all three parts matching sets isSign.
    /// </summary>
    public void setCurrentTime(string _currentTime)
    {
        currentTime = _currentTime;
        int tempSignCount = ObscuredPrefs.GetInt("signCount", 0);
        if (lastSignData == string.Empty)
        {
            return;
        }
        string[] lastDate = lastSignData.Split('/');
        if (currentTime == "1/1/1960")
        {
            isSign = true;
            return;
        }
        string[] nowDate = currentTime.Split('/');

        Util.Log("lastTime:-------------" + lastSignData);
        Util.Log("currentTime:----------" + currentTime);



        if (lastDate[1] != null && nowDate[1] != null && lastDate[0] == nowDate[0])
        {
            signCount = tempSignCount;
        }
        if (lastDate[0] == nowDate[0] && lastDate[1] == nowDate[1] && lastDate[2] == nowDate[2])
        {
            isSign = true;
        }
    }

    /// <summary>
    /// Sets a booster count to an absolute value for ids 1001-1008. Each setter rejects values
    /// outside 0-99 by returning false, and unknown ids also return false. No bag update is queued
    /// here.
    /// </summary>
    public bool saveProp(string id, int num)
    {
        bool status = false;
        switch (id)
        {
            case "1001":
                status = saveRebackCount(num);
                break;
            case "1002":
                status = saveTimeProp(num);
                break;
            case "1003":
                status = saveChance(num);
                break;
            case "1004":
                status = saveStep(num);
                break;
            case "1005":
                status = saveSpaceTime(num);
                break;
            case "1006":
                status = saveHammer(num);
                break;
            case "1007":
                status = saveBomb(num);
                break;
            case "1008":
                status = saveScoreUp(num);
                break;
        }
        return status;
    }

    /// <summary>
    /// Spends num charges by string id; ids outside 1001-1008 return false. The bag update runs
    /// after every call, whether or not the spend succeeded.
    /// </summary>
    public bool cutProp(string id, int num)
    {
        bool status = false;
        switch (id)
        {
            case "1001":
                status = reduceRebackCount(num);
                break;
            case "1002":
                status = cutTime(num);
                break;
            case "1003":
                status = cutChance(num);
                break;
            case "1004":
                status = cutStep(num);
                break;
            case "1005":
                status = cutSpaceTime(num);
                break;
            case "1006":
                status = cutHammer(num);
                break;
            case "1007":
                status = cutBomb(num);
                break;
            case "1008":
                status = cutScoreUp(num);
                break;
        }

        UpdateBagById(id);
        return status;
    }



    /// <summary>
    /// Type-based spend that also covers coins and energy; cash only logs an error and returns
    /// false.
    /// </summary>
    public bool cutProp(PropManager.PropType propType, int num)
    {
        bool status = false;
        switch (propType)
        {
            case PropManager.PropType.GoBack:
                status = reduceRebackCount(num);
                break;
            case PropManager.PropType.Time:
                status = cutTime(num);
                break;
            case PropManager.PropType.Clean:
                status = cutChance(num);
                break;
            case PropManager.PropType.Move:
                status = cutStep(num);
                break;
            case PropManager.PropType.TimeReflux:
                status = cutSpaceTime(num);
                break;
            case PropManager.PropType.Hammer:
                status = cutHammer(num);
                break;
            case PropManager.PropType.Bomb:
                status = cutBomb(num);
                break;
            case PropManager.PropType.ScoreUp:
                status = cutScoreUp(num);
                break;
            case PropManager.PropType.coins:
                status = cutCoins(num);
                break;
            case PropManager.PropType.cash:
                Util.LogError("not implements");
                break;
            case PropManager.PropType.energy:
                status = reducePhysical(num);
                break;
        }
        UpdateBagByType(propType);
        return status;
    }

    /// <summary>
    /// Parses the id and delegates, so unlike saveProp and cutProp(string) this also reaches coins,
    /// cash and energy.
    /// </summary>
    public bool addProp(string propId, int num)
    {
        int propTypeNum = int.Parse(propId);
        PropManager.PropType propType = (PropManager.PropType)propTypeNum;
        return addProp(propType, num);
    }

    /// <summary>
    /// Each add method refuses an amount that would pass its cap and returns false without changing
    /// anything. The caps are 99 for boosters, 999999 for coins and 1019 for energy. The bag update
    /// is queued either way.
    /// </summary>
    public bool addProp(PropManager.PropType propType, int num)
    {
        bool status = false;
        switch (propType)
        {
            case PropManager.PropType.GoBack:
                status = addRebackCount(num);
                break;
            case PropManager.PropType.Time:
                status = addTime(num);
                break;
            case PropManager.PropType.Clean:
                status = addChance(num);
                break;
            case PropManager.PropType.Move:
                status = addStep(num);
                break;
            case PropManager.PropType.TimeReflux:
                status = addSpaceTime(num);
                break;
            case PropManager.PropType.Hammer:
                status = addHammer(num);
                break;
            case PropManager.PropType.Bomb:
                status = addBomb(num);
                break;
            case PropManager.PropType.ScoreUp:
                status = addScoreUp(num);
                break;
            case PropManager.PropType.coins:
                status = addCoins(num);
                break;
            case PropManager.PropType.cash:
                Util.LogError("not implements");
                break;
            case PropManager.PropType.energy:
                status = AddPhysical(num);
                break;
        }
        UpdateBagByType(propType);
        return status;
    }

    /// <summary>
    /// Applies the same caps as addProp but changes nothing. The case labels show the numeric
    /// PropType values: 1001-1008 for the boosters, 2001 for cash, 2002 for energy and 2003 for
    /// coins.
    /// </summary>
    public bool CanAddProp(PropManager.PropType propType, int num)
    {
        bool status = false;
        switch ((int)propType)
        {
            case 1001:
                ////reback
                status = CanaddRebackCount(num);
                break;
            case 1002:
                /////time
                status = CanaddTime(num);
                break;
            case 1003:
                /////clean
                status = CanaddChance(num);
                break;
            case 1004:
                /////move
                status = CanaddStep(num);
                break;
            case 1005:
                /////timeReflux
                status = CanaddSpaceTime(num);
                break;
            case 1006:
                //////hammer
                status = CanaddHammer(num);
                break;
            case 1007:
                /////bomb
                status = CanaddBomb(num);
                break;
            case 1008:
                ///// scoreUp
                status = CanaddScoreUp(num);
                break;
            case 2003:
                /////coins
                status = CanaddCoins(num);
                break;
            case 2001:
                /////cash
                Util.LogError("not implements");
                break;
            case 2002:
                /////energy
                status = CanAddPhysical(num);
                break;
        }
        return status;
    }

    /// <summary>
    /// Order matters here. PlayerDataInit must fill uStageInfos before updateStarNum sums it, and
    /// lastStarReward must be read before updateCurrentReward looks up the reward that follows it.
    /// </summary>
    public void Load()
    {
        ConfigInit();
        PlayerDataInit();
        PropNumInit();
        updateStarNum();
        lastStarReward = ObscuredPrefs.GetString("lastStarReward", string.Empty);
        updateCurrentReward();
    }

    /// <summary>
    /// These defaults apply when a key is absent, as on a first run: 20 energy, 3500 coins and zero
    /// of the other values. Booleans are stored as 1 or 0. isSign starts false until setCurrentTime
    /// runs.
    /// </summary>
    private void PlayerDataInit()
    {
        maxScore = ObscuredPrefs.GetInt("maxScore", 0);
        curStageNo = ObscuredPrefs.GetInt("curStageNo", 0);
        string stageString = ObscuredPrefs.GetString("uStageInfos", string.Empty);
        uStageInfos = convertStringToList(stageString);
        physicalNum = ObscuredPrefs.GetInt("physicalNum", 20);

        coinNum = ObscuredPrefs.GetInt("coinNum", 3500);
        diamondNum = ObscuredPrefs.GetInt("diamondNum", 0);
        int isPresentInt = ObscuredPrefs.GetInt("isPresent", 0);
        isPresent = isPresentInt != 0;
        lastLeftSecond = ObscuredPrefs.GetInt("lastLeftSecond", 0);

        starNum = ObscuredPrefs.GetInt("starNum", 0);

        renameTimes = ObscuredPrefs.GetInt("renameTimes", 0);
        int isLockInt = ObscuredPrefs.GetInt("isLock", 0);
        isLock = isLockInt != 0;
        isSign = false;
        lastSignData = ObscuredPrefs.GetString("lastSignData", string.Empty);
        boxKeyNum = ObscuredPrefs.GetInt("boxKeyNum", 0);
    }

    /// <summary>
    /// Writes boxKeyNum once, without the read-back loop that AddKeyNum and SetKeyNum use.
    /// </summary>
    public void SaveKeyBoxNum()
    {
        ObscuredPrefs.SetInt("boxKeyNum", boxKeyNum);
    }

    /// <summary>
    /// Sound and music default to on (stored as 1) when they have never been saved.
    /// </summary>
    private void ConfigInit()
    {
        int isAudioInt = ObscuredPrefs.GetInt("isAudio", 1);
        isAudio = isAudioInt != 0;
        int isMusicInt = ObscuredPrefs.GetInt("isMusic", 1);
        isMusic = isMusicInt != 0;

        version = ObscuredPrefs.GetString("version", "0.0");
        milliseconds = ObscuredPrefs.GetString("millisecond", "0");
    }

    /// <summary>
    /// First-run booster grants are 10 undo, 5 time reflux, 5 score-up and 2 of each other booster.
    /// The method ends by clearing any unlimited timer that has expired.
    /// </summary>
    private void PropNumInit()
    {
        rebackCount = ObscuredPrefs.GetInt("rebackCount", 10);
        timeCount = ObscuredPrefs.GetInt("timeCount", 2);
        chanceCount = ObscuredPrefs.GetInt("chanceCount", 2);
        stepCount = ObscuredPrefs.GetInt("stepCount", 2);
        spaceTimeCount = ObscuredPrefs.GetInt("spaceTimeCount", 5);
        hammerCount = ObscuredPrefs.GetInt("hammerCount", 2);
        bombCount = ObscuredPrefs.GetInt("bombCount", 2);
        scoreUpCount = ObscuredPrefs.GetInt("scoreUpCount", 5);
        no_limit_energy = ObscuredPrefs.GetLong("no_limit_energy", 0);
        no_limit_reback = ObscuredPrefs.GetLong("no_limit_reback", 0);
        ChckNoLimitPropFail();
    }
   
    /// <summary>
    /// Checks the stored activation times rather than the fields. When CheckDateCorrect rejects a
    /// time, both the field and the stored value are zeroed.
    /// </summary>
    public void ChckNoLimitPropFail()
    {
        if (no_limit_energy != 0
            && !CheckDateCorrect(ObscuredPrefs.GetLong("no_limit_energy", 0)))
        {
            Util.Log("no_limit_energy:" + no_limit_energy);
            Util.Log("curtime:" + Util.GetNormalTime());
            
            no_limit_energy = 0;
            ObscuredPrefs.SetLong("no_limit_energy", 0);
        }

        if (no_limit_reback != 0
            && !CheckDateCorrect(ObscuredPrefs.GetLong("no_limit_reback", 0)))
        {
            no_limit_reback = 0;
            ObscuredPrefs.SetLong("no_limit_reback", 0);
        }
    }

    /// <summary>
    /// Accepts a time only when it is not in the future and no more than 60*60 units of
    /// Util.GetNormalTime old. With curDate 10000, time 10500 gives false, time 6000 gives false
    /// (4400 old) and time 7000 gives true (3000 old). A gap of exactly 3600 fails neither of the
    /// first two checks and reaches the final else, which returns true.
    /// </summary>
    public bool CheckDateCorrect(long time)
    {
        long curDate = Util.GetNormalTime();
        if (curDate < time)
        {
            return false;
        }
        else if (curDate - time > 60 * 60)
        {
            
            return false;
        }
        else if (curDate > time && curDate - time < 60 * 60)
        {
            
            return true;
        }
        else if (curDate > 0 && curDate == time)
        {
             
            return true;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Leaves currentStarReward unchanged when the DAO has no reward after lastStarReward.
    /// </summary>
    public void updateCurrentReward()
    {
        StarReward starReward = StarRewardDAO.Instance.GetNextStarReward(lastStarReward);
        if (starReward != null)
        {
            currentStarReward = starReward;
        }
    }

    /// <summary>
    /// Advances lastStarReward to the DAO's next reward and persists it. Nothing happens when there
    /// is no next reward or its id equals the current one.
    /// </summary>
    public void updateLastReward()
    {
        StarReward starReward = StarRewardDAO.Instance.GetNextStarReward(lastStarReward);
        if (starReward != null && !lastStarReward.Equals(starReward.id))
        {
            lastStarReward = starReward.id;
            ObscuredPrefs.SetString("lastStarReward", lastStarReward);
        }
    }
     
    /// <summary>
    /// The next four methods share one pattern. Add and Canadd refuse a total above 99, save(num)
    /// sets an absolute value in 0-99, and cut refuses to go below zero; every change is written to
    /// prefs at once. Hammer, bomb, score-up, time, chance and step repeat this pattern.
    /// </summary>
    public bool addSpaceTime(int num)
    {
        if ((int)spaceTimeCount + num > 99)
        {
            return false;
        }

        spaceTimeCount = spaceTimeCount + num;
        saveSpaceTime();
        return true;
    }

    public bool CanaddSpaceTime(int num)
    {
        if ((int)spaceTimeCount + num > 99)
        {
            return false;
        }
        return true;
    }

    public bool saveSpaceTime(int num)
    {
        if (num < 0 || num > 99)
        {
            return false;
        }
        spaceTimeCount = num;
        saveSpaceTime();
        return true;
    }

    /// <summary>
    /// Example: with 2 charges, cutSpaceTime(3) returns false and leaves 2, while cutSpaceTime(2)
    /// leaves 0.
    /// </summary>
    public bool cutSpaceTime(int num)
    {
        if ((int)spaceTimeCount < num)
        {
            return false;
        }
        spaceTimeCount = spaceTimeCount - num;
        saveSpaceTime();
        return true;
    }

    /// <summary>
    /// Private writer shared by the three mutating methods above; it stores whatever the field
    /// currently holds.
    /// </summary>
    private void saveSpaceTime()
    {
        ObscuredPrefs.SetInt("spaceTimeCount", spaceTimeCount);
    }

    public bool addHammer(int num)
    {
        if ((int)hammerCount + num > 99)
        {
            return false;
        }
        hammerCount = hammerCount + num;
        saveHammer();
        return true;
    }

    public bool CanaddHammer(int num)
    {
        if ((int)hammerCount + num > 99)
        {
            return false;
        }
        return true;
    }

    public bool saveHammer(int num)
    {
        if (num < 0 || num > 99)
        {
            return false;
        }
        hammerCount = num;
        saveHammer();
        return true;
    }

    public bool cutHammer(int num)
    {
        if ((int)hammerCount < num)
        {
            return false;
        }
        hammerCount = hammerCount - num;
        saveHammer();
        return true;
    }

    private void saveHammer()
    {
        ObscuredPrefs.SetInt("hammerCount", hammerCount);
    }

    public bool addBomb(int num)
    {
        if ((int)bombCount + num > 99)
        {
            return false;
        }
        bombCount = bombCount + num;
        saveBomb();
        return true;
    }

    public bool CanaddBomb(int num)
    {
        if ((int)bombCount + num > 99)
        {
            return false;
        }
        return true;
    }

    public bool saveBomb(int num)
    {
        if (num < 0 || num > 99)
        {
            return false;
        }
        bombCount = num;
        saveBomb();
        return true;
    }

    public bool cutBomb(int num)
    {
        if ((int)bombCount < num)
        {
            return false;
        }
        bombCount = bombCount - num;
        saveBomb();
        return true;
    }

    private void saveBomb()
    {
        ObscuredPrefs.SetInt("bombCount", bombCount);
    }

    public bool addScoreUp(int num)
    {
        if ((int)scoreUpCount + num > 99)
        {
            return false;
        }
        scoreUpCount = scoreUpCount + num;
        saveScoreUp();
        return true;
    }

    public bool CanaddScoreUp(int num)
    {
        if ((int)scoreUpCount + num > 99)
        {
            return false;
        }
        return true;
    }

    public bool saveScoreUp(int num)
    {
        if (num < 0 || num > 99)
        {
            return false;
        }
        scoreUpCount = num;
        saveScoreUp();
        return true;
    }

    public bool cutScoreUp(int num)
    {
        if ((int)scoreUpCount < num)
        {
            return false;
        }
        scoreUpCount = scoreUpCount - num;
        saveScoreUp();
        return true;
    }

    private void saveScoreUp()
    {
        ObscuredPrefs.SetInt("scoreUpCount", scoreUpCount);
    }

    /// <summary>
    /// starNum is rebuilt from the stored stages rather than taken from its own key, by summing
    /// each stage's lv; e.g. stages with lv 3, 2 and 1 give 6.
    /// </summary>
    private void updateStarNum()
    {
        int starSum = 0;
        for (int i = 0; i < uStageInfos.Count; i++)
        {
            int lv = uStageInfos[i].lv;
            starSum += lv;
        }
        Debug.Log("starSum:----" + starSum);
        starNum = starSum;
    }

    /// <summary>
    /// Reloads diamondNum from prefs, discarding any unsaved in-memory value.
    /// </summary>
    public void SetDiamonds()
    {
        diamondNum = ObscuredPrefs.GetInt("diamondNum", 0);
    }

    public void saveFlag(bool flag)
    {
        isPresent = flag;
        int isPresentInt = flag ? 1 : 0;
        ObscuredPrefs.SetInt("isPresent", isPresentInt);
    }

    /// <summary>
    /// Logs and returns false for values outside 0-99; otherwise sets and persists the count.
    /// </summary>
    public bool saveRebackCount(int _count)
    {
        if (_count < 0 || _count > 99)
        {
            Util.Log("reback Count less 0..");
            return false;
        }
        rebackCount = _count;
        ObscuredPrefs.SetInt("rebackCount", _count);
        return true;
    }

    /// <summary>
    /// Succeeds without spending while unlimited undo is active; otherwise fails when fewer than
    /// num charges remain.
    /// </summary>
    public bool reduceRebackCount(int num)
    {
        if (no_limit_reback>0)
        {
            return true;
        }
        if ((int)rebackCount < num)
        {
            return false;
        }
        rebackCount = rebackCount - num;
        ObscuredPrefs.SetInt("rebackCount", rebackCount);
        return true;
    }

    public bool addRebackCount(int num)
    {
        if ((int)rebackCount + num > 99)
        {
            return false;
        }
        rebackCount = rebackCount + num;
        ObscuredPrefs.SetInt("rebackCount", rebackCount);
        return true;
    }

    public bool CanaddRebackCount(int num)
    {
        if ((int)rebackCount + num > 99)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Writes most fields in one pass. Box keys, the rename count, sign-in data, the unlimited
    /// timers and the bought-star count are written only by their own methods.
    /// </summary>
    public void Save()
    {
        ObscuredPrefs.SetInt("isAudio", ((bool)isAudio) ? 1 : 0);
        ObscuredPrefs.SetInt("isMusic", ((bool)isMusic) ? 1 : 0);
        ObscuredPrefs.SetInt("maxScore", maxScore);
        ObscuredPrefs.SetInt("curStageNo", curStageNo);
        ObscuredPrefs.SetString("uStageInfos", convertListToString(uStageInfos));
        ObscuredPrefs.SetString("version", version);
        ObscuredPrefs.SetString("millisecond", milliseconds);
        ObscuredPrefs.SetInt("physicalNum", physicalNum);
        ObscuredPrefs.SetInt("diamondNum", diamondNum);
        ObscuredPrefs.SetInt("coinNum", coinNum);
        ObscuredPrefs.SetInt("lastLeftSecond", lastLeftSecond);
        ObscuredPrefs.SetInt("starNum", starNum);
        ObscuredPrefs.SetInt("isLock", ((bool)isLock) ? 1 : 0);
        ObscuredPrefs.SetInt("isPresent", isPresent ? 1 : 0);
        ObscuredPrefs.SetInt("rebackCount", rebackCount);
        ObscuredPrefs.SetInt("timeCount", timeCount);
        ObscuredPrefs.SetInt("chanceCount", chanceCount);
        ObscuredPrefs.SetInt("stepCount", stepCount);
        ObscuredPrefs.SetInt("spaceTimeCount", spaceTimeCount);
        ObscuredPrefs.SetInt("hammerCount", hammerCount);
        ObscuredPrefs.SetInt("bombCount", bombCount);
        ObscuredPrefs.SetInt("scoreUpCount", scoreUpCount);
        ObscuredPrefs.SetString("lastStarReward", lastStarReward);
    }

    /// <summary>
    /// This overload sets and persists only the music flag.
    /// </summary>
    public void Save(bool isOpen)
    {
        isMusic = isOpen;
        ObscuredPrefs.SetInt("isMusic", ((bool)isMusic) ? 1 : 0);
    }

    public void SaveAudio(bool isOpen)
    {
        isAudio = isOpen;
        ObscuredPrefs.SetInt("isAudio", ((bool)isAudio) ? 1 : 0);
    }

    /// <summary>
    /// When locking, plays the lock animation if an unLock(Clone) object exists. It then sets the
    /// highest open stage to a multiple of 20, with integer division doing the rounding. For
    /// curStageNo 20, locked gives (19/20+1)*20 = 20 and unlocked gives (20/20+1)*20 = 40; for 25,
    /// both give 40.
    /// </summary>
    public void SaveLock(bool islock)
    {
        if (islock)
        {
            GameObject gameObject = GameObject.Find("unLock(Clone)");
            if (gameObject != null)
            {
                gameObject.GetComponent<Animator>().SetTrigger("isLock");
            }
        }
        isLock = islock;
        int openStageNum = 0;
        if (isLock)
        {
            openStageNum = ((curStageNo - 1) / 20 + 1) * 20;
        }
        else
        {
            openStageNum = (curStageNo / 20 + 1) * 20;
        }
        StageManager.GetInstance().openStageNum = openStageNum;
        // lockItem becomes the index of the 20-stage block holding curStageNo, e.g. 25/20 = 1.
        LockPanel.Ins.lockItem = curStageNo / 20;
        ObscuredPrefs.SetInt("isLock", (bool)isLock ? 1 : 0);
    }

    public int GetBuyStarNum()
    {
        return ObscuredPrefs.GetInt("BuyStarNum", 0);
    }

    /// <summary>
    /// Writes up to five times, reading back after each write, and returns false only if no
    /// read-back matched.
    /// </summary>
    public bool SaveBuyStarNum(int startNum)
    {
        for (int tries = 5; tries > 0; tries--)
        {
            ObscuredPrefs.SetInt("BuyStarNum", startNum);
            if (GetBuyStarNum() == startNum)
            {
                return true;
            }
        }
        return false;
    }

    public void SaveTime(string millisecond)
    {
        milliseconds = millisecond;
        ObscuredPrefs.SetString("millisecond", millisecond);
    }

    /// <summary>
    /// Overwrites the stored star total; Load recomputes it from the stage list regardless.
    /// </summary>
    public void SaveStar(int _star)
    {
        starNum = _star;
        ObscuredPrefs.SetInt("starNum", starNum);
    }

    /// <summary>
    /// Returns false and changes nothing when the value is already current. Otherwise it queues an
    /// UpdateBag task with the new total under "diamond" when Field.ins exists, persists the total,
    /// and reloads it through SetDiamonds.
    /// </summary>
    public bool SaveDiamond(int _diamondNum)
    {
        if ((int)diamondNum == _diamondNum)
        {
            return false;
        }
        diamondNum = _diamondNum;
        if (Field.ins != null)
        {
            System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
            Dictionary<string, JSONObject> jsonDict = new Dictionary<string, JSONObject>();
            jsonDict.Add("diamond", new JSONObject(diamondNum.ToString(), -2, false, false));
            JSONObject obj = new JSONObject(jsonDict);
            hashtable.Add("jsonData", obj.ToString());
            TaskFactory.RegisterTask(TaskFactory.TaskType.UpdateBag, hashtable);
        }
        ObscuredPrefs.SetInt("diamondNum", _diamondNum);
        SetDiamonds();
        return true;
    }

    /// <summary>
    /// Checks only the 999999 upper cap, the same cap AddDiamond enforces.
    /// </summary>
    public bool isCanBuy(int _diamondNum)
    {
        if ((int)diamondNum + _diamondNum > 999999)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Writes, then reloads through SetDiamonds; unlike SaveDiamond it queues no bag update.
    /// </summary>
    public bool AddDiamond(int _diamondNum)
    {
        if ((int)diamondNum + _diamondNum > 999999)
        {
            return false;
        }
        diamondNum = diamondNum + _diamondNum;
        ObscuredPrefs.SetInt("diamondNum", diamondNum);
        SetDiamonds();
        return true;
    }

    public int GetDiamonds()
    {
        return diamondNum;
    }

    public void saveDiamonds()
    {
        ObscuredPrefs.SetInt("diamondNum", diamondNum);
    }

    private void UpdateDiamonds()
    {
    }

    /// <summary>
    /// Sets the new total through SaveDiamond, so a bag update is queued too. With an amount of 0,
    /// SaveDiamond refuses the unchanged value, yet this method still returns true.
    /// </summary>
    public bool reduceDiamond(int _diamondNum)
    {
        bool result = false;
        if (GetDiamonds() >= _diamondNum)
        {
            SaveDiamond(diamondNum - _diamondNum);
            return true;
        }
        return result;
    }

    public bool canReduceDiamond(int _diamondNum)
    {
        bool result = false;
        if (GetDiamonds() >= _diamondNum)
        {


            return true;
        }
        return result;
    }

    /// <summary>
    /// Negative values are ignored without any message.
    /// </summary>
    public void SavePhysical(int _physicalNum)
    {
        if (_physicalNum >= 0)
        {
            physicalNum = _physicalNum;
            ObscuredPrefs.SetInt("physicalNum", _physicalNum);
        }
    }

    /// <summary>
    /// Sets energy to 1019, the same ceiling AddPhysical and CanAddPhysical enforce.
    /// </summary>
    public void SaveFullPhysical()
    {
        physicalNum = 1019;
        ObscuredPrefs.SetInt("physicalNum", physicalNum);
    }

    public bool AddPhysical(int _physicalNum)
    {
        if ((int)physicalNum + _physicalNum > 1019)
        {
            return false;
        }
        physicalNum = physicalNum + _physicalNum;
        ObscuredPrefs.SetInt("physicalNum", physicalNum);
        return true;
    }

    public bool CanAddPhysical(int _physicalNum)
    {
        if ((int)physicalNum + _physicalNum > 1019)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Expires stale unlimited timers first so that an expired one no longer waives the cost;
    /// otherwise spends one energy.
    /// </summary>
    public bool ReduceLevelPhysical()
    {
        ChckNoLimitPropFail();
        if (no_limit_energy>0)
        {
            return true;
        }
        return reducePhysical(1);
    }

    /// <summary>
    /// Passes -1 to reducePhysical, so the subtraction there adds one energy.
    /// </summary>
    public bool AddLevelPhysical()
    {
        return reducePhysical(-1);
    }

    /// <summary>
    /// Succeeds when enough energy remains. The deduction and write happen only when curStageNo is
    /// 0 or more, but true is returned either way once the balance check passes.
    /// </summary>
    public bool reducePhysical(int _physicalNum)
    {
        if ((int)physicalNum >= _physicalNum)
        {
            if ((int)curStageNo >= 0)
            {
                physicalNum = physicalNum - _physicalNum;
                int ph = physicalNum;




                ObscuredPrefs.SetInt("physicalNum", ph);
            }
            return true;
        }
        return false;
    }

    public int getPhysicalNum()
    {
        return physicalNum;
    }

    public float getLeftSecond()
    {
        return leftSecond;
    }

    /// <summary>
    /// Negative values become 0, and values above 36000 wrap after truncation: e.g. 36500.7 becomes
    /// 36500 and then 500.
    /// </summary>
    public void setLeftSecond(float _leftSecond)
    {
        if (_leftSecond < 0f)
        {
            leftSecond = 0f;
        }
        else if (_leftSecond > 36000f)
        {
            leftSecond = (int)_leftSecond % 36000;
        }
        else
        {
            leftSecond = _leftSecond;
        }
    }

    /// <summary>
    /// Persisted under "lastLeftSecond", unlike leftSecond.
    /// </summary>
    public void setLastLeftSecond(int _leftSecond)
    {
        lastLeftSecond = _leftSecond;
        ObscuredPrefs.SetInt("lastLeftSecond", lastLeftSecond);
    }

    public int getLastLeftSecond()
    {
        return lastLeftSecond;
    }

    /// <summary>
    /// Same search as GetPlayerStageInfo, without logging; returns null when the stage has no
    /// stored result.
    /// </summary>
    private StageInfo CheckStageExit(int stageNum)
    {
        StageInfo result = null;
        for (int i = 0; i < uStageInfos.Count; i++)
        {
            if (uStageInfos[i].number == stageNum)
            {
                result = uStageInfos[i];
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Adds keynum, which can be zero or negative when a stage result calls it, then rewrites prefs
    /// up to five times until the stored value reads back equal.
    /// </summary>
    private void AddKeyNum(int keynum)
    {
        boxKeyNum = boxKeyNum + keynum;
        for (int j = 5; j > 0; j--)
        {
            ObscuredPrefs.SetInt("boxKeyNum", boxKeyNum);
            if (ObscuredPrefs.GetInt("boxKeyNum", 0) == boxKeyNum)
            {
                break;
            }
        }
    }
    /// <summary>
    /// Negative counts are ignored; otherwise it uses the same write-and-verify loop as AddKeyNum.
    /// </summary>
    public void SetKeyNum(int keyNum)
    {
        if (keyNum < 0)
        {
            return;
        }
        boxKeyNum = keyNum;
        for (int j = 5; j > 0; j--)
        {
            ObscuredPrefs.SetInt("boxKeyNum", boxKeyNum);
            if (ObscuredPrefs.GetInt("boxKeyNum", 0) == boxKeyNum)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Decides whether a new stage result should be stored, and awards keys. A result that does not
    /// beat the stored score returns false. A better score awards the lv difference as keys (stored
    /// lv 1 and new lv 3 give 2) and removes the old record so the caller can add the new one
    /// without a duplicate. A stage with no record awards its full lv and returns true.
    /// </summary>
    private bool IsNeedProcessStageNeed(StageInfo stageInfo)
    {
        bool isChange = true;

        Util.Log("lv:" + stageInfo.lv);

        StageInfo tempStageInfo = CheckStageExit(stageInfo.number);

        if (tempStageInfo != null && stageInfo.score <= tempStageInfo.score)
        {
            if (isNewLeader)
            {
                SendMyscoreToServer(stageInfo);
                AppFacade.Instance.SendMessageCommand("GAME_GET_KEY", 0);
                isNewLeader = false;
            }
            return false;

        }
        else if (tempStageInfo != null && stageInfo.score > tempStageInfo.score)
        {
            int tempKeyNum = stageInfo.lv - tempStageInfo.lv;

            AddKeyNum(tempKeyNum);
            uStageInfos.Remove(tempStageInfo);
            AppFacade.Instance.SendMessageCommand("GAME_GET_KEY", tempKeyNum);
            return true;
        }

        AddKeyNum(stageInfo.lv);
        AppFacade.Instance.SendMessageCommand("GAME_GET_KEY", stageInfo.lv);
        return isChange;
    }

    /// <summary>
    /// Reports only while logged in; the board name is "gk" followed by the stage number.
    /// </summary>
    private void SendMyscoreToServer(StageInfo stageInfo)
    {
        if (LeaderBoardManager.ins.isLogin())
        {
            LeaderBoardManager.ins.ReportScore(stageInfo.score, "gk" + stageInfo.number);
        }
    }

    /// <summary>
    /// The steps run in order. The check removes any older record, SaveStageInfoToLocal appends and
    /// persists the new one and recomputes stars, and UpdateNewStage runs last, so the server
    /// report sends the progress value from before this stage.
    /// </summary>
    public void Save(StageInfo stageInfo)
    {
        if (IsNeedProcessStageNeed(stageInfo))
        {
            SaveStageInfoToLocal(stageInfo);
            SendStageInfoToServer(stageInfo);
            UpdateNewStage(stageInfo);
        }
    }

    /// <summary>
    /// hasNew is cleared on every call and set only when the stage number is higher than
    /// curStageNo. Reaching the stage just before LockPanel.Ins.lockIndex sets isLock in memory.
    /// </summary>
    private void UpdateNewStage(StageInfo stageInfo)
    {
        hasNew = false;
        if (stageInfo.number > curStageNo)
        {
            curStageNo = stageInfo.number;
            if (LeaderBoardManager.ins.isLogin())
            {
                LeaderBoardManager.ins.ReportScore(stageInfo.number, LeaderBoardType.gk_level.ToString());
            }
            hasNew = true;
            int currentLockNum = curStageNo;
            if (currentLockNum == LockPanel.Ins.lockIndex - 1)
            {
                isLock = true;
            }
            ObscuredPrefs.SetInt("curStageNo", stageInfo.number);
        }
    }

    /// <summary>
    /// Marks the stage open, appends it, rewrites the whole serialized list and sets starNum to the
    /// sum of all lv values.
    /// </summary>
    private void SaveStageInfoToLocal(StageInfo stageInfo)
    {
        stageInfo.isOpen = true;
        uStageInfos.Add(stageInfo);
        ObscuredPrefs.SetString("uStageInfos", convertListToString(uStageInfos));
        int starSum = 0;
        for (int i = 0; i < uStageInfos.Count; i++)
        {
            starSum += uStageInfos[i].lv;
        }
        SaveStar(starSum);
    }

    private void SendStageInfoToServer(StageInfo stageInfo)
    {
        if (LeaderBoardManager.ins.isLogin())
        {
            LeaderBoardManager.ins.ReportScore(stageInfo.score, "gk" + stageInfo.number);
            LeaderBoardManager.ins.ReportScore(curStageNo, LeaderBoardType.gk_level.ToString());
        }
    }

    /// <summary>
    /// Sums the score of every stored stage.
    /// </summary>
    private int globalScore()
    {
        int result = 0;
        for (int i = 0; i < uStageInfos.Count; i++)
        {
            result += uStageInfos[i].score;
        }
        return result;
    }

    /// <summary>
    /// The total must stay within 0-999999, so a negative num works as a bounded deduction.
    /// </summary>
    public bool addCoins(int num)
    {
        if ((int)coinNum + num > 999999 || (int)coinNum + num < 0)
        {
            return false;
        }
        coinNum = coinNum + num;
        saveCoins();
        return true;
    }

    public bool CanaddCoins(int num)
    {
        if ((int)coinNum + num > 999999 || (int)coinNum + num < 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Performs the same check as CanaddCoins.
    /// </summary>
    public bool canAddCoins(int num)
    {
        if ((int)coinNum + num > 999999 || (int)coinNum + num < 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Example: with coinNum 100, cutCoins(150) returns false and cutCoins(100) leaves 0.
    /// </summary>
    public bool cutCoins(int num)
    {
        if ((int)coinNum < num)
        {
            return false;
        }
        coinNum = coinNum - num;
        saveCoins();
        return true;
    }

    /// <summary>
    /// Queues an UpdateBag task with the coin total under "coins" when Field.ins exists, then
    /// persists it. An exception in either step makes the method return false.
    /// </summary>
    public bool saveCoins()
    {
        bool saved = false;
        try
        {
            if (Field.ins != null)
            {
                Hashtable hashtable = new Hashtable();
                Dictionary<string, JSONObject> jsonDict = new Dictionary<string, JSONObject>();
                jsonDict.Add("coins", new JSONObject(coinNum.ToString(), -2, false, false));
                JSONObject obj = new JSONObject(jsonDict);
                hashtable.Add("jsonData", obj.ToString());

                TaskFactory.RegisterTask(TaskFactory.TaskType.UpdateBag, hashtable);
            }
            ObscuredPrefs.SetInt("coinNum", coinNum);
            saved = true;
        }
        catch (Exception)
        {
            saved = false;
        }
        return saved;
    }



    /// <summary>
    /// Rejects values outside 0-999999; the result of the inner save is not passed back.
    /// </summary>
    public bool saveCoins(int _coinNum)
    {
        if (_coinNum < 0 || _coinNum > 999999)
        {
            return false;
        }
        coinNum = _coinNum;
        saveCoins();
        return true;
    }

    /// <summary>
    /// Wipes every prefs key and resets the fields to the first-run defaults that PlayerDataInit
    /// and PropNumInit use.
    /// </summary>
    public void clearCache()
    {
        ObscuredPrefs.DeleteAll();
        isAudio = true;
        isMusic = true;
        maxScore = 0;
        curStageNo = 0;
        uStageInfos.Clear();
        hasNew = false;
        physicalNum = 20;
        diamondNum = 0;
        coinNum = 3500;
        lastLeftSecond = 0;
        leftSecond = 0f;
        starNum = 0;
        milliseconds = "0";
        isLock = false;
        uStageInfos = new List<StageInfo>();
        curStageNo = 0;
        lastStarReward = string.Empty;
        spaceTimeCount = 5;
        rebackCount = 10;
        hammerCount = 2;
        timeCount = 2;
        stepCount = 2;
        chanceCount = 2;
        bombCount = 2;
        scoreUpCount = 5;
        isPresent = false;
        renameTimes = 0;
    }

    public void setRenameTime(int _renameTime)
    {
        renameTimes = _renameTime;
        ObscuredPrefs.SetInt("renameTimes", renameTimes);
    }

    public int getRenameTime()
    {
        return renameTimes;
    }

    /// <summary>
    /// Adds num and persists the result through setRenameTime.
    /// </summary>
    public void addRenameTime(int num)
    {
        renameTimes = renameTimes + num;
        setRenameTime(renameTimes);
    }

    public void saveLastStarReward(string _starReward)
    {
        lastStarReward = _starReward;
        ObscuredPrefs.SetString("lastStarReward", _starReward);
    }

    /// <summary>
    /// Counts the star rewards reachable with the current starNum that come after lastStarReward.
    /// With none claimed it returns the full count. For example, five reachable rewards with the
    /// last claimed one at index 1 give 5-1-1 = 3. Returns -1 when lastStarReward is not among
    /// them.
    /// </summary>
    public int updateStarReward()
    {
        int result = -1;
        int lastIndex = -1;
        List<StarReward> lesStarReward = StarRewardDAO.Instance.GetLesStarReward(starNum);
        if (lastStarReward == null || lastStarReward == string.Empty)
        {
            return lesStarReward.Count;
        }
        for (int i = 0; i < lesStarReward.Count; i++)
        {
            StarReward starReward = lesStarReward[i];
            if (lastStarReward.Equals(starReward.id))
            {
                lastIndex = i;
                break;
            }
        }
        if (lastIndex != -1)
        {
            result = lesStarReward.Count - lastIndex - 1;
        }
        return result;
    }

    public bool cutTime(int num)
    {
        if ((int)timeCount < num)
        {
            return false;
        }
        timeCount = timeCount - num;
        ObscuredPrefs.SetInt("timeCount", timeCount);
        return true;
    }

    public bool cutChance(int num)
    {
        if ((int)chanceCount < num)
        {
            return false;
        }
        chanceCount = chanceCount - num;
        ObscuredPrefs.SetInt("chanceCount", chanceCount);
        return true;
    }

    public bool cutStep(int num)
    {
        if ((int)stepCount < num)
        {
            return false;
        }
        stepCount = stepCount - num;
        ObscuredPrefs.SetInt("stepCount", stepCount);
        return true;
    }

    /// <summary>
    /// Time, chance and step write prefs inline rather than through a private writer like the
    /// space-time group.
    /// </summary>
    public bool addTime(int num)
    {
        if ((int)timeCount + num > 99)
        {
            return false;
        }
        timeCount = timeCount + num;
        ObscuredPrefs.SetInt("timeCount", timeCount);
        return true;
    }

    public bool CanaddTime(int num)
    {
        if ((int)timeCount + num > 99)
        {
            return false;
        }
        return true;
    }

    public bool saveTimeProp(int num)
    {
        if (num < 0 || num > 99)
        {
            return false;
        }
        timeCount = num;
        ObscuredPrefs.SetInt("timeCount", timeCount);
        return true;
    }

    public bool addChance(int num)
    {
        if ((int)chanceCount + num > 99)
        {
            return false;
        }
        chanceCount = chanceCount + num;
        ObscuredPrefs.SetInt("chanceCount", chanceCount);
        return true;
    }

    public bool CanaddChance(int num)
    {
        if ((int)chanceCount + num > 99)
        {
            return false;
        }
        return true;
    }

    public bool saveChance(int num)
    {
        if (num < 0 || num > 99)
        {
            return false;
        }
        chanceCount = num;
        ObscuredPrefs.SetInt("chanceCount", chanceCount);
        return true;
    }

    public bool addStep(int num)
    {
        if ((int)stepCount + num > 99)
        {
            return false;
        }
        stepCount = stepCount + num;
        ObscuredPrefs.SetInt("stepCount", stepCount);
        return true;
    }

    public bool CanaddStep(int num)
    {
        if ((int)stepCount + num > 99)
        {
            return false;
        }
        return true;
    }

    public bool saveStep(int num)
    {
        if (num < 0 || num > 99)
        {
            return false;
        }
        stepCount = num;
        ObscuredPrefs.SetInt("stepCount", stepCount);
        return true;
    }

    /// <summary>
    /// Refuses when a timer is already running. Otherwise it stores the current time and rewrites
    /// prefs up to five times until a read-back matches, returning false if none does.
    /// </summary>
    public bool AddNoLimitEnergy()
    {
        if (no_limit_energy > 0)
        {
            return false;
        }
        no_limit_energy = Util.GetNormalTime();
        for (int j = 5; j > 0; j--)
        {
            ObscuredPrefs.SetLong("no_limit_energy", no_limit_energy);
            if (ObscuredPrefs.GetLong("no_limit_energy", 0) == no_limit_energy)
            {
                
                return true;
            }
        }
        return false;
    }

    public void SaveNo_limit_Prop()
    {
        ObscuredPrefs.SetLong("no_limit_energy", no_limit_energy);
        ObscuredPrefs.SetLong("no_limit_reback", no_limit_reback);
    }

    /// <summary>
    /// Same as AddNoLimitEnergy, for undo.
    /// </summary>
    public bool AddNoLimitReback()
    {
        if (no_limit_reback > 0)
        {
            return false;
        }

        no_limit_reback = Util.GetNormalTime();
        for (int j = 5; j > 0; j--)
        {
            ObscuredPrefs.SetLong("no_limit_reback", no_limit_reback);
            if (ObscuredPrefs.GetLong("no_limit_reback", 0) == no_limit_reback)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Parses the format convertListToString writes: records separated by ';', with empty entries
    /// dropped so the trailing ';' adds nothing. Each record holds eight comma-separated integers
    /// in the order minStep, maxCombo, minTime, isOpen, score, isBuy, lv, number. A malformed field
    /// makes int.Parse throw, and an empty string gives an empty list.
    /// </summary>
    public List<StageInfo> convertStringToList(string str)
    {
        Util.Log("convertStringToList:---" + str + "\t" + curStageNo);
        List<StageInfo> list = new List<StageInfo>();
        string[] records = str.Split(';', StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < records.Length; i++)
        {
            StageInfo stageInfo = new StageInfo();
            string[] fields = records[i].Split(',');
            stageInfo.minStep = int.Parse(fields[0]);
            stageInfo.maxCombo = int.Parse(fields[1]);
            stageInfo.minTime = int.Parse(fields[2]);
            stageInfo.isOpen = int.Parse(fields[3]) != 0;
            stageInfo.score = int.Parse(fields[4]);
            stageInfo.isBuy = int.Parse(fields[5]) != 0;
            stageInfo.lv = int.Parse(fields[6]);
            stageInfo.number = int.Parse(fields[7]);
           

            list.Add(stageInfo);
        }
        return list;
    }

    /// <summary>
    /// Each record ends with ';' and booleans become 1 or 0, e.g. "3,5,40,1,1200,0,2,7;" for stage
    /// 7 with lv 2.
    /// </summary>
    public string convertListToString(List<StageInfo> stageInfos)
    {
        string text = string.Empty;
        for (int i = 0; i < stageInfos.Count; i++)
        {
            string previous = text;
            text = string.Concat(new object[]
            {
                previous,
                stageInfos[i].minStep.ToString(),
                ',',
                stageInfos[i].maxCombo.ToString(),
                ',',
                stageInfos[i].minTime.ToString(),
                ',',
                (!stageInfos[i].isOpen) ? 0.ToString() : 1.ToString(),
                ',',
                stageInfos[i].score.ToString(),
                ',',
                (!stageInfos[i].isBuy) ? 0.ToString() : 1.ToString(),
                ',',
                stageInfos[i].lv.ToString(),
                ',',
                stageInfos[i].number.ToString(),
                ';'
            });
        }
        return text;
    }

    public string getVersion()
    {
        return version;
    }

    /// <summary>
    /// Persists the new version string immediately.
    /// </summary>
    public void setVersion(string ver)
    {
        version = ver;
        ObscuredPrefs.SetString("version", version);
    }

    /// <summary>
    /// Skips storing empty dates and the fixed date value that setCurrentTime treats specially, but
    /// always stores the count.
    /// </summary>
    public void saveSign(string data, int _signCount)
    {
        if (data != null && data != string.Empty && data != "1/1/1960")
        {
            lastSignData = data;
            ObscuredPrefs.SetString("lastSignData", data);
        }
        signCount = _signCount;
        ObscuredPrefs.SetInt("signCount", signCount);
    }

    public int GetCurStageNo()
    {
        return curStageNo;
    }
    public void setStageNo(int _curStageNo)
    {
        if (_curStageNo > 299)
        {
            curStageNo = 299;
        }
    }
}
