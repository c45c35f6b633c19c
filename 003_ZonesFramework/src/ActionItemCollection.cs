using System;
using System.Collections;

namespace ZonesFramework
{
	/// <summary>
	/// This class is a strongly typed collection object, containing all of the ActionItem objects (i.e. commands) used by a condition
	/// </summary>
    [Serializable]
	public class ActionItemCollection : ArrayList
	{
        /// <summary>
        /// A hashtable containing all of the ActionItem objects, keyed by their Guid id's
        /// </summary>
        private Hashtable m_HashTable;

        /// <summary>
        /// The list keeps insertion order while the hashtable gives lookup by Id; both must be
        /// changed together.
        /// </summary>
        public ActionItemCollection()
		{
            m_HashTable = new Hashtable();
		}

        /// <summary>
        /// Override the default Add(object) method to deal with ActionItem objects.
        /// </summary>
        /// <param name="obj">A new ActionItem object</param>
        /// <returns>The total number of ActionItem objects in the collection</returns>
        public override int Add(object obj)
        {
            // Rejects other types so the Id-keyed table and the list cannot drift apart.
            if (!(obj is ActionItem))
                throw new ApplicationException("Trying to add non-ActionItem to a ActionItemCollection");
            
            return Add((ActionItem) obj);
        }

        /// <summary>
        /// Add a new ActionItem object to the collection
        /// </summary>
        /// <param name="obj">The new ActionItem object</param>
        /// <returns>The total number of ActionItem objects in the collection</returns>
        public int Add(ActionItem obj)
		{
            Guid key = obj.Id;
            // A duplicate Id is ignored silently and the current count is returned, so Add is
            // idempotent per Id.
            if (m_HashTable.ContainsKey(key))
            {
                return this.Count;
            }

            m_HashTable[key] = obj;
            base.Add(obj);
            return this.Count;
        }

        /// <summary>
        /// Override the default Remove(object) method to deal with ActionItem objects.
        /// </summary>
        /// <param name="obj">An ActionItem object</param>
        public override void Remove(object obj)
        {
            if (!(obj is ActionItem))
                throw new ApplicationException("Trying to remove non-ActionItem from ActionItemCollection");
            
            this.Remove((ActionItem) obj);
        }

        /// <summary>
        /// Remove an ActionItem from the collection
        /// </summary>
        /// <param name="obj">The ActionItem to remove</param>
        public void Remove(ActionItem obj)
        {
            Guid key = obj.Id;
            // An item whose Id is not present is ignored rather than raising.
            if (!m_HashTable.ContainsKey(key))
            {
                return;
            }

            m_HashTable.Remove(key);
            // ArrayList.Remove matches by Equals, which for this class is reference equality, so a
            // different instance with the same Id leaves the list entry in place after its table
            // entry is gone.
            base.Remove(obj);
        }


        /// <summary>
        /// Get a specific ActionItem by a variation on its Guid.Id field
        /// </summary>
        public ActionItem this[Guid key]
        {
            get
            {
                // Returns null for an unknown Id instead of throwing like Hashtable lookups of
                // value types would not.
                if (!m_HashTable.ContainsKey(key))
                {
                    return null;
                }

                return (ActionItem) m_HashTable[key];
            }
        }

        /// <summary>
        /// Get a specific ActionItem by its index within the collection
        /// </summary>
        public new ActionItem this[int index]
        {
            get
            {
                return (ActionItem) base[index];
            }
        }

        /// <summary>
        /// Clear the ActionItemCollection
        /// </summary>
        public override void Clear()
        {
            // Clears the table as well, so a later Add of a previously held Id is accepted.
            m_HashTable.Clear();
            base.Clear();
        }

        /// <summary>
        /// Check if the ActionItemCollection contains an specific key (variation on its Guid.Id field)
        /// </summary>
        /// <param name="key">The specific key to check for</param>
        public bool ContainsKey(Guid key)
        {
            return m_HashTable.ContainsKey(key);
        }

    }
}
