namespace ZonesFramework
{
  using System;
  using System.Collections;

  /// <summary>
  /// The contract of ZoneCollection for any class with a Guid Id: an ArrayList with a Hashtable
  /// by Id beside it. Only the Add, Remove and Clear members here keep both in step. Inherited
  /// members not overridden change the list alone.
  /// </summary>
  [Serializable]
  public abstract class IdCollection<T> : ArrayList where T : class
  {
    protected Hashtable m_HashTable = new Hashtable();

    /// <summary>
    /// The Id an entry is kept under.
    /// </summary>
    protected abstract Guid IdOf(T obj);

    /// <summary>
    /// Adds an entry (as an object); anything else, null included, throws.
    /// </summary>
    public override int Add(object obj)
    {
      if (!(obj is T))
        throw (new ApplicationException("Trying to add non-" + typeof(T).Name + " to a " + GetType().Name));

      return Add((T) obj);
    }

    /// <summary>
    /// A second entry with the same Id is ignored. The return is the count, not an index.
    /// </summary>
    public int Add(T obj)
    {
      Guid key = IdOf(obj);

      if (m_HashTable.ContainsKey(key))  // already in the list?
        return this.Count;               // do not add

      m_HashTable[key] = obj;
      base.Add(obj);
      return this.Count;
    }

    public override void Remove(object obj)
    {
      if (!(obj is T))
        throw (new ApplicationException("Trying to remove non-" + typeof(T).Name + " from " + GetType().Name));

      Remove((T) obj);
    }

    public void Remove(T obj)
    {
      Remove(IdOf(obj));
    }

    /// <summary>
    /// Removes the instance the table holds under the Id.
    /// </summary>
    public void Remove(Guid id)
    {
      if (!m_HashTable.ContainsKey(id)) // not in the list?
        return;                         // do not remove

      object stored = m_HashTable[id];
      m_HashTable.Remove(id);
      base.Remove(stored);
    }

    /// <summary>
    /// Looks up an entry by Id; an unknown Id gives null.
    /// </summary>
    public T this[Guid key]
    {
      get { return (T) m_HashTable[key]; }
    }

    /// <summary>
    /// Gets an entry by its place in the list.
    /// </summary>
    public new T this[int index]
    {
      get { return (T) base[index]; }
    }

    public override void Clear()
    {
      m_HashTable.Clear();
      base.Clear();
    }

    public bool ContainsKey(Guid key)
    {
      return m_HashTable.ContainsKey(key);
    }
  }
}
