/*
 * Helpers for the object named "Canvas_window", which holds popup panels and a child named "mask"
 * that sits behind them. Adding a panel instantiates a prefab, parents it through UGUITool and
 * sets whether the mask shows. Closing destroys every child except the mask and hides the mask.
 * getScreenPosition converts a world position into canvas units.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class UITools {
	
	public UITools() {
		
	}
	/// <summary>Close canvas's window childe panles</summary>
	public static void CloseCanvansWindows()
	{		
		GameObject window = GameObject.Find ("Canvas_window");
		if (window == null) {
			return;
		}
		
		// Destroy takes effect at the end of the frame, so the children keep their indexes during
		// this loop and each one is visited.
		for (int j = 0; j < window.transform.childCount; j ++) {
			Transform child = window.transform.GetChild(j);
			if(child.name.Equals("mask"))
			{
				child.gameObject.SetActive(false); 
			}else
			{
				UnityEngine.Object.Destroy(child.gameObject); 
			}
			
		}
		
	}
	/// <summary>Add the panle on to Canvas_window </summary>
	/// <param name="panleName">Panle name.</param>
	public static GameObject AddPanleToCanvasWindows(string panleName) {
		// This overload always shows the mask.
		return UITools.AddPanleToCanvasWindows (panleName, true); 
	} 
	/// <summary>Add the panle on to Canvas_window </summary>
	/// <param name="panleName">Panle name.</param>
	public static GameObject AddPanleToCanvasWindows(string panleName,bool isshowMask) {
		if (panleName == null) {
			Debug.LogError(" panleName is nil"); 
			return null;
		}
		// panleName is a path under a Resources folder; a missing prefab is logged and null is
		// returned.
		GameObject go = Resources.Load(panleName) as GameObject;
		if (go == null) {
			Debug.LogError(" gameObj not found"); 
			return null; 
		}
		GameObject obj = UnityEngine.GameObject.Instantiate (go) as GameObject;
		// The instance takes the resource path as its name, replacing the default name that
		// Instantiate gives it.
		obj.name = panleName;
		Transform mTransform = GameObject.Find ("Canvas_window").transform; 
		UGUITool.Ins.addChild (obj, mTransform);
		obj.SetActive(true); 
		GameObject.Find ("Canvas_window").transform.Find ("mask").gameObject.SetActive (isshowMask);
		
		return obj;
	}
	
	public static GameObject AddPanleToCanvasWindows(GameObject o) {
		
		Transform mTransform = GameObject.Find ("Canvas_window").transform; 
		// The argument is used as a template; the method returns the new copy and always shows the
		// mask.
		o = (GameObject)GameObject.Instantiate (o);
		UGUITool.Ins.addChild (o, mTransform);
		o.SetActive(true); 
		GameObject.Find ("Canvas_window").transform.Find ("mask").gameObject.SetActive (true);
		
		return o;
	}

	public static Vector3 getScreenPosition(GameObject entity)
	{
		Vector3 pos = entity.transform.position;
		Canvas canvas = GameObject.Find ("Canvas").GetComponent<Canvas> ();
		Camera mCamera = GameObject.Find ("Main Camera").GetComponent<Camera>(); 
		// Dividing by scaleFactor turns pixels into canvas units: pixel x 800 with factor 2 gives
		// 400. The z depth is divided as well.
		Vector3 screenPos = mCamera.WorldToScreenPoint (pos)/canvas.scaleFactor;
		return screenPos;  
	}
}
