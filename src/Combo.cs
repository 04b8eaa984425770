/*
 * Shows a combo popup. Start stores the instance, finds the text child and hides the popup. Show
 * plays one DOTween sequence on the popup image and another on the text, moves the popup to the
 * front of its siblings and writes the player's combo count. Update hides the popup again once the
 * cooldown that Show sets has run out, then moves it back to sibling index 1.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Combo : MonoBehaviour
{
    public static Combo instance;
    private Text comboText;
    /// <summary>
    /// Seconds the popup stays visible after each Show; Show copies it into cooldown.
    /// </summary>
    float hideTime = 0.6f;
    float cooldown;

    // Use this for initialization
    void Start()
    {
        instance = this;
        comboText = transform.FindChild("Image/ComboText").GetComponent<Text>();
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
        // Kills every running tween, not only this popup's, so a new Show doesn't stack on the
        // sequences from the last one.
        DOTween.KillAll(false);

        float zoomInScale = 0.3f;
        float zoomOutScale = 1.0f;

        var seq = DOTween.Sequence();        //text scale
        seq.Append(gameObject.transform.DOScale(zoomOutScale, 0.1f));          //膨胀
        seq.Append(gameObject.GetComponent<Image>().DOFade(0.1f, 0.1f));       //半透明
        seq.Append(gameObject.GetComponent<Image>().DOFade(1.0f, 0.1f));       //不透明
        seq.Append(gameObject.transform.DOScale(zoomOutScale + 0.5f, 0.5f));   //再次膨胀
        seq.Append(gameObject.GetComponent<Image>().DOFade(0.2f, 0.3f));       //半透明

        var seq1 = DOTween.Sequence();
        seq1.Append(comboText.transform.DOScale(zoomInScale, 0.1f));     
        seq1.Append(comboText.DOFade(0.1f, 0.1f));      
        seq1.Append(comboText.DOFade(1.0f, 0.1f));       
        seq1.Append(comboText.transform.DOScale(zoomInScale + 0.1f, 0.5f));  
        seq1.Append(comboText.DOFade(0.2f, 0.3f));       


        GetComponent<RectTransform>().SetSiblingIndex(500);    //置顶
        comboText.text = PlayerState.GetInstance().combo.ToString();

        cooldown = hideTime;
    }

    // Update is called once per frame
    void Update()
    {
        // Deactivating stops Update, so this branch runs once per popup. Update resumes only when
        // Show reactivates the object with a fresh cooldown.
        if (cooldown <= 0)
        {
            gameObject.SetActive(false);
            GetComponent<RectTransform>().SetSiblingIndex(1);
        }

        if (cooldown > 0)
        {
            cooldown -= Time.deltaTime;

        }
    }
}
