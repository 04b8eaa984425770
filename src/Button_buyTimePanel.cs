/*
 * Closes the buy-time panel. If the game was paused, the otherAudio source resumes; otherwise the
 * Field switches to FieldOver unless steps or time remain. isPause is cleared in both cases.
 */
using UnityEngine;

public class Button_buyTimePanel : UGuiBtnEvent {

    public GameObject obj;
    public StageData.GameType gameType = StageData.GameType.time;
    public override void OnClick(GameObject o)
    {
        if (obj != null)
        {
            obj.SetActive(false);
        }
        if (Field.ins.isPause == true)//暂停游戏的同时有弹出闹钟弹出节点
        {
            GameObject otherAudio = GameObject.Find("otherAudio");
            if (otherAudio != null)
            {
                otherAudio.GetComponent<AudioSource>().UnPause();
            }
        }
        else {
            // Move and clean stages end only when step is 0 or below, and time stages only once
            // Countdown is negative.
            if (gameType == StageData.GameType.move && Field.ins.step > 0)
            {
                return;
            }
            //遍地游走类型游戏跳过死了
            if (gameType == StageData.GameType.clean && Field.ins.step > 0)
            {
                return;
            }
            if (gameType == StageData.GameType.time && Field.ins.Countdown >= 0)
            {
                return;
            }
            Field.ins.fsm.ChangeState(FieldState.FieldOver.ToString());
        }
        Field.ins.isPause = false;
    }
}
