/*
 * Message with a fixed name plus an optional body and type string, both of which can be changed
 * after construction; the shorter constructors forward null for whatever is left out.
 */
using System;
using UnityEngine;

/*---------------------------------------------*/
//消息定义，消息的标识和参数
/*---------------------------------------------*/

/// 
/// Message标识
/// 
public class Message : IMessage
{
    private string m_name;
    private string m_type;
    private object m_body;
    public Message(string name)
        : this(name, null, null)
    {
    }
    public Message(string name, object body)
        : this(name, body, null)
    {
    }
    public Message(string name, object body, string type)
    {
        this.m_name = name;
        this.m_body = body;
        this.m_type = type;
    }
    /// <summary>
    /// Builds a three-line text of name, body and type, printing "null" for a missing body or type.
    /// </summary>
    public override string ToString()
    {
        string msg = "Notification Name: " + Name;
        msg += "\nBody:" + ((this.Body == null) ? "null" : this.Body.ToString());
        msg += "\nType:" + ((this.Type == null) ? "null" : Type);
        return msg;
    }
    /// <summary>
    /// Name has no setter, so it keeps the value given to the constructor.
    /// </summary>
    public virtual string Name
    {
        get { return m_name; }
    }
    public virtual object Body
    {
        get { return this.m_body; }
        set { this.m_body = value; }
    }
    public virtual string Type
    {
        get { return m_type; }
        set { m_type = value; }
    }
}
