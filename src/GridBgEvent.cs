/*
 * Handles pointer and click events on one background cell of the field. Entering or leaving the
 * cell records it as the field's nearest block and switches between the highlight and normal
 * colours, and a drop restores the colour and scale. A click while the field is idle tries to
 * place the currently dragged piece on this cell.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// 
/// 网格背景事件监听
/// 
public class GridBgEvent : MonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler
{
    public  Color highlightColor = Color.yellow;
    private Vector3 selfScale;
    public Image containerImage;
    private Color normalColor;

    /// <summary>
    /// normalColor is captured here only when the image is looked up on this object; an image
    /// assigned in the Inspector gets its colour from OnEnable, which runs before Start.
    /// </summary>
    void Start()
    {
        EventTriggerListener.Get(this.gameObject).onClick = this.OnClick;
        if (containerImage == null)
        {
            containerImage = GetComponent<Image>();
            normalColor = containerImage.color;
        }
        selfScale = containerImage.transform.localScale;
    }

    public void OnEnable()
    {
        if (containerImage != null)
            normalColor = containerImage.color;
    }

    public void OnDrop(PointerEventData data)
    {
        containerImage.color = normalColor;
        Sprite dropSprite = GetDropSprite(data);
        TweenScale.Begin(this.gameObject, 0.3f, selfScale);
        if (dropSprite != null) {
        }
    }

    public void OnPointerEnter(PointerEventData data)
    {
        if (containerImage == null)
            return;
        Field.ins.nearBlock = this.gameObject;
        Vector3 hightScale = selfScale + new Vector3(0.2f, 0.2f, 0.2f);
        containerImage.color = highlightColor;
    }
    public void OnPointerExit(PointerEventData data)
    {
        if (containerImage == null)
            return;
        Field.ins.nearBlock = this.gameObject;
        TweenScale.Begin(this.gameObject, 0.3f, selfScale);
        containerImage.color = normalColor;
    }

    /// <summary>
    /// Returns the sprite of the dragged object's Image, or null when nothing is being dragged or
    /// the dragged object has no Image.
    /// </summary>
    private Sprite GetDropSprite(PointerEventData data)
    {
        var originalObj = data.pointerDrag;
        if (originalObj == null)
            return null;

        var srcImage = originalObj.GetComponent<Image>();
        if (srcImage == null)
            return null;

        return srcImage.sprite;
    }
    private void OnClick(GameObject o)
    {
        Util.Log("GridBgEvent----------");
        // Clicks are ignored unless the field's state machine is in its idle state, compared by
        // state name.
        if (Field.ins.fsm.GetCurrentState().GetStateName() != FieldState.FieldIdle.ToString())
            return;
        //邻域中没有GridEvent
        if (Field.ins.dragObj == null || !Field.ins.dragObj.GetComponent<GridEvent>().enabled)
            return;
        print(Field.ins.dragObj);
        if (Field.ins.dragObj != null)
        {
            DragBlock(Field.ins.dragObj);
        }
    }
    void DragBlock(GameObject o)
    {
        var desGridPos = Field.ins.gridManager.WorldToGrid(this.gameObject.transform.localPosition);
        var rows = Field.ins.gridManager.GetRows() - 1;
        var cols = Field.ins.gridManager.GetCols() - 1;

        //能否实现交换的判断
        int _desGridType = Field.ins.fieldMap[desGridPos.row, desGridPos.col];
        object occupant = Field.ins.gridManager.GetObject(desGridPos.row, desGridPos.col);
        //如果目标位置不是空的
        if (occupant != null)
        {
            Grid draggedOne = o.GetComponent<Grid>();
            //动画，回到原来的位置
            draggedOne.GoSourcePos();
            Field.ins.dragObj = null;
            Field.ins.nearBlock = null;
            return;
        }

        // Order of steps: set the piece's destination, register it in the grid manager at this
        // cell, take it out of the inventory, then destroy its GridEvent component.
        Grid grid = o.GetComponent<Grid>();
        grid.SetDesPos(desGridPos.row, desGridPos.col);
        grid.field.gridManager.SetObject(desGridPos.row, desGridPos.col, grid);
        grid.field.RemoveInvenToryGrid(grid);
        Destroy(o.GetComponent<GridEvent>());
        // When the guide is waiting for a placement, the flag is cleared first and then the next
        // task starts.
        if (GuiManager.ins.needNext)
        {
            GuiManager.ins.needNext = false;
            GuiManager.ins.NextTask();
        }
    }


}
