/*
 * On click, destroys the assigned panel if one is set, without touching the package.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class BtnGetRewardAndClose : UGuiBtnEvent
{
	public Package pack;
	public GameObject panel;

	public override void OnClick (GameObject o)
	{
		if (pack != null) {
		}

		if (panel != null) {
			GameObject.Destroy (panel);	
		}
	}
}
