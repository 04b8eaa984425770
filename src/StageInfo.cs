using System;
using UnityEngine;

/// <summary>
/// Progress record for one stage. A new record starts closed and not bought, with every counter at
/// zero.
/// </summary>
public class StageInfo
{

    public StageInfo() 
    {
        minStep = 0;
        maxCombo = 0;
        minTime = 0;
        isOpen = false;
        score = 0;
        isBuy = false;
        lv = 0;
        number = 0;
    }

    /// <summary>
    /// 步数
    /// </summary>
    public int minStep { get; set; }

    /// <summary>
    /// 最大消除
    /// </summary>
    public int maxCombo { get; set; }

    /// <summary>
    /// 时间
    /// </summary>
    public int minTime { get; set; }

    public Boolean isOpen { get; set; }

    /// <summary>
    /// 过关分数
    /// </summary>
    public int score { get; set; }

    public bool isBuy { get; set;}

    public int lv { get; set; }

    /// <summary>
    /// 编号
    /// </summary>
    public int number { get; set; }
}
