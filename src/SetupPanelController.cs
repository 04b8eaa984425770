/*
 * Shows the user's name and leaderboard rank in a settings panel. Start subscribes OnReturnBack to
 * ServerManager's serverRange event and queues a leaderboard request; the rank comes back through
 * that event.
 */
using UnityEngine;
using UnityEngine.UI;

public class setupPanelController : MonoBehaviour {

    public Text name;
    public Text range;

    public commonOpenWindowButton scrpit;

	// Use this for initialization
	void Start () {
        // Removing before adding keeps this handler attached at most once.
        ServerManager.Instance.serverRange -= OnReturnBack;
        ServerManager.Instance.serverRange += OnReturnBack;
        HttpServers.RegisterTask(new TaskGetRangeData(LeaderBoardType.gk_level.ToString(), 0, 10));
        scrpit.panelName = "renamePanel";
	}
	
	void OnDestroy () {
        // Detaches the handler so the event does not call into a destroyed panel.
        ServerManager.Instance.serverRange -= OnReturnBack;
	}

	// Update is called once per frame
	void Update () {
        // The name is reread every frame, so a rename shows without any event.
        name.text = TaskUserLogin.UserName;
	}

    private void OnReturnBack(int rangeNum) {
        range.text = rangeNum.ToString();
        // A rank of 0 shows the localized "noRank" text instead of the number.
        if (rangeNum == 0) {
            range.text = MyLocalization.ins.Translate(AttributeTabel.GetString("noRank"));
        }

    }
}
