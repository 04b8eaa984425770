using UnityEngine;

public class diamondBuyPropBtn : UGuiBtnEvent {
    /// <summary>
    /// Set from the prop's price when propGameClickBtn adds this component at runtime.
    /// </summary>
    public int diamondCount;
    public string propId = "1001";
    public int num = 1;
    private PlayerConfig playerConfig;
    //used to close
    public GameObject panel;
    
    public override void OnClick(GameObject o)
    {
        playerConfig = PlayerConfig.GetInstance();
        //check whether the diamond is unable
        if (playerConfig.reduceDiamond(diamondCount))
        {
            //success buy the prop
            bool _isSuccess = playerConfig.addProp(propId,num);
            if (_isSuccess)
            {
                Toast.ShowToast(MyLocalization.ins.Translate(AttributeTabel.GetString("buySuccess")));
            }
            else
            {
                playerConfig.AddDiamond(diamondCount);
                Toast.ShowToast(PropDAO.Instance.GetErrorTxtByPropId(propId));
            }
            
       }else{
           //not enough money to buy the prop
           Toast.ShowToast(MyLocalization.ins.Translate(AttributeTabel.GetString("diamondUnable")));
       }
        //Destroy the parent panel;
        if (panel == null)
        {
            panel = o.transform.parent.gameObject;
        }
        // The panel is destroyed and the mask hidden whatever the purchase outcome.
        GameObject.Destroy(panel);
        Transform mask = GameObject.Find("Canvas_window").transform.FindChild("mask");
        if (mask != null)
        {
            mask.gameObject.SetActive(false);
        }
        // Unpauses on every path, so Field.ins must exist here.
        Field.ins.isPause = false;
    }
}
