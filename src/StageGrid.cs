/*
 * On Awake, loads the StageBlock and Label prefabs from Resources. It then adds one child per
 * stage in StageManager, named icon0, icon1 and so on. Each child gets a label showing its stageNo
 * and a Select component.
 */
using UnityEngine;

public class StageGrid : MonoBehaviour {

    public GameObject gridBlock;
    public GameObject Label;

    void Awake()
    {
        gridBlock = Resources.Load("StageBlock") as GameObject;
        Label = Resources.Load("Label") as GameObject;
        InitStage();
    }

    void Start() 
    {

    }

    public void InitStage() 
    {
        // Read once at Awake, so LoadStages must run earlier; otherwise the list is empty and no
        // icons appear.
        int stageCount = StageManager.GetInstance().StageCount;
        for (int i = 0; i < stageCount; i++)
        {
            GameObject item = NGUITools.AddChild(gameObject, gridBlock);
            item.name = "icon" + i;
            UILabel label = NGUITools.AddChild(item, Label).GetComponent<UILabel>();
            item.AddComponent<Select>();
            label.text = StageManager.GetInstance().stageDatas[i].stageNo;
        }
    }

}
