/*
 * Models a character as a ZObject with gender, type, starting zone and a list of commands, and
 * gives it three script entry points: Talk, CustomCommand and CustomCommandWith. Each entry point
 * asks ConditionsExist whether this object handles the event name, runs ProcessEvent if it does,
 * and otherwise raises the static OnNoScript so a message can be posted, skipped for reciprocal
 * queue entries. An instance helper event then fires on most paths. Clone returns a copy with a
 * new Id and its own command objects.
 */
using System;
using System.Xml.Schema;
using System.Collections;
using System.ComponentModel;

namespace ZonesFramework
{
	/// <summary>
	/// Summary description for Character.
	/// </summary>
	[Serializable()]
	public class Character : ZObject, ICharacter
	{
		#region " Constructors "

		/// <summary>
		/// Each constructor creates the command list, so ZCommands starts out non-null; the setter
		/// can still replace it with null.
		/// </summary>
		public Character() : base()
		{
			// Initializes Collections
			arrCommands = new System.Collections.ArrayList();
		}
		public Character(string name) : base (name)
		{ 
			// Initializes Collections
			arrCommands = new System.Collections.ArrayList();
		}
		public Character(string name, string description) : base(name, description)
		{ 
			// Initializes Collections
			arrCommands = new System.Collections.ArrayList();
		}

		#endregion

		#region " Variables "

		private Enums.Gender gender;
		private Enums.CharacterTypes type;
		private System.Guid startingZoneId;

		// Custom Commands
		private System.Collections.ArrayList arrZCommands;
		private System.Collections.ArrayList arrCommands;

		/// <summary>
		/// These names are appended after ZObject.ZProperties by PropertyValues.
		/// </summary>
		public enum Properties
		{ 
			Gender,
			Type
		}

		public ZonesFramework.Enums.Gender Gender
		{
			get
			{
				return this.gender;
			}
			set
			{
				this.gender = value;
			}
		}
		public ZonesFramework.Enums.CharacterTypes Type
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

		public Guid StartingZoneId
		{
			get
			{
				return startingZoneId;
			}
			set
			{
				startingZoneId = value;
			}
		}
		
		public System.Collections.ArrayList ZCommands
		{
			get
			{
				return arrCommands;
			}
			set
			{
				arrCommands = value;
			}
		}

		/// <summary>
		/// Concatenates the ZObject property names with Character's two. If ZProperties had 3
		/// names, the result would hold 5, with Gender at index 3 and Type at index 4.
		/// </summary>
		public static Array PropertyValues()
		{ 
			string[] zObjectProperties = Data.GetNames(typeof(ZObject.ZProperties));
			string[] characterProperties = Data.GetNames(typeof(Character.Properties));
			string[] allProperties = new string[zObjectProperties.Length + characterProperties.Length];
			
			Array.Copy(zObjectProperties, 0, allProperties, 0, zObjectProperties.Length);
			Array.Copy(characterProperties, 0, allProperties, zObjectProperties.Length, characterProperties.Length);
			return allProperties;
		}
		
		#endregion

		#region " Custom Events "

		public delegate void UnableEventHandler(ZObject sourceObj, ZObject targetObj, Events eventName, string msg);
		public delegate void CustomCommandEventHandler(ZObject sourceObj, ZObject targetObj, string keyword);
		public delegate void CustomCommandWithEventHandler(ZObject sourceObj, ZObject targetObj, string keyword, object parm);

		// Custom Events!
		public event ZObjectEventHandler OnTalk;
		public event ZObjectEventHandler OnAsk;
		public event CustomCommandEventHandler OnCustomCommand;
		public event CustomCommandWithEventHandler OnCustomCommandWith;

		/// <summary>
		/// Static, so one subscriber receives the failures of every Character.
		/// </summary>
		public static event UnableEventHandler OnNoScript;
		
		public enum Events
		{
			OnTalk,
			OnCommand,
			OnCommandWith
		}

		#region " Actions "

		public enum Actions
		{ 
			[Description("Talk to the Character.")]
			Talk
		}
		
		#endregion
		
		#endregion

