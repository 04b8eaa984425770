/*
 * Builds a localized share message for the current stage and opens the Social share panel with a
 * screenshot attached. A lazily created singleton loads the success templates once by splitting a
 * translated string on '|'. ShareSuccess picks one template at random, formats the stage number
 * into it and appends shareUrl. It then starts a coroutine on GlobalController that captures the
 * screen, waits a frame and opens the panel with the saved image path. Share results are only
 * logged.
 */
using System;
using System.Collections;

public class ShareTools {

	private ArrayList shareSuccessContents;
	private ArrayList shareFailContents;
	public static ShareTools ins;
	private static Social.ShareDelegate shareDelegate;
	public string shareUrl = "http://www.gamestudio.example/download/download.html";

	private ShareTools() {
		init();
	}

	/// <summary>
	/// The first access runs init through the constructor, and only then sets the Social app key
	/// and turns on logging.
	/// </summary>
	public static ShareTools Ins {
		get {
			if (ins == null) {
				ins = new ShareTools();
				Social.SetAppKey("YOUR_APP_KEY");
				Social.OpenLog(true);
			}
			return ins;
		}
	}

	private void init() {
		shareFailContents = new ArrayList();
		shareSuccessContents = new ArrayList();
		// String.Split always returns at least one piece, so the list is never empty; "A {0}|B
		// {0}" gives two templates.
		string[] contents = MyLocalization.ins.Translate(AttributeTabel.GetString("shareSuccessStr")).Split('|');
		for (int i = 0; i < contents.Length; i++) {
			shareSuccessContents.Add(contents[i]);
		}
	}

	public void ShareSuccess() {
		// The integer Range excludes its upper bound, so index runs from 0 to Count-1.
		int index = UnityEngine.Random.Range(0, shareSuccessContents.Count);
		int stageNo = StageManager.GetInstance().GetCurStageData().GetStageNo();
		// Template "Stage {0} cleared " with stage 5 gives "Stage 5 cleared " followed directly by
		// shareUrl, with no separator added.
		string content = string.Format((string)shareSuccessContents[index], stageNo) + shareUrl;
		Util.Log(content);
		showAndroidShare(content);
	}

	private void showWpShare(string str) {
		GlobalController.Instance.StartCoroutine(captureScreen(str));
	}

	private void showAndroidShare(string str) {
		GlobalController.Instance.StartCoroutine(androidShare(str));
	}

	private IEnumerator androidShare(string str) {
		Platform[] platforms = new Platform[]{Platform.DOUBAN, Platform.INSTAGRAM, Platform.QQ, Platform.TWITTER, Platform.SINA};
		Util.LogError("openAnroidShrePanle=================");
		Social.OpenInstagram();
		Social.OpenTwitter();
		Social.SetTargetUrl(shareUrl);
		Social.SetQQAppIdAndAppKey("YOUR_QQ_APP_ID", "YOUR_QQ_APP_KEY");
		// A status code of 200 is logged as success; any other code is logged with errorMsg.
		Social.ShareDelegate callback = (Platform platform, int stCode, string errorMsg) => {
			if (stCode == 200) {
				UnityEngine.Debug.Log("分享成功");
			} else {
				UnityEngine.Debug.Log("分享失败" + errorMsg);
			}
		};
		UnityEngine.Application.CaptureScreenshot("icon.png");
		// The screenshot is written at the end of the frame, so the share waits for the next one.
		yield return 0;
		// This path must match the file name passed to CaptureScreenshot above, resolved under
		// persistentDataPath.
		Social.OpenShareWithImagePath(platforms, str, UnityEngine.Application.persistentDataPath + "/icon.png", callback);
		yield return 0;
	}

	private IEnumerator captureScreen(string str) {
		Util.LogError("captureScreen----------------");
		// Waiting for the end of the frame lets rendering finish before ReadPixels reads the
		// screen.
		yield return new UnityEngine.WaitForEndOfFrame();
		int width = UnityEngine.Screen.width;
		int height = UnityEngine.Screen.height;
		UnityEngine.Texture2D tex = new UnityEngine.Texture2D(width, height, UnityEngine.TextureFormat.RGB24, false);
		tex.ReadPixels(new UnityEngine.Rect(0f, 0f, width, height), 0, 0, true);
		byte[] imagebytes = tex.EncodeToPNG();
		yield return 0;
	}

	/// <summary>
	/// Writes the given PNG bytes over the same icon.png file and shares to a list that also
	/// includes LAIWANG.
	/// </summary>
	private void openAnroidShrePanle(string str, byte[] pic) {
		Platform[] platforms = new Platform[]{Platform.DOUBAN, Platform.INSTAGRAM, Platform.QQ, Platform.TWITTER, Platform.SINA, Platform.LAIWANG};
		Util.LogError("openAnroidShrePanle=================");
		Social.OpenInstagram();
		Social.OpenTwitter();
		Social.SetQQAppIdAndAppKey("YOUR_QQ_APP_ID", "YOUR_QQ_APP_KEY");
		Social.SetLaiwangAppInfo("YOUR_LAIWANG_APP_ID", "YOUR_LAIWANG_APP_SECRET", string.Empty);
		Social.ShareDelegate callback = (Platform platform, int stCode, string errorMsg) => {
			if (stCode == 200) {
				UnityEngine.Debug.Log("分享成功");
			} else {
				UnityEngine.Debug.Log("分享失败" + errorMsg);
			}
		};
		System.IO.File.WriteAllBytes(UnityEngine.Application.persistentDataPath + "/icon.png", pic);
		Social.OpenShareWithImagePath(platforms, str, UnityEngine.Application.persistentDataPath + "/icon.png", callback);
	}

	public void ShareFail() {
	}
}
