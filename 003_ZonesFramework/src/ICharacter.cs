using static ZonesFramework.Enums;

namespace ZonesFramework
{
	/// <summary>
	/// ICharacter Interface.
	/// </summary>
	public interface ICharacter
	{
		/// <summary>
		/// The single character action takes a ZObject and a QueueEntry.
		/// </summary>
		void Talk( ZObject zObject, QueueEntry qe );
	}
}
