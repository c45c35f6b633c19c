using static ZonesFramework.Enums;

namespace ZonesFramework
{
	/// <summary>
	/// IZMedia Interface.
	/// </summary>
	public interface IZMedia
	{
		/// <summary>
		/// Play is the only media action, taking a ZObject and QueueEntry.
		/// </summary>
		void Play( ZObject obj, QueueEntry qe );
	}
}
