/*
 * Passes a clicked board cell's row and column to the selected prop, only while a Select-type prop
 * is chosen and the field is in its use-prop state.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 棋盘上的方块：选中格子类道具时，点击方块把它的位置交给道具
/// </summary>
public class BtnSelectGrid : MonoBehaviour
{
    void Start()
    {
        // Assignment, not +=, so any earlier onClick handler is replaced.
        EventTriggerListener.Get(gameObject).onClick = OnClick;
    }

    void OnClick(GameObject o)
    {
        Field field = Field.ins;
        if (field.curSelectProp == null || field.curSelectProp.UseType != PropUseType.Select
            || field.fsm.GetCurrentState().GetStateName() != FieldState.FieldUseProp.ToString())
            return;
        Grid grid = GetComponent<Grid>();
        Dictionary<string, string> param = new Dictionary<string, string>();
        // Both coordinates go as strings under the keys "row" and "col".
        param["row"] = grid.data.row.ToString();
        param["col"] = grid.data.col.ToString();
        field.curSelectProp.PreUse(param);
    }
}
