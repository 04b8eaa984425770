/*
 * Moves on to the following stage. Unless the button is disabled or this is the last stage, it
 * plays the click sound, increments the stage number and calls FieldScene.Next.
 */
using UnityEngine;

/// <summary>
/// 结算面板的“下一关”按钮
/// </summary>
public class Next : UGuiBtnEvent
{
    public override void OnClick(GameObject o)
    {
        // The last stage offers no next stage.
        if (!enabled || StageManager.GetInstance().curStageNo + 1 >= StageManager.GetInstance().StageCount)
            return;
        AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, gameObject, 3);
        StageManager.GetInstance().curStageNo++;
        FieldScene fieldScene = Scene.instance as FieldScene;
        fieldScene.Next();
    }
}
