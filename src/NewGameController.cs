using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 选关场景（GK1）的控制器
/// </summary>
/// <remarks>
/// The level list (the inactive page holding StageGrid) is shown once the start-up has loaded the
/// stage table, since StageGrid builds its cells when it wakes; then the chapter lock is placed
/// and the loading_center sibling is hidden, as FieldScene does with its own.
/// </remarks>
public class NewGameController : Scene
{
    public static NewGameController ins;

    /// <summary>
    /// 关卡列表页，数据表加载完后显示
    /// </summary>
    public GameObject levelPage;

    private GameObject loading_panle;

    void Start()
    {
        ins = this;
        name = "GKScene";
        GuiManager.ins.scene = this;
        GuiManager.ins.gkScene = this;
        Transform loading = transform.parent.FindChild("loading_center");
        if (loading != null)
        {
            loading_panle = loading.gameObject;
        }
        StartCoroutine(ShowStages());
    }

    IEnumerator ShowStages()
    {
        while (StageManager.GetInstance().StageCount == 0)
        {
            yield return null;
        }
        levelPage.SetActive(true);
        LockPanel.Ins.AddPanel();
        if (loading_panle != null)
        {
            loading_panle.GetComponent<Animator>().SetTrigger("isHide");
            yield return new WaitForSeconds(0.5f);
            loading_panle.SetActive(false);
        }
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
