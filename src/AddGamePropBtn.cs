using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class AddGamePropBtn : UGuiBtnEvent
{
	/// <summary>
	/// This is not an override, so calls made through a UGuiBtnEvent reference reach the base
	/// OnClick.
	/// </summary>
	public void OnClick (GameObject o)
	{
	
	}
}
