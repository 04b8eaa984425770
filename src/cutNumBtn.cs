using UnityEngine;
using UnityEngine.UI;
using System;

public class cutNumBtn : UGuiBtnEvent {
    private float colTime = 0.5f;
    private float lastTime;
    private bool isActive = false;
    public Text price;
    public Text num;

    public override void OnClick(GameObject o) {
        if (!GetComponent<Button>().interactable) {
            return;
        }
        int curNum = int.Parse(num.text.Trim());
        curNum--;
        // The count never drops below 1. At 1 the click changes nothing.
        if (curNum < 1) {
            return;
        }
        num.text = curNum + string.Empty;
        Prop prop = PropDAO.Instance.getOneProp(store_propController.Instance.propId);
        // The price shown is unit price times count, e.g. 20 × 3 = 60.
        price.text = (prop.diamPrice * curNum) + string.Empty;
        // The button stays disabled for colTime (0.5 s) after each step, and Update re-enables it.
        GetComponent<Button>().interactable = false;
        lastTime = 0;
        isActive = true;
    }

    public void Update()
    {
        if (isActive)
        {
            lastTime += Time.deltaTime;
            if (lastTime >= colTime)
            {
                GetComponent<Button>().interactable = true;
                isActive = false;
            }
        }
    }
}
