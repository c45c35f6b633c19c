/*
 * Holds one entry of an action list: a source object, event name, target, parameter and reciprocal
 * flag, plus menu text, keyword, parameter variables, a parent id and type, a node index and a
 * stored sentence. ActionSentence turns the event name, source, target and parameter into one
 * space-separated line. It uses Name for values that are ZObjects and ToString for anything else.
 * Every constructor takes a new id from ZGuid.NewGuid and starts ParmVars as an empty list, so
 * callers can add to it at once.
 */
using System;
using System.Collections;

namespace ZonesFramework
{
    /// <summary>
    /// Metadata representing a single action item in an action list.  
    /// </summary>
	[Serializable]
	public class ActionItem
	{
		private Guid id;
		private ZObject source;
		private String eventName;
		private object target;
		private bool reciprocal;
		private object parameter;
        private String menuText;
        private String keyWord;
        /// <summary>
        /// Untyped list; every constructor creates it empty, so it is non-null unless a caller
        /// assigns null through ParmVars.
        /// </summary>
        private ArrayList parmvars;
        private Guid parentId;
        private string parentType;
        /// <summary>
        /// Starts at 0 unless set; ZNode starts its own index at -1 instead.
        /// </summary>
        private int nodeindex = 0;
        /// <summary>
        /// Only set and read through SentenceWithData; ActionSentence builds its text fresh and
        /// does not write here.
        /// </summary>
        private String sentenceWithData;

        /// <summary>
        /// Builds a readable sentence from the event name, source, target and parameter of an action item
        /// </summary>
        public static String ActionSentence(ActionItem actionItem)
        {
            String sentenceResult = String.Empty;

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // A null EventName appends nothing, but the following space is still added.
            sb.Append(actionItem.EventName);
            sb.Append(" ");

            // The space after this is added even when Source is null, so a missing source leaves
            // two spaces in a row.
            if (actionItem.Source != null)
                sb.Append(actionItem.Source.Name);
            sb.Append(" ");

            if (actionItem.Target != null)
            {
                // A ZObject target shows its Name; any other target shows its ToString. Example:
                // event "Move", source "Player", ZObject target "Cave", no parameter gives "Move
                // Player Cave ".
                if ( actionItem.Target is ZObject)
                {
                    sb.Append(((ZObject)actionItem.Target).Name);
                }
                else
                {                    sb.Append(actionItem.Target.ToString());}
                sb.Append(" ");
            }              
                      
            if (actionItem.Parameter != null)
            {
                if ( actionItem.Parameter is ZObject )
                {
                    sb.Append(((ZObject)actionItem.Parameter).Name);
                }
                else
                {
                    // Only CR LF pairs are removed, so multi-line text joins onto one line; a lone
                    // CR or LF stays in.
                    sb.Append(actionItem.Parameter.ToString().Replace("\r\n",""));
                }
                sb.Append(" ");
            }

            // The result always ends with a space, and is never null.
            sentenceResult = sb.ToString();
            return sentenceResult;
        }

		public Guid Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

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
		
		public String EventName
		{
			get
			{
				return eventName;
			}
			set
			{
				eventName = value;
			}
		}

		/// <summary>
		/// Virtual, so a subclass can change what Target returns; ActionSentence reads it through
		/// this property and picks up such a change.
		/// </summary>
		public virtual object Target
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

        public String MenuText
        {
            get
            {
                return menuText;
            }
            set
            {
                menuText = value;
            }
        }

        public String Keyword
        {
            get
            {
                return keyWord;
            }
            set
            {
                keyWord = value;
            }
        }

        public ArrayList ParmVars
        {
            get
            {
                 return parmvars;
            }
            set
            {
                 parmvars = value;
            }
        }

        /// <summary>
        /// Value type with public fields; copies taken out of an ArrayList are boxed, so changing a
        /// copy does not change the stored one.
        /// </summary>
        [Serializable]
        public struct ActionItemParmVar
        {
            public Guid id;
            public String type;
            public String displayValue;
        };

        public Guid ParentId
        {
            get
            {
                return parentId;
            }
            set
            {
                parentId = value;
            }
        }

        public string ParentType
        {
            get
            {
                return parentType;
            }
            set
            {
                parentType = value;
            }
        }

        public int NodeIndex 
        {
            get 
            {
                return nodeindex; 
            } 
            set 
            {
                nodeindex = value; 
            }
        }



        public string SentenceWithData 
        {
            get 
            {
                return sentenceWithData; 
            }                
            set 
            { 
                sentenceWithData = value; 
            }
        }

        /// <summary>
        /// Leaves source, event name and target null and reciprocal false.
        /// </summary>
        public ActionItem()
		{
			id = ZGuid.NewGuid();
            parmvars = new ArrayList();
		}

		public ActionItem(ZObject source, String eventName, object target)
		{
			id = ZGuid.NewGuid();
			this.source = source;
			this.eventName = eventName;
			this.target = target;
			// Sets reciprocal to false, its default, so this overload matches the four-argument
			// one called with false.
			reciprocal = false;
            parmvars = new ArrayList();
		}

		public ActionItem(ZObject source, String eventName, object target, bool reciprocal)
		{
			id = ZGuid.NewGuid();
			this.source = source;
			this.eventName = eventName;
			this.target = target;
			this.reciprocal = reciprocal;
            parmvars = new ArrayList();
		}
	}
}
