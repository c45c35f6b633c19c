/*
 * Models a zone with names for in-range and out-of-range display, a distance range and a proximity
 * range with units, an active flag, points, content entries and a command list. Each of Proximity,
 * Enter, Exit, Distant and None first calls ProcessEvent with the matching "On…" name and the
 * queue entry. It then raises the C# event of the same name with the given object, if anyone has
 * subscribed. ZoneStateChanged sets the active flag from the new state before doing the same with
 * "OnZoneState". Every constructor creates empty point, content and command collections and a new
 * original point.
 */
using System;
using System.Collections;
using System.ComponentModel;


namespace ZonesFramework
{
	[Serializable]
	public class Zone : ZObject, IZone
	{
        #region Class delegates

	    /// <summary>
	    /// Subscribers get the object and the new zone state; Active is already updated when they
	    /// run.
	    /// </summary>
	    public delegate void ZoneStateEventHandler(ZObject zObject, Enums.ZoneState zoneState);
        #endregion

		//Zone state event
		public event ZoneStateEventHandler OnZoneState;

		#region Zone actions

		/// <summary>
		/// Available actions
		/// </summary>
		public enum Actions
		{
            /// <summary>
            /// Description texts come from System.ComponentModel and can be read at run time
            /// through reflection.
            /// </summary>
            [Description("Set the Event of this zone to none.")]
			None = 0,
            [Description("Set the Event of this zone to proxmity.")]
			Proximity = 1,
            [Description("Set the Event of this zone to enter.")]
			Enter = 2,
            [Description("Set the Event of this zone to exit.")]
			Exit = 3,
            [Description("Set the Event of this zone to distant.")]
			Distant = 4
		}

		/// <summary>
		/// Available events
		/// </summary>
		public enum Events
		{
			/// <summary>
			/// These names match the strings passed to ProcessEvent in the event methods below, so
			/// the two must be kept in step.
			/// </summary>
			OnNone = 0,
			OnProximity = 1,
			OnEnter = 2,
			OnExit = 3,
			OnDistant = 4,
			OnZoneState = 5
		}

		/// <summary>
		/// Available properties
		/// </summary>
		public enum Properties
		{
			/// <summary>
			/// PropertyValues appends these names after the ZProperties names.
			/// </summary>
			OutOfRangeName = 0,
			InRangeName = 1,
			Active = 2
		}

        #endregion

		private string outOfRangeName;
		private string inRangeName;
		/// <summary>
		/// Read together with distanceRangeUom; the number alone has no unit.
		/// </summary>
		private double distanceRange;
        private Enums.DistanceUom distanceRangeUom;
		private Enums.ShowObjectTypes showContainedObjects;
		/// <summary>
		/// Read together with onProximityRangeUom, the same way as distanceRange.
		/// </summary>
		private double onProximityRange;
        private Enums.DistanceUom onProximityRangeUom;
		private ZonePoint originalPoint;
        private bool setPositionTo;
        /// <summary>
        /// False on a new zone until the Active setter or ZoneStateChanged changes it.
        /// </summary>
        private bool active;

		private ZonePointCollection zonePointCollection;
        private CEObjectCollection ceObjects;
		
        private ArrayList arrCommands;
		
        #region Event Handelers
        public event ZObjectEventHandler OnProximity;
        public event ZObjectEventHandler OnEnter;
        public event ZObjectEventHandler OnExit;
        public event ZObjectEventHandler OnDistant;
        public event ZObjectEventHandler OnNone;
        #endregion

      
		#region Getter Setters
        [
        Description("The name to use when the zone is not within the specified distance range."),
        ]
		public string OutOfRangeName
		{
			get
			{
				return outOfRangeName;
			}
			set
			{
				outOfRangeName = value;
			}
		}

        [
        Description("The name to use when the zone is within the specified distance range."),
        ]
		public string InRangeName
		{
			get
			{
				return inRangeName;
			}
			set
			{
				inRangeName = value;
			}
		}

		public double DistanceRange
		{
			get
			{
				return distanceRange;
			}
			set
			{
				distanceRange = value;
			}
		}

		public Enums.DistanceUom DistanceRangeUom
		{
			get
			{
				return distanceRangeUom;
			}
			set
			{
				distanceRangeUom = value;
			}
		}

		public Enums.ShowObjectTypes ShowContainedObjects
		{
			get
			{
				return showContainedObjects;
			}
			set
			{
				showContainedObjects = value;
			}
		}

		public double OnProximityRange
		{
			get
			{
				return onProximityRange;
			}
			set
			{
				onProximityRange = value;
			}
		}

		public Enums.DistanceUom OnProximityRangeUom
		{
			get
			{
				return onProximityRangeUom;
			}
			set
			{
				onProximityRangeUom = value;
			}
		}

		public ZonePoint OriginalPoint
		{
			get
			{
				return originalPoint;
			}
			set
			{
				originalPoint = value;
			}
		}

