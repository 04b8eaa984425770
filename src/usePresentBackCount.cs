/*
 * Button that spends one reback count from the player config and applies it in the scene only when
 * that call returns true.
 */
using UnityEngine;
using UnityEngine.UI;
public class usePresentBackCount : UGuiBtnEvent
{
    public override void OnClick(GameObject o)
    {
        AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, base.gameObject, 3);
        if (PlayerConfig.GetInstance().reduceRebackCount(1))
        {
            Field.ins.myScene.UsePresentBackCount();
        }
    }
}
