/*
 * Drives the in-game prop bar. Each time it is enabled, InitPanel fills one item per prop id of
 * the current stage's game type with icon, count, and click and use scripts. Update then rewrites
 * the counts in propNums every frame from PlayerConfig. highlightItem marks items by name, and
 * GetTransformByPropType returns an item's icon for a prop type.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class propGameController : MonoSingleton<propGameController>
{
    public Transform[] items;
    public Text[] propNums;
    private Sprite idle;
    private Sprite highlight;
    public List<string> propIds;
    private PlayerConfig playerConfig;

    public new void Awake()
    {
        idle = ResTools.CreateUiSprite("idle");
        highlight = ResTools.CreateUiSprite("highlight");
        playerConfig = PlayerConfig.GetInstance();
        base.Awake();
    }

    public void Start()
    {

    }

    void OnEnable()
    {
        InitPanel();
    }

    void InitPanel()
    {
        int type = (int)StageManager.GetInstance().GetCurStageData().GetGameType();
        Sort sort = SortDAO.Instance.GetOneSort(type);
        if (sort == null)
        {
            Util.LogError("sort is null");
            return;
        }
        // items needs at least as many entries as propIds.
        propIds = sort.GetSortProp();
        for (int i = 0; i < propIds.Count; i++)
        {
            Prop prop = PropDAO.Instance.getOneProp(propIds[i]);
            Transform item = items[i];
            // Every item starts idle, which clears any earlier highlight.
            item.GetComponent<Image>().overrideSprite = idle;
            Image propIcon = item.FindChild("icon").GetComponent<Image>();
            Text propNum = item.FindChild("numArea/propNum").GetComponent<Text>();
            propIcon.sprite = ResTools.CreateUiSprite(prop.iconId);
            propNum.text = "" + playerConfig.getNumForAnyType(prop.id);
            GameObject itemclickArea = item.FindChild("propGameClickBtn").gameObject;
            propGameClickBtn clickBtn = itemclickArea.GetComponent<propGameClickBtn>();
            // Components are added only when missing, so re-enabling reuses them instead of
            // stacking copies.
            if (clickBtn == null)
            {
                clickBtn = itemclickArea.AddComponent<propGameClickBtn>();
            }
            clickBtn.currentPropId = prop.id;
            BtnUseProp btn = item.gameObject.GetComponent<BtnUseProp>();
            if (btn == null)
            {
                btn = item.gameObject.AddComponent<BtnUseProp>();
            }
            btn.propType = PropDAO.Instance.GetPropTypeById(prop.id);
        }
    }

    public void Update()
    {
        freshTxt();
    }

    private void freshTxt()
    {
        try
        {
            // Any exception, such as propNums outnumbering propIds, is logged and ends that
            // frame's refresh early.
            for (int i = 0; i < propNums.Length; i++)
            {
                Text tempText = propNums[i];
                int propCount = playerConfig.getNumForAnyType(propIds[i]);
                tempText.text = propCount.ToString();
            }
        }
        catch (System.Exception e)
        {
            Util.Log(e.ToString());
        }
    }
    public void highlightItem(string name)
    {
        for (int i = 0; i < items.Length; i++)
        {
            // Items whose GameObject name equals name get the highlight sprite; all others are
            // reset to idle.
            if (name.Equals(items[i].gameObject.name))
            {
                items[i].GetComponent<Image>().overrideSprite = highlight;
            }
            else
            {
                items[i].GetComponent<Image>().overrideSprite = idle;
            }
        }
    }

    public Transform GetTransformByPropType(PropManager.PropType type, int gameType)
    {
        int index = 0;
        index = PropDAO.Instance.GetIndexByPropType(type, gameType);
        Util.Log("transform index:" + index);
        // An index of -1 or past the end of items returns null; otherwise the item's icon child is
        // returned.
        if (index != -1 && index<items.Length) {
            Transform item = items[index].transform.FindChild("icon");
            return item;
        }
        return null;
    }

}
