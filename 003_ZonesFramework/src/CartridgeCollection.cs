/*
 * Holds Cartridge items in an ArrayList and mirrors them in a Hashtable keyed by Id for direct
 * lookup. Add, Remove, RemoveAt and Clear each change both stores, and adding an object whose Id
 * is already present changes nothing.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace ZonesFramework
{
	/// <summary>
	/// Summary description for CartridgeCollection.
	/// </summary>
	[Serializable()]
	public class CartridgeCollection : ArrayList
	{
		#region ! Fields

		// hashtable to make lookups faster
		private Hashtable m_HashTable;

		#endregion

		#region ! Construction

		public CartridgeCollection() : base()
		{
			// initialize hashtable
			m_HashTable = new Hashtable();
		}

		#endregion
		
		#region ! Methods

		/// <summary>
		/// Any non-Cartridge is rejected with an ApplicationException; a Cartridge goes on to the
		/// typed overload, which keeps the hashtable in step.
		/// </summary>
		public override int Add(Object obj)
		{
			if (!(obj is Cartridge))
			{
				throw new System.ApplicationException("Trying to add non-Cartridge to a CartridgeCollection");
			}
			return Add((Cartridge)obj);
		}

		/// <summary>
		/// Returns Count after the add, so two distinct adds return 1 and then 2; a repeated Id
		/// returns the count unchanged.
		/// </summary>
		public int Add(Cartridge obj)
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
			if (!(obj is Cartridge))
			{
				throw new System.ApplicationException("Trying to remove non-Cartridge from CartridgeCollection");
			}

			Remove((Cartridge)obj);
		}

		/// <summary>
		/// The Id check decides whether anything happens, but the list removal uses the argument
		/// itself and so relies on ArrayList's Equals match.
		/// </summary>
		public void Remove(Cartridge obj)
		{
			System.Guid key = obj.Id;

			if (!m_HashTable.ContainsKey(key)) return;

			// remove from hashtable
			m_HashTable.Remove(key);

			// remove from collection
			base.Remove(obj);
		}

		public Cartridge this[System.Guid key]
		{
			get 
			{ 
				if (!m_HashTable.ContainsKey(key)) return null;
				return (Cartridge)m_HashTable[key];
			}
		}

		public Cartridge this[int index]
		{
			get{ return (Cartridge)base[index];}
		}

		public override void Clear()
		{
			m_HashTable.Clear();
			base.Clear();
		}

		/// <summary>
		/// The item is read and its Id removed before base.RemoveAt shifts the list. An index out
		/// of range throws on that read, before either store has changed.
		/// </summary>
		public override void RemoveAt(int index)
		{
			m_HashTable.Remove(((Cartridge)base[index]).Id);
			base.RemoveAt(index);
		}
		
		public bool ContainsKey(System.Guid key)
		{
			return m_HashTable.ContainsKey(key);
		}
		#endregion

	}
}
