/*
 * Same tab flow as the other global tabs, but for the scoreCount board: reset the tabs, mark this
 * one selected, then fetch the board or prompt for login.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tab_GlobalScore : UGuiBtnEvent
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
				// The board is chosen by the enum member's name string, with 0 and 10 passed as
				// the range arguments.
				LeaderBoardManager.ins.GlobalLeadboard(LeaderBoardType.scoreCount.ToString(), 0, 10, onLeaderboard);
			}
			else
			{
				LeaderBoardManager.ins.showLoginView();
			}
		}
		catch (System.Exception e)
		{
			Util.Log(e.ToString());
		}

	}

	private void onLeaderboard(string param)
	{

	}
}
