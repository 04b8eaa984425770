using UnityEngine;

public class propIntroduceBtn : UGuiBtnEvent
{
    /// <summary>
    /// Raises the click event.
    /// </summary>
    /// <param name="o">clicked object</param>
    public override void OnClick(GameObject o)
    {
        GameObject panel = Instantiate(ResManager.GetInstance().Load("propIntroPanel") as GameObject);
        GameObject canvas = GameObject.Find("Canvas_window");
        Transform mask = canvas.transform.FindChild("mask");
        UGUITool.Ins.addChild(panel, canvas);
        // Needs a mask child under Canvas_window. The game stays paused while the intro panel is
        // open.
        mask.gameObject.SetActive(true);
        Field.ins.myScene.pauseGame();
    }
}
