/*
 * Models an input prompt as a ZObject that stores prompt text, an InputTypes value, a variable
 * Guid in InputVariableId and a list of choices. PropertyValues joins the common ZProperties names
 * with this type's own Properties names into one array. GetInput hands the work to the inherited
 * ProcessEvent under the name OnGetInput. That name matches both the Events member and the
 * declared event.
 */
using System;
using System.Collections;
using System.ComponentModel;

using static ZonesFramework.Enums;

namespace ZonesFramework
{
	[Serializable]
	public class ZInput : ZObject
	{
		public enum Properties
		{
			// Common event properties
			Heading,
			Description,
			InputType,
			InputVariable
		}

		public enum Actions
		{
			[Description("Get input from the player using a message box.")]
			GetInput
		}
        public enum Events
        {
            OnGetInput
        }

		//=====================================================
		public static Array PropertyValues()
		{
			// The ZProperties names come first in the result. For example, with N of them, this
			// type's four names, Heading through InputVariable, land at indexes N through N+3.
			string[] zObjVals = Data.GetNames(typeof(ZProperties));
			string[] candyCaneVals = Data.GetNames(typeof(Properties));

			string[] argVals = new string[zObjVals.Length + candyCaneVals.Length];
			Array.Copy(zObjVals, 0, argVals, 0, zObjVals.Length);
			Array.Copy(candyCaneVals, 0, argVals, zObjVals.Length, candyCaneVals.Length);

			return argVals;
		}
		//=====================================================

		private string text;
		private InputTypes inputType;
		/// <summary>
		/// Guid.Empty until assigned.
		/// </summary>
		private Guid inputVariableId;
		private ArrayList choices;

		//=====================================================
		public string Text
		{
			get
			{
				return text;
			}
			set
			{
				text = value;
			}
		}
		//=====================================================

		//=====================================================
		public InputTypes InputType
		{
			get
			{
				return inputType;
			}
			set
			{
				inputType = value;
			}
		}
		//=====================================================

		//=====================================================
		public Guid InputVariableId
		{
			get
			{
				return inputVariableId;
			}
			set
			{
				inputVariableId = value;
			}
		}
		//=====================================================

		//=====================================================
		public ArrayList Choices
		{
			get
			{
				return choices;
			}
			set
			{
				choices = value;
			}
		}
		//=====================================================

		public event ZObject.ZObjectEventHandler OnGetInput;

		//=====================================================
		public ZInput()
		{
			// Each constructor creates Choices, so it is not null right after construction, though
			// the setter can replace it.
			choices = new ArrayList();
		}
		//=====================================================

		//=====================================================
		public ZInput(String name)
			: base(name)
		{
			choices = new ArrayList();
		}
		//=====================================================

		//=====================================================
		public ZInput(String name, String description)
			: base(name, description)
		{
			choices = new ArrayList();
		}
		//=====================================================

		//=====================================================
        public void GetInput(ZObject obj, QueueEntry qe)
        {
            // The obj argument is not used; only the event name and the QueueEntry go to
            // ProcessEvent.
            ProcessEvent("OnGetInput", qe);
        }
		//=====================================================
	}
}
