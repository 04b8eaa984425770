/*
 * Panel manager view that lazily finds the scene object named "Canvas" and caches its transform.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using SimpleFramework;
using SimpleFramework.Manager;

namespace SimpleFramework.Manager
{
	/// <summary>
	/// 面板管理器，负责所有的面板
	/// </summary>
	public class PanelManager : View
	{
		private Transform parent;

		Transform Parent
		{
			get 
			{
				// A failed search is not cached, so the lookup repeats until a Canvas exists.
				if (parent == null)
				{
					GameObject go = GameObject.Find("Canvas");
					if (go != null) parent = go.transform;
				}
				return parent;
			}
		}
	}
}
