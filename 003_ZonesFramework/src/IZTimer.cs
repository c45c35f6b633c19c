/*
 * Declares the timer callbacks for starting, ticking, stopping, expiring and resetting. Each is
 * given a ZObject and a QueueEntry.
 */
using static ZonesFramework.Enums;

namespace ZonesFramework
{
    /// <summary>
    /// IZTimer - Interface for Timers.
    /// </summary>
    public interface IZTimer
    {
        void Tick(ZObject obj, QueueEntry qe);
        void Start(ZObject obj, QueueEntry qe);
        void Stop(ZObject obj, QueueEntry qe);
        void Expire(ZObject obj, QueueEntry qe);
        void Reset(ZObject obj, QueueEntry qe);
    }
}
