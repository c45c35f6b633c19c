namespace ZonesFramework
{
	/// <summary>
	/// Names shared with the builder.
	/// </summary>
	public class Globals
	{
		/// <summary>
		/// ZObject type names as the builder's object pickers take them (uObjectIdPicker).
		/// </summary>
		public class AllZObjectTypes
		{
			public const string ZVariable = "ZVariable";
		}
	}
}
