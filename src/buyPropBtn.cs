/*
 * Opens a purchase confirmation panel and stores the chosen special prop's id, the quantity and
 * the cost in the store controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class buyPropBtn : UGuiBtnEvent {
	public Text count,buySize;
	GameObject canvas;
	public override void OnClick(GameObject o){

		canvas = GameObject.Find("Canvas_window");
		GameObject obj = GameObject.Instantiate(ResManager.GetInstance().Load("buyConfirmPanel") as GameObject);
		UGUITool.Ins.addChild(obj,canvas);

		
		string parentName = o.transform.parent.gameObject.name;
		// The fifth character of the parent's name is the index, so a parent named abcd3 gives 3;
		// a name too short or a non-digit there throws.
		int index = int.Parse(parentName.Substring(4,1));
		Prop p = PropDAO.Instance.GetProps(PropDAO.propFlag.special)[index];
		store_propController.Instance.propId = p.id;
		store_propController.Instance.propNum = int.Parse(buySize.text.Trim());
		// The cost is read from the displayed count text, not recomputed from the prop.
		store_propController.Instance.moneyCount = int.Parse(count.text.Trim());

	}
	enum icon{
		
		goback, 
		cleanPropItem,
		shoes,
		alarm,
		
	}
}
