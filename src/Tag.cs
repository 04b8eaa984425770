/*
 * Holds shared game settings as constants and static tables: tag names, grid and page sizes,
 * timing and energy limits, shop price tables and purchase codes. Const values are fixed at
 * compile time, while the static arrays are ordinary fields that any code can change at run time.
 */
using UnityEngine;

public class Tag
{
    //活动使用
    public const string grid = "Grid";
    public const string gridBg = "GridBg";
    //友盟统计的默认渠道号
    public const string ChannelName = "android";
    //友盟统计的appkey
    public const string UmengKey = "YOUR_UMENG_APP_KEY";

    //行列
    public const int rowLine = 4;
    public const int freshPhysicalNum = 0;
    /// <summary>
    /// With rowLine 4 this makes a 4 × 5 grid of 20 cells, the same count as PerPageGKNum and
    /// gkNumInScen.
    /// </summary>
    public const int colLine = 5;

    //每页显示的关卡数
    public const int PerPageGKNum = 20;

    //一个场景显示的关卡数
    public const int gkNumInScen = 20;
    //默认钻石数
    public static int[] diamondNeed = { 5, 10, 15, 20 };
    /// <summary>
    /// Four entries, the same length as diamondNeed, so an index valid in one is valid in the
    /// other.
    /// </summary>
    public static int[] diamondIndex = { 0, 3, 5, 10 };

    //是否是调试版
    public const bool isDebug = false;

    //版本号
    public const string version = "8.311";

    //毫秒转分钟
    public const int millisecond = 60 * 1000;
    //回复体力的时间
    public const int minute = 30;
    //游戏体力上限
    public const int physicalNum = 20;

    //解锁章节
    public const int unlockHurdles = 5;

    //新手小鸡
    public const int freshmenPics = 6;

    public const int IDCondition = 1;
    public const int starCondition = 2;

    public const int blockStart = 14;
    //关卡打开状态值
    public const int isOpen = 0;

    public const int freshGkNum = 4;

    //关卡地图页索引
    public const int gkMapSize = 2;
    //关卡选择页索引
    public const int gkSceneSize = 1;

    public const int GameHeight = 2400;
    public const int GameWidth = 640;
    public const int DesginGameHeight = 960;

    //关卡页头
    public const string gkNamePre = "gk";

    public const string gkStageTextPre = "parent/stageNo";
    public const string gkStageIconPre = "parent/icon";
    public const string gkStageStarPre = "parent/star/star";

    /// <summary>
    /// Five rows of two numbers; RMB and dollar also hold five entries, so one index range covers
    /// all three.
    /// </summary>
    public static int[,] diamondBuy = new int[,] { { 60, 5 }, { 180, 20 }, { 300, 40 }, { 1680, 280 }, { 3280, 680 } };
    public static string[] RMB = new string[] { "6.00", "18.0", "30.0", "168", "328" };
    public static string[] dollar = new string[] { "0.99", "2.99", "4.99", "27.9", "48.9" };
    //交叉促销
    public static int[,] presentDiamond = new int[,] { { 60, 5 }, { 180, 20 }, { 300, 40 } };
    /// <summary>
    /// Three rows in presentDiamond and three entries each in pRMB and pDollar keep these tables on
    /// one index range.
    /// </summary>
    public static string[] pRMB = new string[] { "6.00", "18.0", "30.0" };
    public static string[] pDollar = new string[] { "0.99", "2.90", "4.83" };

    public static int[] price = new int[] { 10, 20, 12, 5 };


    //强退
    public const int UndoSuccess = 1;
    public const int UndoFaild = 2;
    //步数统计
    public const int BuyGoBack = 3;//悔棋
    /// <summary>
    /// Codes 3 to 6 continue after the undo results 1 and 2, so all six values stay distinct.
    /// </summary>
    public const int BuyTime = 4;//时间冻结
    public const int BuyClean = 5;//清除
    public const int BuyStep = 6;//增加步数


    //属性开放页索引
    public const int attributeName = 0;//英文名

    public const int chineseIndex = 1;
    public const int englishIndex = 3;
    public const int diffChineseIndex = 2;

    public const int globalNum = 300;

    //钻石初始数量
    public const int Default_DiamondNum = 0;
    public const int propFullNum0 = 999999;
    public const int propFullNum1 = 99;
    /// <summary>
    /// Unlike the two numeric caps above, this one is text.
    /// </summary>
    public const string propFullNum2 = "20+99";

    public const int gobackDiaCount = 10;
    public const int timeDiaCount = 13;
    public const int cleanDiaCount = 23;
    public const int stepDiaCount = 18;

    //排行榜评级星星总数
    public const int starTotalNum = 900;

    //无限时间
    public const float NoLimitTimeCount = 3600.0f;
}
