/*
 * Represents a message shown to the player as a ZObject that carries message text, an array of
 * button labels, and a Lua script with a separate header. The parameterless constructor assigns a
 * new Id and a new ConditionCollection. The name constructor chains to it before setting Name.
 */
using System;

namespace ZonesFramework
{
	/// <summary>
	/// Zone message box, used to show player information
	/// </summary>
	[Serializable]
	public class ZMessageBox : ZObject
	{
		#region Property Fields

		/// <summary>
		/// The array reference is stored as given and is null until assigned.
		/// </summary>
		private string[] m_buttons;
		private string m_messageText;
		private string m_luascriptHeader;
		private string m_luascript;

        #endregion Property Fields

        //===================================================================================
		#region Property Methods

		public string[] Buttons
		{
			get
			{
				return m_buttons;
			}
			set
			{
				m_buttons = value;
			}
		}

		public string MessageText
		{
			get
			{
				return m_messageText;
			}
			set
			{
				m_messageText = value;
			}
		}

		public string LuaScriptHeader
		{
			get
			{
				return m_luascriptHeader;
			}
			set
			{
				m_luascriptHeader = value;
			}
		}

		public string LuaScript
		{
			get
			{
				return m_luascript;
			}
			set
			{
				m_luascript = value;
			}
		}        

		#endregion Property Methods
		//===================================================================================

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public ZMessageBox() : base() 
		{
			Id = Guid.NewGuid();
            Conditions = new ConditionCollection();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public ZMessageBox( string name ) : this()
		{
			// Runs after this() has set Id and Conditions, so named instances get both as well.
			Name = name;
		}

		#endregion Constructors

	}
}
