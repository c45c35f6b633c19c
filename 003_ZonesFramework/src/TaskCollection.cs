using System;
using System.Collections;

namespace ZonesFramework
{
    /// <summary>
    /// This class is a strongly typed collection object, containing all of the Task objects 
    /// </summary>
    [Serializable]
    public class TaskCollection : ArrayList
    {
        /// <summary>
        /// A hashtable containing all of the Task objects, keyed by their Guid id's
        /// </summary>
        private Hashtable m_HashTable;

        /// <summary>
        /// Keeps list order and Id lookup in step, as in ActionItemCollection.
        /// </summary>
        public TaskCollection()
        {
            m_HashTable = new Hashtable();
        }

        /// <summary>
        /// Override the default Add(object) method to deal with Task objects.
        /// </summary>
        /// <param name="obj">A new Task object</param>
        /// <returns>The total number of Task objects in the collection</returns>
        public override int Add(object obj)
        {
            if (!(obj is Task))
                throw new ApplicationException("Trying to add non-Task to a TaskCollection");

            return Add((Task)obj);
        }

        /// <summary>
        /// Add a new Task object to the collection
        /// </summary>
        /// <param name="obj">The new Task object</param>
        /// <returns>The total number of Task objects in the collection</returns>
        public int Add(Task obj)
        {
            Guid key = obj.Id;
            // A second Task with an existing Id is silently skipped and the count returned
            // unchanged.
            if (m_HashTable.ContainsKey(key))
            {
                return this.Count;
            }

            m_HashTable[key] = obj;
            base.Add(obj);
            return this.Count;
        }

        /// <summary>
        /// Override the default Remove(object) method to deal with Task objects.
        /// </summary>
        /// <param name="obj">An Task object</param>
        public override void Remove(object obj)
        {
            if (!(obj is Task))
                throw new ApplicationException("Trying to remove non-Task from TaskCollection");

            this.Remove((Task)obj);
        }

        /// <summary>
        /// Remove an Task from the collection
        /// </summary>
        /// <param name="obj">The Task to remove</param>
        public void Remove(Task obj)
        {
            Guid key = obj.Id;
            // Unknown Ids are ignored, no exception.
            if (!m_HashTable.ContainsKey(key))
            {
                return;
            }

            m_HashTable.Remove(key);
            // Removal from the list is by reference equality, so only the same instance held in
            // the list is taken out.
            base.Remove(obj);
        }


        /// <summary>
        /// Get a specific Task by a variation on its Guid.Id field
        /// </summary>
        public Task this[Guid key]
        {
            get
            {
                // Returns null for an Id that is not held.
                if (!m_HashTable.ContainsKey(key))
                {
                    return null;
                }

                return (Task)m_HashTable[key];
            }
        }

        /// <summary>
        /// Get a specific Task by its index within the collection
        /// </summary>
        public new Task this[int index]
        {
            get
            {
                return (Task)base[index];
            }
        }

        /// <summary>
        /// Returns the number of active, uncomplete, visible tasks in the collection
        /// </summary>
        public int ActiveTasks()
        {
            int retVal = 0;

            // Throws if an element is not a Task, which Add prevents unless the base list is
            // changed another way.
            foreach (Task task in this)
            {
                // A task counts only when all three flags hold; e.g. active and visible but
                // complete is not counted.
                if (task.Active && !task.Complete && task.Visible)
                    retVal++;
            }

            return retVal;
        }

        /// <summary>
        /// Clear the TaskCollection
        /// </summary>
        public override void Clear()
        {
            // Both stores are cleared together so Ids can be added again.
            m_HashTable.Clear();
            base.Clear();
        }

        /// <summary>
        /// Check if the TaskCollection contains an specific key (variation on its Guid.Id field)
        /// </summary>
        /// <param name="key">The specific key to check for</param>
        public bool ContainsKey(Guid key)
        {
            return m_HashTable.ContainsKey(key);
        }

    }
}
