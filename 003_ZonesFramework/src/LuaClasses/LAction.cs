/*
 * Plain holder for one action: its own Guid id, a name, untyped Source, Target and Data objects
 * with string SourceType and TargetType beside them, plus a Guid EvaluateIdParent and a Boolean
 * ElseParent flag. It has no logic of its own, and every value is set through the properties after
 * construction.
 */
using System;

namespace ZonesFramework.LuaClasses
{
  public class LAction
  {
    private Guid id;
    public Guid Id
    {
      get { return id; }
      set { id = value; }
    }

    private string name;
    public string Name
    {
      get { return name; }
      set { name = value; }
    }

    private object source;
    public object Source
    {
      get { return source; }
      set { source = value; }
    }

    private string sourceType;
    public string SourceType
    {
      get { return sourceType; }
      set { sourceType = value; }
    }
 
    private object target;
    public object Target
    {
      get { return target; }
      set { target = value; }
    }

    private string targetType;
    public string TargetType
    {
      get { return targetType; }
      set { targetType = value; }
    }

    private object data;
    public object Data
    {
      get { return data; }
      set { data = value; }
    }

    private System.Guid m_evaluateIdParent;
    public System.Guid EvaluateIdParent
    {
      get { return m_evaluateIdParent; }
      set { m_evaluateIdParent = value; }
    }

    private bool m_elseParent;
    public bool ElseParent
    {
      get { return m_elseParent; }
      set { m_elseParent = value; }
    }

    /// <summary>
    /// This is the only constructor, so every instance starts with a newly generated Guid, which
    /// the Id setter can later overwrite.
    /// </summary>
    public LAction()
    {
      id = Guid.NewGuid();
    }
  }
}
