/*
 * Confirms skipping a stage for diamonds. On Start it parses the current stage number, works out
 * the cost and puts it into the localized description. It then attaches the submit behaviour and
 * shows either the ch or the en object.
 */
using UnityEngine;
using UnityEngine.UI;

public class skipConfirmController : MonoSingleton<skipConfirmController>
{
    public int diamonCost;

    public Text descripTxt;
    public Transform submitBtn;

    public Transform ch;
    public Transform en;

    void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
    void Start()
    {
        InitInterface();
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void highlightCh() {
        ch.gameObject.SetActive(true);
        en.gameObject.SetActive(false);
    }

    private void highlightEn() {
        en.gameObject.SetActive(true);
        ch.gameObject.SetActive(false);
    }

    /// <summary>
    /// Adds 100 for each full hundred stages to a base of 200, then caps the result at 400. Stage
    /// 57 gives 200, stage 150 gives 300, and stage 999 gives 1100, which is capped to 400.
    /// </summary>
    private int GetDiamonNumByStageNo(int stageNo)
    {
        int result = 0;
        result = (stageNo / 100) * 100 + 200;
        if (result > 400)
        {
            result = 400;
        }
        return result;
    }

    private void InitInterface()
    {
        // The stage number is stored as text and trimmed before parsing; text that is not numeric
        // makes int.Parse throw.
        int stageNo = int.Parse(Field.ins.fieldStageData.stageNo.Trim());
        diamonCost = GetDiamonNumByStageNo(stageNo);
        descripTxt.text = string.Format(MyLocalization.ins.Translate(AttributeTabel.GetString("skipDesTxt")), diamonCost.ToString());

        // AddComponent adds a new instance on every call, and here it runs once per Start.
        submitBtn.gameObject.AddComponent<skipConfirmSubmitBtn>();


        // Language id 3 shows the en object; every other id shows ch.
        if (LocalizationManager._currentLanguageId == 3)
        {
            highlightEn();
        }
        else {
            highlightCh();
        }

    }
}
