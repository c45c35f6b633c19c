/*
 * Keeps ZMediaObject items in an ArrayList mirrored by a Hashtable keyed by Id, on the same
 * pattern as the other typed collections. FindBestObjectFit picks one image from a collection by
 * sorting measured sizes and mapping the chosen entry back through the Id indexer.
 */
using System;
using System.Collections;
using System.Drawing;
namespace ZonesFramework
{
	/// <summary>
	/// Summary description for ZMediaObjectCollection.
	/// </summary>
	[System.Serializable()]
	public class ZMediaObjectCollection : ArrayList
	{
		/// <summary>
		/// Pairs an item's Id with its measured image size, so sorting can work on sizes and the
		/// item can be found again by Guid.
		/// </summary>
		public struct ZSizeStruct
		{
			public System.Guid zMediaObjectId;
			public Size size;
		}
        

		#region ! Fields

		// hashtable to make lookups faster
		private Hashtable m_HashTable;
		
		#endregion

		#region ! Construction

		public ZMediaObjectCollection() : base()
		{
			// initialize hashtable
			m_HashTable = new Hashtable();
		}

		#endregion
		
		#region ! Methods

		public override int Add(Object obj)
		{
			if (!(obj is ZMediaObject))
			{
				throw new System.ApplicationException("Trying to add non-ZMediaObject to a ZMediaObjectCollection");
			}
			return Add((ZMediaObject)obj);
		}

		public int Add(ZMediaObject obj)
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
			if (!(obj is ZMediaObject))
			{
				throw new System.ApplicationException("Trying to remove non-ZMediaObject from ZMediaObjectCollection");
			}

			Remove((ZMediaObject)obj);
		}

		public void Remove(ZMediaObject obj)
		{
			System.Guid key = obj.Id;

			if (!m_HashTable.ContainsKey(key)) return;

			// remove from hashtable
			m_HashTable.Remove(key);

			// remove from collection
			base.Remove(obj);
		}

		public ZMediaObject this[System.Guid key]
		{
			get 
			{ 
				if (!m_HashTable.ContainsKey(key)) return null;
				return (ZMediaObject)m_HashTable[key];
			}
		}

		public ZMediaObject this[int index]
		{
			get
			{ 
				// Any exception, including an index out of range, yields null here rather than
				// propagating.
				try
				{
					return (ZMediaObject)base[index];
				}
				catch
				{
					return null;
				}
			}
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

		/// <summary>
		/// Only bmp, gif, jpg and png items are measured with ImageSize. The object returned is the
		/// first entry after sorting with ZMediaObjectSizeComparer(false, true), whose ordering is
		/// defined by that class.
		/// </summary>
		public static ZMediaObject FindBestObjectFit(ZMediaObjectCollection objs, Size bestSize)
		{ 
			// create a list with just the images
			ArrayList al = new ArrayList();
			ZMediaObject foundObj = null;

			// The cast in foreach holds because Add admits only ZMediaObject items.
			foreach (ZMediaObject zObj in objs)
			{ 
				if (zObj.MediaType == Enums.MediaTypes.bmp || 
					zObj.MediaType == Enums.MediaTypes.gif || 
					zObj.MediaType == Enums.MediaTypes.jpg || 
					zObj.MediaType == Enums.MediaTypes.png)
				{ 
					Size size = ZMediaObject.ImageSize(zObj);
					ZMediaObjectCollection.ZSizeStruct sizeStruct;
					sizeStruct.size = size;
					sizeStruct.zMediaObjectId = zObj.Id;
					al.Add(sizeStruct);
				}
			}

			// check if we found any images
			if (al.Count == 0) return null;

			// sort images
			ZMediaObjectSizeComparer zMZISizeComparer  = new ZMediaObjectSizeComparer(false, true);
			al.Sort(zMZISizeComparer);

			ZMediaObject firstZMediaObject = null;
			ZMediaObjectCollection.ZSizeStruct zSizeStruct = (ZMediaObjectCollection.ZSizeStruct)al[0];
			// The Guid indexer turns the sorted struct back into the stored object.
			firstZMediaObject = objs[zSizeStruct.zMediaObjectId];

			// sort again in the other order
			zMZISizeComparer = new ZMediaObjectSizeComparer(false, false);
			al.Sort(zMZISizeComparer);
			zSizeStruct = (ZMediaObjectCollection.ZSizeStruct)al[0];
			ZMediaObject lastZMediaObject = objs[zSizeStruct.zMediaObjectId];

			foundObj = firstZMediaObject;

			return (foundObj); 
		}
		#endregion

	}
}
