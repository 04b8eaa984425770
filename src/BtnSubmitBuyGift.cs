/*
 * Buys the assigned package with diamonds, shows a toast with the outcome, then destroys the
 * assigned panel.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

//购买物品
public class BtnSubmitBuyGift : UGuiBtnEvent
{
	public Package pack;
	public GameObject panel;

	public override void OnClick (GameObject o)
	{
		if (pack != null) {
			if (!PlayerConfig.GetInstance ().canReduceDiamond (pack.Price)) {
				Toast.ShowToast (MyLocalization.ins.Translate (AttributeTabel.GetString ("diamondNotEnough")));
				// Returning here leaves the panel open when diamonds are short.
				return;
			}
			// Diamonds are charged only after AddPackage succeeds, so a full inventory costs
			// nothing.
			if (PackManager.Ins.AddPackage (pack)) {
				Toast.ShowToast (MyLocalization.ins.Translate (AttributeTabel.GetString ("buySuccess")));
				PlayerConfig.GetInstance ().reduceDiamond (pack.Price);
			}else{
				Toast.ShowToast(MyLocalization.ins.Translate(AttributeTabel.GetString("propLimit")));
			}
		}

		if (panel != null) {
			GameObject.Destroy (panel);	
		}
	}
}
