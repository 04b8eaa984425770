/*
 * Destroys the reward panel, or the clicked object's parent when no panel is set, and hides the
 * mask. When no mask is assigned, it finds one named "mask" and keeps it in the field for later
 * clicks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 关闭奖励展示物品panel
/// </summary>
public class Button_CloseRewardPanel : UGuiBtnEvent {

	public GameObject panel;
	/// <summary>
	/// 遮罩panel
	/// </summary>
	public Transform mask;

	public override void OnClick (GameObject o)
	{
		if(panel != null){
			GameObject.Destroy(panel);
		}else{
			GameObject.Destroy(o.transform.parent.gameObject);
		}

		if(mask == null){
			if(GameObject.Find("mask") != null){
				mask = GameObject.Find("mask").transform;
			}
		}

		if(mask != null){
			mask.gameObject.SetActive(false);
		}
	}
}
