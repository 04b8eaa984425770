/*
 * Cancel button that hides its panel, defaulting to and caching the clicked button's parent when
 * none is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class usePropCancleBtn : UGuiBtnEvent
{
    public GameObject panel;
    public override void OnClick(GameObject o)
    {
        if (panel == null)
        {
            panel = o.transform.parent.gameObject;
        }
        panel.SetActive(false);
    }
}
