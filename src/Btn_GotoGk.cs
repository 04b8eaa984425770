/*
 * Plays the button sound, then loads the scene named "GK1".
 */
using UnityEngine;

/// <summary>
/// 结算面板的“返回选关”按钮
/// </summary>
public class Btn_GotoGk : UGuiBtnEvent
{
    public override void OnClick(GameObject o)
    {
        AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, gameObject, 3);
        Application.LoadLevel("GK1");
    }
}
