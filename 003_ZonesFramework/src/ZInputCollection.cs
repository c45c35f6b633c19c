using System;
namespace ZonesFramework
{
    using System.Collections;

    /// <summary>
    /// ZInput Collection.
    /// </summary>
    [Serializable]
    public class ZInputCollection : ArrayList
    {
        /// <summary>
        /// Indexes the same ZInputs as the list, keyed by Id. Only the Add, Remove and Clear
        /// members here keep both in step. Inherited members not overridden change the list alone.
        /// </summary>
        private Hashtable m_HashTable;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ZInputCollection()
        {
            m_HashTable = new Hashtable();
        }

        /// <summary>
        /// Adds a ZInput to the collection (as an object).
        /// </summary>
        /// <param name="obj">ZInput to add to collection.</param>
        /// <returns>ZInput count in collection.</returns>
        public override int Add(object obj)
        {
            // null also fails this test and throws.
            if (!(obj is ZInput))
                throw new ApplicationException("Trying to add non-ZInput to a ZInputCollection");

            return Add((ZInput)obj);
        }

        /// <summary>
        /// Adds a ZInput to the collection.
        /// </summary>
        /// <param name="obj">ZInput to add to collection.</param>
        /// <returns>ZInput count in collection.</returns>
        public int Add(ZInput obj)
        {
            Guid key = obj.Id;

            // A second input with the same Id is ignored. The return is the count, not an index:
            // adding one input to an empty collection returns 1, and adding it again still returns
            // 1.
            if (m_HashTable.ContainsKey(key))  // already in the list?
                return Count;               // do not add

            m_HashTable[key] = obj;            // else add to the hash table

            base.Add(obj);                     // add to the ArrayList

            return Count;
        }

        /// <summary>
        /// Removes a ZInput from the collection (as an object).
        /// </summary>
        /// <param name="obj">ZInput to remove from collection.</param>
        public override void Remove(object obj)
        {
            if (!(obj is ZInput))
                throw new ApplicationException("Trying to remove non-ZInput from ZInputCollection");

            Remove((ZInput)obj);
        }

        /// <summary>
        /// Removes a ZInput from the collection.
        /// </summary>
        /// <param name="obj">ZInput to remove from collection.</param>
        public void Remove(ZInput obj)
        {
            Guid key = obj.Id;

            if (!m_HashTable.ContainsKey(key)) // not in the list?
                return; // do not remove

            m_HashTable.Remove(key); // else remove from the hash table

            base.Remove(obj); // remove from the ArrayList
        }

        /// <summary>
        /// Looks up a ZInput by key (Guid).
        /// </summary>
        public ZInput this[Guid key]
        {
            get
            {
                // An unknown key gives null rather than throwing.
                if (!m_HashTable.ContainsKey(key))
                    return null;

                return (ZInput)m_HashTable[key];
            }
        }

        /// <summary>
        /// Gets a ZInput based on its location in the array.
        /// </summary>
        public ZInput this[int index]
        {
            // Hides the inherited indexer and is read-only. An index outside 0 to Count - 1
            // throws.
            get { return (ZInput)base[index]; }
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
        /// Returns true if ZInput is found for key (Guid).
        /// </summary>
        /// <param name="key">Guid of ZInput to look for.</param>
        /// <returns>Indicates if ZInput was found or not.</returns>
        public bool ContainsKey(Guid key)
        {
            return m_HashTable.ContainsKey(key);
        }
    }
}
