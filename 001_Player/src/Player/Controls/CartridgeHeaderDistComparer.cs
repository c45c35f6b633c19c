using System.Collections.Generic;

namespace Player.Controls
{
    /// <summary>
    /// Orders cartridges farthest first by their distance in feet. uCartridgeList adds its rows in
    /// this order and each row docks above the earlier ones, so the list reads nearest first.
    /// </summary>
    public class CartridgeHeaderDistComparer : IComparer<uCartridgeList.CartHeaderData>
    {
        public int Compare(uCartridgeList.CartHeaderData x, uCartridgeList.CartHeaderData y)
        {
            return y.distFt.CompareTo(x.distFt);
        }
    }
}
