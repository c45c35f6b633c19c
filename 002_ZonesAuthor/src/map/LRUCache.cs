using System.Collections.Generic;

namespace ZonesAuthor.map
{
	/// <summary>
	/// Holds the objects added last, at most its capacity, the oldest dropped first: the map adds
	/// each tile it draws, which keeps that many tiles alive for its weak-reference tile table.
	/// </summary>
	public class LRUCache
	{
		private int capacity;
		private LinkedList<object> items = new LinkedList<object>();

		public LRUCache(int capacity)
		{
			this.capacity = capacity;
		}

		/// <summary>
		/// An object already held moves to the newest place.
		/// </summary>
		public void Add(object item)
		{
			items.Remove(item);
			items.AddLast(item);
			if (items.Count > capacity)
				items.RemoveFirst();
		}
	}
}
