/*---------------------------------------------*/
//状态基类，Owner 为状态机的持有者
/*---------------------------------------------*/
public class FSMState<T>
{
    public T Owner;
    private string m_Name;

    internal void Bind(T owner, string name)
    {
        Owner = owner;
        m_Name = name;
    }

    public string GetStateName()
    {
        return m_Name;
    }

    public virtual void OnEnter()
    {
    }

    public virtual void OnExit()
    {
    }

    public virtual void OnUpdate()
    {
    }

    /// <summary>
    /// Returns whether the state handled the message; the base handles none.
    /// </summary>
    public virtual bool OnMessage(FSMMessage msg)
    {
        return false;
    }
}
