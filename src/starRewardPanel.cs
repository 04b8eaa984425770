/*
 * Shows the player's current star-reward tier and lets them claim it. Start fills the reward icon,
 * amount and title, and enables the claim button only when the player has enough stars. It also
 * shows star progress against LockPanel's lock number. GetReward gives the prop and moves the
 * current tier forward.
 */
using UnityEngine;
using UnityEngine.UI;

public class starRewardPanel : MonoSingleton<starRewardPanel>
{
    public Text title;
    public Image iconImg;
    public Text numTxt;
    public Text starNum;
    public Text starDescTxt;

    public Button getRewardBtn;
    public Slider starSlider;

    private PlayerConfig playerConfig;

    void Start()
    {
        getRewardBtn.onClick.AddListener(GetReward);
        playerConfig = PlayerConfig.GetInstance();
        StarReward starReward = PlayerConfig.GetInstance().currentStarReward;
        if (starReward != null)
        {
            Prop prop = PropDAO.Instance.getOneProp(starReward.rewardId);
            string iconId = prop.iconId;
            int rewardNum = starReward.rewardNum;
            Debug.Log("icon:\t" + iconId + "\tnum\t:" + rewardNum);
            iconImg.overrideSprite = ResTools.CreateUiSprite(iconId);
            numTxt.text = rewardNum.ToString();
            title.text = string.Format(MyLocalization.ins.Translate(AttributeTabel.GetString("starReward")), starReward.starNum);
        }

        // A tier needing 30 stars with 25 earned leaves the button disabled. With no tier the
        // button is always disabled.
        if (starReward != null && starReward.starNum <= (int)playerConfig.starNum)
        {
            getRewardBtn.interactable = true;
        }
        else {
            getRewardBtn.interactable = false;
        }

        // A lockNum of -1 shows "∞" and a full slider. Otherwise 12 stars against 40 shows "12/40"
        // and a slider value of 0.3.
        if (LockPanel.Ins.lockNum != -1)
        {
            GameObject.Find("star num").GetComponent<Text>().text = playerConfig.starNum.ToString() + "/"
                + LockPanel.Ins.lockNum.ToString();
            // Dividing by a float keeps the fraction; integer division would give 0 below the
            // target.
            starSlider.value = (int)playerConfig.starNum / (float)LockPanel.Ins.lockNum;
        }
        else
        {
            GameObject.Find("star num").GetComponent<Text>().text = "∞";
            starSlider.value = 1;
        }

        starDescTxt.text = string.Format(MyLocalization.ins.Translate(AttributeTabel.GetString("starDescTxt")), playerConfig.starNum.ToString());
    }

    /// <summary>
    /// 领取当前一档：发放道具，记下领过的档，下一档成为当前档（最后一档领完后没有）
    /// </summary>
    private void GetReward()
    {
        StarReward starReward = playerConfig.currentStarReward;
        // When the prop cannot be added, a toast shows and the tier is neither recorded nor
        // advanced.
        if (!PropManager.Ins.addProp(PropDAO.Instance.getOneProp(starReward.rewardId).PropType, starReward.rewardNum))
        {
            Toast.ShowToast(MyLocalization.ins.Translate(AttributeTabel.GetString("propLimit")));
            return;
        }
        playerConfig.saveLastStarReward(starReward.id);
        playerConfig.currentStarReward = StarRewardDAO.Instance.GetNextStarReward(starReward.id);
        // The button is not re-enabled for the next tier here; only Start checks it again.
        getRewardBtn.interactable = false;
    }

    void Update()
    {

    }
}
