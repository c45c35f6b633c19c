/*
 * Forms the abstract base class for game objects. It holds identity, text, visibility, location,
 * an inventory of ids and a list of script conditions, and turns actions into queued script work.
 * Each action method calls ProcessEvent with an event name. ProcessEvent picks the conditions with
 * that name whose target name matches this object, asks the static OnQueueEvaluate handler to
 * judge each one, and adds the true or false action list to EventQueue.Instance. When no condition
 * of that name exists, several actions raise the static OnNoScript event with a fallback message
 * instead. Instance events fire after the scripts are queued.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using ZonesFramework.LuaClasses;

namespace ZonesFramework
{
	[Serializable]
	public abstract class ZObject : IZObject, ICloneable
	{
		#region Class Constructors
		/// <summary>
		/// Each constructor sets up the same empty collections, a new ZonePoint and Visible true.
		/// The parameterless and string-only overloads draw a fresh id from ZGuid.NewGuid, while
		/// the Guid overloads keep the id given, so two objects built from one Guid share an Id.
		/// </summary>
		public ZObject() 
		{
			id = ZGuid.NewGuid();
			inventory = new ArrayList(); 
			conditions = new ConditionCollection();
			visible = true;
			objectLocation = new ZonePoint();
			lEvents = new List<LEvent>();
		}

		public ZObject(Guid id) 
		{
			this.id = id;
			inventory = new ArrayList(); 
			conditions = new ConditionCollection();
			visible = true;
			objectLocation = new ZonePoint();
			lEvents = new List<LEvent>();
		}

		public ZObject(Guid id, string name) 
		{
			this.id = id;
			this.name = name;
			inventory = new ArrayList();
			conditions = new ConditionCollection();
			visible = true;
			objectLocation = new ZonePoint();
			lEvents = new List<LEvent>();
		}

        public ZObject(Guid id, string name, string description)
		{
			this.id = id;
			this.name = name;
			this.description = description;
			inventory = new ArrayList();
			conditions = new ConditionCollection();
			visible = true;
			objectLocation = new ZonePoint();
			lEvents = new List<LEvent>();
		}

        public ZObject(string name)
		{
			id = ZGuid.NewGuid();
			this.name = name;
			inventory = new ArrayList();
			conditions = new ConditionCollection();
			visible = true;
			objectLocation = new ZonePoint();
			lEvents = new List<LEvent>();
		}

        public ZObject(string name, string description)
		{
			id = ZGuid.NewGuid();
			this.name = name;
			this.description = description;
			inventory = new ArrayList();
			conditions = new ConditionCollection();
			visible = true;
			objectLocation = new ZonePoint();
			lEvents = new List<LEvent>();
		}

		#endregion

		#region Fields
		/// <summary>
		/// Static, so one handler list serves every ZObject. Only this handler decides whether a
		/// condition is true; with no subscriber, ProcessEvent treats every condition as false.
		/// </summary>
		static public event QueueEvaluateEventHandler OnQueueEvaluate;
		public event ZObjectEventHandler OnGive;
		public event ZObjectEventHandler OnTake;
		public event ZObjectEventHandler OnUse;
		public event ZObjectEventHandler OnUseWith;
		public event ZObjectEventHandler OnExamine;
		public event MoveEventHandler OnMove;
		public event ZObjectEventHandler OnRead;
        static public event ZObjectEventHandler OnAddInventory;
        static public event ZObjectEventHandler OnRemoveInventory;
        public event VisibleEventHandler OnObjectVisible;
		public event PropertySetEventHandler OnPropertySet;
        /// <summary>
        /// Also static: one subscriber receives the fallback messages for all objects when an
        /// action finds no condition for its event.
        /// </summary>
        static public event UnableEventHandler OnNoScript;

		private Guid id;
		private string name;
		private string description;
		private bool visible;
		private Guid mediaId;
		private Guid iconId;
		/// <summary>
		/// Holds object ids as Guid values, not the objects; GetInventoryItem resolves them through
		/// a Cartridge.
		/// </summary>
		private ArrayList inventory;
		private ConditionCollection conditions;
		private ZonePoint objectLocation;
		private string altText;
        private List<LEvent> lEvents;
		#endregion

		#region Properties
		public Guid Id 
		{
			get { return id; }
			set { id = value; }
		}

		public string Name 
		{
			get { return name; }
			set { name = value; }
		}
		public string Description 
		{
			get { return description; }
			set { description = value; }
		}
		public bool Visible 
		{
			get { return visible; }
			set { visible = value; }
		}
		public Guid MediaId 
		{
			get { return mediaId; }
			set { mediaId = value; }
		}
		public Guid IconId 
		{
			get { return iconId; }
			set { iconId = value; }
		}
		public ArrayList Inventory 
		{
			get { return inventory; }
			set { inventory = value; }
		}
		public ConditionCollection Conditions 
		{
			get { return conditions; }
			set { conditions = value; }
		}
        public List<LEvent> LEvents
        {
            get { return lEvents; }
            set { lEvents = value; }
        }
		public ZonePoint ObjectLocation 
		{
			get { return objectLocation; }
			set { objectLocation = value; }
        }
		public string AltText
		{
			get { return altText; }
			set { altText = value; }
        }
		#endregion

		#region Events

		#region  OnGive
		/// <summary>
		/// Returns true only when an OnGive condition exists and ProcessEvent matched at least one
		/// whose target has this object's name. Without any OnGive condition, an Item on a
		/// non-reciprocal entry raises OnNoScript with a refusal message, and other object types
		/// get no message. OnGive listeners fire in every case.
		/// </summary>
		public bool Give(ZObject obj, QueueEntry qe)
		{
		    var returnResult = false;
			if (ConditionsExist("OnGive", this))
			{
                if (ProcessEvent("OnGive", qe))
                    returnResult = true;
			}
		    else
		    {
		        if (this is Item && OnNoScript != null && !qe.Reciprocal)
		        {
		            OnNoScript(this, obj, ZEvents.OnGive, "You can't give this object away.");
		            returnResult = false;
		        }
		    }

		    if (OnGive != null)
		        OnGive(obj);

            return returnResult;
        }
		#endregion

		#region  OnTake
		/// <summary>
		/// Follows the same pattern as Give for the OnTake event, including the fallback message
		/// that only an Item raises.
		/// </summary>
		public bool Take(ZObject obj, QueueEntry qe)
		{
            bool returnResult = false;
            if (ConditionsExist("OnTake", this))
			{
                if (ProcessEvent("OnTake", qe))
                    returnResult = true;
			}
			else
			{
				if (this is Item && OnNoScript != null && !qe.Reciprocal)
				{
					OnNoScript(this, obj, ZEvents.OnTake, "You can't take this object.");
					returnResult = false;
				}
			}
			
			if (OnTake != null) 
				OnTake(obj);

			return returnResult;
		}
		#endregion

		#region  OnUseWith
		/// <summary>
		/// After a successful script match, counts the use on both sides: UsedWithCount on this
		/// object and UsedCount on the other, each only when that object is an Item. Unlike Give
		/// and Take, the fallback message goes out for any object type.
		/// </summary>
		public bool UseWith(ZObject obj, QueueEntry qe)
		{
			bool returnResult = false;
			if (ConditionsExist("OnUseWith", this))
			{
				if (ProcessEvent("OnUseWith", qe))
				{
					// Increment UsedWithCount property if this is an Item
					if (this is Item) 
						((Item)this).UsedWithCount++;
					// Increment UsedCount property if this is an Item and Used With
					if (obj is Item)
						((Item)obj).UsedCount++;

					returnResult = true;					
				}
			}
			else
			{
				if (OnNoScript != null && !qe.Reciprocal)
				{
					OnNoScript(this, obj, ZEvents.OnUseWith, "Nothing happens.");
					returnResult = false;
				}
			}
			
			if (OnUseWith != null) 
				OnUseWith(obj);

			return returnResult;
		}		
		#endregion

		#region  OnUse
		/// <summary>
		/// Increments this object's UsedCount only when it is an Item and ProcessEvent reports a
		/// match.
		/// </summary>
		public bool Use(ZObject obj, QueueEntry qe)
		{
			bool returnResult = false;
			if (ConditionsExist("OnUse", this))
			{				
				if (ProcessEvent("OnUse", qe))
				{
					// Increment UsedCount property if this is an Item
					if (this is Item) ((Item)this).UsedCount++;
					returnResult = true;
				}
			}
			else
			{
				if (OnNoScript != null && !qe.Reciprocal)
				{
					OnNoScript(this, obj, ZEvents.OnUse, "Nothing happens.");
					returnResult = false;
				}
			}
			
			if (OnUse != null) 
				OnUse(obj);

			return returnResult;
        }
        #endregion

        #region  OnExamine
        /// <summary>
        /// Returns nothing, so callers cannot tell a scripted examine apart from the fallback
        /// message.
        /// </summary>
        public void Examine(ZObject obj, QueueEntry qe)
		{
			if (ConditionsExist("OnExamine", this))
			{
				ProcessEvent("OnExamine", qe);
			}
			else
			{
				if (OnNoScript != null && !qe.Reciprocal) 
				{
					OnNoScript(this, obj, ZEvents.OnExamine, "You see nothing of interest.");
				}
			}
			
			if (OnExamine != null) 
				OnExamine(obj);
		}
		#endregion

		#region  OnVisible
		/// <summary>
		/// Stores the new flag before processing scripts, so conditions evaluated for
		/// OnObjectVisible see the updated visibility. Scripts run without a ConditionsExist check,
		/// and no fallback message is sent.
		/// </summary>
		public void SetVisible(ZObject obj, bool visible, QueueEntry qe)
		{
			this.visible = visible;
			
			ProcessEvent("OnObjectVisible", qe);

			if (OnObjectVisible != null) 
				OnObjectVisible(obj, visible);
		}
		#endregion

		#region  OnMove
		/// <summary>
		/// Moves the id between zone inventories before running scripts, so OnMove conditions see
		/// the object already in toZone; the Contains checks keep the id from being added twice.
		/// The result reports only whether an OnMove condition matched, because the inventories
		/// change either way.
		/// </summary>
		public bool Move(ZObject obj, Zone fromZone, Zone toZone, QueueEntry qe)
		{
			bool returnResult = false;

			// Remove the object from the inventory of the current zone
			if (fromZone.inventory.Contains(obj.Id)) 
				fromZone.Inventory.Remove(obj.Id);
			// Add the object to the inventory of the new zone
			if (!toZone.inventory.Contains(obj.Id)) 
				toZone.Inventory.Add(obj.Id);

			// process 'OnMove' scripts
			if (ProcessEvent("OnMove", qe))
			{
				returnResult = true;
			}
			
			if (OnMove != null) 
				OnMove(obj, fromZone, toZone);

			return returnResult;
		}
		#endregion

		#region  OnRead
		public void Read(ZObject obj, QueueEntry qe)
		{
			if (ConditionsExist("OnRead", this))
			{
				ProcessEvent("OnRead", qe);
			}
			else
			{
				if (OnNoScript != null && !qe.Reciprocal) 
				{
					OnNoScript(this, obj, ZEvents.OnRead, "Nothing to read.");
				}
			}
			
			if (OnRead != null) 
				OnRead(obj);
		}
		#endregion

		#region  OnAdd
		/// <summary>
		/// Appends the id without checking, so adding the same object twice stores two entries.
		/// ArrayList.Remove drops only the first match, so each RemoveInv call takes out one entry.
		/// </summary>
		public void AddInv(ZObject obj, QueueEntry qe)
		{
			inventory.Add(obj.Id);

			ProcessEvent("OnAddInventory", qe);
		}
		#endregion

		#region  OnRemove
		public void RemoveInv(ZObject obj, QueueEntry qe)
		{
			inventory.Remove(obj.Id);

			ProcessEvent("OnRemoveInventory", qe);
		}
		#endregion

		#region  OnPropertySet
		/// <summary>
		/// Does nothing unless result is true. Otherwise it writes the value by reflection, then
		/// runs the OnPropertySet scripts and notifies listeners with the raw value passed in.
		/// </summary>
		public void SetProperty(ZObject obj, string propertyName, object value, 
								bool result, bool reciprocal, QueueEntry qe)
		{
			if (result)
			{				
				this.SetPropertyValue(propertyName, value);
				ProcessEvent("OnPropertySet", qe);
				if (OnPropertySet != null) OnPropertySet(obj, propertyName, value);
			}
		}
		#endregion

		#endregion // End of Events Region

		#region Methods
		public void AddCondition(Condition condition)
		{
			conditions.Add(condition);
		}
		
		/// <summary>
		/// Process any scripts attached to an ZObject.
		/// </summary>
		/// <param name="conditionName">The condition name that needs to be added to the condition stack.</param>
		public bool ProcessEvent(string conditionName, QueueEntry qe)
		{
			// Stays false when no OnQueueEvaluate handler is subscribed, so every matching
			// condition then queues its false action list.
			bool result = false;

			ArrayList conditionsForEvent = GetConditionForEvent(conditionName, this);
					
			// Returning false tells the action methods that no condition for this event targets
			// this object. Once any condition matches, the method returns true whether the
			// conditions evaluated true or false.
			if (conditionsForEvent.Count == 0) return false;

			// Check each condition passing in each condition and item needed to evaluate
			foreach (Condition condition in conditionsForEvent)
			{
				if (OnQueueEvaluate != null)
					result = OnQueueEvaluate(qe,condition);

				// If result is True, add the condition's True ActionList to the EventQueue
				if (result) 
					EventQueue.Instance.Add(condition.ActionList);		
				// If result is False, add the condition's False ActionList to the EventQueue
				else 
					EventQueue.Instance.Add(condition.ActionListFalse);
			}
			
			return true;
		}
		
		/// <summary>
		/// Determines whether Conditions exist for a conditionName.
		/// </summary>
		/// <param name="conditionName"></param>
		/// <param name="zObject"></param>
		/// <returns></returns>
		static public bool ConditionsExist(string conditionName, ZObject zObject)
		{
			if (zObject.conditions.Count == 0) return false;

			// Matches on the condition name only. It can therefore report true while ProcessEvent,
			// which also compares target names, finds nothing and returns false.
			foreach (Condition condition in zObject.conditions)
			{
				if (conditionName == condition.Name)
					return true;
			}
			return false;
		}
		
		/// <summary>
		/// Gets All Conditions for a specific event of a target object.
		/// </summary>
		/// <param name="conditionName">Example: "OnGive".</param>
		/// <param name="target">Target ZObject.</param>
		/// <returns></returns>
		public ArrayList GetConditionForEvent(string conditionName, object target)
		{
			ArrayList r = new ArrayList();
			foreach(Condition c in this.conditions)
			{
				if (c.Name == conditionName) 
				{
					// Compares targets by name rather than by Id, so a condition aimed at a
					// different object with the same name is also selected.
					if (c.Target.name == ((ZObject)target).name) r.Add(c);
				}
			}
			return r;
		}
		
		/// <summary>
		/// Sets a specific property to a specific value.
		/// </summary>
		/// <param name="propertyName">The name of the property.</param>
		/// <param name="val">The property's new value.</param>
		private void SetPropertyValue(string propertyName, object val)
		{
			Type typ = null;
			// Maps the runtime class name to a Type. SystemVariable shares ZVariable's entry, so
			// its properties are looked up among ZVariable's declarations.
			switch (this.GetType().Name)
			{
				case "Cartridge":
					typ = typeof(Cartridge);
					break;
				case "Zone":
					typ = typeof(Zone);
					break;
				case "Item":
					typ = typeof(Item);
					break;
				case "Task":
					typ = typeof(Task);
					break;
				case "Character":
					typ = typeof(Character);
					break;
				case "ZTimer":
					typ = typeof(ZTimer);
					break;
				case "ZVariable":
				case "SystemVariable":
					typ = typeof(ZVariable);
					break;
				case "ZMedia":
					typ = typeof(ZMedia);
					break;
                case "ZGps":
                    typ = typeof (ZGps);
                    break;
                case "ZInput":
					typ = typeof(ZInput);
					break;
			}

			// GetProperty finds a public property by its exact name, for example "Heading" on a
			// ZGps.
			System.Reflection.PropertyInfo pi = typ.GetProperty(propertyName);

			// Check if property is an enumeration.
			if (pi.PropertyType.IsEnum) 
			{
				Type enumTyp = typeof(Enums);
				enumTyp.GetMember(pi.PropertyType.Name);
				// Builds the nested type name from the property's enum type. For example, a
				// property of type Enums.Directions gives "ZonesFramework.Enums+Directions", and
				// the value's text is then parsed into that enum.
				object o = Data.EnumParse(Type.GetType("ZonesFramework.Enums+" + pi.PropertyType.Name), val.ToString(), true);
				pi.SetValue(this, o, null);
				// Non-enum values are converted by matching the property type name against five
				// types; for an Int32 property the string "42" becomes 42. A property of any other
				// type is left unchanged.
				return;
			}

			// Check if property is a string.
			if (pi.PropertyType.Name == "String") 
				pi.SetValue(this, Convert.ToString(val), null);
			// Check if property is a int.
			if (pi.PropertyType.Name == "Int32")
				pi.SetValue(this, Convert.ToInt32(val), null);
            // Check if property is a uint.
            if (pi.PropertyType.Name == "UInt32")
                pi.SetValue(this, Convert.ToUInt32(val), null);
            // Check if property is a double.
            if (pi.PropertyType.Name == "Double")
                pi.SetValue(this, Convert.ToDouble(val), null);
			// Check if property is a bool.
			if (pi.PropertyType.Name == "Boolean")
				pi.SetValue(this, Convert.ToBoolean(val), null);
		}

		/// <summary>
		/// Gets the item from the inventory of an ZObject based on the Id of the item. The
		/// inventory holds ids, so the object is looked up in the cartridge's object table.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public ZObject GetInventoryItem(Cartridge cartridge, Guid id)
		{
			// Returns null when the id is not in this inventory, before the cartridge is
			// consulted.
			if (!this.inventory.Contains(id)) return null;
			return cartridge.LookupZObject(id);
		}
		#endregion

		#region  Helper Methods
        /// <summary>
        /// Gets the default media object for an ZObject.
        /// </summary>
        /// <param name="zObject"></param>
        /// <returns></returns>
        static public ZMediaObject GetDefaultMediaObject(Cartridge cartridge, ZObject zObject)
        {
            // Looks up the ZMedia container by this object's MediaId and takes its first media
            // object as the default.
            var zMediaObject = cartridge.Media[zObject.MediaId];
            if (zMediaObject == null)
                return null;

            var zMediaZObject = zMediaObject.ZMediaObjects[0];
            return zMediaZObject;
        }

		static public string GetDefaultMediaObjectId(Cartridge cartridge, ZObject zObject)
		{
		    var zMediaObject = GetDefaultMediaObject(cartridge, zObject);

            if (zMediaObject != null)
                return zMediaObject.Id.ToString();

            // An object without media yields an empty string rather than null.
            return "";
		}
		#endregion

		public override string ToString() 
		{
			return Name;
		}

        #region Clone

        /// <summary>
        /// Creates a shallow copy. Only clones simple objects, not collections.
        /// </summary>
        /// <returns></returns>
        object ICloneable.Clone()
        {
            return this.Clone();
        }

        /// <summary>
        /// MemberwiseClone copies fields one for one, so the copy keeps the same Id and the same
        /// event subscribers. It also shares the inventory, conditions and LEvents lists with the
        /// original, so changing one of these collections through either object changes it for
        /// both.
        /// </summary>
        public virtual ZObject Clone()
        {
            var copy = this.MemberwiseClone() as ZObject;
            return copy;
        }

        #endregion

		#region Nested type: MoveEventHandler

		public delegate void MoveEventHandler(ZObject zObject, Zone fromZone, Zone toZone);

		#endregion

		#region Nested type: PropertySetEventHandler

		public delegate void PropertySetEventHandler(ZObject zObject, string propertyName, object value);

		#endregion

		#region Nested type: QueueEvaluateEventHandler

		/// <summary>
		/// Returns the verdict for one condition given the queue entry; ProcessEvent uses it to
		/// choose between ActionList and ActionListFalse.
		/// </summary>
		public delegate bool QueueEvaluateEventHandler(QueueEntry queueEntry, Condition condition);

		#endregion

		#region Nested type: UnableEventHandler

		public delegate void UnableEventHandler(ZObject sourceObj, ZObject targetObj, ZEvents eventName, string msg);

		#endregion

		#region Nested type: VisibleEventHandler

		public delegate void VisibleEventHandler(ZObject zObject, bool visible);

		#endregion

		#region Nested type: ZActions

		public enum ZActions
		{
			[Description("Give this object to a Character.")] Give,
			[Description("Take this object from a Character.")] Take,
			[Description("Use this object.")] Use,
			[Description("Use this object with another object.")] UseWith,
			[Description("Examine this object.")] Examine,
			[Description("Move this object to a Zone.")] Move,
			[Description("Read this object's Description.")] Read,
			[Description("Add this object to the iventory of another object or to the player.")] AddInventory,
			[Description("Remove this object from another object's inventory or from the player's inventory.")] RemoveInventory,
			[Description("Hide or show this object.")] Visible,
			[Description("Set a property of this object.")] SetProperty
		}

		#endregion

		#region Nested type: ZUserActions

		/// <summary>
		/// The commands a player is offered on a new Item or Character, one per name.
		/// </summary>
		public enum ZUserActions
		{
			Give,
			Take,
			Use
		}

		#endregion

		#region Nested type: ZEvents

		public enum ZEvents
		{
			OnGive,
			OnTake,
			OnUse,
			OnUseWith,
			OnMove,
			OnAddInventory,
			OnRemoveInventory,
			OnExamine,
			OnRead,
			OnObjectVisible,
			OnPropertySet
		}

		#endregion

		#region Nested type: ZObjectEventHandler

		public delegate void ZObjectEventHandler(ZObject zObject);

		#endregion

		#region Nested type: ZProperties

		/// <summary>
		/// ZGps.PropertyValues puts these names ahead of its own property names.
		/// </summary>
		public enum ZProperties
		{
			Name,
			Visible,
			Description
		}

		#endregion
	}
}
