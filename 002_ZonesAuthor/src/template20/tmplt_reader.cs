using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;
using System.IO;
using ZonesFramework;


namespace ZonesAuthor.template20 {
	/// <summary>
	/// This is a holding class for wherigo events, conditions and actions
	/// Used for the 20 default and addon templates in tear-off windows
	/// </summary>
	class wigTemplates {

		static List<wigTEvent> m_wigTEvents;
		static List<wigTCondition> m_wigTConditions;
		static List<wigTAction> m_wigTActions;

		/// <summary>
		/// List of events (wigEvents) similar to doing a Character.Movement = function() end
		/// but with much more flexibilty
		/// </summary>
		public static List<wigTEvent> WigTEvents {
			get { return wigTemplates.m_wigTEvents; }
			set { m_wigTEvents = value; }
		}

		/// <summary>
		/// List of conditions (wigConditions) are linked to a particular event
		/// and can be based off a wide number of variables/values
		/// wigConditions will cause wigActions to occur
		/// </summary>
		public static List<wigTCondition> WigTConditions {
			get { return wigTemplates.m_wigTConditions; }
			set { m_wigTConditions = value; }
		}

		/// <summary>
		/// List of actions when a wigCondition returns true
		/// Actions are things that Wherigo objects can do, such as run
		/// script, add to inventory, show a window, Find a Character
		/// Set a property, etc
		/// </summary>
		public static List<wigTAction> WigTActions {
			get { return wigTemplates.m_wigTActions; }
			set { m_wigTActions = value; }
		}

		/// <summary>
		/// Given one of the conditions in text form, returns the
		/// associated wigCondition from the template collection
		/// </summary>
		/// <param name="conditionName"></param>
		/// <returns></returns>
		public static wigTCondition GetTemplateForConditionName(string conditionName) {

			foreach (wigTCondition s in WigTConditions) {
				if (conditionName == s.Name) {
					return s;
				}
			}
			return null;
		}

		/// <summary>
		/// Given one of the actions in text form, returns the
		/// associated wigAction from the template collection
		/// </summary>
		/// <param name="actionName"></param>
		/// <returns></returns>
		public static wigTAction GetTemplateForActionName(string actionName) {

			foreach (wigTAction s in WigTActions) {
				if (actionName == s.Name) {
					return s;
				}
			}
			return null;
		}

