/*
 * Holds ZMedia objects in an ArrayList whose order gives positional access, mirrored by a
 * Hashtable keyed on each item's Id for Guid lookups. The typed Add and Remove consult the table
 * first. As a result, Add stores an Id at most once, and removing an unknown Id does nothing.
 */
using System;
using System.Collections;

using static ZonesFramework.Enums;

namespace ZonesFramework
{
	/// <summary>
	/// Collection of media objects
	/// </summary>
    [Serializable]
    public class ZMediaCollection : ArrayList
    {
        public ZMediaCollection()
            : base()
        {
            m_HashTable = new Hashtable();
        }

        public override int Add(object obj)
        {
            // A null or non-ZMedia argument is rejected with ApplicationException.
            if (!(obj is ZMedia))
                throw (new System.ApplicationException("Trying to add non-ZMedia to a ZMediaCollection"));
            return this.Add((ZMedia)obj);
        }

        public int Add(ZMedia obj)
        {
            Guid key = obj.Id;

            if (m_HashTable.ContainsKey(key))
                return this.Count;

            m_HashTable[key] = obj;
            base.Add(obj);
            // Returns Count after the append, one past the new item's index. For example, it
            // returns 3 when the collection held two items.
            return this.Count;
        }

        public override void Remove(object obj)
        {
            if (!(obj is ZMedia))
                throw (new System.ApplicationException("Trying to remove non-ZMedia from ZMediaCollection"));
            this.Remove((ZMedia)obj);
        }

        public void Remove(ZMedia obj)
        {
            Guid key = obj.Id;

            if (!m_HashTable.ContainsKey(key))
                return;

            m_HashTable.Remove(key);
            base.Remove(obj);
        }

        public ZMedia this[Guid key]
        {
            get
            {
                // Unknown Guids return null, so callers can test the result instead of calling
                // ContainsKey first.
                if (!m_HashTable.ContainsKey(key))
                    return null;

                return (ZMedia)m_HashTable[key];
            }
        }

        public ZMedia this[int index]
        {
            get
            {
                return (ZMedia)base[index];
            }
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

        private Hashtable m_HashTable;
    }
}
