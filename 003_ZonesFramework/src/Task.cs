/*
 * Holds a task's active flag, completion flag and correct state, each changed by an action method
 * that takes a source object, a new value and a queue entry. Every action method stores its value
 * first and then passes the matching event name and the queue entry to ProcessEvent. Correct also
 * raises OnCorrectChanged for direct subscribers.
 */
namespace ZonesFramework
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    [Serializable]
    public class Task : ZObject, ITask
    {
        private bool active = false;
        private bool complete = false;
        private Enums.CorrectStates correctState;
        /// <summary>
        /// Backing delegate for OnCorrectChanged; it is invoked only from Correct, after
        /// ProcessEvent has run.
        /// </summary>
        private TaskCorrectEventHandler correctChanged;

        public bool Active
        {
            get { return this.active; }
            set { this.active = value; }
        }

        public bool Complete
        {
            get { return this.complete; }
            set { this.complete = value; }
        }

        public Enums.CorrectStates CorrectState
        {
            get { return this.correctState; }
            set { this.correctState = value; }
        }

        public event TaskCorrectEventHandler OnCorrectChanged
        {
            // Synchronized on instance accessors locks on this instance, so concurrent subscribe
            // and unsubscribe calls cannot lose handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.correctChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.correctChanged -= value; }
        }

        public enum Actions
        {
            [Description("Set the State of this task.")]
            State,
            [Description("Set the Correct state of this task.")]
            Correct,
            [Description("Set the Status of this task.")]
            Status
        }

        public enum Events
        {
            /// <summary>
            /// These names match the strings that the action methods pass to ProcessEvent.
            /// </summary>
            OnStateChanged,
            OnCorrectChanged,
            OnStatusChanged
        }

        public enum Properties
        {
            Active,
            Complete,
            CorrectState
        }

        public Task() { }
        public Task(string name) : base(name) { }
        public Task(string name, string description) : base(name, description) { }

        public void SetState(ZObject obj, Enums.TaskState state, QueueEntry qe)
        {
            // Any state other than Active clears the flag, so there is no separate inactive
            // branch.
            this.Active = state == Enums.TaskState.Active;
            this.ProcessEvent("OnStateChanged", qe);
        }

        public void Status(ZObject obj, Enums.TaskStatus status, QueueEntry qe)
        {
            // Any status other than Complete marks the task incomplete.
            this.Complete = status == Enums.TaskStatus.Complete;
            this.ProcessEvent("OnStatusChanged", qe);
        }

        public void Correct(ZObject obj, Enums.CorrectStates correctState, QueueEntry qe)
        {
            this.CorrectState = correctState;
            this.ProcessEvent("OnCorrectChanged", qe);
            // With no subscribers the delegate is null. Handlers receive the obj argument as
            // passed in, not this task.
            if (this.correctChanged != null)
                this.correctChanged(obj, correctState);
        }

        public delegate void TaskCorrectEventHandler(ZObject zObject, Enums.CorrectStates correctState);

        public static Array PropertyValues()
        {
            // ZObject property names come first and Task's are appended after them. For example,
            // with two base names, Active lands at index 2.
            string[] names1 = Data.GetNames(typeof(ZObject.ZProperties));
            string[] names2 = Data.GetNames(typeof(Task.Properties));
            string[] destinationArray = new string[names1.Length + names2.Length];
            Array.Copy((Array)names1, 0, (Array)destinationArray, 0, names1.Length);
            Array.Copy((Array)names2, 0, (Array)destinationArray, names1.Length, names2.Length);
            return (Array)destinationArray;
        }
    }
}
