using System;
using System.Collections.Generic;

namespace ZonesAuthor.template20 {
	/// <summary>
	/// An event in a Wherigo. Conditions are evaluated, and Actions are taken
	/// Mostly events are OnClick, Touched, OnEnter, OnExit, OnStart, etc
	/// </summary>
	public class wigEvent {
		string m_name;
		string m_objectName;
		List<wigConditions> m_wigConditions;
		string m_luaScript;
		wigCartEvents.EventTypes m_eventType;
		int m_callbackkey;

		#region properties

		/// <summary>
		/// The name of the Event
		/// </summary>
		public string Name {
			get { return m_name; }
			set { m_name = value; }
		}

		/// <summary>
		/// The object this event applies to
		/// </summary>
		public string ObjectName {
			get { return m_objectName; }
			set { m_objectName = value; }
		}

		/// <summary>
		/// It is possible to have more than one condition associated with an event, these are them
		/// </summary>
		public List<wigConditions> WigConditions {
			get { return m_wigConditions; }
			set { m_wigConditions = value; }
		}

		/// <summary>
		/// If there is a LuaScript provided as  part of a generated template
		/// </summary>
		public string LuaScript {
			get { return m_luaScript; }
			set { m_luaScript = value; }
		}

		/// <summary>
		/// Gets and sets the event type, an Enum, see wigCartEvents
		/// </summary>
		public wigCartEvents.EventTypes EventType {
			get { return m_eventType; }
			set { m_eventType = value; }
		}

		/// <summary>
		/// The method in sql to call back when the user has clicked to run this event
		/// </summary>
		public int Callbackkey {
			get { return m_callbackkey; }
			set { m_callbackkey = value; }
		}
		#endregion

		/// <summary>
		/// Constructor, initalizes the wigConditions list
		/// </summary>
		public wigEvent() {
			// The list is created up front so conditions can be added at once. EventType starts as
			// WigEvent and stays that way unless a caller changes it.
			WigConditions = new List<wigConditions> ();
			m_eventType = wigCartEvents.EventTypes.WigEvent;
		}
	}
}
