using System;
using System.ComponentModel;

namespace ZonesFramework
{
    /// <summary>
    /// Object that implements the timer interface IZTimer
    /// </summary>
    [Serializable]
    public class ZTimer : ZObject, IZTimer
    {
        #region Enumerations
        /// <summary>
        /// The events associated with this object.
        /// </summary>
        public enum Events
        {
            OnTick,
            OnStart,
            OnStop,
            OnExpire,
            OnReset
        }

        /// <summary>
        /// The actions that can be performed on this type of object.
        /// </summary>
        public enum Actions
        {
            [Description("Cause a timer tick event to occur.")]
            Tick,
            [Description("Start a timer.")]
            Start,
            [Description("Stop a timer.")]
            Stop,
            [Description("Cause a timer expire event to occur.")]
            Expire,
            [Description("Reset a timer.")]
            Reset
        }

        /// <summary>
        /// The ZTimer properties for this type of object.
        /// </summary>
        public enum Properties
        {
            /// <summary>
            /// These names are appended to the base property names in PropertyValues, so renaming
            /// or reordering them changes that list.
            /// </summary>
            Interval,
            Duration
        }
        #endregion

        #region Properties

        /// <summary>
        /// TimerType is not listed in Properties, so PropertyValues does not report it as a
        /// configurable property.
        /// </summary>
        private Enums.TimerTypes timerType;
        private int interval;
        private int duration;

        /// <summary>
        /// TimerType - interval or timeout
        /// </summary>
        public Enums.TimerTypes TimerType
        {
            get { return timerType; }
            set { timerType = value; }
        }

        /// <summary>
        /// Interval = default - interval time in seconds.
        /// </summary>
        public int Interval
        {
            get { return interval; }
            set { interval = value; }
        }

        /// <summary>
        /// Duration of the timer in seconds.
        /// </summary>
        public int Duration
        {
            get { return duration; }
            set { duration = value; }
        }
        #endregion

        #region Events
        public event ZObjectEventHandler OnTick;
        public event ZObjectEventHandler OnStart;
        public event ZObjectEventHandler OnStop;
        public event ZObjectEventHandler OnExpire;
        public event ZObjectEventHandler OnReset;
        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        public ZTimer()
        {
        }

        /// <summary>
        /// Construcot for ZTimer.
        /// Creates a ZTimer with the requested name.
        /// </summary>
        /// <param name="name">string representing the name of the ZTimer</param>
        public ZTimer(string name) : base(name)
        {
        }

        public ZTimer(string name, string description) : base(name, description)
        {
        }

        #region Methods
        /// <summary>
        /// ZTimer Tick function
        /// </summary>
        public void Tick(ZObject obj, QueueEntry qe)
        {
            // The queued "OnTick" processing always runs first, whether or not any handler is
            // attached to the event below.
            ProcessEvent("OnTick", qe);
            // The event is null when nobody has subscribed, so the check keeps the call from
            // throwing.
            if (OnTick != null)
            {
                OnTick(obj);
            }
        }

        /// <summary>
        /// ZTimer Start function
        /// </summary>
        public void Start(ZObject obj, QueueEntry qe)
        {
            ProcessEvent("OnStart", qe);
            if (OnStart != null)
            {
                OnStart(obj);
            }
        }

        /// <summary>
        /// ZTimer Stop function
        /// </summary>
        public void Stop(ZObject obj, QueueEntry qe)
        {
            ProcessEvent("OnStop", qe);
            if (OnStop != null)
            {
                OnStop(obj);
            }
        }

        /// <summary>
        /// ZTimer Expire funciton
        /// </summary>
        public void Expire(ZObject obj, QueueEntry qe)
        {
            ProcessEvent("OnExpire", qe);
            // Expiring also stops the timer: the OnStop processing and handlers run before the
            // OnExpire handlers, so OnExpire subscribers see a timer already stopped.
            Stop(obj, qe);
            if (OnExpire != null)
            {
                OnExpire(obj);
            }
        }

        /// <summary>
        /// ZTimer Reset function
        /// </summary>
        public void Reset(ZObject obj, QueueEntry qe)
        {
            ProcessEvent("OnReset", qe);
            // Reset stops the timer the same way, so OnStop fires before OnReset. A subscriber to
            // both sees two notifications for one reset call.
            Stop(obj, qe);
            if (OnReset != null)
            {
                OnReset(obj);
            }
        }
        #endregion

        /// <summary>
        /// Provides a means to provide consumers of this class with the
        /// property names and their descriptions.
        /// </summary>
        /// <returns>The property names associated with this type of object</returns>
        static public Array PropertyValues()
        {
            // Base property names come first and timer names after, so for example two base names
            // give Interval at index 2 and Duration at index 3.
            String[] baseobj = Data.GetNames(typeof(ZObject.ZProperties));
            String[] zlobj = Data.GetNames(typeof(Properties));
            String[] x = new String[baseobj.Length + zlobj.Length];
            Array.Copy(baseobj, 0, x, 0, baseobj.Length);
            // The timer names are copied at offset baseobj.Length, right after the base names, so
            // the two copies never overlap.
            Array.Copy(zlobj, 0, x, baseobj.Length, zlobj.Length);
            return x;
        }
    }
}
