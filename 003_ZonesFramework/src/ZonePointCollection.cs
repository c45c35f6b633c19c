using System;
using System.Collections.Generic;

namespace ZonesFramework
{
	/// <summary>
	/// The vertices of a zone in drawing order. Points have no Id, so unlike the other collections
	/// there is no table beside the list and a point may stand twice.
	/// </summary>
	[Serializable]
	public class ZonePointCollection : List<ZonePoint>
	{
	}
}
