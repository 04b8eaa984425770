using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 选关场景（GK1）的控制器
/// </summary>
public class NewGameController : Scene
{
    public static NewGameController ins;

    void Start()
    {
        ins = this;
        name = "GKScene";
        GuiManager.ins.scene = this;
        GuiManager.ins.gkScene = this;
    }

    /// <summary>
    /// 排行榜页签全部恢复为未选中
    /// </summary>
    public void InitTabs()
    {
        ResetTab(FindObjectOfType<Tab_GlobalGk>());
        ResetTab(FindObjectOfType<Tab_GlobalScore>());
        ResetTab(FindObjectOfType<Tab_GlobalStar>());
    }

    private void ResetTab(Component tab)
    {
        if (tab == null)
            return;
        tab.GetComponent<Image>().overrideSprite = ResTools.CreateBlockSprite("tab1");
        tab.GetComponent<Button>().interactable = true;
    }
}
