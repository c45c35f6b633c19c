#region Namespaces

  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Reflection;

#endregion

namespace ZonesFramework
{
	///<summary>
	///  ZObject that defines a cartridge in the ZonesFramework.
	///  A cartridge contains zones, items and tasks.
  /// </summary>
  ///
  [Serializable]
	public class Cartridge : ZObject, ICartridge
	{
    #region Private Data Members

    // General Attributes
    private Enums.Activities activity;
    private ZonePoint startingLocation;
    private string startingLocationDescription;
    private string version;
    private string company;
    private string author;
    /// <summary>
    /// Set here and again in every constructor, so a new cartridge's creation date is the moment it
    /// was built. Assign CreateDate afterwards to keep a loaded value.
    /// </summary>
    private DateTime createDate = System.DateTime.Now;
    private DateTime publishDate;
    private DateTime updateDate;
    private DateTime lastplayedDate;
    private Enums.TargetDevices targetDevice;
    private double targetDeviceVersion;

    // Child Cartridge Objects
    private CEObjectCollection ceObjects = new CEObjectCollection();
    /// <summary>
    /// Each child collection is created with the cartridge, so a new one starts with empty
    /// collections rather than null. The setters below can still replace them with any instance.
    /// </summary>
    private ZoneCollection zones = new ZoneCollection();
    private ItemCollection items = new ItemCollection();
    private TaskCollection tasks = new TaskCollection();
    private CharacterCollection characters = new CharacterCollection();
    private ZTimerCollection timers = new ZTimerCollection();
    private ZVariableCollection variables = new ZVariableCollection();
    private ZMediaCollection media = new ZMediaCollection();
    private ZGps zGps = new ZGps();
    private ZInputCollection zInputs = new ZInputCollection();
    /// <summary>
    /// A plain list with no id index, so lookups by id here scan it element by element.
    /// </summary>
    private List<SystemVariable> systemVariables = new List<SystemVariable>();

    // Other Parameters
    private string fileName;
    private int stateId;
    private int countryId;
    private string shortDescription;
    private string builderVersion;
    private bool complete;
    private bool useLogging;
    
    // Credits & Intro Objects
    private IntroCreditData m_IntroData;
    private IntroCreditData m_CreditData;

    // Cartridge root hashtable object (used post cartridge bootstrap)
    private Hashtable zObjectTable = new Hashtable();

    #endregion

    #region Public Properties

    /// <summary>
    /// Hands out the live table itself, and every later lookup sees changes made through it.
    /// </summary>
    public Hashtable ZObjectTable
    {
      get { return zObjectTable; }
    }

    /// <summary>
    /// Activity defines which dashboard the cart supports (Athlete, Walk, Race, Hunt, Treasure, Vehicle)
    /// </summary>
    public Enums.Activities Activity
    {
      get { return activity; }
      set { activity = value; }
    }

    /// <summary>
    /// Original starting location ... as decided on by creator in Builder UI
    /// </summary>
    public ZonePoint StartingLocation
    {
      get { return startingLocation; }
      set { startingLocation = value; }
    }

    /// <summary>
    /// Textual description of the starting location.
    /// </summary>
    public string StartingLocationDescription
    {
      get { return startingLocationDescription; }
      set { startingLocationDescription = value; }
    }

    /// <summary>
    /// Cartridge version.
    /// </summary>
    public string Version
    {
      get { return version; }
      set { version = value; }
    }

    /// <summary>
    /// Company or entity that created the cartridge.
    /// </summary>
    public string Company
    {
      get { return company; }
      set { company = value; }
    }

    /// <summary>
    /// Author of the cartridge.
    /// </summary>
    public string Author
    {
      get { return author; }
      set { author = value; }
    }

    /// <summary>
    /// Date the cartridge was created.
    /// </summary>
    public DateTime CreateDate
    {
      get { return createDate; }
      set { createDate = value; }
    }

    /// <summary>
    /// Date the cartridge was published.
    /// </summary>
    public DateTime PublishDate
    {
      get { return publishDate; }
      set { publishDate = value; }
    }

    /// <summary>
    /// Date the cartridge was updated.
    /// </summary>
    public DateTime UpdateDate
    {
      get { return updateDate; }
      set { updateDate = value; }
    }

