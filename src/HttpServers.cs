/*
 * Sends HTTP requests on behalf of tasks and routes each reply back to the task that made it.
 * RegisterTask calls the task's Send, then stores the task by message id and the request by URL.
 * Update polls every pending request each frame. It stores finished bodies and errors, then parses
 * each body as JSON and hands it to the task whose id matches the reply's "msgid". Failed
 * transfers and unusable replies go through ProcessErrorTask instead. All tables are static, so
 * every instance shares them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class HttpServers : MonoBehaviour {

	/// <summary>
	/// Pending requests keyed by URL; a second request with the same URL replaces the first in this
	/// table.
	/// </summary>
	private static Dictionary<string, WWW> m_DownloadingWWWs = new Dictionary<string, WWW>();
	private static Dictionary<string, string> m_DownloadingErrors = new Dictionary<string, string>();
	private static Dictionary<string, string> m_LoadText = new Dictionary<string, string>();
	/// <summary>
	/// Tasks waiting for a reply, keyed by msgId; registering a task whose id is already present
	/// replaces the earlier task.
	/// </summary>
	private static Dictionary<int, HttpTask> allTask = new Dictionary<int, HttpTask>();

    #region 服务器请求
    private const string feedbackhost = "http://feedback.game-service.example:81/";
    private const string feedbackServerName = "Index.php";

    private const string leadhost = "http://www.game-service.example:81/";
    private const string LeadBoardServerName = "zodiacAnimal.php";
    #endregion
    public static WWW CreateLeadBoardHttpNewHandler(string servername, Dictionary<string, string> dataparams)
    {
        return CreateHttpHandler(leadhost, LeadBoardServerName, servername, dataparams);
    }

    //创建一个平常的下载页面
    public static WWW CreatePlatfomHttpHandler(string servername, Dictionary<string, string> dataparams)
    {
        return CreateHttpHandler(feedbackhost, feedbackServerName, servername, dataparams);
    }
    //创建一个post下载页面
    public static WWW CreatePostHttpHandler(string servername, WWWForm form)
    {
        // When the GAME_SERVER_URL environment variable is set, it overrides the built-in host;
        // script name and servername are appended with no separator added.
        string url = (Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? feedbackhost) + feedbackServerName + servername;
        Util.Log("url:" + url);
        WWW download = new WWW(url, form);
        return download;
    }
    //创建一个下载页面
    public static WWW CreateHttpHandler(string host, string ServerName, string servername, Dictionary<string, string> dataparams)
    {
        string url = (Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? host) + ServerName + servername;
        // Each parameter becomes a "/key/value" path pair, with only the value URL-escaped as
        // UTF-8; for example {"uid":"42"} appends "/uid/42".
        foreach (KeyValuePair<string, string> item in dataparams)
        {
            string param = item.Key;
            string paramValueEncoder = WWW.EscapeURL(item.Value, System.Text.Encoding.UTF8);
            url += "/" + param + "/" + paramValueEncoder;
        }
        Util.Log("HttpUrl:"+url);
        WWW download = new WWW(url);
        return download;
    }

	void Start () {
		// Keeps this object across scene loads so Update keeps polling requests.
		DontDestroyOnLoad(gameObject);
		RegisterTask(new TaskUserLogin());
		TaskFactory.RegisterTask(TaskFactory.TaskType.MachineCollection,null);
	}

	public static void RegisterTask(HttpTask task)
	{
		WWW download = task.Send();
		// If Send gives no request, the task is not stored and will never receive a reply.
		if(download == null)
		{
			Util.LogError("Task is nerror");
			return;
		}
		allTask[task.msgId] = task;
		// The task keeps its URL so ProcessErrorTask can match a failed URL back to it.
		task.url = download.url;
		m_DownloadingWWWs[download.url] = download;
	}
	
	private void Update()
	{
		// Finished keys are collected and removed after the loop because the dictionary cannot be
		// changed while it is being enumerated.
		var keysToRemove = new List<string>();
		var errorUrls = new List<string>();
		foreach (KeyValuePair<string, WWW> keyValue in m_DownloadingWWWs)
		{
            string url = keyValue.Key;
			WWW download = keyValue.Value;
			
			// Error is checked before isDone so a failed download is never parsed. Transport
			// errors are recorded, and the task gets the error reply below.
			if (download.error != null)
			{
				try
				{
					if(!m_DownloadingErrors.ContainsKey(download.url))
					{
						m_DownloadingErrors.Add(download.url, download.error);
					}
					keysToRemove.Add(url);
					errorUrls.Add(url);
				}
				catch(Exception e)
				{
					Util.LogError(e.ToString());
				}
			}
			else if(download.isDone)
			{
				m_LoadText.Add(download.url, download.text);
				keysToRemove.Add(url);
			}
		}
		
		// remove keys
		for (int i = 0, max = keysToRemove.Count; i < max; i++)
		{
			string key = keysToRemove[i];
			WWW www = m_DownloadingWWWs[key];
			
			// remove download
			m_DownloadingWWWs.Remove(key);
			
			// Dispose
			www.Dispose();		
		}

		// Error tasks are answered only after their requests are removed and disposed.
		foreach (string url in errorUrls)
		{
			ProcessErrorTask(url);
		}
		
		foreach (KeyValuePair<string, string> keyValue in m_LoadText)
		{
			string url = keyValue.Key;
			bool failed = false;
			try
			{
				JSONObject value = new JSONObject(keyValue.Value);


				// A body whose parsed form prints as "null" is treated as a failed reply.
				if (!value.ToString().Equals("null"))
				{
					int msgId = (int)value["msgid"].n;
					HttpTask task;
					// A reply whose msgid matches no waiting task is dropped without any callback.
					if (allTask.TryGetValue(msgId, out task))
					{
						task.Receive(value);
						allTask.Remove(msgId);
					}
				}
				else
				{
					failed = true;
				}
			}
			catch(Exception e)
			{
				Util.LogError(e.ToString());
				Util.Log(url);
				failed = true;
			}
			
			if (failed)
			{
				ProcessErrorTask(url);
			}
		}
		// Cleared once every body has been handled, so no reply is processed twice.
		m_LoadText.Clear();
	}

	private void ProcessErrorTask(string url)
	{
		Util.LogError("errorUrl" + url);
		int taskId = 0;
		foreach (KeyValuePair<int, HttpTask> keyvalue in allTask)
		{
			HttpTask task = keyvalue.Value;
			if (task.url.Equals(url))
			{
				taskId = keyvalue.Key;
				task.Receive(BuildErrorData());
				break;
			}
		}
		allTask.Remove(taskId);
	}

	private JSONObject BuildErrorData()
	{
		Dictionary<string, JSONObject> dictionary = new Dictionary<string, JSONObject>();
		// The error reply holds only "result": -1000, so a task sees transport failures and
		// unparsable replies in the same way.
		dictionary.Add("result", new JSONObject(-1000f));
		JSONObject error = new JSONObject(dictionary);
		Util.Log(error.ToString());
		return error;
	}
}
