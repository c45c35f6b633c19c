using System;
using System.Collections;

namespace ZonesFramework
{
	/// <summary>
	/// An ArrayList with a Hashtable keyed by Character Id beside it, kept in step by Add, Remove
	/// and Clear. Other ArrayList members such as Insert or RemoveAt are not overridden and would
	/// bypass the table.
	/// </summary>
	[Serializable]
	public class CharacterCollection : ArrayList
	{
		private Hashtable m_HashTable;

		public CharacterCollection() 
		{
			m_HashTable = new Hashtable();
		}
	
		/* BASE CLASS METHODS */

		public override int Add(object obj) 
		{
			if (!(obj is Character)) 
			{
				// Only Characters may be added; anything else, including null, throws.
				throw(new ApplicationException("Trying to add non-Character to a CharacterCollection"));
			}

			return Add((Character) obj);
		}

		/// <summary>
		/// Duplicates are found by Id, and a second Character with an Id already present is
		/// dropped. Returns the new Count, not the index of the added item.
		/// </summary>
		public int Add(Character obj)
		{
			Guid key = obj.Id;
			if (m_HashTable.ContainsKey(key)) 
			{
				// key already exists - not adding this one
				return this.Count;
			}
			else 
			{
				m_HashTable[key] = obj;
				// add this Character to the arraylist:
				base. Add(obj);
				return this.Count;
			}
		}

		public override void Remove(object obj) 
		{
			if (!(obj is Character)) 
			{
				throw(new ApplicationException("Trying to remove non-Character from CharacterCollection"));
			}

			Remove((Character) obj);
		}

		/// <summary>
		/// Removes by Id match in the table but by equality in the list, so a different instance
		/// with the same Id clears the key while the stored instance stays in the list.
		/// </summary>
		public void Remove(Character obj)
		{
			Guid key = obj.Id;
			if (!m_HashTable.ContainsKey(key)) 
			{
				// key does not exist - nothing to remove
			}
			else 
			{
				m_HashTable.Remove(key);
				// remove it from the arraylist as well:
				base.Remove(obj);
			}
		}

		/// <summary>
		/// An unknown key gives null rather than throwing; the int indexer throws when out of
		/// range.
		/// </summary>
		public Character this[Guid key]
		{
			get
			{
				if (m_HashTable.ContainsKey(key)) 
				{
					return (Character) m_HashTable[key];
				}
				else 
				{
					return null;
				}
			}
		}

		public Character this[int index]
		{
			get
			{
				return (Character) base[index];
			}
		}

		public override void Clear() 
		{
			// purge data in hash table:
			m_HashTable.Clear();
			// purge data in arraylist:
			base.Clear();
		}

		public bool ContainsKey(Guid key) 
		{
			return m_HashTable.ContainsKey(key);
		}	
	}
}
