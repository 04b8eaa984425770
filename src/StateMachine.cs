using System.Collections.Generic;

/*---------------------------------------------*/
//有限状态机：按名字注册和切换状态
/*---------------------------------------------*/
public class StateMachine<T>
{
    private readonly T m_Owner;
    private readonly Dictionary<string, FSMState<T>> m_States = new Dictionary<string, FSMState<T>>();
    private FSMState<T> m_CurrentState;
    private string m_PreviousStateName;

    public StateMachine(T owner)
    {
        m_Owner = owner;
    }

    public void RegisterState(string name, FSMState<T> state)
    {
        state.Bind(m_Owner, name);
        m_States[name] = state;
    }

    /// <summary>
    /// Leaves the current state and enters the named one; an unknown name changes nothing.
    /// </summary>
    public void ChangeState(string name)
    {
        FSMState<T> next;
        if (!m_States.TryGetValue(name, out next))
        {
            Util.LogError("state not registered: " + name);
            return;
        }
        if (m_CurrentState != null)
        {
            m_PreviousStateName = m_CurrentState.GetStateName();
            m_CurrentState.OnExit();
        }
        m_CurrentState = next;
        next.OnEnter();
    }

    public FSMState<T> GetCurrentState()
    {
        return m_CurrentState;
    }

    /// <summary>
    /// The name of the state left last, or null before the first change of state.
    /// </summary>
    public string GetPreviousStateName()
    {
        return m_PreviousStateName;
    }

    public bool HandleMessage(FSMMessage msg)
    {
        return m_CurrentState != null && m_CurrentState.OnMessage(msg);
    }

    public void Update()
    {
        if (m_CurrentState != null)
            m_CurrentState.OnUpdate();
    }
}
