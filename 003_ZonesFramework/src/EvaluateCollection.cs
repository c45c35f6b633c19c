/*
 * Keeps Evaluate objects in list order while a Hashtable indexes them by Id, so lookups by Guid
 * and by position both work. The typed Add and Remove update the table and the list together, and
 * Clear empties both, which keeps the two in step through these methods.
 */
using System;
using System.Collections;

using static ZonesFramework.Enums;

namespace ZonesFramework
{
    [Serializable]
    public class EvaluateCollection : ArrayList
    {
        public EvaluateCollection()
            : base()
        {
            m_HashTable = new Hashtable();
        }

        public override int Add(object obj)
        {
            // Non-Evaluate arguments, null included, raise ApplicationException instead of
            // reaching the typed overload.
            if (!(obj is Evaluate))
                throw (new System.ApplicationException("Trying to add non-Evaluate to a EvaluateCollection"));
            return this.Add((Evaluate)obj);
        }

        public int Add(Evaluate obj)
        {
            Guid key = obj.Id;

            // An Id already present makes the call a no-op, and the call returns the current Count
            // rather than an index. For example, adding item A and then A again returns 1 both
            // times.
            if (m_HashTable.ContainsKey(key))
                return this.Count;

            m_HashTable[key] = obj;
            base.Add(obj);
            return this.Count;
        }

        public override void Remove(object obj)
        {
            if (!(obj is Evaluate))
                throw (new System.ApplicationException("Trying to remove non-Evaluate from EvaluateCollection"));
            this.Remove((Evaluate)obj);
        }

        public void Remove(Evaluate obj)
        {
            Guid key = obj.Id;

            if (!m_HashTable.ContainsKey(key))
                return;

            m_HashTable.Remove(key);
            base.Remove(obj);
        }

        public Evaluate this[Guid key]
        {
            get
            {
                // A missing Guid yields null rather than throwing.
                if (!m_HashTable.ContainsKey(key))
                    return null;

                return (Evaluate)m_HashTable[key];
            }
        }

        public Evaluate this[int index]
        {
            get
            {
                return (Evaluate)base[index];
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
