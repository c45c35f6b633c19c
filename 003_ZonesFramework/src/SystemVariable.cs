/*
 * A ZVariable with no members of its own; the named constructors set Data to an empty string, and
 * the parameterless one keeps what ZVariable's constructor set.
 */
using System;

namespace ZonesFramework
{
	/// <summary>
	/// Summary description for SystemVariable.
	/// </summary>
	[System.Serializable]
	public class SystemVariable : ZVariable
	{
		#region " Constructors "

		public SystemVariable() : base()
		{ 
		}

		public SystemVariable(string name) : base(name)
		{ 
			Data = "";
		}
		public SystemVariable(string name, string description) : base(name, description)
		{ 
			Data = "";
		}

		#endregion
	}
}
