/*
 * Toggles the details panel. The static count records whether the panel is shown, and it chooses
 * between the isShow and isHide animator triggers and between the aimAt2 and aimAt1 icons.
 */
using UnityEngine;
using UnityEngine.UI;

public class Button_Setting : UGuiBtnEvent {
    public GameObject detailsPanel;
    /// <summary>
    /// Because the count is static, every instance shares it; Button_freshSetting sets it to 1
    /// after opening the panel itself.
    /// </summary>
    public static int count = 0;

    public override void OnClick(GameObject o) {
       
            if (count == 0)
            {
                detailsPanel.GetComponent<Animator>().SetTrigger("isShow");
                o.transform.FindChild("AimAtImage").GetComponent<Image>().overrideSprite = ResTools.CreateUiSprite("aimAt2");
                count = 1;
            }
            else
            {
                detailsPanel.GetComponent<Animator>().SetTrigger("isHide");
                o.transform.FindChild("AimAtImage").GetComponent<Image>().overrideSprite = ResTools.CreateUiSprite("aimAt1");
                count = 0;
            }
    }
}
