using UnityEngine;
using UnityEngine.UI;

public class Exemption: UGuiBtnEvent {

    void Awake()
    {
        // Forces the button visible whenever it wakes.
        gameObject.SetActive(true);
    }
    public override void OnClick(GameObject go)
    {
        
        UITools.AddPanleToCanvasWindows("Panel/ExemptionPanel");

    }



}
