/*
 * Declares variable updates. Set is overloaded for int and string data, Increment and Decrement
 * take an int amount, and SetFlag takes a bool.
 */
using ZonesFramework;
using static ZonesFramework.Enums;

namespace ZonesFramework
{
    /// <summary>
    /// IZVariable - Interface for ZVariables
    /// </summary>
    public interface IZVariable
    {
        void Set(ZObject obj, int data, QueueEntry qe);
        void Set(ZObject obj, string data, QueueEntry qe);
        void Increment(ZObject obj, int data, QueueEntry qe);
        void Decrement(ZObject obj, int data, QueueEntry qe);
        void SetFlag(ZObject obj, bool data, QueueEntry qe);
    }
}
