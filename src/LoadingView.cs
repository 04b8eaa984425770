/*
 * A View that subscribes itself to five update message names on Awake, removing them first so it
 * is not registered twice.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 更新页面
/// </summary>
public class LoadingView : View
{
    List<String> MessageList
	{
		get
		{
			List<String> lst = new List<String>();

			lst.Add("UpdateMessage");
			lst.Add("UpdateExtract");
			lst.Add("UpdateDownload");
			lst.Add("UpdateProgress");
			lst.Add("UpdateComplete");

			return lst;
		}
	}

	void Awake()
	{
		RemoveMessage(this, MessageList);
		RegisterMessage(this, MessageList);
	}
}
