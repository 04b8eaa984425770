using System.Collections.Generic;
using UnityEngine;

public class StageManager
{

    public List<StageData> stageDatas;

    /// <summary>
    /// Created lazily on the first GetInstance call, which also sets curStageNo to 0.
    /// </summary>
    private static StageManager ins;

    private StageManager()
    {
        stageDatas = new List<StageData>();
    }


    /// <summary>
    /// 最大可玩关卡数
    /// </summary>
    public int maxStageNo
    {
        get;
        set;
    }

    /// <summary>
    /// 当前关卡样式
    /// </summary>
    public int curStageNo
    {
        get;
        set;
    }

    /// <summary>
    /// 开放关卡数据总数
    /// </summary>
    public int openStageNum
    {
        get;
        set;
    }

    /// <summary>
    /// 获取关卡总数
    /// </summary>
    public int StageCount
    {
        // Counts loaded stages only. It is 0 until stageDatas is filled.
        get { return stageDatas.Count; }
    }

    /// <summary>
    /// 生成无尽模式关卡
    /// </summary>
    private StageData GenerationEndlessGk()
    {
        return new StageData()
        {
            type = (int)StageData.GameType.time,
            fieldH = 5,
            fieldW = 4,
            maxInventSize = 3,
            fieldData = "1111111111111111111111111",
            stageNo = "0",
            passLimit = 20
        };
    }

    public static StageManager GetInstance()
    {
        if (ins == null)
        {
            ins = new StageManager();
            ins.init();
        }

        return ins;
    }

    private void init()
    {
        curStageNo = 0;
    }

    /// <summary>
    /// Fills stageDatas from the level table, one stage per data row in table order, so list index
    /// i holds the level of row i + 1.
    /// </summary>
    public void LoadStages()
    {
        stageDatas = new List<StageData>();
        List<List<string>> rows = ExtDataParser.GetStageDatas();
        for (int i = 1; i < rows.Count; i++)
        {
            stageDatas.Add(StageData.ParseStageData(rows[i]));
        }
    }

    public StageData GetCurStageData()
    {
        // curStageNo is a list index, not stageNo. An empty list or an index out of range throws
        // ArgumentOutOfRangeException.
        StageData stage = stageDatas[curStageNo];
        return stage;
    }
}
