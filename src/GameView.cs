/*
 * Routes three message names to this game screen: leaderboard pages may pop up a rank, and key
 * counts go to the FieldScene on the same object. Awake subscribes and reads that FieldScene, and
 * OnDestroy unsubscribes.
 */
using System.Collections.Generic;
using KTPlayLeaderboard;
using UnityEngine;

public class GameView : View
{
	/// <summary>
	/// Static, so the last shown rank outlives any one GameView; starting at -1 lets the first
	/// report show unless its rank is itself -1.
	/// </summary>
	public static int cur_rank = - 1;

	private FieldScene scene;
	private static Dictionary<string, int> ek;

	private List<string> MessageList
	{
		get
		{
			List<string> lst = new List<string>();

			lst.Add("Leadboard_Event"); 
			lst.Add("GAME_GET_KEY");
			lst.Add("CLOSE_LOTTERY_PAGE");

			return lst;
		}
	}

	private void OnDestroy() 
	{
		Debug.Log ("exit gameview");
		RemoveMessage(this, MessageList);
	}
	
	private void Awake()
	{
		// Removing first stops this instance from being registered twice for the same name.
		RemoveMessage(this, MessageList);
		RegisterMessage(this, MessageList);

		scene = GetComponent<FieldScene>();
	}

	public override void OnMessage(IMessage message)
	{
		base.OnMessage(message);
		
		string name = message.Name;
		object body = message.Body;
		
		switch (name)
		{
            case "Leadboard_Event":
				ShowNotify (body as KTPlayLeaderboard.KTLeaderboardPaginator);
				break;
			case "GAME_GET_KEY":
				ShowKeyPanle ((int)body);
				break;
			case "CLOSE_LOTTERY_PAGE":
				// The chests closed with the keys spent: the result buttons and the way back show again.
				ShowKeyPanle (PlayerConfig.GetInstance().boxKeyNum);
				break;
		}		
	}

	private void ShowKeyPanle(int key)
	{
		scene.SetKeyNum (key);
	}

	private void ShowNotify(KTPlayLeaderboard.KTLeaderboardPaginator body)
	{
		// Only the gk_level board counts, and only a changed rank is shown, so repeated pages with
		// the same rank pop nothing.
		if (LeaderBoardType.gk_level.ToString ().Equals(body.leaderboardName)
		    && cur_rank != body.myRank) {
			RankWidget.ShowRank ((int)body.myRank);
			cur_rank = (int)body.myRank;
		}
	}
}
