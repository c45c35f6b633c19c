// Stand-in for the GeoFramework GPS library, which can't be had: only the types and members the Player names.
// The Player never starts its GPS (its NmeaInterpreter stays null), so nothing here reads a device.
using System;

namespace GeoFramework
{
    public struct Latitude { public double DecimalDegrees; }
    public struct Longitude { public double DecimalDegrees; }
    public struct Azimuth { public double DecimalDegrees; }

    public struct Position
    {
        public Latitude Latitude;
        public Longitude Longitude;
    }

    /// <summary>A distance in meters.</summary>
    public struct Distance
    {
        public double Value;
        public Distance ToFeet() { Distance d; d.Value = Value * 3.2808399; return d; }
    }

    public struct DilutionOfPrecision
    {
        public double Value;
        /// <summary>The dilution times the receiver's typical precision of 6 meters.</summary>
        public Distance GetEstimatedError() { Distance d; d.Value = Value * 6; return d; }
    }

    public class CancelableEventArgs : EventArgs { public bool Canceled; }
}

namespace GeoFramework.Gps
{
    public enum ExecutionState { Stopped, Running }

    public class PositionEventArgs : EventArgs { public Position Position; }
    public class DilutionOfPrecisionEventArgs : EventArgs { public DilutionOfPrecision DilutionOfPrecision; }
    public class SatelliteEventArgs : EventArgs { }
    public class AzimuthEventArgs : EventArgs { public Azimuth Azimuth; }
}

namespace GeoFramework.Gps.Nmea
{
    /// <summary>Reads NMEA sentences from a GPS device; there is none here, so it stays stopped.</summary>
    public class NmeaInterpreter
    {
        public ExecutionState State = ExecutionState.Stopped;
        public Distance Altitude;
        public DilutionOfPrecision HorizontalDilutionOfPrecision;

        public void Stop() { State = ExecutionState.Stopped; }
    }
}