		public ZonePointCollection ZonePointCollection
		{
			get
			{
				return zonePointCollection;
			}
			set
			{
				zonePointCollection = value;
			}
		}

		public CEObjectCollection CEObjects
		{
			get
			{
				return ceObjects;
			}
			set
			{
				ceObjects = value;
			}
		}

		/// <summary>
		/// The setter can swap in a different list or null; the constructors only guarantee an
		/// empty list at the start.
		/// </summary>
		public ArrayList ZCommands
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

        public bool SetPositionTo
        {
            get
            {
                return setPositionTo;
            }
            set
            {
                setPositionTo = value;
            }
        }

        public bool Active
        {
            get
            {
                return active;
            }
            set
            {
                active = value;
            }
        }
        #endregion

        #region Constructors

        public Zone()
		{
			zonePointCollection = new ZonePointCollection();
			ceObjects = new CEObjectCollection();
			originalPoint = new ZonePoint();
            arrCommands = new ArrayList();
		}

        public Zone(string name) : base(name)
		{
			zonePointCollection = new ZonePointCollection();
			ceObjects = new CEObjectCollection();
			originalPoint = new ZonePoint();
            arrCommands = new ArrayList();
		}

        public Zone(string name, string description) : base(name, description)
        {
			zonePointCollection = new ZonePointCollection();
			ceObjects = new CEObjectCollection();
			originalPoint = new ZonePoint();
            arrCommands = new ArrayList();
        }

        public Zone(string name, ZoneShape zoneShape)
            : base(name)
        {
			zonePointCollection = new ZonePointCollection();
			ceObjects = new CEObjectCollection();
			originalPoint = new ZonePoint();
            arrCommands = new ArrayList();
        }

        public Zone(string name, string description, ZoneShape zoneShape)
            : base(name, description)
        {
			zonePointCollection = new ZonePointCollection();
			ceObjects = new CEObjectCollection();
			originalPoint = new ZonePoint();
            arrCommands = new ArrayList();
        }
        #endregion

        #region event methods

        /// <summary>
        /// Handles setting the event to none
        /// </summary>
		public void None(ZObject obj, QueueEntry qe)
		{
			// ProcessEvent runs before subscribers are raised, so subscribers see its effects.
			this.ProcessEvent("OnNone", qe);

			// An event with no subscribers is null, so this check is needed to avoid a
			// NullReferenceException.
			if(OnNone != null)
			{
				OnNone(obj);
			}
		}

        /// <summary>
        /// Handles setting the event to proximity
        /// </summary>
		public void Proximity(ZObject obj, QueueEntry qe)
		{
			this.ProcessEvent("OnProximity", qe);

			if(OnProximity != null)
			{
				OnProximity(obj);
			}
		}

        /// <summary>
        /// Handles setting the event to enter
        /// </summary>
        public void Enter(ZObject obj, QueueEntry qe)
		{
			this.ProcessEvent("OnEnter", qe);

			if(OnEnter != null)
			{
				OnEnter(obj);
			}
		}

        /// <summary>
        /// Handles setting the event to exit
        /// </summary>
		public void Exit(ZObject obj, QueueEntry qe)
		{
			this.ProcessEvent("OnExit", qe);

			if(OnExit != null)
			{
				OnExit(obj);
			}
		}

        /// <summary>
        /// Handles setting the event to distant
        /// </summary>
		public void Distant(ZObject obj, QueueEntry qe)
		{
			this.ProcessEvent("OnDistant", qe);

			if(OnDistant != null)
			{
				OnDistant(obj);
			}
		}

        /// <summary>
        /// Handles the zone state change event
        /// </summary>
        public void ZoneStateChanged(ZObject obj, Enums.ZoneState zoneState, QueueEntry qe)
        {
            // Only the Active state makes the zone active; every other state sets it inactive.
            if (zoneState == Enums.ZoneState.Active)
            {
                active = true;
            }
            else
            {
                active = false;
            }

            // active is set above before this runs, so ProcessEvent and the subscribers both see
            // the new value.
            this.ProcessEvent("OnZoneState", qe);

            if (OnZoneState != null)
            {
                OnZoneState(obj, zoneState);
            }
        }
		#endregion

		/// <summary>
		/// Gets all values for character in this object
		/// </summary>
		public static new Array PropertyValues()
		{
			// The new keyword hides the base class's static PropertyValues. Enum.GetNames returns
			// names ordered by their values.
			string[] aV1 = Enum.GetNames(typeof(ZProperties));
			string[] aV2 = Enum.GetNames(typeof(Zone.Properties));

			string[] names = new string[aV1.Length + aV2.Length];

			Array.Copy(aV1, 0, names, 0, aV1.Length);
			// Zone names start right after the ZProperties names. For example, with 4 ZProperties
			// names the result has 7 entries, and OutOfRangeName is at index 4.
			Array.Copy(aV2, 0, names, aV1.Length, aV2.Length);

			return names;
		}


	}
}