		/// <summary>
		/// The OnTalk helper fires whether or not a script ran; the OnNoScript message is
		/// suppressed when qe.Reciprocal is set.
		/// </summary>
		public void Talk(ZObject zObject, QueueEntry qe)
		{ 

            // Does the event exist on the object?
			if (ConditionsExist("OnTalk", this) == true)
			{ 
                // Process the event as if this object initiated it
				ProcessEvent("OnTalk", qe);
			}
			else
			{ 
				// Tell ZEngine to post a message
				if (OnNoScript != null && !qe.Reciprocal) 
				{ 
					OnNoScript(this, zObject, Events.OnTalk, "You can't talk to this character.");
				}
			}

			// Fire helper event
			if (OnTalk != null) 
			{ 
				OnTalk(zObject);
			}
		}

		/// <summary>
		/// When conditions exist but ProcessEvent returns false, OnNoScript fires even for
		/// reciprocal entries and the method returns false. When no conditions exist, the method
		/// falls through to the helper event only if there is no OnNoScript handler or the entry is
		/// reciprocal.
		/// </summary>
		public bool CustomCommand(ZObject obj, QueueEntry qe)
		{ 
			bool rtnVal = false;

			// Does the command exist?
			if (ConditionsExist(qe.CustomEventName, this) == true)
			{ 
				// Does the event exist?
                if (ProcessEvent(qe.CustomEventName, qe) == true)
				{ 
					rtnVal = true;
				}
				else
				{ 
					if (OnNoScript != null)
					{ 
						OnNoScript(this, obj, Events.OnCommand, "Nothing Happens");
					}
					rtnVal = false;
				}
			}
			else
			{ 
                // Tell ZEngine to post a message
                if (OnNoScript != null && !qe.Reciprocal)
                { 
                    OnNoScript(this, obj, Events.OnCommand, "Nothing Happens");
                    // This early return skips the OnCustomCommand helper event.
                    return false;
                }
			}


			// Fire helper event
			if (OnCustomCommand != null) 
			{ 
				OnCustomCommand(this, obj, qe.CustomEventName);
			}

			return rtnVal;
		}

		/// <summary>
		/// Unlike CustomCommand, a false ProcessEvent result raises no OnNoScript here, and the
		/// OnCustomCommandWith helper fires on every path.
		/// </summary>
		public bool CustomCommandWith(ZObject obj, QueueEntry qe)
		{
			bool rtnVal = false;

			// Does the command exist?
			if (ConditionsExist(qe.CustomEventName, this) == true)
			{
				// Does the event exist?
                if (ProcessEvent(qe.CustomEventName, qe) == true)
				{
					rtnVal = true;
				}
			}
			else
			{ 
				// Tell ZEngine to post a message
				if (OnNoScript != null && !qe.Reciprocal) 
				{ 
					OnNoScript(this, obj, Events.OnCommandWith, "Nothing happens.");
					rtnVal = false;
				}
			}

			// Fire helper event
			if (OnCustomCommandWith != null) 
			{ 
				OnCustomCommandWith(this, obj, qe.CustomEventName, qe.Parameter);
			}
			
			return rtnVal;
		}

		/// <summary>
		/// MemberwiseClone copies references, including event subscribers and the command list. The
		/// list is therefore rebuilt from new ZCommand objects, so changes to the clone's commands
		/// leave the original's alone.
		/// </summary>
		public override ZonesFramework.ZObject Clone()
		{
			Character newCharacter = this.MemberwiseClone() as Character;
			// Give it a new Id
			newCharacter.Id = Guid.NewGuid();
			
			// Must clone each command too
			if (this.arrCommands != null)
			{ 
				newCharacter.ZCommands = new ArrayList();
				ZCommand newCommand;
				foreach (ZCommand cmd in this.ZCommands)
				{ 
					newCommand = new ZCommand(cmd.Text);
					newCommand.CmdWith = cmd.CmdWith;
					newCommand.Custom = cmd.Custom;
					newCommand.Enabled = cmd.Enabled;
					newCommand.WorksWithAll = cmd.WorksWithAll;
					newCommand.WorksWithList = cmd.WorksWithList;
					newCharacter.ZCommands.Add(newCommand);
				}
			}

			return (ZObject)newCharacter;
		}
    
	}
}
