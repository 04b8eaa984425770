/*
 * Runs a prize-box reveal and then flies the prize to a target. Start sizes the panel, hooks up
 * the close and share buttons, fills in the prize icon and count, and plays the box animation that
 * ends by showing the icon. Closing calls CopyImg. CopyImg sends up to ten icon copies to
 * flyTarger, has lotteryView refresh its state as they start, and destroys the panel when one
 * chosen copy finishes.
 */
using DG.Tweening;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SuprisePanle : MonoBehaviour {
    public Button btn_close;
    public Button btn_share;
    public Image propIcon;
    public Text prop_num_txt;
    public Text prop_name;
    public int propNum;
    public int propid;
    public Vector3 boxPos = Vector3.zero;
    public Vector3 flyTarger = Vector3.zero;
    public GameObject Box;
    public LotteryView lotteryView;
    public GameObject effect_bg;

    void Start() {
        RectTransform rect = GetComponent<RectTransform>();
        AudioManager.Instance.audioSource.PlayOneShot(AudioManager.Instance.otherEffect[6]);
        Vector2 unitSize = Util.GetMainGameViewSize();
        // Scales the view so its width becomes 640: a 1280x720 view gives rate 0.5 and a 640x360
        // panel.
        float rate = 640f / unitSize.x;
        rect.sizeDelta = new Vector3(unitSize.x * rate, unitSize.y * rate, 0f);
        this.EventInit();
        WidgetInit();
        Animator();
    }

    void OpenBox() {
        Box.transform.FindChild("Open").gameObject.SetActive(true);
        Box.transform.FindChild("Close").gameObject.SetActive(false);
    }

    /// <summary>
    /// 动画
    /// </summary>
    private void Animator() {
        Vector3 originalPos = this.boxPos;
        // The box flies to the position of the icon's parent, which is read here before that
        // parent is hidden.
        Vector3 targetPos = this.propIcon.transform.parent.position;
        Sequence seq = DOTween.Sequence();
        this.propIcon.gameObject.SetActive(false);
        this.propIcon.transform.parent.gameObject.SetActive(false);

        Box.transform.position = originalPos;
        // Timeline: scale to 3 over 0–0.7 s while moving over 0–0.5 s, shake over 0.7–1.7 s, open
        // at 1.7 s, reveal the icon and effect at 1.9 s, then fade the Open image over 1.9–5.9 s.
        seq.Append(Box.transform.DOScale(3.0f, 0.7f)).Insert(0, Box.transform.DOMove(targetPos, 0.5f)).Append(Box.transform.DOShakeScale(1.0f, 1f, 100, 180f)).AppendCallback(() => {
            OpenBox();
        }).AppendInterval(0.2f).AppendCallback(() => {
            this.propIcon.gameObject.SetActive(true);
            this.propIcon.transform.parent.gameObject.SetActive(true);
            effect_bg.SetActive(true);
        }).Append(Box.transform.FindChild("Open").GetComponent<Image>().DOFade(0f, 4.0f));
    }

    /// <summary>
    /// 初始化界面空间
    /// </summary>
    private void WidgetInit() {
        // With propid 0 the icon and count stay as the prefab set them. CopyImg still parses the
        // count text, so that text must hold an integer.
        if (this.propid == 0) {
            return;
        }
        string name = SingletonTemplate<PropDAO>.Instance.getOneProp(propid.ToString()).iconId;
        prop_num_txt.text = propNum.ToString();
        this.propIcon.sprite = ResTools.CreateUiSprite(name);
    }

    /// <summary>
    /// 拷贝一个飞
    /// </summary>
    void CopyImg() {
        this.propIcon.gameObject.SetActive(false);
        int shownNum = int.Parse(prop_num_txt.text);
        lotteryView.isOpenSuprise = false;
        int count = 9;
        if (shownNum < 9) {
            count = shownNum;
        }
        // The loop is inclusive, so count+1 copies fly: a shown count of 4 sends copies 0–4, and a
        // count of 9 or more sends 10.
        for (int i = 0; i <= count; i++) {
            Image Copyimg = Instantiate(this.propIcon);
            Copyimg.gameObject.SetActive(true);
            Copyimg.transform.SetParent(this.propIcon.transform.parent);
            Copyimg.transform.position = this.propIcon.transform.position;
            Copyimg.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
            Copyimg.name = i.ToString();
            Sequence mySequence = DOTween.Sequence();
            // Copies 0, 3, 6 and 9 carry a trail and play the sound. A trail copy's sequence lasts
            // 0.5 + 0.08*(i+1) s, because its trail starts at 0.5 s.
            if (i % 3 == 0) {
                GameObject effect_guiji = lotteryView.AddEffect_Guiji(this.propIcon.transform.parent, Vector3.one);
                effect_guiji.SetActive(true);
                effect_guiji.transform.position = this.propIcon.transform.position;
                // Each copy's flight takes 0.08s times its index plus 1, and its trail starts at
                // 0.5s, so the last copy with a trail (9 for count 9) lands last and closes the panel.
                mySequence.Append(Copyimg.transform.DOMove(this.flyTarger, 0.08f * (i + 1))).Insert(0.5f, effect_guiji.transform.DOMove(this.flyTarger, 0.08f * (i + 1))).
                InsertCallback(0, () => {
                    // Each copy's start callback fires at time 0, so pressing close refreshes
                    // lotteryView count+1 times at once.
                    AudioManager.Instance.audioSource.PlayOneShot(AudioManager.Instance.otherEffect[5]);
                    lotteryView.CheckKeyState();
                    lotteryView.UpdateBoxInfo();
                }).AppendCallback(() => {
                    mySequence.Kill();
                    Destroy(Copyimg);
                    // Only the last copy with a trail destroys the panel, so names must stay the
                    // loop index.
                    if (Copyimg.name.Equals((count - count % 3).ToString())) {
                        Destroy(gameObject);
                    }
                });
            } else {
                mySequence.Append(Copyimg.transform.DOMove(this.flyTarger, 0.08f * (i + 1))).
                InsertCallback(0, () => {
                    lotteryView.CheckKeyState();
                    lotteryView.UpdateBoxInfo();
                }).AppendCallback(() => {
                    mySequence.Kill();
                    Destroy(Copyimg);
                    // The same name check runs here, but the chosen index always belongs to a
                    // trail copy. For count 4 it picks copy 3, which ends at 0.82 s, after copy
                    // 4's 0.40 s flight.
                    if (Copyimg.name.Equals((count - count % 3).ToString())) {
                        Destroy(gameObject);
                    }
                });
            }

        }

    }

    void EventInit() {
        btn_close.onClick.AddListener(() => {
            CopyImg();
        });
        btn_share.onClick.AddListener(() => {
            // Sharing leaves the panel open; only the close button starts the fly-out.
            ShareTools.Ins.ShareSuccess();
        });
    }


}
