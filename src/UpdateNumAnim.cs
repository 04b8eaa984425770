/*
 * Counts a UI Text upward every frame, starting again from zero each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 数字滚动：文字在一秒内从 0 涨到 DesNum
/// </summary>
public class UpdateNumAnim : MonoBehaviour
{
    public int DesNum;
    private float curNum;

    void OnEnable()
    {
        curNum = 0;
    }

    void Update()
    {
        if (curNum >= DesNum)
            return;
        // Each step adds DesNum per second, at least 1, and is clamped to DesNum.
        curNum = System.Math.Min(DesNum, curNum + System.Math.Max(1, DesNum) * Time.deltaTime);
        GetComponent<Text>().text = ((int)curNum).ToString();
    }
}
