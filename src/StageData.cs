/*
 * Describes one level and fills itself either from a parsed table row or from a comma-separated
 * map string. ParseStageData turns a row into a Hashtable keyed by the header names and packs the
 * grid and drawer cells into short codes under listBlockDatas. It then calls init, which reads
 * typed fields out of that table. With no table, init falls back to convert for the string form,
 * and GetGameType and CopyCommondData work on the fields init filled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class StageData
{
    /// <summary>
    /// Values run normal 0, endless 1, move 2, time 3, clean 4, and limitcase and gknormal are
    /// aliases of 0. Endless here is 1, while StageType gives endless 0.
    /// </summary>
    public enum GameType { normal, endless, move, time, clean, limitcase = normal, gknormal = normal }

    /// <summary>
    /// 关卡类型编号，与 type 列比较：endless 为不限步数和时间的关卡
    /// </summary>
    public enum StageType { endless = 0, move = 2, time = 3, limitclean = 4 }

    /// <summary>
    /// 最大通关步数
    /// </summary>
    public int passLimit = 0;
    //格子最大
    public int maxInventSize = 0;

    /// <summary>
    /// Read from the isInit column and left at 0 when the column is missing or not a number.
    /// </summary>
    public int isInit = 0;

    /// <summary>
    /// The table is still null here, so init takes the convert path over this string.
    /// </summary>
    public StageData(String stageData)
    {
        this.stageString = stageData;
        init();
    }
    /// <summary>
    /// init runs before the table is assigned, so it sees no table and no string and only zeroes
    /// score and maxInventSize; the table starts empty.
    /// </summary>
    public StageData()
    {
        init();
        this.stageAttributeList = new Hashtable();
    }

    /// <summary>
    /// 关卡参数列表
    /// </summary>
    public Hashtable stageAttributeList
    {
        get;
        set;
    }

    /// <summary>
    /// 关卡名
    /// </summary>
    public String stageName
    {
        get;
        set;
    }

    /// <summary>
    /// 关卡类型
    /// </summary>
    public int type
    {
        get;
        set;
    }

    /// <summary>
    /// 模式编号
    /// </summary>
    public int getNum
    {
        get;
        set;
    }

    /// <summary>
    /// 关卡编号
    /// </summary>
    public String stageNo
    {
        get;
        set;
    }

    /// <summary>
    /// 游戏界面宽度
    /// </summary>
    public int fieldW
    {
        get;
        set;
    }

    /// <summary>
    /// 游戏界面高度
    /// </summary>
    public int fieldH
    {
        get;
        set;
    }

    /// <summary>
    /// 图标名
    /// </summary>
    public String icon
    {
        get;
        set;
    }

    /// <summary>
    /// 每格开放标志位
    /// </summary>
    public String fieldData
    {
        get;
        set;
    }

    /// <summary>
    /// 格子类型数据
    /// </summary>
    public List<String> listBlockDatas
    {
        get;
        set;
    }

    /// <summary>
    /// 地图字符串
    /// </summary>
    public String stageString
    {
        get;
        set;
    }

    /// <summary>
    /// 目标得分
    /// </summary>
    public int score
    {
        get;
        set;
    }


    /// <summary>
    /// 目标得分改变值
    /// </summary>
    public int score1
    {
        get;
        set;
    }

    /// <summary>
    /// 目标得分改变值
    /// </summary>
    public int score2
    {
        get;
        set;
    }

    /// <summary>
    /// 开放条件表
    /// </summary>
    public int[] openCont
    {
        get;
        set;
    }

    /// <summary>
    /// 子开放条件表
    /// </summary>
    public int[] subOpenCont
    {
        get;
        set;
    }

    //关卡id
    public int GetStageNo()
    {
        // int.Parse throws when stageNo is null or not numeric.
        return int.Parse(stageNo);
    }

    //游戏类型
    public GameType GetGameType()
    {
        // Maps type through the GameType values, and any other number falls back to normal: 4
        // gives clean, 7 gives normal.
        if (type == (int)GameType.normal)
        {
            return GameType.normal;
        }
        else if (type == (int)GameType.endless)
        {
            return GameType.endless;
        }
        else if (type == (int)GameType.clean)
        {
            return GameType.clean;
        }
        else if (type == (int)GameType.time)
        {
            return GameType.time;
        }
        else if (type == (int)GameType.move)
        {
            return GameType.move;
        }
        else
        {
            return GameType.normal;
        }
    }


    /// <summary>
    /// Unparsable pieces become 0 instead of throwing: "3;x;5" gives [3, 0, 5], "7" gives [7] and
    /// "abc" gives [0].
    /// </summary>
    private int[] convertStringToArrayInt(string str, char ch = ';')
    {
        if ((str).Contains(";"))
        {
            string[] selectNumStr = str.Split(ch);
            int[] numSet = new int[selectNumStr.Length];
            for (int i = 0; i < selectNumStr.Length; i++)
            {
                try
                {
                    numSet[i] = int.Parse(selectNumStr[i]);
                }
                catch (System.Exception e)
                {
                    numSet[i] = 0;
                }
            }
            return numSet;
        }
        else
        {
            int[] numSet = new int[1];
            try
            {
                numSet[0] = int.Parse(str);
            }
            catch (System.Exception e)
            {
                numSet[0] = 0;
            }
            return numSet;
        }
    }
    /// <summary>
    /// The table path needs the keys type, stageID, row, cloumn, isOpen, passCont, openCont and
    /// subOpenCont. A missing key yields null, and its ToString throws out of init; only isInit is
    /// guarded.
    /// </summary>
    public void init()
    {
        if (this.stageAttributeList != null && this.stageAttributeList.Count > 0)
        {
            type = int.Parse(this.stageAttributeList["type"].ToString());
            stageNo = this.stageAttributeList["stageID"].ToString();
            stageName = "stageName" + stageNo;
            // fieldW comes from the row column and fieldH from cloumn, while convert reads height
            // before width from the string.
            fieldW = int.Parse(this.stageAttributeList["row"].ToString());
            fieldH = int.Parse(this.stageAttributeList["cloumn"].ToString());
            fieldData = this.stageAttributeList["isOpen"].ToString();

            // Holds the codes ParseStageData built; the as cast gives null if the stored value is
            // not a List<string>.
            listBlockDatas = this.stageAttributeList["listBlockDatas"] as List<string>;
            passLimit = int.Parse(this.stageAttributeList["passCont"].ToString());
            string openCon = this.stageAttributeList["openCont"].ToString();
            openCont = convertStringToArrayInt(openCon);
            string subOpenCon = this.stageAttributeList["subOpenCont"].ToString();
            subOpenCont = convertStringToArrayInt(subOpenCon);

            try
            {
                if (this.stageAttributeList.Contains("isInit"))
                {
                    this.isInit = int.Parse(stageAttributeList["isInit"].ToString());
                }
                else
                {
                    this.isInit = 0;
                }
            }
            catch (System.Exception e)
            {
                this.isInit = 0;
            }
        }
        else if (this.stageString != null)
        {
            convert();
        }
        // Every init resets the score target to 0.
        this.score = 0;

        // blocksSize sets this, and it is 0 when the table lacks the column.
        this.maxInventSize = GetInventSize();
    }

    /// <summary>
    /// A present but non-numeric blocksSize makes int.Parse throw.
    /// </summary>
    private int GetInventSize()
    {
        int blockSize = 0;
        if (this.stageAttributeList != null && this.stageAttributeList.Contains("blocksSize"))
        {
            blockSize = int.Parse(this.stageAttributeList["blocksSize"].ToString());
        }
        else
        {
            blockSize = 0;
        }

        return blockSize;
    }

    /// <summary>
    /// Copies are shallow: the Hashtable and both condition arrays are shared with the source.
    /// passLimit, isInit, listBlockDatas, score, score1, score2 and getNum are not copied and keep
    /// the new object's defaults.
    /// </summary>
    public StageData CopyCommondData()
    {
        StageData stage = new StageData();
        stage.stageName = stageName;
        stage.stageNo = stageNo;
        stage.fieldH = this.fieldH;
        stage.fieldW = this.fieldW;
        stage.openCont = this.openCont;
        stage.subOpenCont = this.subOpenCont;
        stage.icon = this.icon;
        stage.fieldData = this.fieldData;
        stage.stageAttributeList = this.stageAttributeList;
        stage.type = this.type;
        stage.stageString = this.stageString;
        stage.maxInventSize = this.maxInventSize;

        return stage;
    }

    /// <summary>
    /// Fields are number, name, height, width, open flags, then one block entry each.
    /// "12,A,5,4,1111,003,114" gives fieldH 5, fieldW 4 and blocks ["003", "114"]. Fewer than five
    /// fields throws.
    /// </summary>
    public void convert()
    {
        String[] stageDataArry = stageString.Split(',');
        stageNo = stageDataArry[0];
        stageName = stageDataArry[1];
        fieldH = int.Parse(stageDataArry[2]);
        fieldW = int.Parse(stageDataArry[3]);
        fieldData = stageDataArry[4];

        listBlockDatas = new List<string>();
        for (int i = 5; i < stageDataArry.Length; i++)
        {
            listBlockDatas.Add(stageDataArry[i]);
        }
        // The string form always gets a limit of 5.
        passLimit = 5;
    }


    /// <summary>
    /// 反转字符串
    /// </summary>
    private string reverseString(string resource)
    {
        if (string.IsNullOrEmpty(resource))
        {
            Util.Log("resources is null");
        }
        char[] arrayChar = resource.ToCharArray();
        //反转过程中的数值统一减1
        for (int i = 0; i < arrayChar.Length; i++)
        {
            // Each character code drops by 1 before the order is reversed, so "bcd" becomes "abc"
            // and then "cba".
            arrayChar[i] = (char)((char)arrayChar[i] - 1);
        }
        Array.Reverse(arrayChar);
        return new string(arrayChar);
    }

    public static StageData ParseStageData(List<string> line)
    {
        // Row 0 of the stage table is the header, and its names become the Hashtable keys for this
        // row's cells by position.
        List<string> attNames = ExtDataParser.GetStageDatas()[0];
        StageData stageData = new StageData();
        string stageId = string.Empty;
        // A shorter row or a repeated header name throws here, and the catch turns the whole stage
        // into null.
        try
        {
            for (int i = 0; i < attNames.Count; i++)
            {
                stageData.stageAttributeList.Add(attNames[i], line[i]);
            }

            List<string> listBlocks = new List<string>();
            // Walks keys d11 to d45, 20 cells in all. A value of 0 or more is stored as the column
            // digit, the row digit, then the value: d23 = "7" gives "2" + "1" + "7" = "217".
            // Negative values are skipped.
            for (int index = 1; index < 5; index++)
            {
                for (int j = 1; j <= 5; j++)
                {
                    string keyI = "d" + index.ToString() + j.ToString();
                    if (stageData.stageAttributeList.ContainsKey(keyI))
                    {
                        string value = string.Empty;
                        try
                        {
                            value = stageData.stageAttributeList[keyI].ToString();
                            //格子颜色
                            if (int.Parse(value) >= 0)
                            {
                                string pos = (j - 1).ToString();
                                pos += (index - 1).ToString();
                                pos += value;
                                listBlocks.Add(pos);
                            }
                        }
                        catch (Exception e)
                        {
                            // A non-numeric cell is logged with the row's first field and skipped,
                            // while the rest of the stage still loads.
                            Util.LogError(e.ToString());
                            Util.LogError(value);
                            Util.LogError(line[0]);
                        }
                    }
                    else
                    {
                        Debug.LogError("key not found:" + keyI);
                    }
                }
            }
            //XYZ抽屉
            int xyzIndex = 0;
            // Drawer slots r1 to r5. Each kept value becomes "9", then a running index that counts
            // only kept slots, then the value, so r1 = -1 and r2 = 4 give "904".
            for (int nn = 1; nn <= 5; nn++)
            {
                string keyI = "r" + nn;
                //xyz颜色
                string value = string.Empty;
                try
                {
                    value = stageData.stageAttributeList[keyI].ToString();
                    string xyzPos = "9";
                    if (int.Parse(value) >= 0)
                    {
                        xyzPos += xyzIndex.ToString();
                        xyzPos += value;
                        listBlocks.Add(xyzPos);
                        xyzIndex++;
                    }
                }
                catch (Exception e)
                {
                    // A missing r key makes the null lookup throw; it is logged here and that slot
                    // is skipped.
                    Debug.LogError("value:--" + value + "\tstageId:--" + line[0]);
                }
            }
            // init later reads the block list back from this key.
            stageData.stageAttributeList.Add("listBlockDatas", listBlocks);
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
            Debug.LogError(stageId);
            stageData = null;
        }

        // Only a stage that parsed without error is initialised; a failed one is returned as null.
        if (stageData != null)
        {
            stageData.init();
        }
        return stageData;
    }
}
