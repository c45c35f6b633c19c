/*
 * Holds a single value as an object in Data, starting as an empty string. Set and SetFlag store
 * any int, string or bool; Increment and Decrement do arithmetic only when Type is Number. Each
 * mutator stores first, then raises its helper event with the caller's object, then runs the
 * script through ProcessEvent under the matching event name.
 */
using System;
using System.ComponentModel;

namespace ZonesFramework
{
	/// <summary>
	/// Summary description for ZVariable.
	/// </summary>
	[Serializable()]
	public class ZVariable : ZObject, IZVariable
	{
		#region " Variables "

		private Enums.VariableTypes type;
		/// <summary>
		/// Depending on the last mutator this holds a string, an int or a bool.
		/// </summary>
		private object data;

		public ZonesFramework.Enums.VariableTypes Type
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
		
		public object Data
		{
			get
			{
				return this.data;
			}
			set
			{
				this.data = value;
			}
		}
		
		#endregion

        #region " Custom Events "

		public event ZObjectEventHandler OnValueSet;
		public event ZObjectEventHandler OnIncrement;
		public event ZObjectEventHandler OnDecrement;
		public event ZObjectEventHandler OnFlagSet;

		/// <summary>
		/// ProcessEvent is called with strings that match these names.
		/// </summary>
		public enum Events
		{
			OnValueSet = 0,
			OnFlagSet = 1,
			OnIncrement = 2,
			OnDecrement = 3
		}
		
		#endregion

        #region " Constructors "

		public ZVariable() : base()
		{
			data = "";
		}
		public ZVariable(string name) : base (name)
		{
			data = "";
		}
		public ZVariable(string name, string description) : base(name, description)
		{
			data = "";
		}

		#endregion


		/// <summary>
		/// The value is stored before the helper event fires, so handlers see the new value; the
		/// script runs last.
		/// </summary>
		public void Set(ZObject obj, int data, QueueEntry qe)
		{ 
			this.data = data;

			// Fire helper event
			if (OnValueSet != null) 
			{ 
				OnValueSet(obj);
			}

			// Process script
			ProcessEvent("OnValueSet", qe);
		}
		
		public void Set(ZObject obj, string data, QueueEntry qe)
		{ 
			this.data = data;

			// Fire helper event
			if (OnValueSet != null) 
			{ 
				OnValueSet(obj);
			}

			// Process script
			ProcessEvent("OnValueSet", qe);
		}
		
		/// <summary>
		/// With Data "5" and data 3, Convert.ToInt32 gives 5 and 8 is stored as an int. Data that
		/// cannot be converted, such as the initial empty string, makes Convert.ToInt32 throw
		/// before anything changes. For a non-Number type nothing is stored and no helper fires,
		/// but the OnIncrement script still runs.
		/// </summary>
		public void Increment(ZObject obj, int data, QueueEntry qe)
		{ 
			if (type == Enums.VariableTypes.Number)
			{ 
				// Convert data to a int
				int intData = Convert.ToInt32(this.data);
				intData = intData + (int)data;
				this.data = intData;

				// Fire helper event
				if (OnIncrement != null) 
				{ 
					OnIncrement(obj);
				}
			}

			// Process script
			ProcessEvent("OnIncrement", qe);
		}
		
		/// <summary>
		/// Mirrors Increment: Data 10 with data 4 stores 6. A non-Number type still runs the
		/// OnDecrement script.
		/// </summary>
		public void Decrement(ZObject obj, int data, QueueEntry qe)
		{ 
			if (type == Enums.VariableTypes.Number)
			{ 
				// Convert data to a int
				int intData = Convert.ToInt32(this.data);
				intData = intData - (int)data;
				this.data = intData;

				// Fire helper event
				if (OnDecrement != null) 
				{ 
					OnDecrement(obj);
				}
			}

			// Process script
			ProcessEvent("OnDecrement", qe);
		}
		
		public void SetFlag(ZObject obj, bool data, QueueEntry qe)
		{ 
			// Set data
			this.data = data;

			// Fire helper event
			if (OnFlagSet != null) 
			{ 
				OnFlagSet(obj);
			}

			// Process script
			ProcessEvent("OnFlagSet", qe);
		}
	
		/// <summary>
		/// Returns the ZObject property names followed by Type and Data, in that order.
		/// </summary>
		public static Array PropertyValues()
		{ 
			string[] zObjectProperties = ZonesFramework.Data.GetNames(typeof(ZObject.ZProperties));
			string[] evqProperties = ZonesFramework.Data.GetNames(typeof(ZVariable.Properties));
			string[] allProperties = new string[zObjectProperties.Length + evqProperties.Length];
			
			Array.Copy(zObjectProperties, 0, allProperties, 0, zObjectProperties.Length);
			Array.Copy(evqProperties, 0, allProperties, zObjectProperties.Length, evqProperties.Length);
			return allProperties;
		}

		public enum Properties
		{
			Type,
			Data
		}

        #region " Actions "

		public enum Actions
		{ 
			[Description("Set a variable's data property.")]
			Set,
			[Description("Set a flag's data property.")]
			SetFlag,
			[Description("Increment a variable.")]
			Increment,
			[Description("Decrement a variable.")]
			Decrement
		}
		
		#endregion
    
	}
}
