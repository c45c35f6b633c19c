using System;
using System.Collections;

namespace ZonesFramework
{
	/// <summary>
	/// Orders ZMediaObjectCollection.ZSizeStruct entries by image size: by area, or by width alone
	/// when widthOnly is set; smallest first when ascending, largest first otherwise.
	/// </summary>
	public class ZMediaObjectSizeComparer : IComparer
	{
		private bool widthOnly;
		private bool ascending;

		public ZMediaObjectSizeComparer(bool widthOnly, bool ascending)
		{
			this.widthOnly = widthOnly;
			this.ascending = ascending;
		}

		public int Compare(object x, object y)
		{
			System.Drawing.Size a = ((ZMediaObjectCollection.ZSizeStruct) x).size;
			System.Drawing.Size b = ((ZMediaObjectCollection.ZSizeStruct) y).size;
			int result = widthOnly ? a.Width.CompareTo(b.Width) : (a.Width * a.Height).CompareTo(b.Width * b.Height);
			return ascending ? result : -result;
		}
	}
}