		/// <summary>
		/// Fills the wigEvents, wigConditions and wigActions in memory from the wherigo_events_conditions_actions_template.xml file
		/// This is done at the start of ZA and can be reloaded with reload button click.
		/// Loads Default Templates only
		/// </summary>
		public static void LoadData() {

			// The resource name is the default namespace plus the file name, so renaming the file
			// or the namespace makes this stream null and Load then throws.
			System.IO.Stream aStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("ZonesAuthor.template20.wherigo_events_conditions_actions_template.xml");
			XmlDocument doc = new XmlDocument();
			doc.Load(aStream);
			// The stream is closed only after Load succeeds; if Load throws, it stays open.
			aStream.Close();


			// Each call builds new lists and replaces the old ones, so a reload never piles up
			// duplicates. Any code holding a reference to an older list keeps the stale one.
			WigTEvents = new List<wigTEvent> ();
			XmlNodeList nl = doc.GetElementsByTagName("events");
			// Only the first "events" element is read. Each child element's name has to match a
			// WigEventTypes member (case is ignored), or Enum.Parse throws and the load stops part
			// way.
			foreach (XmlNode node in nl[0].ChildNodes) {
				wigTEvent.WigEventTypes ev = (wigTEvent.WigEventTypes)Enum.Parse(typeof(wigTEvent.WigEventTypes), node.Name, true);
				foreach (XmlNode n in node) {
					// Comments are skipped, but whitespace or text nodes would still be turned
					// into events with no name.
					if (n.NodeType != XmlNodeType.Comment) {
						wigTEvent e = new wigTEvent ();
						e.EventType = ev;
						// Attribute names are compared without regard to case; any other attribute
						// is ignored, and a missing name or statement stays null.
						foreach (XmlAttribute a in n.Attributes) {
							if (a.Name.ToLower() == "name") {
								e.Name = a.Value;
							} else if (a.Name.ToLower() == "statement") {
								e.Statement = a.Value;
							}
						}
						m_wigTEvents.Add(e);
					}
				}
			}

			WigTConditions = new List<wigTCondition> ();
			nl = doc.GetElementsByTagName("conditions");
			// Each condition takes its name from the element's tag. The statement and template
			// attributes are required; if either is missing, the indexer returns null and .Value
			// throws.
			foreach (XmlNode n in nl[0].ChildNodes) {
				if (n.NodeType != XmlNodeType.Comment) {
					wigTCondition c = new wigTCondition ();
					c.Name = n.Name;
					c.Statement = n.Attributes["statement"].Value;
					c.Template = n.Attributes["template"].Value;
					foreach (XmlNode ch in n.ChildNodes) {
						if (ch.Name.ToLower() == "luascript") {
							c.Luascript = ch.InnerText;
						} else if (ch.Name.ToLower().IndexOf("parm") > -1) {
							wigTParm p = new wigTParm ();
							p.Types = ch.Attributes["types"].Value;
							// This assumes a new wigTCondition already has a Parms list; if it
							// doesn't, this line throws.
							c.Parms.Add(p);
						}
					}
					WigTConditions.Add(c);
				}
			}

			WigTActions = new List<wigTAction> ();
			nl = doc.GetElementsByTagName("actions");
			// Actions are read with exactly the same rules as conditions, so the two blocks need
			// to change together.
			foreach (XmlNode n in nl[0].ChildNodes) {
				if (n.NodeType != XmlNodeType.Comment) {
					wigTAction a = new wigTAction ();
					a.Name = n.Name;
					a.Statement = n.Attributes["statement"].Value;
					a.Template = n.Attributes["template"].Value;
					foreach (XmlNode ch in n.ChildNodes) {
						if (ch.Name.ToLower() == "luascript") {
							a.Luascript = ch.InnerText;
						} else if (ch.Name.ToLower().IndexOf("parm") > -1) {
							wigTParm p = new wigTParm ();
							p.Types = ch.Attributes["types"].Value;
							a.Parms.Add(p);
						}
					}
					WigTActions.Add(a);
				}
			}
		}
	}

	#region various wig template classes

	/// <summary>
	/// An event of the template, one child of a group under &lt;events&gt;: the group's tag is its EventType
	/// </summary>
	public class wigTEvent {
		/// <summary>
		/// The groups under &lt;events&gt; in wherigo_events_conditions_actions_template.xml
		/// </summary>
		public enum WigEventTypes {
			Cartridge, Zone, Item, Character, Task, Timer, Input, Callback
		}

		string m_name;
		string m_statement;
		WigEventTypes m_eventType;

		public string Name {
			get { return m_name; }
			set { m_name = value; }
		}
		public string Statement {
			get { return m_statement; }
			set { m_statement = value; }
		}
		public WigEventTypes EventType {
			get { return m_eventType; }
			set { m_eventType = value; }
		}
	}

	/// <summary>
	/// A condition of the template: its tag is the Name, the list text is the Statement and the
	/// sentence with [parm1].. placeholders is the Template
	/// </summary>
	public class wigTCondition {
		string m_name;
		string m_statement;
		string m_template;
		string m_luascript;
		List<wigTParm> m_parms;

		public string Name {
			get { return m_name; }
			set { m_name = value; }
		}
		public string Statement {
			get { return m_statement; }
			set { m_statement = value; }
		}
		public string Template {
			get { return m_template; }
			set { m_template = value; }
		}
		public string Luascript {
			get { return m_luascript; }
			set { m_luascript = value; }
		}
		public List<wigTParm> Parms {
			get { return m_parms; }
			set { m_parms = value; }
		}

		public wigTCondition() {
			Parms = new List<wigTParm>();
		}
	}

	/// <summary>
	/// An action of the template, read with the same rules as a condition
	/// </summary>
	public class wigTAction : wigTCondition {
	}

	/// <summary>
	/// A Lua parameter, its type is found in types
	/// </summary>
	public class wigTParm {
		string m_types;

		/// <summary>
		/// Negative values are "or" comparisons.  Positive valules must all be fulfilled
		/// like strings being altered means object.Text must be string type, interactive is bool.
		/// Always name, icon, text
		/// </summary>
		public string Types {
			get { return m_types; }
			set { m_types = value; }
		}
	}
	#endregion
}
