/*
 * Keeps an ArrayList of CEObject items in step with a Hashtable keyed by each item's Id Guid, so a
 * lookup by Id needs no scan of the list. Add and Remove update both stores together, and an
 * object whose Id is already present is not added again.
 */
using System;
using System.Collections;

namespace ZonesFramework
{
	/// <summary>
	/// Summary description for CEObjectCollection.
	/// </summary>
	[Serializable()]
	public class CEObjectCollection : ArrayList 
	{
		#region ! Fields

		// hashtable to make lookups faster
		private Hashtable m_HashTable;
		#endregion

		#region ! Construction

		public CEObjectCollection() : base()
		{
			// initialize hashtable
			m_HashTable = new Hashtable();
		}

		#endregion
		
		#region ! Methods

		/// <summary>
		/// Any non-CEObject is rejected with an ApplicationException; every other object goes to
		/// the typed overload, so the hashtable entry is written too.
		/// </summary>
		public override int Add(Object obj)
		{
			if (!(obj is CEObject))
			{
				throw new System.ApplicationException("Trying to add non-CEObject to a CEObjectCollection");
			}
			return Add((CEObject)obj);
		}

		/// <summary>
		/// Returns Count, not an index: adding a third distinct object returns 3. A repeated Id
		/// leaves both stores unchanged and returns the current count.
		/// </summary>
		public int Add(CEObject obj)
		{
			System.Guid key = obj.Id;

			// check for duplicates based on id
			if (m_HashTable.ContainsKey(key)) return Count;

			// add entry to hashtable
			m_HashTable[key] = obj;

			// add to collection
			base.Add(obj);

			return Count;
		}

		public override void Remove(Object obj)
		{
			if (!(obj is CEObject))
			{
				throw new System.ApplicationException("Trying to remove non-CEObject from CEObjectCollection");
			}

			Remove((CEObject)obj);
		}

		public void Remove(CEObject obj)
		{
			System.Guid key = obj.Id;

			if (!m_HashTable.ContainsKey(key)) return;

			// The instance stored under the Id is the one taken out of the list, which may be a
			// different object from the argument when the two only share an Id.
			Object stored = m_HashTable[key];

			// remove from hashtable
			m_HashTable.Remove(key);

			// remove from collection
			base.Remove(stored);
		}

		/// <summary>
		/// An unknown Id gives null rather than an exception.
		/// </summary>
		public CEObject this[System.Guid key]
		{
			get 
			{ 
				if (!m_HashTable.ContainsKey(key)) return null;
				return (CEObject)m_HashTable[key];
			}
		}

		public CEObject this[int index]
		{
			get{ return (CEObject)base[index];}

		}

		public override void Clear()
		{
			m_HashTable.Clear();
			base.Clear();
		}
		
		public bool ContainsKey(System.Guid key)
		{
			return m_HashTable.ContainsKey(key);
		}
		
		#endregion

	}
}
