using System;

namespace ZonesFramework
{
	/// <summary>
	/// A point on the earth: latitude, longitude and altitude, with an optional name. A class, not
	/// a struct, so callers can set a coordinate through a property such as
	/// Cartridge.StartingLocation. (360, 360, 360) means "no location" throughout, as the engine's
	/// INVALID_ZONEPOINT; a new point starts at (0, 0, 0).
	/// </summary>
	[Serializable]
	public class ZonePoint
	{
		private double latitude;
		private double longitude;
		private double altitude;
		private string name;

		public ZonePoint()
		{
		}

		public ZonePoint(double latitude, double longitude)
		{
			this.latitude = latitude;
			this.longitude = longitude;
		}

		public ZonePoint(double latitude, double longitude, double altitude)
		{
			this.latitude = latitude;
			this.longitude = longitude;
			this.altitude = altitude;
		}

		public double Latitude
		{
			get { return latitude; }
			set { latitude = value; }
		}

		public double Longitude
		{
			get { return longitude; }
			set { longitude = value; }
		}

		public double Altitude
		{
			get { return altitude; }
			set { altitude = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// True only for the "no location" point, all three coordinates 360.
		/// </summary>
		public bool InvalidZonePoint
		{
			get { return latitude == 360 && longitude == 360 && altitude == 360; }
		}
	}
}
