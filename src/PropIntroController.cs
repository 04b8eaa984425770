/*
 * Fills a panel of special props, one row each, and turns each row's preview animation on or off
 * from a status string. FillPanel pairs each row with a prop, keeps the row's preview area and
 * builds a status string with one '0' per row. Other code writes currentStatus. Update compares it
 * with preStatus, the last status applied, and on a change refreshAnima walks the string. For '0'
 * it shows the mask and play button; for '1' it creates or replays that prop's animator. Once the
 * watched animator has run its state three lengths, Update writes a string of eight '0's to stop
 * everything. AddGameObject loads and plays a bundled prefab on its own.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using SimpleFramework.Manager;

public class propIntroController : MonoSingleton<propIntroController>
{
    /// <summary>
    /// Row i shows props[i] and uses animaAreas[i].
    /// </summary>
    public Transform[] items;

    /// <summary>
    /// Uses the same index as the characters of currentStatus.
    /// </summary>
    private List<Transform> animaAreas;

    private List<Prop> props;

    private Sprite start; 
    private Sprite pause;

    /// <summary>
    /// One character per row: '1' plays that row's animation and '0' stops it. A change is applied
    /// on the next Update.
    /// </summary>
    public string currentStatus { get; set; }

    /// <summary>
    /// anima
    /// </summary>
    private Animator currentAnima;
    /// <summary>
    /// Starts empty in Awake so Update can compare the two strings before FillPanel has run.
    /// </summary>
    private string preStatus;



    public void Awake() {
        start = ResTools.CreateUiSprite("on");
        pause = ResTools.CreateUiSprite("pause");
        currentStatus = string.Empty;
        preStatus = string.Empty;
        base.Awake();
    }


    // Use this for initialization
    void Start () {
        FillPanel();
    }
	
	// Update is called once per frame
	void Update () {
	   // When the strings match there is nothing to do. A change such as "000" to "010" applies
	   // only row 1's new state.
	   if (currentStatus.Equals(preStatus)) {

        }
        else {
            refreshAnima();
            preStatus = currentStatus;
        }

        // This is the last animator started by refreshAnima or LoadObj.
        if (currentAnima != null) {
            AnimatorStateInfo stateInfo = currentAnima.GetCurrentAnimatorStateInfo(0);
            // normalizedTime counts played lengths of the layer-0 state, so 3 means three lengths
            // have passed.
            if (stateInfo.normalizedTime >= 3f)
            {
                currentStatus = "00000000";
                
            }
        }

        
    }


    /// <summary>
    /// Indexes animaAreas and props by string position, so the string must not be longer than
    /// either list.
    /// </summary>
    private void refreshAnima() {
        for (int i = 0; i < currentStatus.Length; i++) {
            char c = currentStatus[i];
            Transform mask = animaAreas[i].FindChild("mask");
            Transform btnImg = animaAreas[i].FindChild("animaBtn");
            Transform animaArea = animaAreas[i].FindChild("anima");
            // This is the static preview image on the anima node. It is hidden while the animator
            // child plays over it.
            Image btnImage = animaArea.GetComponent<Image>();
            if ('1'.Equals(c)) {
                mask.gameObject.SetActive(false);
                btnImg.gameObject.SetActive(false);
                btnImage.enabled = false;
                // The first play creates the prop's animator under the area. Later plays
                // reactivate that first child and restart its "play" state.
                if (animaArea.childCount == 0) {
                    GameObject animator = AnimatorHelper.Instance.GetAnimatorBuyId(props[i].id);
                    UGUITool.Ins.addChild(animator, animaArea);
                }
                else {
                    Transform anim = animaArea.GetChild(0);
                    anim.gameObject.SetActive(true);
                    anim.GetComponent<Animator>().Play("play");
                }

                // When several rows are '1', the last row's animator is the one Update watches.
                if (animaArea.childCount > 0 && animaArea.GetChild(0) != null) {
                    currentAnima = animaArea.GetChild(0).GetComponent<Animator>();
                }
            }
            else if ('0'.Equals(c)) {
                mask.gameObject.SetActive(true);
                btnImg.gameObject.SetActive(true);
                btnImage.enabled = true;
                // The animator is deactivated, not destroyed, so the next '1' reuses it.
                if (animaArea.childCount != 0) {
                    Transform anim = animaArea.GetChild(0);
                    anim.gameObject.SetActive(false);
                }
            }
            else {
                // Any character other than '0' or '1' is logged, and that row is left as it was.
                Util.LogError("propIntroController ...");
            }
        }
    }

    public void AddGameObject(GameObject o, string name) {
        // Returns at once; the copy appears when the coroutine finishes loading.
        StartCoroutine(LoadObj(o, name));
    }

    /// <summary>
    /// Loads a prefab from the "block" bundle, parents a copy of it under o and starts its "play"
    /// state; if o is gone by the time loading ends, no copy is made.
    /// </summary>
    IEnumerator LoadObj(GameObject o, string name) {
        AssetBundleAssetOperation request = ResourceManager.LoadAssetAsync("block", name + ".prefab", typeof(GameObject));
        if (request == null)
            yield break;
        // Waits for the bundle load to complete before reading the asset.
        yield return StartCoroutine((IEnumerator)request);

        GameObject prefab = request.GetAsset<GameObject>();
        if (o != null)
        {
            prefab = GameObject.Instantiate(prefab);
            prefab.SetActive(true);
            prefab.transform.SetParent(o.transform);
            prefab.transform.localScale = Vector3.one;
            prefab.transform.localPosition = Vector3.zero;
            Transform anim = prefab.transform;
            anim.gameObject.SetActive(true);
            anim.GetComponent<Animator>().Play("play");
            // Update's three-length check now watches this copy instead of any row's animator.
            currentAnima = anim.GetComponent<Animator>();
        }
    }

    private void FillPanel() {
        // With no rows, or no props, both status strings stay empty and Update never refreshes.
        if (items == null || items.Length == 0) {
            return;
        }

        // Row i is filled from props[i], so there must be at least as many props as rows.
        props = PropDAO.Instance.GetProps(PropDAO.propFlag.special);
        animaAreas = new List<Transform>();
        if (props == null || props.Count == 0) {
            return;
        }

        for (int i = 0; i < items.Length; i++) {
            Transform item = items[i];

            Text titleTex = item.FindChild("item0Title").GetComponent<Text>();
            Text descripTex = item.FindChild("item0des").GetComponent<Text>();
            Image icon = item.FindChild("propIcon").GetComponent<Image>();
            Transform animaArea = item.FindChild("animaArea");
            Image anima = animaArea.FindChild("anima").GetComponent<Image>();
            Image btn = animaArea.FindChild("animaBtn/animaBtn").GetComponent<Image>();
            titleTex.text = MyLocalization.ins.Translate(props[i].name);
            descripTex.text = MyLocalization.ins.Translate(props[i].description);
            icon.overrideSprite = ResTools.CreateUiSprite(props[i].iconId);
            // The preview sprite name is "anima" followed by the prop's iconId.
            anima.overrideSprite = ResTools.CreateUiSprite("anima" + props[i].iconId);
            btn.overrideSprite = start;

            animaAreas.Add(animaArea);

            // Both strings grow by the same '0', so no refresh happens after filling. Three rows
            // give "000" in both.
            currentStatus = currentStatus + "0";
            preStatus = preStatus + "0";
        }



    }


 

}
