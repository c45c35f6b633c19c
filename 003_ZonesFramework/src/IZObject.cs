/*
 * Declares general object operations: transfer and use, examining and reading, visibility, moving
 * between two zones, inventory changes, property setting, condition registration and named event
 * processing. Most take a ZObject plus a QueueEntry. AddCondition takes only a Condition, and
 * ProcessEvent takes an event name and a QueueEntry.
 */
using ZonesFramework;
using static ZonesFramework.Enums;

namespace ZonesFramework
{
	/// <summary>
	/// IZObject Interface.
	/// </summary>
	public interface IZObject
	{
		bool Give(ZObject obj, QueueEntry qe);
		bool Take(ZObject obj, QueueEntry qe);
		bool Use(ZObject obj, QueueEntry qe);
		void Examine(ZObject obj, QueueEntry qe);
		void SetVisible(ZObject obj, bool visible, QueueEntry qe);
		bool Move(ZObject obj, Zone fromZone, Zone toZone, QueueEntry qe);
		void Read(ZObject obj, QueueEntry qe);
		void AddInv(ZObject obj, QueueEntry qe);
		void RemoveInv(ZObject obj, QueueEntry qe);
		void SetProperty(ZObject obj, string propertyName, object value, bool result, bool reciprocal, QueueEntry qe);
		void AddCondition(Condition condition);
		bool ProcessEvent(string eventName, QueueEntry qe);
	}
}