    /// <summary>
    /// Date the cartridge was last played in the player.
    /// </summary>
    public DateTime LastPlayedDate
    {
      get { return lastplayedDate; }
      set { lastplayedDate = value; }
    }

    /// <summary>
    /// Target device the cartridge was built for.
    /// </summary>
    public Enums.TargetDevices TargetDevice
    {
      get { return targetDevice; }
      set { targetDevice = value; }
    }

    /// <summary>
    /// Version of target device the cartridge should work on.
    /// </summary>
    public double TargetDeviceVersion
    {
      get { return targetDeviceVersion; }
      set { targetDeviceVersion = value; }
    }

    /// <summary>
    /// List of CE Blocked in the cartridge.
    /// </summary>
    public CEObjectCollection CEObjects
    {
      get { return ceObjects; }
      set { ceObjects = value; }
    }

    /// <summary>
    /// List of zones in the cartridge.
    /// </summary>
    public ZoneCollection Zones
    {
      get { return zones; }
      set { zones = value; }
    }

    /// <summary>
    /// List of items in the cartridge.
    /// </summary>
    public ItemCollection Items
    {
      get { return items; }
      set { items = value; }
    }

    /// <summary>
    /// List of tasks in the cartridge.
    /// </summary>
    public TaskCollection Tasks
    {
      get { return tasks; }
      set { tasks = value; }
    }
    
    /// <summary>
    /// List of characters in the cartridge.
    /// </summary>
    public CharacterCollection Characters
    {
      get { return characters; }
      set { characters = value; }
    }
    
    /// <summary>
    /// List of timers in the cartridge.
    /// </summary>
    public ZTimerCollection Timers
    {
      get { return timers; }
      set { timers = value; }
    }
    
    /// <summary>
    /// List of variables in the cartridge.
    /// </summary>
    public ZVariableCollection Variables
    {
      get { return variables; }
      set { variables = value; }
    }

    /// <summary>
    /// List of media objects in the cartridge.
    /// </summary>
    public ZMediaCollection Media
    {
      get { return media; }
      set { media = value; }
    }

    /// <summary>
    /// Gps object in the cartridge.
    /// </summary>
    public ZGps ZGps
    {
      get { return zGps; }
      set { zGps = value; }
    }

    /// <summary>
    /// List of inputs in the cartridge.
    /// </summary>
    public ZInputCollection ZInputs
    {
      get { return zInputs; }
      set { zInputs = value; }
    }

    /// <summary>
    /// List of system variables
    /// </summary>
    public List<SystemVariable> SystemVariables
    {
      get { return systemVariables; }
      set { systemVariables = value; }
    }

    /// <summary>
    /// File name (ZNZ file) the cartridge was loaded from.
    /// </summary>
    public string FileName
    {
      get { return fileName; }
      set { fileName = value; }
    }

    /// <summary>
    /// The state used in the cartridge
    /// </summary>
    public int StateId
    {
      get { return stateId; }
      set { stateId = value; }
    }

    /// <summary>
    /// The Country used in the cartridge
    /// </summary>
    public int CountryId
    {
      get { return countryId; }
      set { countryId = value; }
    }

    /// <summary>
    /// Short description of the cartridge.
    /// </summary>
    public string ShortDescription
    {
      get { return shortDescription; }
      set { shortDescription = value; }
    }

    /// <summary>
    /// Version of the builder the users has that is matched to the version of the Cartridge.
    /// This is build at generation time.
    /// </summary>
    public string BuilderVersion
    {
      get { return builderVersion; }
      set { builderVersion = value; }
    }

    /// <summary>
    /// Complete indicates if the cartridge if final version.
    /// </summary>
    public bool Complete
    {
      get { return complete; }
      set { complete = value; }
    }

    /// <summary>
    /// The Intro Data file for this Cart
    /// </summary>
    public IntroCreditData IntroData
    {
      get { return m_IntroData; }
      set { m_IntroData = value; }
    }

    /// <summary>
    /// The Credits Data file for this Cart
    /// </summary>
    public IntroCreditData CreditData
    {
      get { return m_CreditData; }
      set { m_CreditData = value; }
    }

    /// <summary>
    /// Determines if logging has been separated from the cartridge itself.
    /// </summary>
    public bool UseLogging
    {
      get { return useLogging; }
      set { useLogging = value; }
    }

    #endregion

    #region Cartridge Events

