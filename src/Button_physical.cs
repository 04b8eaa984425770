/*
 * The energy button. While an unlimited-energy start time is stored, it reports how long until the
 * next energy. Otherwise it opens the PhysicalBuyPanel under Canvas_window, with the mask shown.
 */
using UnityEngine;

public class Button_physical : UGuiBtnEvent {
    public override void OnClick(GameObject o) {
            AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, o);

            if (PlayerConfig.GetInstance().no_limit_energy > 0)
            {
                //弹无限次体力提示
                NotifyLimitTime();
            }
            else
            {
                //否则正常弹出购买体力
                OpenPhysicalPanle();
            }
        }

    private void NotifyLimitTime()
    {
        long time = Util.GetNormalTime();
        // Nothing is shown unless the current time is past the stored value.
        if (time > PlayerConfig.GetInstance().no_limit_energy && PlayerConfig.GetInstance().no_limit_energy > 0)
        {
            // Treats the times as seconds and gives what remains of a 3600-second window; for
            // example, 1000 s elapsed leaves 2600 s, shown as 43 min 20 s.
            int offtime = (int)(3600 - (time - PlayerConfig.GetInstance().no_limit_energy)); //下一次体力时间
            int offMinute = offtime / 60;
            int offSecond = offtime % 60;
            string des = string.Format(MyLocalization.ins.Translate(AttributeTabel.GetString("nomilitEnergyAlert")), offMinute, offSecond);
            Toast.ShowToast(des);
        }
    }

    private void OpenPhysicalPanle()
    {
        GameObject phLimitPanel = Instantiate(Resources.Load("PhysicalBuyPanel")) as GameObject;
        Transform parentTransform = GameObject.Find("Canvas_window").transform;
        //物理界面挂载到主canvas_window下
        UGUITool.Ins.addChild(phLimitPanel,parentTransform);
        phLimitPanel.SetActive(true);
        GameObject maskGo = GameObject.Find("Canvas_window").transform.Find("mask").gameObject;
        maskGo.SetActive(true);
    }
}
