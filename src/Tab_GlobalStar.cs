/*
 * Same tab flow for the starCount board: reset the tabs, swap to the selected sprite, disable this
 * tab, then load the board when logged in or show login.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tab_GlobalStar : UGuiBtnEvent
{
	public override void OnClick(GameObject o)
	{
		AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, o, 3);

		NewGameController.ins.InitTabs();
		o.GetComponent<Image>().overrideSprite = ResTools.CreateBlockSprite("tab3");
		o.GetComponent<Button>().interactable = false;

		try
		{
			if (LeaderBoardManager.ins.isLogin())
			{
				LeaderBoardManager.ins.GlobalLeadboard(LeaderBoardType.starCount.ToString(), 0, 10, onLeaderboard);
			}
			else
			{
				LeaderBoardManager.ins.showLoginView();
			}
		}
		catch (System.Exception e)
		{
			// Logging here keeps a leaderboard failure from escaping the click handler.
			Util.Log(e.ToString());
		}

	}

	private void onLeaderboard(string param)
	{

	}




}
