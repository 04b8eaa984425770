/*
 * Click handler for a global leaderboard tab: it resets every tab, shows this one as selected and
 * disables it, then requests the gk_level board if logged in or opens the login view otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tab_GlobalGk : UGuiBtnEvent
{
	public override void OnClick(GameObject o)
	{
		AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, o, 3);

		NewGameController.ins.InitTabs();
		o.GetComponent<Image>().overrideSprite = ResTools.CreateBlockSprite("tab3");
		// Disabling stops repeat clicks on the tab that is already selected.
		o.GetComponent<Button>().interactable = false;

		try
		{
			if (LeaderBoardManager.ins.isLogin())
			{
				LeaderBoardManager.ins.GlobalLeadboard(LeaderBoardType.gk_level.ToString(), 0, 10, onLeaderboard);
			}
			else
			{
				LeaderBoardManager.ins.showLoginView();
			}
		}
		catch (System.Exception e)
		{
			// Any exception from the leaderboard calls is only logged, so the click handler never
			// throws.
			Util.Log(e.ToString());
		}

	}

	private void onLeaderboard(string param)
	{

	}
}
