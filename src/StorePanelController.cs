/*
 * Runs a tabbed store in which tabs[i] goes with contents[i]. Other code sets currentTab. Update
 * compares its name with previousTab's, and on a change highlightTab swaps the tab sprites and
 * shows only the matching content. Showing the prop content also resets its labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class storePanelController : MonoSingleton<storePanelController>
{
    /// <summary>
    /// Tabs are compared by name, so every tab needs a distinct name.
    /// </summary>
    public GameObject currentTab { get; set; }
    public GameObject[] tabs;

    public GameObject[] contents;

    private Sprite idle;
    private Sprite highlight;

    GameObject previousTab;

    public void Awake()
    {
        base.Awake();
        idle = ResTools.CreateUiSprite("tab1");
        highlight = ResTools.CreateUiSprite("tab3");
    }

    // Use this for initialization
    void Start()
    {
        InitPanel();
    }

    // Update is called once per frame
    void Update()
    {
        // Needs InitPanel to have run, because both tabs are null before Start.
        if (currentTab.name != previousTab.name)
        {
            highlightTab();
            previousTab = currentTab;
        }

    }

    private void InitPanel()
    {

        // Needs at least two tabs. Seeding previousTab with a different tab makes the first Update
        // highlight tabs[0].
        previousTab = tabs[1];
        currentTab = tabs[0];


    }

    private void highlightTab()
    {
        // If no tab name matches, index stays 0 and contents[0] is shown.
        int index = 0;

        for (int i = 0; i < tabs.Length; i++)
        {
            if (currentTab.name == tabs[i].name)
            {
                tabs[i].GetComponent<Image>().overrideSprite = highlight;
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

                // The content is activated first, so InitContentProp can find its tagged labels.
                if (contents[i].name == "ContentProp")
                {
                    InitContentProp();
                }
            }
            else
            {
                contents[i].SetActive(false);
            }
        }
    }

    private void InitContentProp()
    {
        // FindGameObjectsWithTag returns only active objects, so hidden contents are not touched.
        GameObject[] sizeObjs = GameObject.FindGameObjectsWithTag("buySize");
        GameObject[] countObjs = GameObject.FindGameObjectsWithTag("moneyCount");

        for (int i = 0; i < sizeObjs.Length; i++)
        {
            sizeObjs[i].GetComponent<Text>().text = "1";
        }

        for (int i = 0; i < countObjs.Length; i++)
        {
            // The i-th found label gets Tag.price[i], so the search order decides which price each
            // label shows.
            countObjs[i].GetComponent<Text>().text = Tag.price[i].ToString();
        }

    }
}
