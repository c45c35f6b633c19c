/*
 * Declares zone callbacks for proximity, entry, exit and distance, plus a notification carrying a
 * ZoneState.
 */
using static ZonesFramework.Enums;

namespace ZonesFramework
{
	/// <summary>
	/// IZone Interface.
	/// </summary>
	public interface IZone
	{
		void Proximity(ZObject obj, QueueEntry qe);
		void Enter(ZObject obj, QueueEntry qe);
		void Exit(ZObject obj, QueueEntry qe);
		void Distant(ZObject obj, QueueEntry qe);
		void ZoneStateChanged(ZObject obj, ZoneState zoneState, QueueEntry qe);
	}
}
