/*
 * When the player is logged in, a click shows the leaderboard panel and requests the global
 * gk_level board, starting at 0 with 10 entries; otherwise it opens the login view. Any exception
 * is only logged.
 */
using UnityEngine;

public class Button_Pride : UGuiBtnEvent {
    public GameObject rangePanel;

    public override void OnClick(GameObject o)
    {
        AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, o);
        try 
        {
            if (LeaderBoardManager.ins.isLogin())
            {
                rangePanel.SetActive(true);
                UGUITool.Ins.InitData(rangePanel);
                LeaderBoardManager.ins.GlobalLeadboard(LeaderBoardType.gk_level.ToString(), 0, 10, onLeaderboard);
            }
            else {
                LeaderBoardManager.ins.showLoginView();
        	}
        }
        catch(System.Exception e)
        {
            Util.Log(e.ToString());
        }
    }

    private void onLeaderboard(string param)
    {
    }
}
