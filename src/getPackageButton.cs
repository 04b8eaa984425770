using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text.RegularExpressions;

public class getPackageButton : UGuiBtnEvent {

    public Text keyCodeText;
    public Transform rewardGotPanel;
    public Text title;
    public Text diamondText;
    public Text physicalText;
    public Text returnText;

    public override void OnClick(GameObject o)
    {
        string keyCode = keyCodeText.text.Trim();
        Debug.Log("keyCode:--"+keyCode);
        Regex regex = new Regex("^[a-zA-Z0-9]+$");
        // A code must be exactly 16 characters after trimming.
        if (keyCode.Length != 16 || !regex.IsMatch(keyCode))
        {
            Toast.ShowToast(MyLocalization.ins.Translate(AttributeTabel.GetString("keyCodeUnFormat")));
        }
        else if (CDKeyManager.Ins.ExchangeKey(keyCode))
        {
            PackManager packMgr = PackManager.Ins;
            // The key's pack type picks which Package fills the reward panel.
            int packType = CDKeyManager.Ins.CheckKeyIsValid(keyCode);
            //create
            Package pack = packMgr.GetPackAccType(packType);
            // Kept in the static currentPack so it is reachable outside this handler.
            PackManager.currentPack = pack;
            //fill the data to the panle
            string ptitle = MyLocalization.ins.Translate(AttributeTabel.GetString("packGiftTitle"));
            string name=MyLocalization.ins.Translate(pack.GetName());
            title.text = string.Format(MyLocalization.ins.Translate(AttributeTabel.GetString("packGiftTitle")), MyLocalization.ins.Translate(pack.GetName()));
            diamondText.text = pack.GetDiamondCount().ToString();
            physicalText.text = pack.GetPhysicalCount().ToString();
            returnText.text = pack.GetReturnCount().ToString();
            //open the panel
            UGUITool.Ins.InitData(rewardGotPanel.gameObject);
            rewardGotPanel.gameObject.SetActive(true);           
        }
        else
        {
            Toast.ShowToast(MyLocalization.ins.Translate(AttributeTabel.GetString("keyCodeError")));
        }
        
    }
}
