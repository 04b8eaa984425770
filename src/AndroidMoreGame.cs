using UnityEngine;
using UnityEngine.UI;

public class AndroidMoreGame : UGuiBtnEvent {

    void Awake()
    {
        // Forces the button visible on wake.
        gameObject.SetActive(true);
    }

    void ShowAiGameMoreGame()
    {
        AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//找到 UnityPlayer 类   
        AndroidJavaObject jo = jclass.GetStatic<AndroidJavaObject>("currentActivity");//得到 UnityPlayer 类中的静态变量 currentActivity,即 unity 中的 Activity   
        jo.Call("ShowMoreGame", "abc");//通过 jo调用Activity中的方法，传入参数 abc
    }

    void ShowMoregameAndGame()
    {
        CmBillingAndroid.Instance.ExitWithUI();
    }

    public override void OnClick(GameObject o)
    {
        // Only one platform path runs. With neither flag set, the click does nothing.
        if (PayManager.ins.IsAiGame)
        {
            ShowAiGameMoreGame();

        }
        else if (PayManager.ins.IsAndGame)
        {
            ShowMoregameAndGame();
        }   
    }
}
