/*
 * On every OnGUI call, draws the actionImgs animation through AnimatorHelper in a 60 by 60
 * rectangle at (10, 10).
 */
using UnityEngine;

public class playActionProp : MonoSingleton<playActionProp>
{
    public Texture[] actionImgs;

    public new void Awake()
    {
        base.Awake();
    }

    public void OnGUI()
    {
        AnimatorHelper.Instance.PlayAnimation(actionImgs, new Rect(10, 10, 60, 60));
    }

    public void Update()
    {

    }
}
