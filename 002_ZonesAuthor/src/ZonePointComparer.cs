using System;
using StormSource.Gps;

namespace ZonesAuthor.map
{
    /// <summary>
    /// Orders Positions from the largest latitude (or longitude) down: after a sort by latitude
    /// the first is the north-most, after a sort by longitude the last is the west-most.
    /// </summary>
    class ZonePointComparer : System.Collections.IComparer
    {
        private bool byLatitude;

        public ZonePointComparer(bool byLatitude)
        {
            this.byLatitude = byLatitude;
        }

        #region IComparer Members

        public int Compare(object x, object y)
        {
            Position p1 = (Position)x;
            Position p2 = (Position)y;
            if (byLatitude)
                return p2.Latitude.DecimalDegrees.CompareTo(p1.Latitude.DecimalDegrees);
            return p2.Longitude.DecimalDegrees.CompareTo(p1.Longitude.DecimalDegrees);
        }

        #endregion
    }
}
