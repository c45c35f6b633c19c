using System;
using System.Collections;
using System.ComponentModel;

namespace ZonesFramework
{
	/// <summary>
	/// A thing the player can find, hold, open or lock. Built like Character: every constructor
	/// creates the command list, so ZCommands is never null on a fresh instance.
	/// </summary>
	[Serializable()]
	public class Item : ZObject, IItem
	{
		#region " Constructors "

		public Item() : base()
		{
			arrCommands = new ArrayList();
		}
		public Item(string name) : base(name)
		{
			arrCommands = new ArrayList();
		}
		public Item(string name, string description) : base(name, description)
		{
			arrCommands = new ArrayList();
		}

		#endregion

		#region " Variables "

		private Enums.ItemTypes type;
		private Enums.ItemRepresentation representation;
		private Enums.ItemState state;
		private Enums.ItemStatus status;
		private Enums.ItemOpenStates openState;
		private bool locked;
		private bool opened;
		private int usedCount;
		private int usedWithCount;

		// Custom Commands
		private ArrayList arrCommands;

		/// <summary>
		/// The names a script may set; each is a public property below.
		/// </summary>
		public enum Properties
		{
			Type,
			Representation,
			State,
			Status,
			OpenState
		}

		public Enums.ItemTypes Type
		{
			get { return type; }
			set { type = value; }
		}
		public Enums.ItemRepresentation Representation
		{
			get { return representation; }
			set { representation = value; }
		}
		public Enums.ItemState State
		{
			get { return state; }
			set { state = value; }
		}
		public Enums.ItemStatus Status
		{
			get { return status; }
			set { status = value; }
		}
		public Enums.ItemOpenStates OpenState
		{
			get { return openState; }
			set { openState = value; }
		}
		public bool Locked
		{
			get { return locked; }
			set { locked = value; }
		}
		public bool Opened
		{
			get { return opened; }
			set { opened = value; }
		}

		/// <summary>
		/// Raised by ZObject.Use and UseWith when a script ran.
		/// </summary>
		public int UsedCount
		{
			get { return usedCount; }
			set { usedCount = value; }
		}
		public int UsedWithCount
		{
			get { return usedWithCount; }
			set { usedWithCount = value; }
		}

		public ArrayList ZCommands
		{
			get { return arrCommands; }
			set { arrCommands = value; }
		}

		public static Array PropertyValues()
		{
			string[] zObjectProperties = Data.GetNames(typeof(ZObject.ZProperties));
			string[] itemProperties = Data.GetNames(typeof(Item.Properties));
			string[] allProperties = new string[zObjectProperties.Length + itemProperties.Length];

			Array.Copy(zObjectProperties, 0, allProperties, 0, zObjectProperties.Length);
			Array.Copy(itemProperties, 0, allProperties, zObjectProperties.Length, itemProperties.Length);
			return allProperties;
		}

		#endregion

		#region " Custom Events "

		public delegate void UnableEventHandler(ZObject sourceObj, ZObject targetObj, Events eventName, string msg);

		public event ZObjectEventHandler OnDrop;
		public event ZObjectEventHandler OnOpen;
		public event ZObjectEventHandler OnClose;
		public event ZObjectEventHandler OnLock;
		public event ZObjectEventHandler OnUnlock;

		/// <summary>
		/// Static, so one handler receives the no-script message for every Item.
		/// </summary>
		public static event UnableEventHandler OnNoScript;

		public enum Events
		{
			OnDrop,
			OnOpen,
			OnClose,
			OnLock,
			OnUnlock
		}

		#region " Actions "

		public enum Actions
		{
			[Description("Drop the Item.")]
			Drop,
			[Description("Open the Item.")]
			Open,
			[Description("Close the Item.")]
			Close,
			[Description("Lock the Item.")]
			Lock,
			[Description("Unlock the Item.")]
			Unlock
		}

		#endregion

		#endregion

		public bool Drop(ZObject obj, QueueEntry qe) { return ItemAction(Events.OnDrop, OnDrop, obj, qe); }
		public bool Open(ZObject obj, QueueEntry qe) { return ItemAction(Events.OnOpen, OnOpen, obj, qe); }
		public bool Close(ZObject obj, QueueEntry qe) { return ItemAction(Events.OnClose, OnClose, obj, qe); }
		public bool Lock(ZObject obj, QueueEntry qe) { return ItemAction(Events.OnLock, OnLock, obj, qe); }
		public bool Unlock(ZObject obj, QueueEntry qe) { return ItemAction(Events.OnUnlock, OnUnlock, obj, qe); }

		/// <summary>
		/// As Character.Talk: the item's script for the event runs when it has one; else the
		/// refusal ("You can't drop this item.") goes out unless the entry is reciprocal. The
		/// helper event fires either way. True only when the script ran.
		/// </summary>
		private bool ItemAction(Events eventName, ZObjectEventHandler helperEvent, ZObject obj, QueueEntry qe)
		{
			bool rtnVal = false;

			// Does the event exist on the object?
			if (ConditionsExist(eventName.ToString(), this) == true)
			{
				rtnVal = ProcessEvent(eventName.ToString(), qe);
			}
			else
			{
				// Tell ZEngine to post a message
				if (OnNoScript != null && !qe.Reciprocal)
				{
					OnNoScript(this, obj, eventName, "You can't " + eventName.ToString().Substring(2).ToLower() + " this item.");
				}
			}

			// Fire helper event
			if (helperEvent != null)
			{
				helperEvent(obj);
			}

			return rtnVal;
		}
	}
}
