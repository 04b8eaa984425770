using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 选关场景（GK1）的控制器
/// </summary>
/// <remarks>
/// The level list (the inactive page holding StageGrid) is shown once the start-up has loaded the
/// stage table, since StageGrid builds its cells when it wakes; then the open stages are counted
/// (SaveLock, then the chapter lock placed), each cell is filled, and the loading_center sibling
/// is hidden, as FieldScene does with its own.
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
        PlayerConfig config = PlayerConfig.GetInstance();
        config.SaveLock(config.isLock);
        LockPanel.Ins.AddPanel();
        InitStages();
        if (loading_panle != null)
        {
            loading_panle.GetComponent<Animator>().SetTrigger("isHide");
            yield return new WaitForSeconds(0.5f);
            loading_panle.SetActive(false);
        }
    }

    /// <summary>
    /// 关卡格子：关卡号、获得的星星，未开放的显示锁
    /// </summary>
    public void InitStages()
    {
        Transform grid = levelPage.GetComponentInChildren<StageGrid>().transform;
        List<StageData> stages = StageManager.GetInstance().stageDatas;
        for (int i = 0; i < stages.Count; i++)
        {
            Transform item = grid.FindChild("icon" + i);
            StageInfo info = PlayerConfig.GetInstance().GetPlayerStageInfo(stages[i].GetStageNo());
            item.FindChild(Tag.gkStageTextPre).GetComponent<Text>().text = stages[i].stageNo;
            for (int a = 1; a <= 3; ++a)
            {
                item.FindChild(Tag.gkStageStarPre + a).gameObject.SetActive(info != null && a <= info.lv);
            }
            item.FindChild(Tag.gkStageIconPre).gameObject.SetActive(!IsOpen(i));
        }
    }

    /// <summary>
    /// 关卡（列表序号）是否开放：最远到上次通过关卡的下一关，且在章节锁开放的关卡数（openStageNum）内
    /// </summary>
    public bool IsOpen(int index)
    {
        int stageNo = StageManager.GetInstance().stageDatas[index].GetStageNo();
        return stageNo <= PlayerConfig.GetInstance().curStageNo + 1 && stageNo <= StageManager.GetInstance().openStageNum;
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
