/*
 * A shared FIFO queue of QueueEntry items that notifies subscribers after every enqueue; consumers
 * pull entries with GetNextEntry.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;


namespace ZonesFramework
{
	public class EventQueue: Queue
	{
		private EventHandler r;
		public event EventHandler OnQueue
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { r+=value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { r-=value; }
		}

		private static EventQueue instance;

		public static EventQueue Instance
		{
			get
			{
				if (instance==null)
				{
					instance = new EventQueue();
				}
				return instance;
			}
		}

		private EventQueue(): base()
		{
		}

		public void Add(QueueEntry entry)
		{
			this.Enqueue(entry);
			if (r != null)
			{
				// Raised after enqueuing, so a handler can already dequeue the new entry.
				r(this, new EventArgs());
			}
		}

		public void Add(ActionItemCollection actionList)
		{
			foreach(ActionItem action in actionList)
			{
  				// Each action becomes its own entry and fires its own notification.
  				this.Add(new QueueEntry(action.Source, action.EventName, action.Reciprocal, action.Parameter, new object[] { action.Target })); 
			}
		}

		public QueueEntry GetNextEntry()
		{
			// Returns null instead of letting Dequeue throw on an empty queue.
			if (this.Count == 0) return null;
			return (QueueEntry) this.Dequeue();
		}

		public new void Dispose()
		{
			this.Clear();
		}

	}
}
