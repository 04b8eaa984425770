/*
 * Animates a Text score that counts up toward a target number. Start reads the Text's current
 * digits as the starting value. Each frame, UpdateScore moves the shown number 15% of the
 * remaining gap (at least 1) toward num and never passes it. SetNum sets both the target and the
 * text at once, while AddScoreBuff raises only the target by 10, so the text climbs to it over the
 * following frames.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AutoUpScore : MonoBehaviour
{

    public int num = 0;
    public Text txt;

    void Start ()
    {
        txt = GetComponent<Text>();
        init();
	}

	void Update ()
    {
        UpdateScore();
    }
    /// <summary>
    /// 初始化分数
    /// </summary>
    /// <param name="num"></param>
    public void SetNum(int num)
    {
        this.num = num;
        if (txt != null)
        {
            txt.text = num.ToString();
        }
    }
    /// <summary>
    /// 初始化分数
    /// </summary>
    public void init()
    {
        try
        {
            // Text that isn't an integer resets both the text and num to zero, so the int.Parse in
            // UpdateScore later reads a valid number.
            num = int.Parse(txt.text);
        }
        catch (Exception)
        {
            txt.text = "0";
            num = 0;
        }
    }

    /// <summary>
    /// 增加buff分数
    /// </summary>
    public void AddScoreBuff()
    {
        num += 10;
        if (!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// 更新分数
    /// </summary>
    private void UpdateScore()
    {
        // The displayed digits are read back every frame, so the text itself holds the animation's
        // current value.
        int oldTxtNum = int.Parse(txt.text);

        if (oldTxtNum < num)
        {
            gameObject.SetActive(true);

            // Example: shown 100 and target 200 give 15 per step; a gap of 5 gives 0.75, which
            // truncates to 0 and is raised to 1 below.
            int plusValue = (int)((num - oldTxtNum) * 0.15f);

            if (plusValue < 1)
            {
                plusValue = 1;
            }

            if(oldTxtNum + plusValue > num)
            {
                oldTxtNum = num;
            }
            else
            {
                oldTxtNum += plusValue;
            }
            txt.text = string.Empty + oldTxtNum;
        }

    }
}
