/*
 * Declares item operations. Each takes a ZObject and a QueueEntry and returns a bool result to the
 * caller.
 */
using ZonesFramework;
using static ZonesFramework.Enums;

namespace ZonesFramework
{
	/// <summary>
	/// IItem Interface.
	/// </summary>
	public interface IItem
	{
		bool Drop( ZObject obj, QueueEntry qe );
		bool Open( ZObject obj, QueueEntry qe );
		bool Close( ZObject obj, QueueEntry qe );
		bool Lock( ZObject obj, QueueEntry qe );
		bool Unlock( ZObject obj, QueueEntry qe );
	}
}
