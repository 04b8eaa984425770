/*
 * Shows and advances the energy refill countdown on a Text, with each slot lasting 1800 seconds
 * and all state kept in the PlayerConfig singleton. Start runs InitTimeData once to catch up on
 * time that passed while the widget was gone, using the saved timestamp and the seconds left at
 * that point. Each Update then ticks the running slot down, grants energy when it runs out and
 * writes needString. FreshTxt puts that string on screen unless unlimited energy is active.
 * OnDestroy saves the timestamp and leftover seconds that the next InitTimeData reads.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

public class EnergyTimeWidget : MonoBehaviour {

    PlayerConfig playerConfig;
    private Text text;

    // Use this for initialization
    void Start() {
        playerConfig = PlayerConfig.GetInstance();
        text = GetComponent<Text>();
        InitTimeData();
    }

    // Update is called once per frame
    void Update() {
        playerConfig = PlayerConfig.GetInstance();
        fillPhysicalInformation();
        FreshTxt();
        // The unlimited-prop expiry check runs only on every 10th frame.
        if (Time.frameCount % 10 == 0) {
            PlayerConfig.GetInstance().ChckNoLimitPropFail();
        }
    }

    void InitTimeData() {
        int physiceNum = (int)playerConfig.physicalNum;
        string milliseconds = playerConfig.milliseconds;
        int lastSecond = (int)playerConfig.lastLeftSecond;
        // With no saved time, or with energy at or above the cap, there is nothing to catch up.
        if (milliseconds == string.Empty || physiceNum >= Tag.physicalNum) {
            return;
        }
        long now = Util.GetNormalTime();
        long savedTime = long.Parse(milliseconds);
        // interval is in the unit Util.GetNormalTime returns, and the code compares it directly
        // with the second counts below.
        int interval = (int)(now - savedTime);
        int second = 0;
        if (lastSecond < 0) {
            return;
        }
        // second is the time still needed to refill. With cap 5, energy 3 and 600 s left on the
        // running slot: (5-3-1)*1800+600 = 2400. A saved 0 counts the running slot as a full 1800,
        // giving (5-3)*1800 = 3600.
        if (lastSecond == 0) {
            second = (Tag.physicalNum - physiceNum) * 60 * 30;
        } else {
            second = (Tag.physicalNum - physiceNum - 1) * 60 * 30 + lastSecond;
        }
        if (interval >= second) {
            playerConfig.needString = MyLocalization.ins.Translate(AttributeTabel.GetString("fullEnergy"));
            playerConfig.setLeftSecond(0f);
            playerConfig.SavePhysical(Tag.physicalNum);
            return;
        } else {
            // Worked case: need 2400 and interval 1000 give differ 1400, so abs is 1400 and count
            // becomes 0+1 = 1. Energy is saved as cap-1 with 1400 s on the timer, shown as 23:20.
            int differ = second - interval;
            int abs = differ % 1800;
            int count = differ / 1800;
            if (abs != 0) {
                count += 1;
            } else {
                // Whole slots only: the running one has all its 1800 seconds to go.
                abs = 1800;
            }
            playerConfig.setLeftSecond(abs);
            playerConfig.needString = convertSecondToString(abs);
            playerConfig.SavePhysical(Tag.physicalNum - count);
            return;
        }

    }

    /// <summary>
    /// Saves the time the widget stops (scene change or quit) and the seconds left on the running
    /// slot, which InitTimeData catches up from on the next start.
    /// </summary>
    void OnDestroy() {
        playerConfig.SaveTime(Util.GetNormalTime().ToString());
        playerConfig.setLastLeftSecond((int)playerConfig.getLeftSecond());
    }

    void OnApplicationQuit() {
        OnDestroy();
    }

    /// <summary>
    /// 刷新走时显示
    /// </summary>
    void FreshTxt() {
        // A positive unlimited-energy value replaces the countdown text.
        if (playerConfig.no_limit_energy > 0) {
            text.text = MyLocalization.ins.Translate(AttributeTabel.GetString("kNoLimitEnergy"));
            return;
        }
        text.text = playerConfig.needString;

    }

    /// <summary>
    /// PC模拟服务器索取体力内容
    /// </summary>
    void fillPhysicalInformation() {
        string needString = string.Empty;
        float leftSecond = playerConfig.getLeftSecond();
        if (leftSecond < 0) {
            leftSecond = 0f;
        }
        // At or above the cap, isPresent shows the surplus as "+n". Otherwise energy is clamped
        // back to the cap.
        if (playerConfig.physicalNum >= Tag.physicalNum) {
            bool isPresent = playerConfig.isPresent;
            if (isPresent) {
                needString = "+" + (playerConfig.physicalNum - Tag.physicalNum).ToString();
            } else {
                needString = MyLocalization.ins.Translate(AttributeTabel.GetString("fullEnergy"));
                playerConfig.SavePhysical(Tag.physicalNum);
            }
            playerConfig.leftSecond = 0f;
        } else {
            playerConfig.saveFlag(false);
            // A timer at or below 0 grants one energy and starts a new 1800-second slot before
            // this frame's deltaTime is taken off.
            if (leftSecond <= 0f) {
                leftSecond = 1800f;
                playerConfig.AddPhysical(1);
            }
            leftSecond -= Time.deltaTime;
            playerConfig.setLeftSecond(leftSecond);
            // The cast truncates, so 59.7 s left shows as 00:59.
            needString = convertSecondToString((int)leftSecond);
        }


        playerConfig.needString = needString;

    }

    /// <summary>
    /// Formats the position within one 1800-second slot as mm:ss. 1400 gives 23:20, a whole
    /// multiple such as 1800 or 3600 gives 30:00, and only 0 gives 00:00.
    /// </summary>
    public string convertSecondToString(int second) {
        int leftSecond1 = second % 1800;
        if (leftSecond1 == 0) {
            leftSecond1 = 1800;
        }
        if (second == 0) {
            leftSecond1 = 0;
        }
        string ret = string.Empty;
        string mins = leftSecond1 / 60 + "";
        if (mins.Length < 2) {
            mins = "0" + mins;
        }
        string secs = leftSecond1 % 60 + "";
        if (secs.Length < 2) {
            secs = "0" + secs;
        }
        ret = mins + ":" + secs;
        return ret;
    }
}
