namespace ZonesFramework
{
  using System;

  /// <summary>
  /// Condition Collection, keyed by Condition Id. The trigger editors delete and move conditions
  /// by place, so RemoveAt and Insert keep the Id table in step here too.
  /// </summary>
  [Serializable]
  public class ConditionCollection : IdCollection<Condition>
  {
    protected override Guid IdOf(Condition obj)
    {
      return obj.Id;
    }

    public override void RemoveAt(int index)
    {
      m_HashTable.Remove(this[index].Id);
      base.RemoveAt(index);
    }

    /// <summary>
    /// Like Add, a condition whose Id is already in the list is ignored.
    /// </summary>
    public override void Insert(int index, object obj)
    {
      if (!(obj is Condition))
        throw (new ApplicationException("Trying to insert non-Condition into ConditionCollection"));

      Condition condition = (Condition) obj;
      if (m_HashTable.ContainsKey(condition.Id))
        return;

      m_HashTable[condition.Id] = condition;
      base.Insert(index, condition);
    }
  }
}
