namespace ZonesFramework
{
  using System;
  using System.Collections;

  /// <summary>
  /// Zone Collection.
  /// </summary>
  [Serializable]
  public class ZoneCollection : ArrayList
  {
    /// <summary>
    /// Indexes the same Zones as the list, keyed by Id. Only the Add, Remove and Clear members here
    /// keep both in step. Inherited members not overridden change the list alone.
    /// </summary>
    private Hashtable m_HashTable;

    /// <summary>
    /// Constructor.
    /// </summary>
    public ZoneCollection()
    {
      m_HashTable = new Hashtable();
    }

    /// <summary>
    /// Adds a Zone to the collection (as an object).
    /// </summary>
    /// <param name="obj">Zone to add to collection.</param>
    /// <returns>Zone count in collection.</returns>
    public override int Add(object obj)
    {
      // null also fails this test and throws.
      if (!(obj is Zone))
        throw (new ApplicationException("Trying to add non-Zone to a ZoneCollection"));

      return Add((Zone) obj);
    }

    /// <summary>
    /// Adds a Zone to the collection.
    /// </summary>
    /// <param name="obj">Zone to add to collection.</param>
    /// <returns>Zone count in collection.</returns>
    public int Add(Zone obj)
    {
      Guid key = obj.Id;

      // A second zone with the same Id is ignored. The return is the count, not an index: adding
      // one zone to an empty collection returns 1, and adding it again still returns 1.
      if (m_HashTable.ContainsKey(key))  // already in the list?
        return this.Count;               // do not add

      m_HashTable[key] = obj;            // else add to the hash table

      base.Add(obj);                     // add to the ArrayList

      return this.Count;
    }

    /// <summary>
    /// Removes a Zone from the collection (as an object).
    /// </summary>
    /// <param name="obj">Zone to remove from collection.</param>
    public override void Remove(object obj)
    {
      if (!(obj is Zone))
        throw (new ApplicationException("Trying to remove non-Zone from ZoneCollection"));

      Remove((Zone) obj);
    }

    /// <summary>
    /// Removes a Zone from the collection.
    /// </summary>
    /// <param name="obj">Zone to remove from collection.</param>
    public void Remove(Zone obj)
    {
      Guid key = obj.Id;

      if (!m_HashTable.ContainsKey(key)) // not in the list?
        return; // do not remove

      m_HashTable.Remove(key); // else remove from the hash table

      base.Remove(obj); // remove from the ArrayList
    }

    /// <summary>
    /// Removes a Zone from the collection by its Guid.
    /// </summary>
    /// <param name="id">Guid of the Zone to remove from collection.</param>
    public void Remove(Guid id)
    {
      if (!m_HashTable.ContainsKey(id)) // not in the list?
        return; // do not remove

      // Takes the stored instance, so the list removes the same object the table held.
      Zone zone = (Zone) m_HashTable[id];

      m_HashTable.Remove(id); // else remove from the hash table

      base.Remove(zone); // remove from the ArrayList
    }

    /// <summary>
    /// Looks up a zone by key (Guid).
    /// </summary>
    public Zone this[Guid key]
    {
      get
      {
        // An unknown key gives null, unlike the int indexer, which throws when the index is out of
        // range.
        if (!m_HashTable.ContainsKey(key))
          return null;

        return (Zone) m_HashTable[key];
      }
    }

    /// <summary>
    /// Gets a Zone based on its location in the array.
    /// </summary>
    public Zone this[int index]
    {
      get { return (Zone) base[index]; }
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
    /// Returns true if zone is found for key (Guid).
    /// </summary>
    /// <param name="key">Guid of zone to look for.</param>
    /// <returns>Indicates if zone was found or not.</returns>
    public bool ContainsKey(Guid key)
    {
      return m_HashTable.ContainsKey(key);
    }
}
}
