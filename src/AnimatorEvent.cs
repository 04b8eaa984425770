/*
 * Animation-event callbacks that flag a finished clean, move or death animation by setting the
 * matching flag on the Grid component of the same object, doing nothing without one.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimatorEvent : MonoBehaviour
{

    public void CleanOver()
    {
        Grid grid = GetComponent<Grid>();
        if (grid != null)
        {
            grid.isActionClean = true;
        }

    }

    public void MoveDesOver()
    {
        Grid grid = GetComponent<Grid>();
        if (grid != null)
        {
            grid.isActionMoveDes = true;
        }
    }

    public void DeadOver()
    {
        Grid grid = GetComponent<Grid>();
        if (grid != null)
        {
            grid.isActionDead = true;
        }
    }
}
