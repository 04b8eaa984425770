/*
 * Opens the first help page. It sets the shared page counter to 1, adds the FreshmenPanel to the
 * window canvas and loads Panel/Panel1 into that panel's Content child.
 */
using UnityEngine;

public class Button_Helping : UGuiBtnEvent {
    public override void OnClick(GameObject o) {
        AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, o);
        // This static count selects which Panel/PanelN prefab is loaded and how the page is named;
        // Button_freshHelp reads it and Button_closeHelpWindow sets it.
        Button_readDescription.count = 1;
        GameObject parentPanel = UITools.AddPanleToCanvasWindows("Panel/FreshmenPanel");
        GameObject helpPanel = Instantiate(Resources.Load("Panel/Panel" + Button_readDescription.count)) as GameObject;

        Transform content = parentPanel.transform.FindChild("Content");
        Debug.Log("childCount:---" + helpPanel.transform.childCount);
        // Scale and position are reset after reparenting, so the page sits at the origin of
        // Content at unit scale.
        helpPanel.transform.parent = content;
        helpPanel.transform.localScale = Vector3.one;
        helpPanel.transform.localPosition = Vector3.zero;
        helpPanel.SetActive(true);
        UGUITool.Ins.InitData(helpPanel);
        helpPanel.name = "HelpPanel" + Button_readDescription.count;
        UGUITool.Ins.InitData(helpPanel);
    }
}
