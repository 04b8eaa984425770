using UnityEngine;
using UnityEngine.UI;

public class propGameClickBtn : UGuiBtnEvent
{
    //used to close the window
    GameObject panel;
    //the clicked id
    public string currentPropId = "1001";

    public override void OnClick(GameObject o) {
        // The game is paused before the buy panel opens.
        Field.ins.myScene.pauseGame();
        propGameController controller = propGameController.Instance;
        // The parent object's name is the key passed for highlighting.
        controller.highlightItem(o.transform.parent.name);
        panel = Instantiate(ResManager.GetInstance().Load("secGameBuyPropPanel") as GameObject);
        GameObject canvas = GameObject.Find("Canvas_window");
        UGUITool.Ins.addChild(panel,canvas);
        panel.SetActive(true);
        // InitPanel reads children of the panel created above, so it must run after Instantiate.
        InitPanel();

        Transform mask = GameObject.Find("Canvas_window").transform.FindChild("mask");
        if (mask != null) {
            mask.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Inits the panel with the data from your datebase
    /// </summary>
    void InitPanel() {
        // Child paths must match the secGameBuyPropPanel prefab, or FindChild returns null.
        Image propIcon = panel.transform.FindChild("iconArea/icon").GetComponent<Image>();
        Text diamondCount = panel.transform.FindChild("diamondCount").GetComponent<Text>();
        Text propName = panel.transform.FindChild("propName").GetComponent<Text>();
        Text propDesc = panel.transform.FindChild("propDesc").GetComponent<Text>();
        GameObject propBuyBtn = panel.transform.FindChild("propBuyBtn").gameObject;
        Prop myProp = PropDAO.Instance.getOneProp(currentPropId);
        // An unknown prop id leaves the panel with its prefab contents.
        if (myProp == null) {
            return;
        }
        propIcon.overrideSprite = ResTools.CreateUiSprite(myProp.iconId);
        diamondCount.text = myProp.diamPrice + string.Empty;
        propName.text = MyLocalization.ins.Translate(myProp.name);
        propDesc.text = MyLocalization.ins.Translate(myProp.description);
        // The added button has no panel set, so it closes propBuyBtn's parent, which is this
        // panel.
        diamondBuyPropBtn diamondBuyBtn = propBuyBtn.AddComponent<diamondBuyPropBtn>();
        diamondBuyBtn.propId = myProp.id;
        diamondBuyBtn.diamondCount = myProp.diamPrice;
    }

}
