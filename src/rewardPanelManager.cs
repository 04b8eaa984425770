/*
 * Assigning currentTab gives every tab the idle or highlight sprite, then shows only the matching
 * page and sizes it to the screen.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 精彩活动面板的页签：contents[i] 是 tabs[i] 的页面，页签按名字比较
/// </summary>
public class rewardPanelManager : MonoSingleton<rewardPanelManager>
{
    public GameObject[] tabs;

    public GameObject[] contents;

    private GameObject current;

    private Sprite idle;
    private Sprite highlight;

    /// <summary>
    /// 当前页签；设置后高亮该页签并只显示它的页面
    /// </summary>
    public GameObject currentTab
    {
        get
        {
            return current;
        }
        set
        {
            current = value;
            highlightTab();
        }
    }

    /// <summary>
    /// The base Awake runs first, and the sprites must be loaded before Start triggers the first
    /// highlight.
    /// </summary>
    public new void Awake()
    {
        base.Awake();
        idle = ResTools.CreateUiSprite("tab1");
        highlight = ResTools.CreateUiSprite("tab3");
    }

    void Start()
    {
        currentTab = tabs[0];
    }

    private void highlightTab()
    {
        int index = 0;

        for (int i = 0; i < tabs.Length; i++)
        {
            // Tabs are matched by name: if several share a name, all are highlighted and the last
            // one's page is shown.
            if (current.name == tabs[i].name)
            {
                tabs[i].GetComponent<Image>().overrideSprite = highlight;
                // If no tab matches, index stays 0, so the first page is shown.
                index = i;
            }
            else
            {
                tabs[i].GetComponent<Image>().overrideSprite = idle;
            }
        }

        for (int i = 0; i < contents.Length; i++)
        {
            if (i == index)
            {
                contents[i].SetActive(true);
                UGUITool.Ins.InitData(contents[i]);
            }
            else
            {
                contents[i].SetActive(false);
            }
        }
    }
}
