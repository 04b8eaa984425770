/*
 * Plays an intro animation on a guide popup and only then enables the BtnPlayerNext component on
 * trans.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class guidePanel:MonoBehaviour
{
	
	public GameObject functionTxt;
	public Transform trans;
	public Text putPanelTxt;
	public Text selectPanelTxt;
	/// <summary>
	/// putPanelTxt, selectPanelTxt and trans must be set in the inspector; only functionTxt has a
	/// fallback.
	/// </summary>
	void Start ()
	{
		// Falls back to the scene object named TimeCount when no text was assigned.
		if(functionTxt == null)
			functionTxt = GameObject.Find ("TimeCount");
		StartCoroutine(playAnima());
	}

	void Update ()
	{
	}

	IEnumerator playAnima ()
	{
		// Timeline: a 1 s wait, then two 5x/2x scale pulses in 0.2 s steps if the timer text
		// exists, then a 2 s shake of putPanelTxt, a shake of selectPanelTxt 1 s later, and the
		// button 1 s after that, about 3.8 s in all.
		yield return new WaitForSeconds (1f);
		if(functionTxt != null){
            (functionTxt.transform).DOScale(new Vector3(5,5,5),0.2f);
            yield return new WaitForSeconds (0.2f);
            (functionTxt.transform).DOScale(new Vector3(2,2,2),0.2f);
            yield return new WaitForSeconds (0.2f);
            (functionTxt.transform).DOScale(new Vector3(5,5,5),0.2f);
            yield return new WaitForSeconds (0.2f);
            (functionTxt.transform).DOScale(new Vector3(2,2,2),0.2f);
            yield return new WaitForSeconds (0.2f);
		}


        (putPanelTxt.transform).DOShakeScale(2f, 1f, 10, 90f);
		yield return new WaitForSeconds (1f);
        (selectPanelTxt.transform).DOShakeScale(2f, 1f, 10, 90f);
		yield return new WaitForSeconds (1f);

		trans.GetComponent<BtnPlayerNext> ().enabled = true;
	}
}
