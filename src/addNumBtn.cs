/*
 * Adds one to the purchase quantity, capped at 99, updates the diamond price, then blocks clicks
 * for colTime seconds, which Update counts down.
 */
using UnityEngine;
using UnityEngine.UI;
public class addNumBtn : UGuiBtnEvent {
	public Text	price,num;
	private float lastTime;
	private bool isActive;
	private float colTime = 0.5f;
	
	public override void OnClick(GameObject o){


		if(!GetComponent<Button>().interactable)
			return;
		// A non-integer quantity text throws here; for example 3 becomes 4 and the price becomes 4
		// × diamPrice.
		int count = int.Parse(num.text.Trim());
		count ++;
		if(count > 99)
			return;
		num.text = count.ToString();
		Prop p = PropDAO.Instance.getOneProp(store_propController.Instance.propId);
		price.text = (count * p.diamPrice).ToString();
		GetComponent<Button>().interactable = false;
		lastTime = 0.0f;
		isActive = true;

	}

	public void Update(){
		
		if(isActive){
			
			// After 0.5 s of accumulated frame time the button is enabled again.
			lastTime += Time.deltaTime;
			if(lastTime >= colTime){
				GetComponent<Button>().interactable = true;
				isActive = false;
			}
		}
	}
}
