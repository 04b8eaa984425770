/*
 * Shows how long the no_limit_reback countdown has left, but only inside a running field stage of
 * the normal game type. In that case Start shows the widget and polls UpdateData once a second.
 * UpdateData either writes the time remaining out of 3600 seconds or hides the object when the
 * stored value is 0 or has run out. In every other case Start removes this component.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

public class InfiniteEnergyWidget : MonoBehaviour {

    private Image img;
    public Text textTime;


    void Start() {
        img = GetComponent<Image>();
        if (Field.ins != null && Field.ins.myScene.isRun) {
            if (Field.ins.fieldStageData.GetGameType() == StageData.GameType.normal) {//非僵尸模式
                /** 无尽券有效 */
                MaskShow();
                InvokeRepeating("UpdateData", 0f, 1.0f);
                return;
            }
            else {
                MaskHide();
            }
        }
        // Destroy(this) removes only this component, so the GameObject stays as it is; in the
        // non-normal case it stays hidden.
        GameObject.Destroy(this);
    }
    void UpdateData() {
        if (PlayerConfig.GetInstance().no_limit_reback > 0) {
            MaskShow();
            TimeUpdate();
        } else {
            MaskHide();
        }

    }

    private void CheckTextTime() {
        if (textTime == null) {
            // When textTime was not assigned beforehand, it is looked up lazily under the child
            // name TimeLeve.
            textTime = transform.FindChild("TimeLeve").GetComponent<Text>();
        }
    }
    void TimeUpdate() {
        long curTime = Util.GetNormalTime();
        long oldTime = PlayerConfig.GetInstance().no_limit_reback;
        if (curTime > oldTime && oldTime > 0 && curTime - oldTime <= 3600) {
            // The countdown lasts 3600 seconds from the stored start time.
            int seconds = 3600 - (int)(curTime - oldTime);
            CheckTextTime();
            // A start 600 s ago gives 3000 seconds to format.
            textTime.text = Util.SecondToTime(seconds);
        } else {
            // A start time of 0, one not yet passed or over an hour ago hides the widget and runs
            // the expiry check.
            MaskHide();
            PlayerConfig.GetInstance().ChckNoLimitPropFail();
        }
    }

    void SetProcess() {
        long curTime = Util.GetNormalTime();
        if (curTime > PlayerConfig.GetInstance().no_limit_energy && PlayerConfig.GetInstance().no_limit_energy > 0) {
            int seconds = 3600 - (int)(curTime - PlayerConfig.GetInstance().no_limit_energy);
            img.fillAmount = seconds / 3600f;
        } else {
            MaskHide();
            PlayerConfig.GetInstance().ChckNoLimitPropFail();
        }
    }

    void MaskShow() {
        // Both mask helpers change the active state only when it differs from the wanted one.
        if (!this.gameObject.activeInHierarchy) {
            this.gameObject.SetActive(true);
        }
    }
    void MaskHide() {
        if (this.gameObject.activeInHierarchy) {
            this.gameObject.SetActive(false);
        }
    }
}
