using System;

namespace ZonesFramework
{
	/// <summary>
	/// Summary description for GUID.
	/// </summary>
	public class ZGuid
	{
		public ZGuid()
		{
		}

        /// <summary>
        /// Returns a new random Guid from System.Guid.NewGuid.
        /// </summary>
        public static System.Guid NewGuid()
        {
            System.Guid _guid;

            _guid = System.Guid.NewGuid();

            return _guid;
        }
	}
}
