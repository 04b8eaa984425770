/*
 * Routes named messages either to a command type or to the views subscribed to that name, and
 * keeps one manager component per name. A registered command takes precedence: SendMessageCommand
 * builds a new instance of its type for each message and the views for that name are skipped.
 * Subclasses fill their registrations in InitFramework, which the base constructor calls. Managers
 * are components on a shared "GameManager" object, created when none is found.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/*---------------------------------------------*/
//门面基类：命令注册、消息分发和管理器
/*---------------------------------------------*/
public class Facade
{
    private readonly Dictionary<string, Type> m_Commands = new Dictionary<string, Type>();
    private readonly Dictionary<string, List<IView>> m_Views = new Dictionary<string, List<IView>>();
    private readonly Dictionary<string, object> m_Managers = new Dictionary<string, object>();

    public Facade()
    {
        // This virtual call runs before a subclass constructor's body, so fields that body sets
        // are still unset inside InitFramework.
        InitFramework();
    }

    protected virtual void InitFramework()
    {
    }

    public void RegisterCommand(string commandName, Type commandType)
    {
        // Registering a name again replaces the earlier type.
        m_Commands[commandName] = commandType;
    }

    public void RemoveMultiCommand(params string[] commandNames)
    {
        foreach (string name in commandNames)
            m_Commands.Remove(name);
    }

    public void RegisterViewCommand(IView view, string[] commandNames)
    {
        foreach (string name in commandNames)
        {
            List<IView> views;
            if (!m_Views.TryGetValue(name, out views))
                m_Views[name] = views = new List<IView>();
            // A view added twice for one name still gets each message once.
            if (!views.Contains(view))
                views.Add(view);
        }
    }

    public void RemoveViewCommand(IView view, string[] commandNames)
    {
        foreach (string name in commandNames)
        {
            List<IView> views;
            if (m_Views.TryGetValue(name, out views))
                views.Remove(view);
        }
    }

    /// <summary>
    /// A registered command runs with the message; any other name goes to the views registered for it.
    /// </summary>
    public void SendMessageCommand(string message, object body)
    {
        Message msg = new Message(message, body);
        Type commandType;
        if (m_Commands.TryGetValue(message, out commandType))
        {
            ((ICommand)Activator.CreateInstance(commandType)).Execute(msg);
            return;
        }
        List<IView> views;
        if (m_Views.TryGetValue(message, out views))
        {
            // Looping over a copy lets a view remove itself during dispatch without breaking the
            // enumeration.
            foreach (IView view in views.ToArray())
                view.OnMessage(msg);
        }
    }

    /// <summary>
    /// Adds the manager to the GameManager object once and keeps it under the name.
    /// </summary>
    public T AddManager<T>(string typeName) where T : Component
    {
        object result;
        // The cast uses Unity's equality, so a destroyed manager counts as missing and a new one
        // is added.
        if (m_Managers.TryGetValue(typeName, out result) && (Component)result != null)
            return (T)result;
        // GameObject.Find sees only active objects; an inactive GameManager leads to a second one
        // being made.
        GameObject go = GameObject.Find("GameManager");
        if (go == null)
            go = new GameObject("GameManager");
        T c = go.AddComponent<T>();
        m_Managers[typeName] = c;
        return c;
    }
}
