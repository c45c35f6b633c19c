/*
 * Declares the lifecycle and playback operations a cartridge implementation must supply. Each
 * receives a ZObject and a QueueEntry and returns nothing.
 */
using static ZonesFramework.Enums;

namespace ZonesFramework
{
	/// <summary>
	/// ICartridge Interface.
	/// </summary>
	public interface ICartridge
	{
		void Start( ZObject obj, QueueEntry qe );
		void Stop( ZObject obj, QueueEntry qe );
		void End( ZObject obj, QueueEntry qe );
		void Open( ZObject obj, QueueEntry qe );
		void Resume( ZObject obj, QueueEntry qe );
		void Synch( ZObject obj, QueueEntry qe );
		void Pause( ZObject obj, QueueEntry qe );
		void PlayIntro( ZObject obj, QueueEntry qe );
		void PlayCredits( ZObject obj, QueueEntry qe );
	}
}
