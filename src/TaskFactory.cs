/*
 * Creates an HTTP task for the given TaskType and registers it with HttpServers, passing the
 * caller's argument table to the task's constructor.
 */
using System.Collections;
using UnityEngine;

public class TaskFactory : MonoBehaviour
{
    public enum TaskType
    {
        MachineCollection,
        SendTime,
        UpdateBag,
        PropUse,//道具使用
    }
    HttpTask task;

    public static void RegisterTask(TaskType type, Hashtable args)
    {
        // Each of the four types maps to one task class; a value outside them registers nothing.
        switch (type)
        {
            case TaskType.MachineCollection:
                HttpServers.RegisterTask(new TaskMachineCollection(args));
                break;
            case TaskType.SendTime:
                HttpServers.RegisterTask(new TaskSendTime(args));
                break;
            case TaskType.UpdateBag:
                HttpServers.RegisterTask(new TaskUpdateBag(args));
                break;
            case TaskType.PropUse:
                HttpServers.RegisterTask(new TaskPropUse(args));
                break;
        }
    }
}
