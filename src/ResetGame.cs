/*
 * Restarts the current stage: when enabled, it plays the click sound and calls Field.ins.Reset.
 */
using UnityEngine;

/// <summary>
/// 关卡中的“重新开始”按钮，引导中被禁用
/// </summary>
public class ResetGame : UGuiBtnEvent
{
    public override void OnClick(GameObject o)
    {
        if (!enabled)
            return;
        AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, gameObject, 3);
        Field.ins.Reset();
    }
}
