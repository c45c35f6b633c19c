/*
 * Two data holders. ZCondition carries a template and key, a source object, and lists of parameter
 * strings and data objects. EvaluateExList carries an ArrayList with a NodeIndex position and gets
 * a fresh Guid when it is built.
 */
using System;
using System.Collections.Generic;
using System.Collections;


namespace ZonesFramework
{
	public class ZCondition
	{
		/// <summary>
		/// The Id is not generated here, unlike EvaluateExList, so conditions only have distinct
		/// Ids once a caller assigns them.
		/// </summary>
		private Guid id = new Guid();
		private ZObject source;
		private string template;
		private string key;
		/// <summary>
		/// Both lists start empty rather than null so callers can add at once; the setters can
		/// replace them, with null as well.
		/// </summary>
		private List<string> parms = new List<string>();
		private List<object> data = new List<object>();

		public Guid Id
		{
			get
			{
				return this.id;
			}
			set
			{
				this.id = value;
			}
		}

		public ZObject Source
		{
			get
			{
				return this.source;
			}
			set
			{
				this.source = value;
			}
		}

		public string Template
		{
			get
			{
				return this.template;
			}
			set
			{
				this.template = value;
			}
		}

		public string Key
		{
			get
			{
				return this.key;
			}
			set
			{
				this.key = value;
			}
		}

		public List<string> Parms
		{
			get
			{
				return this.parms;
			}
			set
			{
				this.parms = value;
			}
		}

		public List<object> Data
		{
			get
			{
				return this.data;
			}
			set
			{
				this.data = value;
			}
		}

		public ZCondition()
		{
		}

		public ZCondition(string template)
		{
			this.template = template;
		}

		public ZCondition(string template, string key)
		{
			this.template = template;
			this.key = key;
		}
	}

    /// <summary>
    /// This class holds an enumerated list of items to pull from.
    /// </summary>
    [Serializable]
	public class EvaluateExList
	{
		private Guid id;
		private ArrayList m_arrEvaluateEx;
		/// <summary>
		/// Starts at 0; nothing in this class keeps it within the list's bounds.
		/// </summary>
		private int m_nodeindex;

		public Guid Id
		{
			get
			{
				return this.id;
			}
			set
			{
				this.id = value;
			}
		}


		public ArrayList arrEvaluateEx
		{
			get
			{
				return (ArrayList)this.m_arrEvaluateEx;
			}
			set
			{
				this.m_arrEvaluateEx = value;
			}
		}

		public int NodeIndex
		{
			get
			{
				return (int)this.m_nodeindex;
			}
			set
			{
				this.m_nodeindex = value;
			}
		}



		//This is the main constructor for the object.  It 
		//initializes the Id and the list.
		public  EvaluateExList()
		{
			this.id = System.Guid.NewGuid();
			this.m_arrEvaluateEx = new System.Collections.ArrayList();
		}

	}
}
