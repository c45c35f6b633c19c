/*
 * Declares task operations that set a TaskState, report a TaskStatus or apply CorrectStates, each
 * with ZObject and QueueEntry.
 */
using static ZonesFramework.Enums;

namespace ZonesFramework
{
	/// <summary>
	/// ITask Interface.
	/// </summary>
	public interface ITask
	{
		void SetState( ZObject obj, TaskState state, QueueEntry qe );
		void Status( ZObject obj, TaskStatus status, QueueEntry qe );
		void Correct( ZObject obj, CorrectStates correctState, QueueEntry qe );
	}
}