    /// <summary>
    /// Each of these is raised by the matching method below after ProcessEvent has run. A
    /// subscriber gets only the firing object, not the queue entry.
    /// </summary>
    public event ZObject.ZObjectEventHandler OnStart;
    public event ZObject.ZObjectEventHandler OnStop;
    public event ZObject.ZObjectEventHandler OnEnd;
    public event ZObject.ZObjectEventHandler OnOpen;
    public event ZObject.ZObjectEventHandler OnSynch;
    public event ZObject.ZObjectEventHandler OnPause;
    public event ZObject.ZObjectEventHandler OnResume;
    public event ZObject.ZObjectEventHandler OnIntro;
    public event ZObject.ZObjectEventHandler OnCredits;

    #endregion

    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    public Cartridge() : base()
		{
      // Make sure certain data structures are initialized
      startingLocation = new ZonePoint();
      createDate = System.DateTime.Now;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="name">Name of the cartridge.</param>
    public Cartridge(string name) : base(name)
    {
      // Make sure certain data structures are initialized
      startingLocation = new ZonePoint();
      createDate = System.DateTime.Now;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="name">Name of the cartridge.</param>
    /// <param name="description">Short description of the cartridge.</param>
    public Cartridge(string name, string description) : base(name, description)
    {
      // Make sure certain data structures are initialized
      startingLocation = new ZonePoint();
      createDate = System.DateTime.Now;
    }

    #endregion

    #region Event Methods

    /// <summary>
    /// Called to start the cartridge.
    /// </summary>
    /// <param name="obj">The object that fired this event.</param>
    /// <param name="qe">Event queue entry.</param>
    public void Start(ZObject obj, QueueEntry qe)
    {
      // The queued entry is processed first, and only then are subscribers told. With no
      // subscriber the handler call is skipped. The other event methods follow the same order.
      ProcessEvent("OnStart", qe);
      if (OnStart != null)
        OnStart(obj );
    }

    /// <summary>
    /// Called to stop the cartridge.
    /// </summary>
    /// <param name="obj">The object that fired this event.</param>
    /// <param name="qe">Event queue entry.</param>
    public void Stop(ZObject obj, QueueEntry qe)
    {
      ProcessEvent("OnStop", qe);
      if (OnStop != null)
        OnStop(obj );
    }

    /// <summary>
    /// Called to end the cartridge.
    /// </summary>
    /// <param name="obj">The object that fired this event.</param>
    /// <param name="qe">Event queue entry.</param>
    public void End(ZObject obj, QueueEntry qe)
    {
      ProcessEvent("OnEnd", qe);
      if (OnEnd != null)
        OnEnd(obj );
    }

    /// <summary>
    /// Called to open the cartridge.
    /// </summary>
    /// <param name="obj">The object that fired this event.</param>
    /// <param name="qe">Event queue entry.</param>
    public void Open(ZObject obj, QueueEntry qe)
    {
      ProcessEvent("OnOpen", qe);
      if (OnOpen != null)
        OnOpen(obj );
    }

    /// <summary>
    /// Called to resume the cartridge.
    /// </summary>
    /// <param name="obj">The object that fired this event.</param>
    /// <param name="qe">Event queue entry.</param>
    public void Resume(ZObject obj, QueueEntry qe)
    {
      ProcessEvent("OnResume", qe);
      if (OnResume != null)
        OnResume(obj );
    }

    /// <summary>
    /// Called to synchronize (save) the cartridge.
    /// </summary>
    /// <param name="obj">The object that fired this event.</param>
    /// <param name="qe">Event queue entry.</param>
    public void Synch(ZObject obj, QueueEntry qe)
    {
      ProcessEvent("OnSynch", qe);
      if (OnSynch != null)
        OnSynch(obj );
    }

    /// <summary>
    /// Called to pause the cartridge.
    /// </summary>
    /// <param name="obj">The object that fired this event.</param>
    /// <param name="qe">Event queue entry.</param>
    public void Pause(ZObject obj, QueueEntry qe)
    {
      ProcessEvent("OnPause", qe);
      if (OnPause != null)
        OnPause(obj);
    }

    /// <summary>
    /// Called to play the cartridge intro.
    /// </summary>
    /// <param name="obj">The object that fired this event.</param>
    /// <param name="qe">Event queue entry.</param>
    public void PlayIntro(ZObject obj, QueueEntry qe)
    {
      // The event name is "OnIntro", not "OnPlayIntro", matching the Events enum.
      ProcessEvent("OnIntro", qe);
      if (OnIntro != null)
        OnIntro(obj);
    }

    /// <summary>
    /// Called to play the cartridge credits.
    /// </summary>
    /// <param name="obj">The object that fired this event.</param>
    /// <param name="qe">Event queue entry.</param>
    public void PlayCredits(ZObject obj, QueueEntry qe)
    {
      ProcessEvent("OnCredits", qe);
      if (OnCredits != null)
        OnCredits(obj);
    }

    #endregion

    #region Class Methods

    /// <summary>
    /// Returns an arraylist containing the types of ZObjects.
    /// </summary>
    /// <returns>ArrayList listing the types of ZObject.</returns>
    public static ArrayList GetZObjects()
    {
      ArrayList results = new ArrayList();

      string[] names;

      // Names come from the ZObjects enum, so SystemVariable and ZGps are not listed.
      names = Cartridge.GetNames(typeof(ZObjects));

      foreach (string name in names)
        results.Add(name);

      return results;
    }

    /// <summary>
    /// Formats with the current culture's short date and short time, joined by a space.
    /// </summary>
    public static string GetFormattedDateTime(DateTime datetime)
    {
      // If the date has not been set (for instance the update date), don't try to show a date.
      if (datetime == DateTime.MinValue)
        return "";

      return datetime.ToShortDateString() + " " + datetime.ToShortTimeString();
    }

    /// <summary>
    /// Gets the name of a particular object referenced by the id parameter.
    /// </summary>
    /// <param name="cartridge">The cartridge.</param>
    /// <param name="id">The id of the object to get the name of.</param>
    /// <param name="objectType">Type of the object.</param>
    /// <returns></returns>
    public static string GetObjectName(Cartridge cartridge, Guid id, string objectType)
    {
      // Type strings are the friendly names (Timer, Variable, Media), except ZInput, which keeps
      // its prefix, and SystemVariable, which is not in ZObjects. Matching is case-sensitive. An
      // unknown type or an id not found gives an empty string.
      ZObject foundZObject = null;

      // Could be made more efficient by calling accessors on found object to set name.

      switch (objectType)
      {
        case "Cartridge":
          // Returns the given cartridge's name without looking at id.
          return cartridge.Name;
        case "Zone":
          foundZObject = cartridge.Zones[id];
          break;
        case "Item":
          foundZObject = cartridge.Items[id];
          break;
        case "Task":
          foundZObject = cartridge.Tasks[id];
          break;
        case "Character":
          foundZObject = cartridge.Characters[id];
          break;
        case "Timer":
          foundZObject = cartridge.Timers[id];
          break;
        case "Variable":
          foundZObject = cartridge.Variables[id];
          break;
        case "Media":
          foundZObject = cartridge.Media[id];
          break;
        case "ZInput":
          foundZObject = cartridge.ZInputs[id];
          break;
        case "SystemVariable":
          // System variables have no id index, so this scans the list. The inner break leaves only
          // the loop, and the break after it leaves the switch.
          foreach (SystemVariable systemVariable in cartridge.SystemVariables)
          {
            if (systemVariable.Id == id)
            {
              foundZObject = systemVariable;
              break;
            }
          }

          break;
      }

      if (foundZObject != null)
        return foundZObject.Name;

      return "";
    }

    /// <summary>
    /// Loads a hashtable for look up of any ZObject.
    /// </summary>
    /// <param name="cartridge">Cartridge with children ZObjects.</param>
    public void LoadObjectTable(Cartridge cartridge)
    {
      // cart
      zObjectTable[cartridge.Id] = cartridge;

      // zones
      foreach (Zone zone in cartridge.Zones)
      {
        // The cartridge entry above is overwritten on every call, but each child is added only if
        // its id is absent. When ids collide, the first one stored wins, in the order zones,
        // items, tasks, characters, timers, variables, media, inputs, system variables. Nothing is
        // removed, so a repeat call only adds new ids. Entries go into this instance's table even
        // when another cartridge is passed. ZGps is not added.
        if (!zObjectTable.ContainsKey(zone.Id))
          zObjectTable[zone.Id] = zone;
      }

      // items
      foreach (Item item in cartridge.items)
      {
        if (!zObjectTable.ContainsKey(item.Id))
          zObjectTable[item.Id] = item;
      }

      // tasks
      foreach (Task task in cartridge.Tasks)
      {
        if (!zObjectTable.ContainsKey(task.Id))
          zObjectTable[task.Id] = task;
      }

      // characters
      foreach (Character character in cartridge.Characters)
      {
        if (!zObjectTable.ContainsKey(character.Id))
          zObjectTable[character.Id] = character;
      }

      // timers
      foreach (ZTimer timer in cartridge.Timers)
      {
        if (!zObjectTable.ContainsKey(timer.Id))
          zObjectTable[timer.Id] = timer;
      }

      // variables
      foreach (ZVariable zvariable in cartridge.variables)
      {
        if (!zObjectTable.ContainsKey(zvariable.Id))
          zObjectTable[zvariable.Id] = zvariable;
      }

      //media
      foreach (ZMedia zmedia in cartridge.media)
      {
        if (!zObjectTable.ContainsKey(zmedia.Id))
          zObjectTable[zmedia.Id] = zmedia;
      }
        
      //input
      foreach (ZInput zinput in cartridge.ZInputs)
      {
        if (!zObjectTable.ContainsKey(zinput.Id))
          zObjectTable[zinput.Id] = zinput;
      }

      // system variables
      foreach (SystemVariable systemVariable in cartridge.SystemVariables)
      {
        if (!ZObjectTable.ContainsKey(systemVariable.Id))
          ZObjectTable[systemVariable.Id] = systemVariable;
      }
    }

    /// <summary>
    /// Looks up a zonesframework object by id.
    /// </summary>
    /// <param name="id">ZObject id (Guid) to lookup.</param>
    /// <returns>ZObject Found or null.</returns>
    public ZObject LookupZObject(Guid id)
    {
      // Returns null for an unknown id, including any id asked for before LoadObjectTable.
      if (!zObjectTable.ContainsKey(id))
        return null;

      return (ZObject) zObjectTable[id];
    }

    /// <summary>
    /// Looks up a zonesframework object type by id.
    /// </summary>
    /// <param name="id">ZObject id (Guid) to lookup.</param>
    /// <returns>ZObject type Found or "".</returns>
    public string LookupZObjectType(Guid id)
    {
      if (!zObjectTable.ContainsKey(id))
        return "";

      // The runtime class name, e.g. "ZTimer" rather than the friendly "Timer".
      return zObjectTable[id].GetType().Name;
    }

    /// <summary>
    /// Returns an array containing the names of the properties of the Cartridge object.
    /// </summary>
    /// <returns>Names of the Cartridge properties.</returns>
    public static Array PropertyValues()
    {
      // First get the parents property values.
      string[] parentValues = Cartridge.GetNames(typeof(ZObject.ZProperties));

      // Now get the children.
      string[] childValues = Cartridge.GetNames(typeof(Properties));

      // Add together and return.
      string[] values = new string[parentValues.Length + childValues.Length];
      // Parent names fill the front and child names follow. With N parent names, Author lands at
      // index N and Complete at N + 4.
      Array.Copy(parentValues, 0, values, 0, parentValues.Length);
      Array.Copy(childValues, 0, values, parentValues.Length, childValues.Length);

      return values;
    }

    /// <summary>
    /// Gets the various values in the enum as a Systen.Enum.
    /// </summary>
    /// <param name="enumType">Enum to get values for.</param>
    /// <returns>Values of this enum.</returns>
    public static System.Enum[] GetValues(Type enumType)
    {
      // An enum type's BaseType is System.Enum. typeof(System.Enum) itself fails this check
      // because its base is ValueType.
      if (enumType.BaseType != typeof(System.Enum))
      {
        throw(new ArgumentException("enumType parameter is not a System.Enum"));
      }
      else
      {
        // get the public static fields (members) of the given enumType

        FieldInfo[] fields = enumType.GetFields( BindingFlags.Static | BindingFlags.Public);

        // The public static fields of an enum are exactly its members. BindingFlags.Static leaves
        // out the instance field that holds the value.
        System.Enum[] enumValues = new System.Enum[fields.Length];

        for (int index = 0; index < fields.Length; index ++)
        {
          // Static fields need no instance, hence null. Each value comes back boxed as its enum
          // type.
          enumValues[index] = (System.Enum) fields[index].GetValue(null);
        }

        return enumValues;
      }
    }

    /// <summary>
    /// Gets the names of the various values in the enum as strings.
    /// </summary>
    /// <param name="enumType">Enum to get values for.</param>
    /// <returns>Values of this enum.</returns>
    public static string[] GetNames(Type enumType)
    {
      if (enumType.BaseType != typeof(System.Enum))
      {
        throw(new ArgumentException("enumType parameter is not a System.Enum"));
      }
      else
      {
        // get the public static fields (members) of the given enumType  

        FieldInfo[] fields = enumType.GetFields(BindingFlags.Static | BindingFlags.Public);
        // Field names equal the member names, e.g. ZObjects yields "Cartridge" through "ZInput".
        string[] enumNames = new string[fields.Length];

        for (int index = 0; index < fields.Length; index ++)
        {
          enumNames[index] = fields[index].Name;
        }

        return enumNames;
      }
    }

    /// <summary>
    /// Gets the friendly (remove names like ZTimer) names of other objects in a cartridge.
    /// </summary>
    /// <returns>ArrayList containing the friendly names.</returns>
    public static ArrayList GetFriendlyCartridgeObjectNames()
    {
      ArrayList results = new ArrayList();

      string[] names;

      names = Cartridge.GetNames(typeof(ZObjects));

      string name = string.Empty;

      foreach (string temp in names)
      {
        name = temp;

        // Drops a leading "Z" except from "Zone": "ZTimer" becomes "Timer", "ZInput" becomes
        // "Input", and "Cartridge" is unchanged.
        if (  (name.StartsWith("Z")) && (name != "Zone") )
          name = name.Substring(1);

        // A "Gps" name, as left by stripping "ZGps", is never listed.
        if (name != "Gps")
          results.Add(name);
      }

      return results;
    }
    #endregion

    #region Properties

    /// <summary>
    /// GetZObjects and GetFriendlyCartridgeObjectNames read these member names as strings, so
    /// renaming one changes those lists.
    /// </summary>
    public enum ZObjects
    {
      Cartridge,
      Zone,
      Item,
      Task,
      Character,
      ZTimer,
      ZVariable,
      ZMedia,
      ZInput
    }

    #endregion

    #region Properties

    /// <summary>
    /// PropertyValues appends these names after the ZObject.ZProperties names.
    /// </summary>
    public enum Properties
    {
      Author,
      Version,
      Company,
      CreateDate,
      Complete
    }

    #endregion

    #region Events

    /// <summary>
    /// Names match the strings the event methods pass to ProcessEvent, so keep both in step.
    /// </summary>
    public enum Events
    {
      OnStop,
      OnStart,
      OnEnd,
      OnOpen,
      OnResume,
      OnSynch,
      OnPause,
      OnIntro,
      OnCredits
    }

    #endregion

    #region Actions

    /// <summary>
    /// Actions relating to ZCartridges
    /// </summary>
    public enum Actions
    {
      /// <summary>
      /// Each member name matches a public method of this class. The Description text can be read
      /// through System.ComponentModel.
      /// </summary>
      [System.ComponentModel.Description("Start a Cartridge.")]
      Start,
      [System.ComponentModel.Description("Stop a Cartridge.")]
      Stop,
      [System.ComponentModel.Description("End a Cartridge.")]
      End,
      [System.ComponentModel.Description("Open a Cartridge.")]
      Open,
      [System.ComponentModel.Description("Resume a Cartridge.")]
      Resume,
      [System.ComponentModel.Description("Save the Cartridge data to a log and enable Resume mode.")]
      Synch,
      [System.ComponentModel.Description("Pause a Cartridge.")]
      Pause,
      [System.ComponentModel.Description("Play the Cartridge Intro.")]
      PlayIntro,
      [System.ComponentModel.Description("Play the Cartridge Credits.")]
      PlayCredits
    }

    #endregion
  }

  /// <summary>
  /// Plain holder with public fields for intro and credit content. Cartridge keeps one instance for
  /// each, and both are null until set.
  /// </summary>
  [Serializable]
  public class IntroCreditData
  {
    public Guid objId;
    public string objContent;
    public string objName;
    public string objDescription;
    public Guid objMediaId;
  
  }
}
