using UnityEngine;
using System;
using UnityEngine.UI;

public class renameSubmit : UGuiBtnEvent {
    string newName;
    public override void OnClick(GameObject o)
    {
       
        newName = nameChangeEvent.Instance.mainInputField.text.Trim();
        
        if(!nameChangeEvent.Instance.isIdentify(newName)){
            return;
        }
        // The duplicate answer arrives later through ServerEvent, not from this call.
        HttpServers.RegisterTask(new TaskIsDuplica(newName));
        // Removing before adding keeps one subscription across repeated clicks.
        ServerManager.Instance.ServerEvent -= OnReturnBack;
        ServerManager.Instance.ServerEvent += OnReturnBack;
        
   
    }

    void OnDestroy()
    {
        ServerManager.Instance.ServerEvent -= OnReturnBack;
    }


    void OnReturnBack(bool isTaken)
    {
        // A true value means the name is already taken.
        if (isTaken)
        {
            nameChangeEvent.Instance.setFailTxt(MyLocalization.ins.Translate(AttributeTabel.GetString("nameExits")));
        }
        else
        {
            Toast.ShowToast(MyLocalization.ins.Translate(AttributeTabel.GetString("congratuForName")));
            nameChangeEvent.Instance.hide();
            // The rename count rises here, so the next FillInterface shows a cost of 50.
            PlayerConfig.GetInstance().addRenameTime(1);
            TaskUserLogin.UserName = newName;
        
            // Charges the cost computed before FillInterface recalculates it below.
            PlayerConfig.GetInstance().reduceDiamond(nameChangeEvent.Instance.diamonCost);
            nameChangeEvent.Instance.FillInterface();
            nameChangeEvent.Instance.closePanel();

        }
    }


}
