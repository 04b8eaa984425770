/*
 * Fills the prop store rows from the special props list. Awake caches the rows under content,
 * falling back to "scroll/ContentProp" beside this object. OnEnable rewrites each row's icon,
 * diamond price and name every time the store is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class store_propController : MonoSingleton<store_propController>
{

    #region props

    public string propId { get; set; }

    public int propNum { get; set; }

    public int moneyCount { get; set; }

    public Transform content;

    private Transform[] items;

    #endregion

    public void Awake()
    {
        // Runs before base.Awake so the rows are cached once. Rows added later are not filled.
        InitDrag();
        base.Awake();
    }


    void OnEnable()
    {
        InitPanel();
    }
    private void InitDrag()
    {
        if (content == null)
        {
            content = transform.parent.FindChild("scroll/ContentProp");
        }
        // If no content is found, items stays null.
        if (content == null)
        {
            return;
        }

        items = new Transform[content.childCount];
        for (int i = 0; i < content.childCount; i++)
        {
            items[i] = content.GetChild(i);
        }
    }

    private void InitPanel()
    {
        List<Prop> storeProps = PropDAO.Instance.GetProps(PropDAO.propFlag.special);
        // A null or empty list leaves the rows unchanged.
        if (storeProps == null || storeProps.Count == 0)
        {
            return;
        }
        ScrollRect scroll = content.parent.GetComponent<ScrollRect>();

        for (int i = 0; i < items.Length; i++)
        {
            Transform item = items[i];
            if (item == null)
            {
                // Null row slots are skipped.
                continue;
            }

            Image icon = item.FindChild("icon").GetComponent<Image>();
            Text sizeText = item.FindChild("sizeArea/buySize").GetComponent<Text>();
            Text moneyText = item.FindChild("expenseBtn/moneyCount").GetComponent<Text>();


            // Row i shows storeProps[i], so the list must have at least as many props as rows.
            Prop prop = storeProps[i];
            icon.overrideSprite = ResTools.CreateUiSprite(prop.iconId);
            sizeText.text = "1";
            moneyText.text = prop.diamPrice.ToString();
            // The quantity is fixed at "1" and its area is hidden.
            item.FindChild("sizeArea").gameObject.SetActive(false);
            Text name = item.FindChild("PropName").GetComponent<Text>();
            name.text = MyLocalization.ins.Translate(prop.name);
        }

    }


}
