/*
 * Holds one condition: a name, a target object, a custom flag and id, two evaluation lists, the
 * actions for a true result and for a false result, two node lists, and a Lua script text. Every
 * constructor creates empty action, evaluation and node collections, so callers can add to them
 * without null checks. The default and Guid constructors leave name null. Name and ToString both
 * return the stored name with parentheses, CR and LF removed. For example, "Check (door)\r\n"
 * becomes "Check door".
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ZonesFramework
{
	[Serializable]
	public class Condition
	{
		private Guid id;
		private string name;
		private ZObject target;
		private bool custom;
		private Guid customId;
		/// <summary>
		/// Kept apart from m_evaluateExList, which holds EvaluateExList entries in a typed list.
		/// </summary>
		private EvaluateCollection evaluateList;
		private List<EvaluateExList> m_evaluateExList;
		/// <summary>
		/// Actions for a true result, separate from actionListFalse; both are
		/// ActionItemCollections, so an item with the same id is not added twice to one list.
		/// </summary>
		private ActionItemCollection actionList;
		private ActionItemCollection actionListFalse;
		/// <summary>
		/// The typed ZNode tree and the untyped m_nodes list are separate collections; filling one
		/// does not fill the other.
		/// </summary>
		private List<ZNode> m_zNodes;
		private ArrayList m_nodes;
		private string luaScript;
        private Guid parentId = Guid.Empty;
        private string parentType = null;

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

		public string Name
		{
            get
            {
                // Reading Name needs name to be set first; after the default or Guid constructor
                // name is null and Replace throws.
                string data = name;
                data = data.Replace("(", "");
                data = data.Replace(")", "");
                data = data.Replace("\r", "");
                data = data.Replace("\n", "");
                return data;
            }
			// Stores the raw text; the removal of parentheses and line breaks happens only when
			// reading.
			set
			{
				name = value;
			}
		}

		public ZObject Target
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

		public bool Custom
		{
			get
			{
				return custom;
			}
			set
			{
				custom = value;
			}
		}

		public Guid CustomId
		{
			get
			{
				return customId;
			}
			set
			{
				customId = value;
			}
		}

		public EvaluateCollection EvaluateList
		{
			get
			{
				return evaluateList;
			}
			set
			{
				evaluateList = value;
			}
		}

		public List<EvaluateExList> evaluateExList
		{
			get
			{
				return m_evaluateExList;
			}
			set
			{
				m_evaluateExList = value;
			}
		}

		public ActionItemCollection ActionList
		{
			get
			{
				return actionList;
			}
			set
			{
				actionList = value;
			}
		}

		public ActionItemCollection ActionListFalse
		{
			get
			{
				return actionListFalse;
			}
			set
			{
				actionListFalse = value;
			}
		}

		public List<ZNode> zNodes
		{
			get
			{
				return m_zNodes;
			}
			set
			{
				m_zNodes = value;
			}
		}

		public ArrayList Nodes
		{
			get
			{
				return m_nodes;
			}
			set
			{
				m_nodes = value;
			}
		}

		public string LuaScript
		{
			get
			{
				return luaScript;
			}
			set
			{
				luaScript = value;
			}
		}

		public Condition()
		{
			id = ZGuid.NewGuid();
			ActionList = new ActionItemCollection();
			ActionListFalse = new ActionItemCollection();
			EvaluateList = new EvaluateCollection();
			this.evaluateExList = new List<EvaluateExList>();
			this.zNodes = new List<ZNode>();
            this.Nodes = new ArrayList();
		}

		public Condition(string name)
		{
			id = ZGuid.NewGuid();
			this.name = name;
			ActionList = new ActionItemCollection();
			ActionListFalse = new ActionItemCollection();
			EvaluateList = new EvaluateCollection();
			this.evaluateExList = new List<EvaluateExList>();
            this.zNodes = new List<ZNode>();
			this.Nodes = new ArrayList();
		}

		/// <summary>
		/// Keeps the supplied id instead of generating one, and leaves name null.
		/// </summary>
		public Condition(Guid id)
		{
			this.id = id;
			ActionList = new ActionItemCollection();
			ActionListFalse = new ActionItemCollection();
			EvaluateList = new EvaluateCollection();
            this.evaluateExList = new List<EvaluateExList>();
            this.zNodes = new List<ZNode>();
            this.Nodes = new ArrayList();
		}

		/// <summary>
		/// Returns the same cleaned text as Name and needs a non-null name in the same way.
		/// </summary>
		public override string ToString()
		{
            string data = name;
            data = data.Replace("(", "");
            data = data.Replace(")", "");
            data = data.Replace("\r", "");
            data = data.Replace("\n", "");
            return data;
		}

	}
}
