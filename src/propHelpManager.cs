/*
 * Fills a help list of special props. Start caches the children of content as slots, then fills
 * each slot with the matching prop's icon and its localized title and description.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class propHelpManager : MonoBehaviour {
    private Transform[] items;
    public Transform content;

	// Use this for initialization
	void Start () {
        // InitInterface must run first, since FillPanel reads the cached slots.
        InitInterface();
        FillPanel();
	}


    void InitInterface() {
        if (content == null) {
            content = transform.FindChild("content");
        }

        items = new Transform[content.childCount];
        for (int i = 0; i < content.childCount; i++) {
            items[i] = content.GetChild(i);
        }
    
    }
    /// <summary>
    /// 填写道具栏
    /// </summary>
    void FillPanel() {
        List<Prop> props = PropDAO.Instance.GetProps(PropDAO.propFlag.special);
        // Returns with nothing filled when there are no special props or no slots.
        if (props == null || props.Count == 0 || items == null || items.Length == 0) {
            return;
        }
        // Slot i shows props[i], so there must be at least as many special props as slots.
        for (int i = 0; i < items.Length; i++) {
            Prop tempData = props[i];
            Transform tempItem = items[i];
            Image icon = tempItem.FindChild("propIcon").GetComponent<Image>();
            Text title = tempItem.FindChild("itemTitle").GetComponent<Text>();
            Text description = tempItem.FindChild("itemDes").GetComponent<Text>();
            icon.overrideSprite = ResTools.CreateUiSprite(tempData.iconId);
            title.text = MyLocalization.ins.Translate(tempData.name.ToString());
            description.text = MyLocalization.ins.Translate(tempData.description.ToString());
        }
    }
}
