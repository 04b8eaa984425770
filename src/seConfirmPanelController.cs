/*
 * Holds the text and OK button of a confirmation panel. The caller sets descripTxt right after
 * creating the panel, and Start copies it into descriptionText, with null shown as empty. If BtnOk
 * is unassigned, Start looks for a "BtnOK" child of the parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class seConfirmPanelController : MonoSingleton<seConfirmPanelController>
{
    public string descripTxt { get; set; }
    public Text descriptionText;

    public Transform BtnOk;

    public void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
    public void Start()
    {
        if (descripTxt == null)
        {
            descripTxt = string.Empty;
        }
        descriptionText.text = descripTxt;

        if (BtnOk == null) {
            BtnOk = transform.parent.FindChild("BtnOK");
        }
    }
}
