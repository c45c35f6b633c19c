namespace ZonesFramework
{
  using System;
  using System.Collections;

  /// <summary>
  /// ZTimer Collection.
  /// </summary>
  [Serializable]
  public class ZTimerCollection : ArrayList
  {
    /// <summary>
    /// Indexes the same ZTimers as the list, keyed by Id. Only the Add, Remove and Clear members
    /// here keep both in step. Inherited members not overridden change the list alone.
    /// </summary>
    private Hashtable m_HashTable;

    /// <summary>
    /// Constructor.
    /// </summary>
    public ZTimerCollection()
    {
      m_HashTable = new Hashtable();
    }

    /// <summary>
    /// Adds a ZTimer to the collection (as an object).
    /// </summary>
    /// <param name="obj">ZTimer to add to collection.</param>
    /// <returns>ZTimer count in collection.</returns>
    public override int Add(object obj)
    {
      // null also fails this test and throws.
      if (!(obj is ZTimer))
        throw (new ApplicationException("Trying to add non-ZTimer to a ZTimerCollection"));

      return Add((ZTimer) obj);
    }

    /// <summary>
    /// Adds a ZTimer to the collection.
    /// </summary>
    /// <param name="obj">ZTimer to add to collection.</param>
    /// <returns>ZTimer count in collection.</returns>
    public int Add(ZTimer obj)
    {
      Guid key = obj.Id;

      // A second timer with the same Id is ignored. The return is the count, not an index: adding
      // one timer to an empty collection returns 1, and adding it again still returns 1.
      if (m_HashTable.ContainsKey(key))  // already in the list?
        return this.Count;               // do not add

      m_HashTable[key] = obj;            // else add to the hash table

      base.Add(obj);                     // add to the ArrayList

      return this.Count;
    }

    /// <summary>
    /// Removes a ZTimer from the collection (as an object).
    /// </summary>
    /// <param name="obj">ZTimer to remove from collection.</param>
    public override void Remove(object obj)
    {
      if (!(obj is ZTimer))
        throw (new ApplicationException("Trying to remove non-ZTimer from ZTimerCollection"));

      Remove((ZTimer) obj);
    }

    /// <summary>
    /// Removes a ZTimer from the collection.
    /// </summary>
    /// <param name="obj">ZTimer to remove from collection.</param>
    public void Remove(ZTimer obj)
    {
      Guid key = obj.Id;

      if (!m_HashTable.ContainsKey(key)) // not in the list?
        return; // do not remove

      m_HashTable.Remove(key); // else remove from the hash table

      base.Remove(obj); // remove from the ArrayList
    }

    /// <summary>
    /// Looks up a ZTimer by key (Guid).
    /// </summary>
    public ZTimer this[Guid key]
    {
      get
      {
        // An unknown key gives null, unlike the int indexer, which throws when the index is out of
        // range.
        if (!m_HashTable.ContainsKey(key))
          return null;

        return (ZTimer) m_HashTable[key];
      }
    }

    /// <summary>
    /// Gets a ZTimer based on its location in the array.
    /// </summary>
    public ZTimer this[int index]
    {
      get { return (ZTimer) base[index]; }
    }

    /// <summary>
    /// Clears the collection.
    /// </summary>
    public override void Clear()
    {
      m_HashTable.Clear();
      base.Clear();
    }

    /// <summary>
    /// Returns true if ZTimer is found for key (Guid).
    /// </summary>
    /// <param name="key">Guid of ZTimer to look for.</param>
    /// <returns>Indicates if ZTimer was found or not.</returns>
    public bool ContainsKey(Guid key)
    {
      return m_HashTable.ContainsKey(key);
    }
}
}
