/*
 * Holds a latitude/longitude pair and event arguments that carry either a position or the previous
 * and new zoom levels to handlers.
 */
using System;

namespace Jalletra {
	#region public classes

	public class Coordinate {
		public double Latitude;
		public double Longitude;

		/// <summary>
		/// The default is latitude 0, longitude 0, not a separate "unset" value.
		/// </summary>
		public Coordinate() {
			Latitude = 0;
			Longitude = 0;
		}

		public Coordinate(double lat, double lon) {
			Latitude = lat;
			Longitude = lon;
		}
	}

	public class PositionReceivedArgs : EventArgs {
		public Coordinate Position;

		public PositionReceivedArgs() {
			Position = new Coordinate();
		}

		public PositionReceivedArgs(double lat, double lon) {
			Position = new Coordinate(lat, lon);
		}

		/// <summary>
		/// Keeps the caller's Coordinate reference, so later changes to it show through Position.
		/// </summary>
		public PositionReceivedArgs(Coordinate c) {
			this.Position = c;
		}
	}

	public class ZoomChangedArgs : EventArgs {
		public int PreviousLevel;
		public int NewLevel;

		public ZoomChangedArgs() {
			PreviousLevel = 0;
			NewLevel = 0;
		}

		public ZoomChangedArgs(int prev, int current) {
			PreviousLevel = prev;
			NewLevel = current;
		}
	}

	#endregion
}
