/*
 * Orders ZObject items for a non-generic sort by a column chosen at construction: "name",
 * "description" or "type", matched case-insensitively, in ascending or descending order depending
 * on asc.
 */
using System;
using System.Collections.Generic;
using ZonesFramework;

namespace ZonesAuthor
{
    class ZObjectComparer : System.Collections.IComparer 
    {
        private string col;
        private bool asc;

        public ZObjectComparer(string col, bool asc)
        {
            this.col = col;
            this.asc = asc;    
        }

        #region IComparer Members

        /// <summary>
        /// Both arguments are cast to ZObject, so any other type throws InvalidCastException.
        /// Descending order swaps the operands rather than negating the result.
        /// </summary>
        public int Compare(object x, object y)
        {
            ZObject o1 = (ZObject)x;
            ZObject o2 = (ZObject)y;

            switch (col.ToLower())
            {
                case "name":
                    if (asc)
                        return o1.Name.CompareTo(o2.Name);
                    else
                        return o2.Name.CompareTo(o1.Name);
                    
                case "description":
                    if (asc)
                        return o1.Description.CompareTo(o2.Description);
                    else
                        return o2.Description.CompareTo(o1.Description);
                    
                // Sorts on the runtime class name, so objects group by their concrete subclass.
                case "type":
                    if (asc)
                        return o1.GetType().Name.CompareTo(o2.GetType().Name);
                    else
                        return o2.GetType().Name.CompareTo(o1.GetType().Name);

                // Any other column name sorts by Name ascending and ignores asc.
                default:
                    return o1.Name.CompareTo(o2.Name);
                    
            }

        }

        #endregion
    }
}
