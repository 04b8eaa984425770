/*
 * Shows the contents of a package in a reward panel. curPackage must be set before Start runs.
 * DataInit then fills one content slot per prop with its icon and count, and passes the panel and
 * package to the button script on BtnGotReward. Nothing is set up when the package is null or has
 * no props.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 领取奖励 界面controller
/// </summary>
public class ActivityGotRewardPanle : MonoBehaviour {
    public Package curPackage;

    // Use this for initialization
    void Start () {

        DataInit();
	}

    private void DataInit()
    {
        if (curPackage != null && curPackage.Props.Count > 0)
        {
            ScrollViewInit();
            BtnEventInit();
            TitleInit();
        }
    }

    private void BtnEventInit()
    {
        // The same child carries either a claim script or a buy-confirm script. The claim one is
        // tried first, and the other is used when it is absent.
        BtnGetRewardAndClose script = transform.FindChild("BtnGotReward").GetComponent<BtnGetRewardAndClose>();
        if (script == null)
        {
            BtnSubmitBuyGift submitScript = transform.FindChild("BtnGotReward").GetComponent<BtnSubmitBuyGift>();
            submitScript.panel = this.gameObject;
            submitScript.pack = curPackage;
        }
        else
        {
            script.panel = this.gameObject;
            script.pack = curPackage;           
        }
        


    }

    private void ScrollViewInit() {
        Transform rewardContent = transform.FindChild("Panel/Content");
        for (int i = 0; i < rewardContent.childCount; i++)
        {
            // Hides every slot first, so only slots that receive a prop end up shown.
            rewardContent.GetChild(i).gameObject.SetActive(false);
        }
        int index = 0;
        foreach (System.Collections.DictionaryEntry item in curPackage.Props)
        {
            Prop prop = item.Key as Prop;
            int num = (int)item.Value;
            // Props beyond the slot count are skipped, though index still counts them.
            if (rewardContent.childCount > index)
            {
                FillPanle(rewardContent.GetChild(index), prop.iconId, num);
            }
            index++;
        }

    }



    private void TitleInit() {


    }

    private void FillPanle(Transform panle, string iconName, int num) {
        
        Image icon = panle.FindChild("Image").GetComponent<Image>();
        icon.sprite = ResTools.CreateUiSprite(iconName);
        Text number = panle.FindChild("rewardPackNum").GetComponent<Text>();
        // A count of 3 reads " x 3".
        number.text = " x " + num;
        panle.gameObject.SetActive(true);
    }

}
