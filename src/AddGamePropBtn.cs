using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class AddGamePropBtn : UGuiBtnEvent
{
	/// <summary>
	/// A prop slot of the level's info panel: a tap selects or unselects its prop, which
	/// propPurpseInGoal then charges or refunds.
	/// </summary>
	public override void OnClick (GameObject o)
	{
		propPurpseInGoal goal = propPurpseInGoal.Instance;
		int i = System.Array.IndexOf(goal.items, transform);
		goal.curSelectFlag = goal.curSelectFlag.Remove(i, 1).Insert(i, goal.curSelectFlag[i] == '1' ? "0" : "1");
	}
}
