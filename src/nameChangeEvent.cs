using UnityEngine;
using System;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class nameChangeEvent : MonoSingleton<nameChangeEvent>
{
    public InputField mainInputField;
    public Text diaCost;
    public Transform success;
    public Transform fail;
    public Transform submitBtn;
    public int diamonCost = 0;

    void Awake() {
        // Calls the base Awake so the singleton setup still runs.
        base.Awake();
    }

    public void hide()
    {
        success.gameObject.SetActive(false);
        fail.gameObject.SetActive(false);
    }

    public void closePanel()
    {
        // Destroys the parent, so the whole rename panel goes with this component.
        Destroy(this.transform.parent.gameObject);
    }

    public void setFailTxt(string text)
    {
        success.gameObject.SetActive(false);
        fail.gameObject.SetActive(true);
        Text failText = fail.GetComponent<Text>();
        failText.text = text;
    }

    public void setSuccess()
    {
        success.gameObject.SetActive(true);
        fail.gameObject.SetActive(false);
    }
    /// <summary>
    /// 返回0 正常   返回-1 名字太短 1名字太长
    /// </summary>
    /// <param name="inputTxt"></param>
    /// <returns></returns>
    private int isLessOrUpper(string inputTxt) {
        int result = 0;
        string hanzi = Regex.Replace(inputTxt, @"[一-龥]", string.Empty);
        int all = inputTxt.Length;
        int other = hanzi.Length;
        // Characters in 一-龥 count as 2 and all others as 1, e.g. "张三ab" gives 2·4 − 2 = 6. The
        // allowed range is 2 to 14, so one Latin letter is too short.
        int leng = 2 * all - other;
        if (leng < 2)
        {
            result = -1;
        }
        else if (leng > 14)
        {
            result = 1;
        }
        return result;
    }

    private void LockInput(InputField input)
    {

        // With no cost text, validation is skipped and both messages are hidden.
        if (diaCost == null || diaCost.text == string.Empty) {
            hide();
            return;
        }

        Regex regex = new Regex(@"^[一-龥A-Za-z0-9]+$");
        // Checks run in order: empty, symbols, length, then diamonds. The first failure sets the
        // message.
        int lengthCheck = isLessOrUpper(input.text.Trim());
        if (input.text.Trim().Length == 0) {
            setFailTxt(MyLocalization.ins.Translate(AttributeTabel.GetString("notEmptyName")));
            return;
        }
        if (!regex.IsMatch(input.text.Trim())) {
            setFailTxt(MyLocalization.ins.Translate(AttributeTabel.GetString("notFormatSymbol")));
            return;
        }

        if (lengthCheck == -1) {
            setFailTxt(MyLocalization.ins.Translate(AttributeTabel.GetString("tooShortName")));
            return;
        }
        
        if (lengthCheck == 1) {
            setFailTxt(MyLocalization.ins.Translate(AttributeTabel.GetString("tooLongName")));
            return;
        }

        int cur = PlayerConfig.GetInstance().diamondNum;
        // A cost above the current diamonds blocks the rename.
        if (diamonCost > cur) {
            setFailTxt(MyLocalization.ins.Translate(AttributeTabel.GetString("diamonNotTip")));
            return;
        }
        setSuccess();
    }

    /// <summary>
    /// Applies the same rules as LockInput but shows no messages. The caller passes trimmed text.
    /// </summary>
    public bool isIdentify(string inputTxt)
    {
        bool isOk = false;
        Regex regex = new Regex(@"^[一-龥A-Za-z0-9]+$");
        int lengthCheck = isLessOrUpper(inputTxt);
        int cur = PlayerConfig.GetInstance().diamondNum;
        if (inputTxt.Length == 0)
        {
            isOk=false;
        }
        else if (!regex.IsMatch(inputTxt))
        {
            isOk=false;
        }
        else if (lengthCheck !=0)
        {
            isOk =false;
        }
        else if (diamonCost > cur) {
            isOk=false;
        }
        else
        {
            isOk = true;
        }
        return isOk;
    }

    public void Start()
    {
        FillInterface();
        // Validation runs when editing ends, not on each keystroke.
        mainInputField.onEndEdit.AddListener(delegate(string s)
        {
            LockInput(mainInputField);
        });
    }

    public void FillInterface()
    {
        int times = PlayerConfig.GetInstance().getRenameTime();
        diamonCost = 0;
        // The first rename is free, and each later one costs 50 diamonds.
        if (times != 0)
        {
            diamonCost = 50;
        }
        this.diaCost.text = this.diamonCost.ToString();
    }
}
