using System.Collections.Generic;

namespace Player.Controls
{
    /// <summary>
    /// Orders cartridges nearest first by their distance in feet.
    /// </summary>
    public class CartridgeHeaderDistComparer : IComparer<uCartridgeList.CartHeaderData>
    {
        public int Compare(uCartridgeList.CartHeaderData x, uCartridgeList.CartHeaderData y)
        {
            return x.distFt.CompareTo(y.distFt);
        }
    }
}
