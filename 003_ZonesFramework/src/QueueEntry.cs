/*
 * Carries one queued call: a source object, method name, list of targets, a parameter, and flags
 * for the evaluation result, reciprocity and custom commands. The constructors copy the params
 * target array one element at a time into a new ArrayList. Target is therefore non-null after
 * construction, and later changes to the caller's array do not reach it. Setting CustomEventName
 * also marks the entry as a custom command. The custom-event constructor first runs the reciprocal
 * constructor and then sets the custom fields.
 */
using System.Collections;

namespace ZonesFramework
{
	/// <summary>
    /// Queue stack entry data
	/// </summary>
    public class QueueEntry
    {
        ZObject source;
        string method;
        string customEventName;
        ArrayList target;
        object parameter;
        /// <summary>
        /// Defaults to false; no constructor sets it.
        /// </summary>
        bool evaluateResult;
        bool reciprocal;
        bool customCommand;
        bool customCommandWith;

        #region Getters and Setters

        public ZObject Source
        {
            get
            {
                return source;
            }
            set
            {
                source = value;
            }
        }

        public string Method
        {
            get
            {
                return method;
            }
            set
            {
                method = value;
            }
        }

        public string CustomEventName
        {
            get
            {
                return customEventName;
            }
            set
            {
                customEventName = value;
                // Setting any name, even null, turns the custom flag on; only IsCustomCommand can
                // turn it off again.
                customCommand = true;
            }
        }

        public ArrayList Target
        {
            get
            {
                return target;
            }
            set
            {
                target = value;
            }
        }

        public object Parameter
        {
            get
            {
                return parameter;
            }
            set
            {
                parameter = value;
            }
        }

        public bool EvaluateResult
        {
            get
            {
                return evaluateResult;
            }
            set
            {
                evaluateResult = value;
            }
        }

        public bool Reciprocal
        {
            get
            {
                return reciprocal;
            }
            set
            {
                reciprocal = value;
            }
        }

        public bool IsCustomCommand
        {
            get
            {
                return customCommand;
            }
            set
            {
                customCommand = value;
            }
        }

        public bool IsCustomCommandWith
        {
            get
            {
                return customCommandWith;
            }
            set
            {
                customCommandWith = value;
            }
        } 
        #endregion

        /// <summary>
        /// Targets come last as params, so calls can list them directly, e.g. source, "Move",
        /// false, null, zoneA, zoneB gives a two-item Target.
        /// </summary>
        public QueueEntry(ZObject source, string method, bool reciprocal, object parameter, params object[] target)
        {
            this.source = source;
            this.method = method;
            this.target = new ArrayList();
            // Passing a bare null for the targets gives a null array, which leaves Target empty
            // rather than holding one null item.
            if(target != null)
            {
                for(int x = 0; x < target.Length; x++)
                {
                    this.target.Add(target[x]);
                }
            }

            this.reciprocal = reciprocal;
            this.parameter = parameter;
        }

        /// <summary>
        /// Same as the overload above but with reciprocal fixed at false.
        /// </summary>
        public QueueEntry(ZObject source, string method, object parameter, params object[] target)
        {
            this.source = source;
            this.method = method;
            this.target = new ArrayList();
            if(target != null)
            {
                for(int x = 0; x < target.Length; x++)
                {
                    this.target.Add(target[x]);
                }
            }

            reciprocal = false;
            this.parameter = parameter;
        }

        /// <summary>
        /// Runs the reciprocal constructor first, so source, method, targets, reciprocal and
        /// parameter are already set before the custom fields.
        /// </summary>
        public QueueEntry(ZObject source, string method, bool reciprocal, object parameter, string customEventName, bool customCommandWith, params object[] target):this(source, method, reciprocal, parameter, target)
        {
            this.customEventName = customEventName;
            // Set directly rather than through CustomEventName, with the same effect of marking a
            // custom command.
            customCommand = true;
            this.customCommandWith = customCommandWith;
        }
    }
}
