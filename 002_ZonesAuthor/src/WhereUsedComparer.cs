using System;
using System.Collections.Generic;

namespace ZonesAuthor
{
    /// <summary>
    /// Orders CartridgeData.WhereUsedInfo rows for a column sort: the first column is the
    /// referencing object as the list shows it ("[Type] Name"), the second the Reference.
    /// </summary>
    class WhereUsedComparer : System.Collections.IComparer
    {
        private bool firstColumn;
        private bool asc;

        public WhereUsedComparer(bool firstColumn, bool asc)
        {
            this.firstColumn = firstColumn;
            this.asc = asc;
        }

        #region IComparer Members

        public int Compare(object x, object y)
        {
            string s1 = GetText((CartridgeData.WhereUsedInfo)x);
            string s2 = GetText((CartridgeData.WhereUsedInfo)y);
            if (asc)
                return s1.CompareTo(s2);
            else
                return s2.CompareTo(s1);
        }

        #endregion

        private string GetText(CartridgeData.WhereUsedInfo wui)
        {
            if (firstColumn)
                return "[" + wui.Obj.GetType().Name + "] " + wui.Obj.Name;
            return wui.Reference;
        }
    }
}
