/*
 * Plays the button sound, then hides the assigned object if one is set.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class BtnCloseObj : UGuiBtnEvent
{

	public GameObject obj;

	public override void OnClick (GameObject o)
	{
		AudioManager.Instance.PlayAudio (AudioManager.GlobalType.Button, o, 3);

		if(obj!=null){
			obj.SetActive(false);	
		}
	}
	
}
