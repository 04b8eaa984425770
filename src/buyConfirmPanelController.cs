/*
 * Fills a purchase confirmation panel once in Start for the prop chosen in store_propController.
 * It shows the diamond price, a quantity of one, the icon, and the localized name and description.
 */
using UnityEngine;
using UnityEngine.UI;

public class buyConfirmPanelController : MonoBehaviour
{
    private Sprite[] icons;

    public Text moneyCount;
    public Image propIcon;
    public Text propNum;
    public Text propName;
    public Text propIntroduction;

    void Start()
    {
        store_propController prop = store_propController.Instance;
        Prop tempProp = PropDAO.Instance.getOneProp(prop.propId);
        moneyCount.text = tempProp.diamPrice.ToString();
        propNum.text = 1 + string.Empty;
        propIcon.overrideSprite = ResTools.CreateUiSprite(tempProp.iconId);
        propName.text = MyLocalization.ins.Translate(tempProp.name);
        propIntroduction.text = MyLocalization.ins.Translate(tempProp.description);
        
    }
}
