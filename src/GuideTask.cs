/*
 * One guide step: condition says when it may start, run shows it and returns its new status, and
 * GuiManager reads and writes Staus to track progress.
 */
using UnityEngine;

public class GuideTask
{
    public delegate bool Condition();
    public delegate TaskStatus Run(GuiManager manager);

    int id = 0;
    string map = null;
    TaskStatus staus = TaskStatus.init;
    public Condition condition;
    public Run run;

    public GuideTask() : this(0)
    {
    }

    /// <summary>
    /// A new task always starts at init with no map.
    /// </summary>
    public GuideTask(int id)
    {
        this.id = id;
        map = null;
        staus = TaskStatus.init;
    }

    public string Map
    {
        get { return map; }
        set { map = value; }
    }
    public int Id
    {
        get { return id; }
        set { id = value; }
    }

    public TaskStatus Staus
    {
        get { return staus; }
        set { staus = value; }
    }
}
