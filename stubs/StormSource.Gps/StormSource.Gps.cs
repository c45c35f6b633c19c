// Stand-in for the StormSource.Gps GPS math library, which can't be had: only the types and members the builder
// calls, computed for real: angles read from degrees, minutes and seconds, great-circle distances on the mean earth
// sphere, and WGS-84 UTM positions. A position's latitude and longitude give their minutes and seconds without sign,
// as the builder prints the hemisphere apart.
using System;
using System.Collections;
using System.Globalization;

namespace StormSource.Gps
{
    public abstract class Angle
    {
        public double DecimalDegrees;

        protected Angle(double decimalDegrees) { DecimalDegrees = decimalDegrees; }

        /// <summary>Minutes with their fraction: 47.6017 degrees give 36.102.</summary>
        public double DecimalMinutes { get { return Math.Abs(DecimalDegrees) * 60 % 60; } }
        public int Minutes { get { return (int)DecimalMinutes; } }
        public double Seconds { get { return (DecimalMinutes - Minutes) * 60; } }

        /// <summary>The decimal degrees, which Parse reads back.</summary>
        public override string ToString() { return DecimalDegrees.ToString("R"); }

        /// <summary>
        /// Reads "47.6", "-122.3", "47°36.5 N" or "47°36'30.5\" S": degrees, then minutes and seconds, and a
        /// hemisphere letter that gives the sign. Beyond the limit it throws.
        /// </summary>
        protected static double Parse(string text, double limit, char positive, char negative)
        {
            string s = text.Trim().ToUpperInvariant();
            int sign = 1;
            if (s.Length > 0 && (s[s.Length - 1] == positive || s[s.Length - 1] == negative))
            {
                if (s[s.Length - 1] == negative)
                    sign = -1;
                s = s.Substring(0, s.Length - 1).Trim();
            }
            if (s.StartsWith("-"))
            {
                sign = -sign;
                s = s.Substring(1);
            }
            string[] parts = s.Split(new char[] { '°', '\'', '"' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || parts.Length > 3)
                throw new FormatException("'" + text + "' is not an angle.");
            double value = 0, unit = 1;
            foreach (string part in parts)
            {
                value += double.Parse(part.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture) / unit;
                unit *= 60;
            }
            if (value > limit)
                throw new ArgumentOutOfRangeException("text", "'" + text + "' is beyond " + limit + " degrees.");
            return sign * value;
        }
    }

    public class Latitude : Angle
    {
        public Latitude(double decimalDegrees) : base(decimalDegrees) { }
        public static Latitude Parse(string text) { return new Latitude(Parse(text, 90, 'N', 'S')); }
        public static explicit operator Latitude(double decimalDegrees) { return new Latitude(decimalDegrees); }
    }

    public class Longitude : Angle
    {
        public Longitude(double decimalDegrees) : base(decimalDegrees) { }
        public static Longitude Parse(string text) { return new Longitude(Parse(text, 180, 'E', 'W')); }
        public static explicit operator Longitude(double decimalDegrees) { return new Longitude(decimalDegrees); }
    }

    public enum EllipsoidType { WGS_84 }

    public class Position
    {
        public Latitude Latitude;
        public Longitude Longitude;

        public Position() : this(0, 0) { }

        public Position(string latitude, string longitude) : this(Latitude.Parse(latitude), Longitude.Parse(longitude)) { }

        public Position(double latitude, double longitude) : this(new Latitude(latitude), new Longitude(longitude)) { }

