/*
 * Holds one Evaluate together with a join string, a parent Guid and sentence text, under its own
 * Guid id, and is marked serializable.
 */
using System;

namespace ZonesFramework
{
  [Serializable]
  public class EvaluateEx    
  {
    private Guid id;
    public Guid Id
    {
      get { return id; }
      set { id = value; }
    }

    private Evaluate m_evaluate;
    public Evaluate evaluate
    {
      get { return m_evaluate; }
      set { m_evaluate = value; }
    }

    private string m_join;
    public string Join
    {
      get { return m_join; }
      set { m_join = value; }
    }

    private Guid m_parent_id;
    public Guid ParentId
    {
      get { return m_parent_id; }
      set { m_parent_id = value; }
    }
    
    private string m_evaluateSentenceData;
    public string EvaluateSentenceData
    {
      get { return m_evaluateSentenceData; }
      set { m_evaluateSentenceData = value; }
    }

    /// <summary>
    /// A fresh Guid is generated so each instance built this way gets a distinct id; the other
    /// constructor keeps a supplied id instead.
    /// </summary>
    public EvaluateEx()
    {
      id = Guid.NewGuid();
    }
    public EvaluateEx(Guid id)
    {
      this.id = id;
    }
  }
}
