/*
 * On Start, loads a UI sprite through ResTools using the name set in the inspector and puts it on
 * this object's Image. If the name, the sprite or the Image is missing, it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadSprite : MonoBehaviour {

    public string name;
	// Use this for initialization
	void Start () {
        if (name != null)
        {
            Sprite sp = ResTools.CreateUiSprite(name);
            if (sp != null)
            {
                Image img = GetComponent<Image>();
                if (img != null)
                {
                    img.sprite = sp;
                }
            }
        }

        
	}
}
