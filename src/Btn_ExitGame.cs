/*
 * Quits the application; in an Android build where PayManager reports IsAndGame, the exit goes
 * through CmBillingAndroid instead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class Btn_ExitGame : UGuiBtnEvent
{

    private void AigameExit()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");  
        jo.Call("ExitGame", new object[] { "abc" });  
    }
	public override void OnClick (GameObject o)
	{
        if (PayManager.ins.IsAndGame && Application.platform == RuntimePlatform.Android)
        {
            CmBillingAndroid.Instance.Exit();
            // Returning here skips Application.Quit on the billing exit path.
            return;
        }
        Application.Quit();
	}
}
