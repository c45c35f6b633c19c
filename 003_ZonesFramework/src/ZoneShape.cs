/*
 * Holds a zone's type, dimension and distance unit as three enum values. The constructors fill the
 * first one, two or all three, and any value not passed keeps its enum default.
 */
using System;

namespace ZonesFramework
{
	/// <summary>
	/// Summary description for ZoneShape.
	/// </summary>
	[Serializable()]
	public class ZoneShape
	{
		private Enums.ZoneTypes type;
		private Enums.DimensionTypes dimension;
		private Enums.DistanceUom distanceUom;
		
		public ZonesFramework.Enums.ZoneTypes Type
		{
			get
			{
				return this.type;
			}
			set
			{
				this.type = value;
			}
		}
		public ZonesFramework.Enums.DimensionTypes Dimension
		{
			get
			{
				return this.dimension;
			}
			set
			{
				this.dimension = value;
			}
		}
		public ZonesFramework.Enums.DistanceUom DistanceUom
		{
			get
			{
				return this.distanceUom;
			}
			set
			{
				this.distanceUom = value;
			}
		}
		
		public ZoneShape()
		{
		}
		public ZoneShape(Enums.ZoneTypes type)
		{
			this.type = type;
		}
		public ZoneShape(Enums.ZoneTypes type, Enums.DimensionTypes dimension)
		{
			this.type = type;
			this.dimension = dimension;
		}
		/// <summary>
		/// The settable properties let a shape built with fewer arguments be completed later.
		/// </summary>
		public ZoneShape(Enums.ZoneTypes type, Enums.DimensionTypes dimension, Enums.DistanceUom distanceUom)
		{
			this.type = type;
			this.dimension = dimension;
			this.distanceUom = distanceUom;
		}
	}
}
