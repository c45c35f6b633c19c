// Stand-in for the StormSource.Gps GPS math library, which can't be had: only the types and members the builder
// calls, computed for real. A position's latitude and longitude give their minutes and seconds without sign, as
// the builder prints the hemisphere apart.
using System;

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
    }

    public class Latitude : Angle { public Latitude(double decimalDegrees) : base(decimalDegrees) { } }
    public class Longitude : Angle { public Longitude(double decimalDegrees) : base(decimalDegrees) { } }

    public class Position
    {
        public Latitude Latitude;
        public Longitude Longitude;

        public Position(double latitude, double longitude)
        {
            Latitude = new Latitude(latitude);
            Longitude = new Longitude(longitude);
        }
    }
}
