/*
 * Click handlers placed on guide popups. Each one removes its popup (destoryObj, or the button
 * itself when that is unset) and calls GuiManager.NextTask; some first restore UI or change game
 * state.
 */
using UnityEngine;

public class BtnPlayerNext : UGuiBtnEvent
{
    public GameObject destoryObj;
    public override void OnClick(GameObject o)
    {
        // Re-shows the stage info image and the score slider when those panels exist.
        if (GameObject.Find("GkInfoPanle") != null)
        {
            GameObject.Find("GkInfoPanle").transform.Find("InfoImage").gameObject.SetActive(true);
        }
        if (GameObject.Find("TopPanel") != null)
        {   
            GameObject.Find("TopPanel").transform.Find("SocreSlider").gameObject.SetActive(true);
        }
        
        this.gameObject.SetActive(false);
        if (destoryObj == null)
            GameObject.Destroy(this.gameObject);
        else
            GameObject.Destroy(destoryObj);

        // Called last, so the next step starts after this popup is already marked for destruction.
        GuiManager.ins.NextTask();
    }
}
public class Btn_finishGuide : UGuiBtnEvent
{
    public GameObject destoryObj;
    public override void OnClick(GameObject o)
    {
        // Advancing first means the next step's run executes while this popup still exists; Unity
        // removes destroyed objects at the end of the frame.
        GuiManager.ins.NextTask();
        if (destoryObj == null)
            GameObject.Destroy(this.gameObject);
        else
            GameObject.Destroy(destoryObj);
        if (GuiManager.ins.isTimeGuide)
            GuiManager.ins.isTimeGuide = false;
    }
}

public class Btn_gotoOverPanle : UGuiBtnEvent
{
    public GameObject destoryObj;
    public override void OnClick(GameObject o)
    {
        GuiManager.ins.NextTask();
        if (destoryObj == null)
            GameObject.Destroy(this.gameObject);
        else
            GameObject.Destroy(destoryObj);
        // Moves the field state machine to FieldOver after the guide step has advanced.
        Field.ins.fsm.ChangeState(FieldState.FieldOver.ToString());
    }
}

public class Btn_secondBack : UGuiBtnEvent
{
    public GameObject destoryObj;
    public override void OnClick(GameObject o)
    {
        AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, this.gameObject, 3);
        // Undoes the last field move, hides the guide canvas and shows the undo button before
        // handing over to the next step, which may show the canvas again.
        Field.ins.Undo();
        if (destoryObj == null)
            GameObject.Destroy(this.gameObject);
        else
            GameObject.Destroy(destoryObj);
        FieldScene gs = Scene.instance as FieldScene;
        gs.GuideCanvas.gameObject.SetActive(false);
        GameObject.Find("BottomPanel").transform.Find("BtnUndo").gameObject.SetActive(true);
        GuiManager.ins.NextTask();
    }
}