        public Position(Latitude latitude, Longitude longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        /// <summary>Great-circle distance (haversine) on the sphere of the earth's mean radius.</summary>
        public Distance DistanceTo(Position other)
        {
            double lat1 = Latitude.DecimalDegrees * Math.PI / 180, lat2 = other.Latitude.DecimalDegrees * Math.PI / 180;
            double dLat = lat2 - lat1, dLon = (other.Longitude.DecimalDegrees - Longitude.DecimalDegrees) * Math.PI / 180;
            double h = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Pow(Math.Sin(dLon / 2), 2);
            return new Distance(2 * 6371008.8 * Math.Asin(Math.Min(1, Math.Sqrt(h))));
        }

        /// <summary>Transverse Mercator of the position's 6° zone (scale 0.9996, false easting 500 km).</summary>
        public UtmPosition ToUtmPosition(EllipsoidType ellipsoid)
        {
            double a = 6378137, f = 1 / 298.257223563, k0 = 0.9996;
            double e2 = f * (2 - f), ep2 = e2 / (1 - e2);
            double lat = Latitude.DecimalDegrees, lon = Longitude.DecimalDegrees;
            int zone = Math.Min(60, (int)Math.Floor((lon + 180) / 6) + 1);
            double phi = lat * Math.PI / 180, lambda0 = ((zone - 1) * 6 - 180 + 3) * Math.PI / 180;
            double n = a / Math.Sqrt(1 - e2 * Math.Sin(phi) * Math.Sin(phi));
            double t = Math.Tan(phi) * Math.Tan(phi), c = ep2 * Math.Cos(phi) * Math.Cos(phi);
            double A = Math.Cos(phi) * (lon * Math.PI / 180 - lambda0);
            double m = a * ((1 - e2 / 4 - 3 * e2 * e2 / 64 - 5 * e2 * e2 * e2 / 256) * phi
                - (3 * e2 / 8 + 3 * e2 * e2 / 32 + 45 * e2 * e2 * e2 / 1024) * Math.Sin(2 * phi)
                + (15 * e2 * e2 / 256 + 45 * e2 * e2 * e2 / 1024) * Math.Sin(4 * phi)
                - (35 * e2 * e2 * e2 / 3072) * Math.Sin(6 * phi));
            UtmPosition utm = new UtmPosition();
            utm.Zone = zone;
            utm.Band = "CDEFGHJKLMNPQRSTUVWXX"[Math.Max(0, Math.Min(20, (int)Math.Floor((lat + 80) / 8)))];
            utm.Easting = k0 * n * (A + (1 - t + c) * Math.Pow(A, 3) / 6 + (5 - 18 * t + t * t + 72 * c - 58 * ep2) * Math.Pow(A, 5) / 120) + 500000;
            utm.Northing = k0 * (m + n * Math.Tan(phi) * (A * A / 2 + (5 - t + 9 * c + 4 * c * c) * Math.Pow(A, 4) / 24
                + (61 - 58 * t + t * t + 600 * c - 330 * ep2) * Math.Pow(A, 6) / 720)) + (lat < 0 ? 10000000 : 0);
            return utm;
        }
    }

    public class UtmPosition
    {
        public int Zone;
        public char Band;
        public double Easting;
        public double Northing;

        /// <summary>"10T 550200E 5272580N": part of file names, so no '/'.</summary>
        public override string ToString()
        {
            return Zone.ToString() + Band + " " + Math.Round(Easting).ToString(CultureInfo.InvariantCulture) + "E " + Math.Round(Northing).ToString(CultureInfo.InvariantCulture) + "N";
        }
    }

    /// <summary>A length, kept in meters and shown in the unit it was last converted to.</summary>
    public class Distance
    {
        private double meters;
        private double metersPerUnit = 1;
        private string unit = "m";

        public Distance(double meters) { this.meters = meters; }

        private Distance In(double metersPerUnit, string unit)
        {
            Distance d = new Distance(meters);
            d.metersPerUnit = metersPerUnit;
            d.unit = unit;
            return d;
        }

        public double Value { get { return meters / metersPerUnit; } }
        public Distance ToFeet() { return In(0.3048, "ft"); }
        public Distance ToMeters() { return In(1, "m"); }
        public Distance ToKilometers() { return In(1000, "km"); }
        public Distance ToStatuteMiles() { return In(1609.344, "mi"); }
        public Distance ToNauticalMiles() { return In(1852, "nm"); }
        public override string ToString() { return Value.ToString("0.##") + " " + unit; }
    }

    /// <summary>Positions in order, sorted with a non-generic comparer as the builder's is.</summary>
    public class PositionCollection : ArrayList
    {
        public new Position this[int index] { get { return (Position)base[index]; } }
        public Position First { get { return this[0]; } }
        public Position Last { get { return this[Count - 1]; } }

        /// <summary>The sum of the great-circle legs from each position to the next.</summary>
        public Distance TotalDistance
        {
            get
            {
                double meters = 0;
                for (int i = 1; i < Count; i++)
                    meters += this[i - 1].DistanceTo(this[i]).Value;
                return new Distance(meters);
            }
        }
    }
}
