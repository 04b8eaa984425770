/*
 * Pops up a panel showing a rank number, which rises, shakes, fades and removes itself. ShowRank
 * instantiates the panel prefab, attaches a RankWidget holding the rank and parents it to
 * Canvas_window. Start then picks the label for the current language and runs the tween sequence.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RankWidget : MonoBehaviour {
    public int rank;
    static public void ShowRank(int rank) {
        GameObject rankObj = Resources.Load("Panel/RankPanle") as GameObject;
        rankObj = GameObject.Instantiate(rankObj) as GameObject;
        // The rank is set here so that Start, which runs later, can read it.
        rankObj.AddComponent<RankWidget>().rank = rank;
        GameObject canvas = GameObject.Find("Canvas_window");
        if (canvas != null) {
            rankObj.transform.SetParent(canvas.transform);
        } else {
            UnityEngine.Debug.LogWarning("not find canvas");
        }
        // These are set after parenting so the panel sits centred and unscaled within the canvas.
        rankObj.transform.localPosition = Vector3.zero;
        rankObj.transform.localScale = Vector3.one;
    }

    void Start() {
        name = name.Replace("(Clone)", string.Empty);
        UGUITool.Ins.InitData(gameObject);
        int language = LocalizationManager._currentLanguageId;
        // Only languages 1 and 3 have their own rank label; any other language shows language 1's.
        if (language != 3) {
            language = 1;
        }
        int[] languageIds = new int[] { 1, 3 };
        Text txt = null;
        for (int i = 0; i < languageIds.Length; i++) {
            GameObject obj = transform.FindChild("rankTxt_" + languageIds[i]).gameObject;
            if (languageIds[i] == language) {
                obj.SetActive(true);
                txt = obj.GetComponent<Text>();
                txt.text = rank.ToString();
            } else {
                obj.SetActive(false);
            }
        }

        Sequence mSeq = DOTween.Sequence();
        // Timeline: rise 50 units over 0–0.5 s, shake over 0.5–1.0 s, text fade over 1.0–1.5 s,
        // image fade over 1.5–2.0 s, then destroy at 2.0 s. txt cannot be null here, because
        // language is always 1 or 3.
        mSeq.Append(transform.DOLocalMoveY(transform.localPosition.y + 50f, 0.5f)).Insert(0.5f, transform.DOShakeScale(0.5f)).
            AppendInterval(0.5f).Append(gameObject.GetComponent<Image>().DOFade(0f, 0.5f)).
            Insert(1f, txt.DOFade(0f, 0.5f)).
            AppendCallback(() => {
                Destroy(gameObject);
            });

    }


}
