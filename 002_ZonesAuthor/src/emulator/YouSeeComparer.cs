using System.Collections;
using Player;

namespace ZonesAuthor.emulator
{
    /// <summary>
    /// Orders You See entries nearest first.
    /// </summary>
    public class YouSeeComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            return ((WigUtils.YouSeeItem)x).distmeters.CompareTo(((WigUtils.YouSeeItem)y).distmeters);
        }
    }
}
