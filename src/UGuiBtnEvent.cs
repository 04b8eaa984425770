/*
 * Base button class: Start routes this object's click listener to the overridable OnClick.
 */
using UnityEngine;

public class UGuiBtnEvent : MonoBehaviour {

	public virtual void OnClick(GameObject o) {
	}
	
	void Start () {
		EventTriggerListener.Get(gameObject).onClick = OnClick;	
	}
}
