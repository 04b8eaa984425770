using UnityEngine;

/// <summary>
/// 备选区中可拿起的方块：点击后成为要放置的方块
/// </summary>
public class GridEvent : MonoBehaviour
{
    void Start()
    {
        EventTriggerListener.Get(gameObject).onClick = OnClick;
    }

    void OnClick(GameObject o)
    {
        // A placed piece has lost this script (GridBgEvent destroys it) but keeps the listener.
        if (this == null || !enabled || Field.ins.fsm.GetCurrentState().GetStateName() != FieldState.FieldIdle.ToString())
            return;
        Field.ins.dragObj = gameObject;
    }

    void OnDestroy()
    {
        if (Field.ins.dragObj == gameObject)
            Field.ins.dragObj = null;
    }
}
