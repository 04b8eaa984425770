using UnityEngine;
using UnityEngine.UI;

public class gamesePropBtn : UGuiBtnEvent {
    //the prefab to be close;
    public GameObject panel;

    //the id of the prop
    public PropManager.PropType propType = PropManager.PropType.Time;

    /// <summary>
    /// check whether using the prop;
    /// </summary>
    /// <returns>if true,show the others,else not</returns>
    private bool checkPropUseState() {
        return Field.ins.isUseProp;
    }

    public override void OnClick(GameObject o)
    {
        AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, gameObject, 3);
        // Ignored while a prop is in use, so this click sends no second UseProp message.
        if(checkPropUseState()){
            return;
        }

        //make the field the only has the prop and use the prop
        Field.ins.SetCurSelectProp(propType);
        //change to PropUse state
        Field.ins.fsm.HandleMessage(new FSMMessage(propType, MSGType.UseProp));

        if (panel == null)
        {
            panel = o.transform.parent.gameObject;
        }
        // The panel hides only after the field has switched to the prop-use state.
        panel.SetActive(false);
    }
}
