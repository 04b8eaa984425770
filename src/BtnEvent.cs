/*
 * At Start, hooks OnClick as this object's click handler; OnClick only prints the clicked object's
 * name.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class BtnEvent : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		EventTriggerListener.Get (gameObject).onClick = OnClick;
	}

	public void OnClick (GameObject go)
	{
		print ("haha" + go.name);
	}


}
