using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Collections;
using ZonesFramework;

namespace ZonesAuthor.template20
{
	public class wigCartEvents
	{
		public enum EventTypes
		{
			WigEvent, CallbackEvent
		}

		private const string BUILDEREVENTS = "[BUILDEREVENTS]";
		private const string ENDBUILDEREVENTS = "[/BUILDEREVENTS]";

		private static List<wigErrorObject> m_errorObjects = null;

		public static List<wigErrorObject> ErrorObjects
		{
			get { return m_errorObjects; }
			set { m_errorObjects = value; }
		}

		private List<wigEvent> m_wigEvents = null;

		public List<wigEvent> WigEvents
		{
			get { return m_wigEvents; }
			set { m_wigEvents = value; }
		}

		public void RenameObjectInScript(string oldluaname, string newluaname)
		{
			foreach (wigEvent _event in WigEvents)
			{
				if (_event.ObjectName == oldluaname)
				{
					_event.ObjectName = newluaname;
				}
				foreach (wigConditions conditions in _event.WigConditions)
				{
					foreach (object obj in conditions.ScriptLines)
					{
						if (obj is wigCondition)
						{
							foreach (wigParm parm in ((wigCondition)obj).Parms)
							{
								if (parm.Value != null)
								{
									parm.Value = ReplaceLuaName(parm.Value, oldluaname, newluaname);
								}
								if (parm.OptionalData != null)
								{
									if (parm.OptionalData.IndexOf(oldluaname) > -1)
									{
										parm.OptionalData = ReplaceLuaName(parm.OptionalData, oldluaname, newluaname);
									}
								}
							}
						}
						else if (obj is wigAction)
						{
							foreach (wigParm parm in ((wigAction)obj).Parms)
							{
								if (parm.Value != null)
								{
									parm.Value = ReplaceLuaName(parm.Value, oldluaname, newluaname);
								}
								if (parm.OptionalData != null)
								{
									if (parm.OptionalData.IndexOf(oldluaname) > -1)
									{
										parm.OptionalData = ReplaceLuaName(parm.OptionalData, oldluaname, newluaname);
									}
								}
							}
						}
					}
					
				}
			}
		}

		private static string ReplaceLuaName(string text, string oldluaname, string newluaname)
		{
			return Regex.Replace(text, "(?<![A-Za-z0-9_])" + Regex.Escape(oldluaname) + "(?![A-Za-z0-9_])", newluaname.Replace("$", "$$"));
		}

		public List<wigEvent> GetEventsForObject(string zobjectLuaName)
		{
			List<wigEvent> result = new List<wigEvent>();

			foreach (wigEvent _event in WigEvents)
			{		
				if (_event.ObjectName == zobjectLuaName)
				{				
					result.Add(_event);
				}
			}
			return result;
		}

		public List<wigEvent> GetEventsForZObject(ZObject zobject)
		{			
			// The Lua name is the type prefix followed by the converted object name; events store
			// the same form.
			string _ZObjectLuaName = LuaOutput.TranslateToLuaName(zobject) + LuaOutput.GetLuaName(zobject.Name);			
			return GetEventsForObject(_ZObjectLuaName);
		}

		public wigEvent GetEventForZObjectEventName(ZObject zobject, string eventName)
		{
			List<wigEvent> events = GetEventsForZObject(zobject);

			foreach (wigEvent _event in events)
			{
				if (_event.Name == eventName)
					return _event;
			}

			return null;
		}

		/// <summary>
		/// Returns the position in the combined list of all event types, or -1.
		/// </summary>
		public int GetEventIndexEventName(ZObject zobject, string eventName)
		{
			int result = 0;
			string zType = LuaOutput.TranslateToLuaName(zobject) + LuaOutput.GetLuaName(zobject.Name);

			foreach (wigEvent _event in WigEvents)
			{
				if (_event.Name == eventName && _event.ObjectName == zType)
				{
					return result;
				}
				result++;
			}
			return -1;
		}
	

		public List<wigEvent> GetEventsForCallbackKey(int callbackkey)
		{
			List<wigEvent> result = new List<wigEvent>();
			
			foreach (wigEvent wigevent in GetEventsByType(EventTypes.CallbackEvent))
			{
				if (callbackkey == wigevent.Callbackkey)
				{
					result.Add(wigevent);
				}
			}

			return result;
		}
		
		public List<wigEvent> GetEventsByType(wigCartEvents.EventTypes type)
		{
			List<wigEvent> result = new List<wigEvent>();

			foreach (wigEvent wigEvent in WigEvents)
			{
				if (wigEvent.EventType == type)
				{
					result.Add(wigEvent);
				}
			}

			return result;
		}

		public bool DeleteCallbackEventByCallbackId(int callbackid)
		{
			// GetEventsByType returns a new list, so removing from WigEvents while iterating it is
			// allowed. Every match is removed and the result is always true.
			List<wigEvent> callbackevents = GetEventsByType(wigCartEvents.EventTypes.CallbackEvent);
			
			foreach (wigEvent wigEvent in callbackevents)
			{
				if (callbackid == wigEvent.Callbackkey)
				{
					WigEvents.Remove(wigEvent);
				}
			}
			
			return true;
		}

		public bool IsEventDuplicate(wigEvent wigEvent)
		{
			//if an events object name and name are the same it is a duplicate
			foreach (wigEvent e_wigEvent in WigEvents)
			{
				if (e_wigEvent.Name == wigEvent.Name && e_wigEvent.ObjectName == wigEvent.ObjectName )
				{
					return true;
				}
			}
			return false;
		}
		
		public bool ObjectHasScript(ZObject zObject, string eventName)
		{			
			wigEvent wigEvent = GetEventForZObjectEventName(zObject, eventName);

			if (wigEvent != null)
			{
				return true;
			}
			return false;
		}

		public bool EventHasScriptError(ZObject zObject, string eventName)
		{
			wigEvent wigEvent = GetEventForZObjectEventName(zObject, eventName);
			
			// A non-null LuaScript means the event is kept as raw script.
			if (wigEvent != null && wigEvent.LuaScript != null)
			{
				return true;
			}
			return false;
		}
		public int ObjectScriptConditionsCount(ZObject zObject, string eventName)
		{		
			if (!ObjectHasScript(zObject, eventName))
			{				
				return 0;
			}
			
			wigEvent wigEvent = GetEventForZObjectEventName(zObject, eventName);
			
			if (wigEvent != null)
			{
				return wigEvent.WigConditions.Count;
			}
				
			return 0;
		}
		
		public wigCartEvents()
		{
			WigEvents = new List<wigEvent>();
			// ErrorObjects is static, so creating any instance clears errors shared by all.
			ErrorObjects = new List<wigErrorObject>();
		}
		
		#region data storage wherigo xml bulder section

		/// <summary>
		/// Writes normal events and callback events in separate sections, with the last callback
		/// key, between BUILDEREVENTS markers.
		/// </summary>
		public static String WriteEventsBlock(wigCartEvents cartEvents, bool bAddLuaComments)
		{
			StringBuilder data = new StringBuilder();
			String outp="";

			using (MemoryStream memoryStream = new MemoryStream())
			{
				XmlTextWriter xmlWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
				xmlWriter.Formatting = Formatting.Indented;

				xmlWriter.WriteStartElement("wherigoevents");

				xmlWriter.WriteStartElement("events");
				List<wigEvent> events = cartEvents.GetEventsByType(wigCartEvents.EventTypes.WigEvent);
				WriteEvents(xmlWriter, events);
				xmlWriter.WriteEndElement();

				xmlWriter.WriteStartElement("callbackevents");
				xmlWriter.WriteAttributeString("lastcallbackkey", LastCallbackKey.ToString());
				events = cartEvents.GetEventsByType(wigCartEvents.EventTypes.CallbackEvent);
				WriteEvents(xmlWriter, events);
				xmlWriter.WriteEndElement();


			    xmlWriter.WriteEndElement();

				xmlWriter.Flush();

				byte[] datablock = memoryStream.ToArray();
				UTF8Encoding ec = new UTF8Encoding();
				string temp = ec.GetString(datablock);

				//wierdness occurs when saving this as a string
				//we have to strip out the first character or it will
				//look bad
				temp = temp.Substring(1);

				data.Append(temp);

				memoryStream.Flush();
				memoryStream.Close();
				xmlWriter.Close();
			}

			if (bAddLuaComments)
			{
				// Splitting on both characters with empty entries removed drops blank lines, so
				// each line gets its own "--" prefix.
				string[] lines = data.ToString().Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				data = new StringBuilder();
				for (int i = 0; i < lines.Length; i++)
				{
					string line = lines[i];
					line = "--" + line + "\r\n";
					data.Append(line);
				}
				outp = data.ToString();
			}
			else
			{
				outp = data.ToString();
			}

			return "--" + BUILDEREVENTS + "\r\n" + outp + "\r\n--" + ENDBUILDEREVENTS + "\r\n";
		}

		private static void WriteEvents(XmlWriter writer, List<wigEvent> events)
		{
			int counter = 0;
			
			foreach (wigEvent wigEvent in events)
			{
				writer.WriteStartElement("event");
				writer.WriteAttributeString("name", LuaOutput.GetLuaName(wigEvent.Name));

				if (wigEvent.ObjectName != null)
				{
					writer.WriteAttributeString("object", wigEvent.ObjectName);
				}
				
				if (wigEvent.EventType == wigCartEvents.EventTypes.CallbackEvent)
				{
					writer.WriteAttributeString("callbackeventkey", wigEvent.Callbackkey.ToString());
				}

				foreach (wigConditions wigConditions in wigEvent.WigConditions)
				{
					writer.WriteStartElement("conditions");
					writer.WriteAttributeString("description", wigConditions.Description);
					writer.WriteAttributeString("comment", wigConditions.Comment);

					foreach (Object scriptLine in wigConditions.ScriptLines)
					{
						
						if (scriptLine is wigCondition)
						{
							writer.WriteStartElement("condition");
							writer.WriteAttributeString("name", ((wigCondition)scriptLine).Name);

							if (((wigCondition)scriptLine).Join != null)
							{
								writer.WriteAttributeString("join", ((wigCondition)scriptLine).Join);
							}
							
							int nParm = 1;
							foreach (wigParm parm in ((wigCondition)scriptLine).Parms)
							{
								writer.WriteStartElement("parm" + nParm.ToString());
								writer.WriteAttributeString("value", parm.Value);
								writer.WriteEndElement();
								nParm++;
							}

							writer.WriteEndElement();
						}
						else if (scriptLine is wigAction)
						{
							writer.WriteStartElement("action");
							writer.WriteAttributeString("name", ((wigAction)scriptLine).Name);

							// Dialog and MessageBox text goes into CDATA; media, callback and
							// button data go into attributes. Other actions keep their values in a
							// value attribute.
							if (((wigAction)scriptLine).Name == "Dialog" || ((wigAction)scriptLine).Name == "MessageBox")
							{
								//plain dialog or message box
								int nParm = 1;

								foreach (wigParm parm in ((wigAction)scriptLine).Parms)
								{
									writer.WriteStartElement("parm" + nParm.ToString());

									if (parm.OptionalData != null)
									{
										//are we using a callback event key										
										if (parm.OptionalData.Contains("callbackeventkey="))
										{
											Dictionary<string, string> attributes = wigParm.GetOptionalParm(parm);
											writer.WriteAttributeString("callbackeventkey", attributes["callbackeventkey"]);
										}
										if (parm.OptionalData.Contains("zmedia="))
										{											
											Dictionary<string, string> attributes = wigParm.GetOptionalParm(parm);
											writer.WriteAttributeString("zmedia", attributes["zmedia"]);
										}
										// Button parms hold button and text pairs, which are
										// written as separate attributes.
										if (parm.OptionalData.Contains("button="))
										{						
											Dictionary<string, string> attributes = wigParm.GetOptionalParm(parm);
									
											foreach(KeyValuePair<string,string> keyvalue in attributes)
											{												
												writer.WriteAttributeString(keyvalue.Key.Trim(), keyvalue.Value.Trim());
											}
										}
									}

									if (parm.Value != null)
									{
										writer.WriteCData(parm.Value);
									}
									
									writer.WriteEndElement();
									nParm++;
								}
							}
							else
							{

								int nParm = 1;
								foreach (wigParm parm in ((wigAction)scriptLine).Parms)
								{
									writer.WriteStartElement("parm" + nParm.ToString());
									writer.WriteAttributeString("value", parm.Value);
									writer.WriteEndElement();

									nParm++;
								}
							}
								
								
							writer.WriteEndElement();
						}
						else if (scriptLine is string)
						{		
							// Control lines stored as strings, "else" and "end", become empty
							// elements named after themselves.
							writer.WriteStartElement(scriptLine.ToString());
							writer.WriteEndElement();
						}
					}


					writer.WriteEndElement();

				}
				writer.WriteEndElement();

				counter++;
			}
		}

		public static void ReadEventsBlock(string luaData)
		{
			// The markers are found without the "--" prefix, and the "--" at the start of each
			// line is then removed, so the Lua comment prefixes disappear.
			if (!luaData.Contains(BUILDEREVENTS)) return;
			int start = luaData.IndexOf(BUILDEREVENTS);
			int end = luaData.IndexOf(ENDBUILDEREVENTS);

			if (start == -1) return;
			if (end == -1) return;

			string xml = luaData.Substring(start, end - start);
			xml = xml.Replace(BUILDEREVENTS, "");
			xml = xml.Replace(ENDBUILDEREVENTS, "");
			xml = Regex.Replace(xml, "^--", "", RegexOptions.Multiline);

			XmlDocument xDoc = new XmlDocument();
			xDoc.XmlResolver = null;
			xDoc.LoadXml(xml);

			// Expects the layout written by WriteEventsBlock: root, then events, then
			// callbackevents.
			XmlNode wherigoevents = xDoc.ChildNodes[0];

			wigCartEvents cartEvents = new wigCartEvents();

			XmlNode events = wherigoevents.ChildNodes[0];

			//read the event types
			foreach (XmlNode evt in events.ChildNodes)
			{
				wigEvent wigevent = new wigEvent();
				wigevent.Name = evt.Attributes["name"].Value;
				// Missing required attributes throw here. Only condition, action, else and end
				// elements are read.
				wigevent.ObjectName = evt.Attributes["object"].Value;

				foreach (XmlNode evtConditions in evt.ChildNodes)
				{
					wigConditions wigConditions = new wigConditions();
					wigConditions.Description = evtConditions.Attributes["description"].Value;
					wigConditions.Comment = evtConditions.Attributes["comment"].Value;

					foreach (XmlNode item in evtConditions.ChildNodes)
					{

						switch (item.Name.ToLower())
						{
							case "condition":
								wigCondition condition = GetConditionXmlData(item);
								wigConditions.ScriptLines.Add(condition);
								break;
							case "action":
								wigAction action = GetActionXmlData(item);
								wigConditions.ScriptLines.Add(action);
								break;
							case "else":
								wigConditions.ScriptLines.Add("else");
								break;
							case "end":
								wigConditions.ScriptLines.Add("end");
								break;
						}
					}

					wigevent.WigConditions.Add(wigConditions);
				}
				
				cartEvents.WigEvents.Add(wigevent);
			}

			//read callbackevents
			XmlNode cbevents = wherigoevents.ChildNodes[1];
			// The stored last key overwrites the static counter shared by all instances.
			LastCallbackKey = Convert.ToInt32(cbevents.Attributes["lastcallbackkey"].Value);
			
			//read the event types
			foreach (XmlNode evt in cbevents.ChildNodes)
			{
				wigEvent wigevent = new wigEvent();
				wigevent.Name = evt.Attributes["name"].Value;
				wigevent.EventType = EventTypes.CallbackEvent;
				wigevent.Callbackkey = Convert.ToInt32(evt.Attributes["callbackeventkey"].Value);

				foreach (XmlNode evtConditions in evt.ChildNodes)
				{
					wigConditions wigConditions = new wigConditions();
					wigConditions.Description = evtConditions.Attributes["description"].Value;
					wigConditions.Comment = evtConditions.Attributes["comment"].Value;

					foreach (XmlNode item in evtConditions.ChildNodes)
					{
						
						switch (item.Name.ToLower())
						{
							case "condition":
								wigCondition condition = GetConditionXmlData(item);								
								wigConditions.ScriptLines.Add(condition);
								break;
							case "action":
								wigAction action = GetActionXmlData(item);
								wigConditions.ScriptLines.Add(action);
								break;
							case "else":
								wigConditions.ScriptLines.Add("else");
								break;
							case "end":
								wigConditions.ScriptLines.Add("end");
								break;
						}
					}

					wigevent.WigConditions.Add(wigConditions);
				}
				
				cartEvents.WigEvents.Add(wigevent);
			}

			// The parsed result replaces the cartridge's events as a whole.
			CartridgeData.Instance.WigCartEvents = cartEvents;
		}

		private static wigAction GetActionXmlData(XmlNode objNode)
		{
			wigAction result = new wigAction();

			result.Name = objNode.Attributes["name"].Value;
			
			foreach (XmlNode parm in objNode)
			{
				if (parm.Name.Contains("parm"))
				{
					wigParm wigParm = new wigParm();

					// Optional data is rebuilt as in ParseMessageBox: zmedia first, then
					// callbackeventkey after a comma.
					if (parm.Attributes.Count > 0)
					{
						foreach (XmlAttribute attr in parm.Attributes)
						{
							if (attr.Name == "value")
							{
								wigParm.Value = attr.Value;
							}
							else if (attr.Name == "zmedia")
							{							
								if (wigParm.OptionalData != null)
								{
									wigParm.OptionalData = "zmedia=" + attr.Value + "," + wigParm.OptionalData;
								}
								else
								{
									wigParm.OptionalData = "zmedia=" + attr.Value;
								}
							}
							else if (attr.Name == "callbackeventkey")
							{
								//The callbackeventkey attribute for dialog has to be appened in the case where
								//we are building a message box.
								if (wigParm.OptionalData != null)
								{
									wigParm.OptionalData = wigParm.OptionalData + ",callbackeventkey=" + attr.Value;
								}
								else
								{
									wigParm.OptionalData = "callbackeventkey=" + attr.Value;
								}
							}
							else if (attr.Name == "button")
							{								
								wigParm.OptionalData = "button=" + attr.Value;

								//if this message box contains attribute text it is a button
								//and must include the text.
								try
								{
									// The text attribute is optional; without it only the button
									// name is kept.
									wigParm.OptionalData = wigParm.OptionalData + ", text=" + parm.Attributes["text"].Value;
								}
								catch
								{
								
								}
							}
						}
					}

					// Only dialogs carry text as element content; other actions use the value
					// attribute.
					if (result.Name == "Dialog" || result.Name == "MessageBox")
					{
						//get the text of the dialog
						wigParm.Value = parm.InnerText;
					}
					
					result.Parms.Add(wigParm);
				}
			}

			return result;
		}

		private static wigCondition GetConditionXmlData(XmlNode objNode)
		{
			wigCondition result = new wigCondition();

			result.Name = objNode.Attributes["name"].Value;

			try
			{				
				// Join is optional; a missing attribute leaves it null.
				result.Join = objNode.Attributes["join"].Value;
				
			}
			catch
			{
				
			}
			
			foreach (XmlNode parm in objNode)
			{
				if (parm.Name.Contains("parm"))
				{
					wigParm wigParm = new wigParm();

					wigParm.Value = parm.Attributes["value"].Value;

					result.Parms.Add(wigParm);
				}
			}

			return result;
		}
		#endregion

		#region function parsing/verification section
		public static Regex regexCallbackFunctions = new Regex("^[a-zA-Z0-9]*\\.MsgBoxCBFuncs\\.MsgBoxCB[0-9]*", RegexOptions.Compiled |
		                                                       RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace | RegexOptions.Multiline |
		                                                       RegexOptions.CultureInvariant);

		private static Regex regexFunctionList = new Regex("^function\\s[a-zA-Z:a-zA-Z\\(a-zA-Z\\)]*", RegexOptions.Compiled |
		                                                   RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace | RegexOptions.Multiline |
		                                                   RegexOptions.CultureInvariant);

		/// <summary>
		/// Static and shared: both ReadEventsBlock and ParseLuaFunctions overwrite it.
		/// </summary>
		public static int LastCallbackKey = 0;

		public static void ParseLuaFunctions(string luaData)
		{
			wigCartEvents cartEvents = new wigCartEvents();
			// Errors are reset per parse and filled by ParseLuaFunction.
			ErrorObjects = new List<wigErrorObject>();

			MatchCollection mFunctionList = regexFunctionList.Matches(luaData);

			string dataElements = "";
			bool noParse = false;

			//Debug cartridge section
			if (luaData.Contains("--#NoParse#--")) noParse = true;

			foreach (Match m in mFunctionList)
			{

				string data = "";
				// NextMatch returns an unsuccessful match with Index 0 after the last function, so
				// the difference turns negative; that is how the last function is recognised and
				// cut off at the builder end marker instead of at the next match.
				int index = m.NextMatch().Index - m.Index;

				if (index < 0)
				{
					int end = luaData.IndexOf("-- Builder Generated Function Callbacks");
					if (end == -1)
						end = luaData.IndexOf("------End Builder Generated functions");
					
					if (end != -1)
					{
						if (end - m.Index > 0)
						{
							data = luaData.Substring(m.Index, end - m.Index);
						}
					}
				}
				else
				{
					// A function's text runs from its own "function" line up to the start of the
					// next one, so any lines between two functions belong to the earlier one.
					data = luaData.Substring(m.Index, m.NextMatch().Index - m.Index);
				}

				if (data != "")
				{
					wigEvent newEvent = ParseLuaFunction(data, ref dataElements, noParse);
					newEvent.EventType = EventTypes.WigEvent;
					cartEvents.WigEvents.Add(newEvent);
				}
			}

			//determine the last callbackkey used
			if (luaData.Contains("--#LASTCALLBACKKEY="))
			{
				int startlastcallbackkeystr = luaData.IndexOf("--#LASTCALLBACKKEY=");
				// Expects "--#LASTCALLBACKKEY=n#--"; a missing closing marker or a non-number
				// throws.
				int endlastcallbackkeystr = luaData.IndexOf("#--", startlastcallbackkeystr);

				string lastcallbackkeystr = luaData.Substring(startlastcallbackkeystr, endlastcallbackkeystr - startlastcallbackkeystr);

				lastcallbackkeystr = lastcallbackkeystr.Replace("--#LASTCALLBACKKEY=", "");
				lastcallbackkeystr = lastcallbackkeystr.Replace("#--", "");

				LastCallbackKey = Convert.ToInt32(lastcallbackkeystr);
			}

			//parse callbacks
			MatchCollection mCallbackFunctionsList = regexCallbackFunctions.Matches(luaData);
			dataElements = "";

			foreach (Match m in mCallbackFunctionsList)
			{
				string data = "";
				// As in the function loop, a negative difference marks the last callback, whose
				// text ends at the callbacks end marker.
				int index = m.NextMatch().Index - m.Index;

				if (index < 0)
				{
					int end = luaData.IndexOf("-- End Builder Generated Function Callbacks --");

					if (end == -1)
						end = luaData.IndexOf("------End Builder Generated callbacks");

					if (end != -1)
					{
						data = luaData.Substring(m.Index, end - m.Index);
					}
				}
				else
				{
					data = luaData.Substring(m.Index, m.NextMatch().Index - m.Index);
				}

				if (data != "")
				{
					wigEvent newEvent = ParseLuaFunction(data, ref dataElements, noParse);
					// A callback whose text produced no header returns null and is skipped.
					if (newEvent != null)
					{
						newEvent.EventType = EventTypes.CallbackEvent;
						cartEvents.WigEvents.Add(newEvent);
					}
				}
			}

			//save
			CartridgeData.Instance.WigCartEvents = cartEvents;
		}

		private static wigEvent ParseLuaFunction(string data, ref string dataElements, bool NoParse)
		{
			wigEvent result = null;

			string[] lines = data.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			// The last split line is left out of templines, so the function's closing line is
			// never parsed as a script line. For a three-line function, templines holds only the
			// first two lines.
			string[] templines = new string[lines.Length - 1];

			for (int l = 0; l < lines.Length - 1; l++)
			{
				templines[l] = lines[l];
			}
			
			wigConditions conditon = new wigConditions();
			conditon.Comment = "Script Comment";
			conditon.Description = "Script Description";
			conditon.ScriptLines = new ArrayList();

			//used for tracking extended lines such as Characters with more than 1 line
			bool extendedLine = false;
			int codedepth = 0;
			int skipcounter = 0;

			string line = "";
			int i;
			try
			{
				for (i = 0; i < templines.Length; i++)
				{
					line = templines[i].Trim();

					// A closing-brace line inside a multi-line block still counts down the block.
					if (extendedLine && codedepth > 1 && line.StartsWith("}"))
					{
						codedepth--;
						continue;
					}

					if (!line.StartsWith("--") && !line.StartsWith("}"))
					{
						// After a multi-line Dialog or MessageBox, codedepth holds the block's
						// line count. Each following non-comment line counts it down, and parsing
						// resumes only when it reaches zero. A three-line dialog therefore
						// swallows the next lines until the counter is used up.
						if (extendedLine)
						{
							codedepth--;
						
							if (codedepth != 0) continue;
						
							extendedLine = false;
						}

						if (!extendedLine)
						{

							if (line.StartsWith("function"))
							{
								
								result = new wigEvent();
								
								// Expects "function Object:Event(...)": the second word split on
								// ":" gives the object and the event with its argument list. A
								// line without ":" throws, which makes the event raw script.
								string[] parms = line.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
								string[] funcname = parms[1].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

								result.ObjectName = funcname[0];
								funcname[1] = funcname[1].Replace("(input)", "");
								funcname[1] = funcname[1].Replace("(target)", "");
								funcname[1] = funcname[1].Replace("(", "");
								funcname[1] = funcname[1].Replace(")", "");

								//fix for event conflict. OnResume can be ease timer callback or as spell
								if (funcname[1] == "OnResume") funcname[1] = "OnRestore";
								result.Name = funcname[1];

								result.WigConditions.Add(conditon);

								//used to speed up loading of dialog boxes
								dataElements = dataElements + "\r\n\r\n";
								dataElements = dataElements + "============Function " + result.Name + "====================" + "\r\n";

								if (NoParse)
								{
									GetRawScript(data, result);
								}
								else
								{
									if (!IsValidFunctionBody(data))
									{
										throw new Exception();
									}
								}
							}
							else if (line.StartsWith("cart" + LuaOutput.GetLuaName(CartridgeData.Instance.Cartridge.Name) + ".MsgBoxCBFuncs.MsgBoxCB"))
							{
								string num = "";

								// Takes the text from the last "." up to and including " =", then
								// keeps what follows "CB" and drops " =", leaving only the
								// callback number. For "cartX.MsgBoxCBFuncs.MsgBoxCB12 = ..." this
								// gives "12".
								num = line.Substring(line.LastIndexOf(".") + 1, line.IndexOf(" =") - line.LastIndexOf(".") + 1);
								num = num.Substring(num.IndexOf("CB") + 2);
								num = num.Replace(" =", "");

								result = new wigEvent();

								result.Name = "OnMessageCallback";							
								// Callback events are keyed by number, not object; they are found
								// through Callbackkey.
								result.ObjectName = null;
								result.EventType = wigCartEvents.EventTypes.CallbackEvent;
								result.Callbackkey = Convert.ToInt32(num);

								result.WigConditions.Add(conditon);

								if (NoParse)
								{
									GetRawScript(data, result);
								}
							}
							else if (line.StartsWith("if") || line.StartsWith("elseif"))
							{
								bool elseif = false;
								
								if (line.StartsWith("elseif")) elseif = true;

								
								// An if testing input is not modelled as a condition, so the whole
								// event falls back to raw script.
								if (line.StartsWith("if (input")) throw new Exception();
								if (line.StartsWith("if Wherigo.NoCaseEquals(input")) throw new Exception();

								// Every parenthesis is stripped before the keyword is cut off, so
								// function calls in a condition lose their brackets. The later
								// parsers expect that form.
								line = line.Replace("(", "");
								line = line.Replace(")", "");
								
								if (line.ToLower().StartsWith("if"))
								{
									line = line.Substring(2);
									line = line.Trim();
								}
								
								if (line.ToLower().StartsWith("elseif"))
								{
									line = line.Substring(6);
									// The trimmed value is discarded, so elseif text keeps its
									// leading space here; the Trim after " then" is removed takes
									// care of it.
									line.Trim();
								}
								
								if (line.ToLower().StartsWith("else"))
								{
									line = line.Replace("else", "");
								}

								
								line = line.Replace(" then", "");
								line = line.Trim();
								
								//split the script on LUA operators we can handle, (and,or), if clause becomes separated by each condition
								string[] ifclause = new string[]{""};//this is done so the following conditions will be run
								
								// NoCaseEquals takes a quoted string that may itself contain " and
								// " or " or ", so a plain split would cut the string. ParseIfLine
								// splits around the quoted arguments instead.
								if (line.Contains("Wherigo.NoCaseEquals"))
								{
									//condition may container a joining operator within a string, must parse line manually to get if clause
									//apart to use the correct joinging operator
									ifclause = ParseIfLine(line);
								}
								else
								{
									// Without quoted strings the clauses are split directly on the
									// spaced operators. The operator text is lost here and is
									// recovered from the original line further down.
									ifclause = line.Split(new string[] { " and ", " or " }, StringSplitOptions.RemoveEmptyEntries);
								}

								int ifloop = 0;
								int operandidx = 0;

								foreach (string ifline in ifclause)
								{	
									//skip if condition for character tasks
									if (ifline.Contains("action ~= nil"))
									{
										//skipping
									}
									else
									{	
										//this if is a bunch of if than and or or
										//we split each into its own condition
										//stored in a col type element 
										if (ifline.StartsWith("(input"))
											throw new Exception();
										
										wigCondition wigCondition = new wigCondition();
										ParseIfStatements(ifline.Trim(), wigCondition, ref dataElements);

										//check for if else logic
										if (elseif)
										{
											// Every clause from an elseif line carries "else".
											// Clauses after the first are given the real and/or
											// join below, which replaces it.
											wigCondition.Join = "else";
										}

										//set cols join type											
										if (ifloop > 0)
										{
											string type = "";
											// Each sub-clause is searched for in the original line
											// from the last position, so repeated identical
											// clauses find their own occurrence. The four
											// characters before it hold the joining word: "and "
											// or " or ".
											operandidx = line.IndexOf(ifline, operandidx) - 4;
											type = line.Substring(line.IndexOf(ifline, operandidx) - 4, 4);
											
											if (type.Contains("not"))
											{
												// With a "not", the joining word sits four
												// characters further back, so a second window is
												// read and combined, giving "and not" or "or not".
												string nottype = line.Substring(line.IndexOf(ifline, operandidx) - 8, 4);
												
												if (nottype.Contains("and"))
												{
													type = "and " + type.Trim();
												}
												else if (nottype.Contains("or"))
												{
													type = "or " + type.Trim();
												}
													
											}
											else if (type.Contains("and") || type.Contains("nd"))
											{
												type = "and";
											}
											else if (type.Contains("or") || type.Contains("r"))
											{
												type = "or";
											}

											wigCondition.Join = type;
										}
										else if (conditon.ScriptLines.Count > 0)
										{
											if (conditon.ScriptLines[conditon.ScriptLines.Count - 1] is wigCondition)
											{
												wigCondition.Join = "and";
											}
										}
										
										conditon.ScriptLines.Add(wigCondition);
									}
									ifloop++;
								}

							}
							else if (line.StartsWith("else") || (line.StartsWith("end") && !line.StartsWith("elseif")))
							{
								if (line.StartsWith("else"))
								{
									conditon.ScriptLines.Add("else");
								}
								else if (line.StartsWith("end"))
								{
									conditon.ScriptLines.Add("end");
								}
							}
							else if (!line.Contains(" = input") && !line.Contains(" = tonumber(input)"))
							{
								//this line should be an action
								//new we trying to detect actions that contain multiple lines,
								//as in a dialog with more than single media, or a
								//character with descendants
								
								//we also need to make sure that we are not setting properties with input coming from
								//a users input box, we ignore these
								wigAction wigAction = new wigAction();
								
								string odata = "";
								
								if (line.ToLower().StartsWith("wherigo.dialog") || line.ToLower().StartsWith("wherigo.messagebox"))
								{								
									// skipcounter is passed as the start of the search, so a
									// repeated identical dialog line is found past the block
									// already consumed. The two ref arguments map onto
									// GetMessageBoxOrDialog's lastIdx and skipCount, so
									// skipcounter receives the end position and codedepth the
									// number of lines in the block.
									odata = GetMessageBoxOrDialog(data, data.IndexOf(line, skipcounter), ref skipcounter, ref codedepth);

									if (odata.Length > 0)
									{            							
										// Only a block spanning more than one line needs the
										// following lines skipped.
										if (odata.Contains("\r\n") || odata.Contains("\n"))
										{										
											extendedLine = true;
										}
	            						
										if (line.ToLower().StartsWith("wherigo.messagebox"))
										{
											ParseMessageBox(wigAction, odata);
										}
										else if (line.ToLower().StartsWith("wherigo.dialog"))
										{
											ParseDialog(wigAction, odata);
										}
									}
									else
									{
										extendedLine = false;
									}
								}
								else
								{
									extendedLine = false;
													
									ParseActionLine(wigAction, line);
									
								}
								
								conditon.ScriptLines.Add(wigAction);
							}
						}
					}
					else
					{
						//comment lines that are not builder markers are kept as script lines
						if (!line.StartsWith("-- #Comment=") &&
						    !line.StartsWith("-- #GroupDescription=") &&
						    !line.StartsWith("-- #function") &&
						    !line.StartsWith("-- #end") &&
						    !line.StartsWith("{") &&
						    !line.StartsWith("}"))
						{
							conditon.ScriptLines.Add(line);
						}
						else
						{
							//script comment
							if (line.StartsWith("-- #GroupDescription="))
							{
								string desc = line;
								desc = desc.Replace("-- #GroupDescription=", "");
								
								// The marker may be closed by a trailing "--". When present, every
								// "--" in the text is removed, not only the last.
								if (desc.EndsWith("--"))
									desc = desc.Replace("--", "");
								
								desc = desc.Trim();
								
								conditon.Description = desc;
							}
							else if (line.StartsWith("-- #Comment="))
							{
								string comment = line;
								comment = comment.Replace("-- #Comment=", "");
								if (comment.EndsWith("--"))
									comment = comment.Replace("--", "");
								
								comment = comment.Trim();
								
								conditon.Comment = comment;
							}
						}
					}
				}

				// Runs only when every line parsed; the catch below skips it.
				VerifyScriptLines(conditon.ScriptLines);

			}
			catch (Exception)
			{
				if (result == null) return result;

				wigErrorObject wigErrorObject = new wigErrorObject();
				wigErrorObject.Errorline = "Parse Error: " + result.ObjectName + ":" + result.Name + ":" + line;

				//add the event, everything important but not parsed properly
				GetRawScript(data, result);

				wigErrorObject.WigErrEvent = result;
				
				ErrorObjects.Add(wigErrorObject);
			}

			return result;
		}

		private static void GetRawScript(string data, wigEvent wigEvent)
		{
			string rawScriptData = data;

			// Removes the header in each argument form the generator writes. Callbacks have a
			// different first line, so that whole line is cut instead.
			rawScriptData = rawScriptData.Replace("function " + wigEvent.ObjectName + ":" + wigEvent.Name + "()", "");
			rawScriptData = rawScriptData.Replace("function " + wigEvent.ObjectName + ":" + wigEvent.Name + "(input)", "");
			rawScriptData = rawScriptData.Replace("function " + wigEvent.ObjectName + ":" + wigEvent.Name + "(action)", "");
			rawScriptData = rawScriptData.Replace("function " + wigEvent.ObjectName + ":" + wigEvent.Name + "(target)", "");
			
			//calbacks are slightly different format
			if (wigEvent.EventType == EventTypes.CallbackEvent)
			{
				rawScriptData = rawScriptData.Substring(rawScriptData.IndexOf("\r\n") + 2);
			}

			//trim the fat
			if (rawScriptData.StartsWith("\n")) rawScriptData = rawScriptData.Substring(1);
			if (rawScriptData.StartsWith("\r")) rawScriptData = rawScriptData.Substring(1);
			
			rawScriptData = rawScriptData.Replace("-- #endfunction --", "");

			if (rawScriptData.Contains("-- #function "))
			{
				rawScriptData = rawScriptData.Substring(0, rawScriptData.IndexOf("-- #function "));
			}
			
			// The function's closing "end" is cut at its last occurrence, and blank lines are
			// dropped.
			if (rawScriptData.Trim().EndsWith("end"))
			{
				rawScriptData = rawScriptData.Substring(0, rawScriptData.LastIndexOf("end"));
			}

			rawScriptData = rawScriptData.Trim();
			
			string[] lines = rawScriptData.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			rawScriptData = "";
			string temp = "";
			foreach (string l in lines)
			{
				temp = l;
				rawScriptData = rawScriptData + temp + "\r\n";
			}

			wigEvent.LuaScript = rawScriptData;
		}

		/// <summary>
		/// Used to split if clauses that contain multiple booleans chaining together with
		/// and or or boolean joining operators with string values.
		/// </summary>
		/// <param name="line"></param>
		/// <returns></returns>
		private static string[] ParseIfLine(string line)
		{
			// Matches the call name, the first argument and the comma before the opening quote, so
			// the quoted string can be located just after the match.
			Regex regexNoCaseEquals = new Regex("Wherigo.NoCaseEquals[a-zA-Z0-9_.]*,\\\"", RegexOptions.IgnoreCase |
			                                    RegexOptions.IgnorePatternWhitespace | RegexOptions.Compiled | RegexOptions.CultureInvariant);
			//example zitem.CorrectState == ZTaskState.?? and Wherigo.NoCaseEquals(zone11.OnEnter,"chia1 tag 1 init")  then
			//Wherigo.NoCaseEquals zone11.OnEnter chia1 tag 1 init
			//Wherigo.NoCaseEquals - has precedence we want to split on wherigo.nocaseequals
			//zitem.CorrectState == ZTaskState.?? and
			
			//each function value will need to be reviewed for operandes like CONTAINS and LT GT OR AND.
			//elif
			//example: zone19.PositionAccuracy > 50 or Wherigo.NoCaseEquals(zsurgerwn2.CorrectState,"Incorrect") then			
			
			ArrayList tokens = new ArrayList();
			MatchCollection nocaseMatches = regexNoCaseEquals.Matches(line);
			int counter = 0;
			string notModifier = "";

			// Extract the Wherigo NoCaseEquals strings
			// this includes the resulting strings after the NoCaseEquals function call
			if (nocaseMatches.Count > 0 && nocaseMatches[0].Index > 0)
			{
				string not = line.Substring(0, nocaseMatches[0].Index - 1);
				
				if ( not == "not")
				{
					notModifier = "not";
				}
				else
				{	
					notModifier = "";
					string[] strip = not.Split(new string[] { " and ", " or " }, StringSplitOptions.RemoveEmptyEntries);
					string striped = "";
					
					foreach (string s in strip)
					{
						// With an operator at the very end of a piece, no spaces surround it, so
						// the split misses it and it is cut off by hand. The same applies to one
						// at the start.
						if (s.EndsWith("and"))
						{
							striped = s.Substring(0, s.Length - 3);
						}
						else if (s.EndsWith("or"))
						{
							striped = s.Substring(0, s.Length - 2);
						}
						else
						{
							striped = s;
						}	
						
						if (striped.StartsWith("and"))
						{
							striped = striped.Substring(3);
						}
						else if (striped.StartsWith("or"))
						{
							striped = striped.Substring(2);
						}
						
						if (striped.Length > 0 && striped.Trim() != "not") tokens.Add(striped.Trim());
					}
				}
			}

			foreach (Match m in nocaseMatches)
			{
				string wigCond = "";
				
				wigCond = m.Value;

                // The closing quote is searched from one past the opening quote. The argument
                // string, up to but not including that quote, is added to the token.
                int tmp = line.IndexOf("\"", m.Index + m.Value.Length + 1);
				int len = tmp - (m.Index + m.Value.Length);
				wigCond += line.Substring(m.Index + m.Value.Length, len);
				
				if (m.Index > 4)
				{
					//this handles 'not' that is in situations like zitem.CorrectState == ZTaskState.?? and not Wherigo.NoCaseEquals(zsurgerNil1.CorrectState,"Correct") 
					//and where not is not in a string and not before the if like not Wherigo.NoCaseEquals(zitem.CorrectState,"Correct") then this is the case here
					// if not chia1.OnDrink Wherigo.NoCaseEquals <> add to the front
					if (line.Substring(m.Index - 4, 3) == "not")
					{														
						wigCond = "not " + wigCond;
					}					
				}
			    else if (m.Index == 4 && notModifier.Length > 0)
				{					
					//like: not Wherigo.NoCaseEquals( >= add just the not
					wigCond = "not " + wigCond;
				}
				
				tokens.Add(wigCond);

				if (counter < nocaseMatches.Count - 1)
				{
					//this is between the not's					
					string temp = line.Substring(m.Index + (m.Value.Length + len + 1), m.NextMatch().Index - 1 - (m.Index + m.Value.Length + len + 1)).Trim();
					string[] strip = temp.Split(new string[] { " and ", " or " }, StringSplitOptions.RemoveEmptyEntries);
					string striped = "";

					//all and and moved, or or removed
					foreach (string s in strip)
					{
						if (s.EndsWith("and"))
						{
							striped = s.Substring(0, s.Length - 3);
						}
						else if (s.EndsWith("or"))
						{
							striped = s.Substring(0, s.Length - 2);
						}
						else
						{
							striped = s;
						}	
						
						if (striped.StartsWith("and"))
						{
							striped = striped.Substring(3);
						}
						else if (striped.StartsWith("or"))
						{
							striped = striped.Substring(2);
						}
						
						if (striped.Length > 0 && striped.Trim() != "not") tokens.Add(striped.Trim());
					}
				}
				counter++;
			}

			//The last part of the line was not caught by the matches
			if (nocaseMatches.Count > 0)
			{
				int tmp = line.IndexOf("\"", nocaseMatches[nocaseMatches.Count - 1].Index + nocaseMatches[nocaseMatches.Count - 1].Value.Length + 1);
				int len = tmp - (nocaseMatches[nocaseMatches.Count - 1].Index + nocaseMatches[nocaseMatches.Count - 1].Value.Length);

				if (line.Length > nocaseMatches[nocaseMatches.Count - 1].Index + nocaseMatches[nocaseMatches.Count - 1].Value.Length + 1 + len)
				{
					//left over from the last nocase, usually only a boolean expression or end of string
					int leftoverIdx = nocaseMatches[nocaseMatches.Count - 1].Index + nocaseMatches[nocaseMatches.Count - 1].Value.Length + 1 + len;
					string lastOfLine = line.Substring(leftoverIdx);

					string[] strip = lastOfLine.Split(new string[] { " and ", " or " }, StringSplitOptions.RemoveEmptyEntries);
					string striped = "";

					//remove and an or and keep the rest					
					foreach (string s in strip)
					{
						if (s.EndsWith("and"))
						{
							striped = s.Substring(0, s.Length - 3);
						}
						else if (s.EndsWith("or"))
						{
							striped = s.Substring(0, s.Length - 2);
						}
						else
						{
							striped = s;
						}	
						
						if (striped.StartsWith("and"))
						{
							striped = striped.Substring(3);
						}
						else if (striped.StartsWith("or"))
						{
							striped = striped.Substring(2);
						}
						
						if (striped.Length > 0) tokens.Add(striped.Trim());
					}
				}
			}

			//return an array of strings, each string is part of the if condition with joins still in place
			string[] strResult = new string[tokens.Count];
			tokens.CopyTo(strResult);
			return strResult;
		}
		
		private static void VerifyScriptLines(ArrayList lines)
		{
			
			//this is used to check over the calls and remove any supurfluous end statements
			//that may have been created by the auto generation of the code by the builder
			//take in account 'bad' user generated lua they may include ends or ifs without proper
			//counterparts

			int countif = 0;
			int countend = 0;
			foreach (Object obj in lines)
			{
				if (obj is wigCondition)
				{
					//its a new event clause
					if (((wigCondition)obj).Join == null)
						countif++;
				}
				else if (obj is string)
				{
					if (obj.ToString() == "end")
					{
						//its an end -- keep track or em'
						countend++;
					}
				}
			}

			//this is horrrible fix for problem with ills attributes where
			//we were adding one too many ends ??
			if (countif != countend)
			{
				lines.RemoveAt(lines.Count - 1);
			}
		}

		private static void ParseActionLine(wigAction wigAction, string line)
		{					
			//playaudio detection
			if (line.ToLower().StartsWith("wherigo.playaudio"))
			{
				wigAction.Name = "Play";
				wigParm wigParm = new wigParm();

				// The argument is everything after the first parenthesis with all ")" removed.
				// Only zmedia objects are accepted.
				wigParm.Value = line.Substring(line.IndexOf("(") + 1);
				wigParm.Value = wigParm.Value.Replace(")", "");
				
				if (!wigParm.Value.StartsWith("zmedia"))
				{
					throw new Exception();
				}
				
				wigAction.Parms.Add(wigParm);
				return;
			}

			if (line.ToLower().StartsWith("wherigo.getinput"))
			{
				wigAction.Name = "GetInput";
				wigParm wigParm = new wigParm();

				wigParm.Value = line.Substring(line.IndexOf("(") + 1);
				wigParm.Value = wigParm.Value.Replace(")", "");
				
				if (!wigParm.Value.StartsWith("zinput"))
				{
					throw new Exception();
				}

				wigAction.Parms.Add(wigParm);
				return;
			}

			if (line.ToLower().StartsWith("wherigo.showstatustext"))
			{
				wigAction.Name = "ShowStatusText";
				wigParm wigParm = new wigParm();

				wigParm.Value = line;
				wigParm.Value = wigParm.Value.Replace("Wherigo.ShowStatusText(", "");
				// The text is cut at the last ")" so parentheses inside the message stay.
				wigParm.Value = wigParm.Value.Substring(0, wigParm.Value.LastIndexOf(")"));

				//if its a [[ string ]] string remove the braces
				if (wigParm.Value.StartsWith("[[") && wigParm.Value.EndsWith("]]"))
				{
					//make sure this text isnt a code line
					if (!wigParm.Value.Contains("]] ..") && !wigParm.Value.Contains("]].."))
					{
						wigParm.Value = wigParm.Value.Replace("[[", "");
						wigParm.Value = wigParm.Value.Replace("]]", "");
					}
				}

				wigAction.Parms.Add(wigParm);
				return;
			}

			if (line.ToLower().StartsWith("wherigo.showscreen"))
			{

				if (line.Contains("Wherigo.DETAILSCREEN"))
				{
					wigAction.Name = "ShowDetailScreen";
					wigParm wigParm = new wigParm();

					// A detail screen names its object after the last comma; other screens are
					// read from the constant after the last dot.
					wigParm.Value = line.Substring(line.LastIndexOf(",") + 1);
					wigParm.Value = wigParm.Value.Replace(")", "");
					wigAction.Parms.Add(wigParm);
				}
				else
				{
					wigAction.Name = "ShowScreen";
					wigParm wigParm = new wigParm();

					wigParm.Value = line.Substring(line.LastIndexOf(".") + 1);
					wigParm.Value = wigParm.Value.Replace(")", "");
					wigParm.Value = TranslateLuaScreenName(wigParm.Value);
					wigAction.Parms.Add(wigParm);
				}
				
				return;
			}

			//commands
			if (line.ToLower().StartsWith("wherigo.command"))
			{				
				int idxstr1 = line.IndexOf("(", 0);
				// A Command with a string not listed below leaves the action without a name.
				int idxend1 = line.LastIndexOf(")", idxstr1 + 1);
				//Wherigo.Command(“PlayAudio”, “TakeMePlace”, null)
				//get the first string nowthat is the command we wish to preform;				
				
				int idxstr2 = line.IndexOf("\"", idxstr1 + 1);
				int idxend2 = line.IndexOf("\"", idxstr2 + 1);
				string command = line.Substring(idxstr2, idxend2 - idxstr2);
				command = command.Replace("\"", "");
				
				//figure out the type of command				
				if (command.ToLower() == "stopsound")
				{
					wigAction.Name = "StopSound";
					return;
				}
				else if (command.ToLower() == "saveclose")
				{
					wigAction.Name = "SaveClose";
					return;
				}
				else if (command.ToLower() == "alert")
				{
					wigAction.Name = "Alert";
					return;
				}
				else if (command.ToLower() == "driveto")
				{
					wigAction.Name = "DriveTo";
					return;
				}
			}
			else
			{
				ParseStandardAction(wigAction, line);
			}
		}
		
		private static void ParseStandardAction(wigAction wigAction, string line)
		{			
			
			List<string> actionNames = new List<string>();
			//actions added in 1.9x
			//zplayer.MoveTo
			//znavigationtask.Visible = false
			//znavigationzone.Visible = false
			//znavigationzone.Visible = true
			//zplayer.Commands["CMD_INVENTORY"].Visible = true
			//zplayer.Commands["CMD_LOCATIONS"].Visible = true
			//zplayer.Commands["CMD_TASKS"].Visible = false
			//znavigationplayer:RequestSync()
			//Cart.CartridgeComplete = true
			//zItem.ZoneState = ZZoneState.Present;
			actionNames.Add(":MoveTo");
			actionNames.Add(".Commands");
			actionNames.Add(".Visible");
			actionNames.Add(":RequestSync");
			actionNames.Add(".CartridgeComplete");
			actionNames.Add(".ZoneState");
			actionNames.Add(".Active");
			actionNames.Add(".CorrectState");
			actionNames.Add(".Complete");
			actionNames.Add(":Tick");
			actionNames.Add(":Start");
			actionNames.Add(":Stop");
			actionNames.Add(".Media");
			actionNames.Add(".Icon");
			
			bool wActionFound =false;
			string stActionSelected="";
			// The first entry found in the line wins, so the list order decides which action a
			// line becomes.
			foreach (string action in actionNames)
			{
				if (line.Contains(action))
				{
					wActionFound = true;
					stActionSelected = action;
					break;
				}
			}
			
			if (wActionFound)
			{				
				wigAction.Name = stActionSelected.Substring(1);
				if (stActionSelected == ".CorrectState")
				{
					wigAction.Name = "TaskCorrect";
				}
				else if (stActionSelected == ".Complete")
				{
					if (line.StartsWith("ztask"))
					{
						wigAction.Name = "TaskComplete";
					}
					else if (line.StartsWith("cart"))
					{
						wigAction.Name = "CartridgeComplete";
					}
				}
				else if (stActionSelected == ".Active")
				{
					if (line.StartsWith("zone"))
					{
						wigAction.Name = "ZoneActive";
					}
					else if (line.StartsWith("ztask"))
					{
						wigAction.Name = "TaskActive";
					}
				}
				else if (stActionSelected == ":Tick")
				{					
					wigAction.Name = "TimerTick";
				}
				else if (stActionSelected == ":Start")
				{
					wigAction.Name = "TimerStart";
				}
				else if (stActionSelected == ":Stop")
				{
					wigAction.Name = "TimerStop";
				}
				else if (stActionSelected == ".Media")
				{
					wigAction.Name = "ChangeMedia";
				}
				else if (stActionSelected == ".Icon")
				{
					wigAction.Name = "ChangeIcon";
				}
				else if (stActionSelected == ":RequestSync")
				{
					wigAction.Name = "Sync";
				}
				
				wigParm wigParm = null;
				wigParm wigParm2 = null;
				
				switch(wigAction.Name)
				{
					case "MoveTo":
						wigParm = new wigParm();
						wigParm.Value = line.Substring(0, line.IndexOf(":"));						

						// The non-short-circuit "&" evaluates both tests; the result is the same
						// as "&&" here.
						if (!wigParm.Value.StartsWith("zcharacter") & !wigParm.Value.StartsWith("zitem"))
						{
							throw new Exception();
						}

						break;
					
					case "Visible":	// Visible -1 and 0 - boolean value is different so we need to handle this differently
						wigParm = new wigParm();
						wigParm.Value = line.Substring(0, line.IndexOf("."));
						wigParm2 = new wigParm();
						wigParm2.Value = line.Substring(line.IndexOf("=") + 1);
						wigParm2.Value = wigParm2.Value.Trim();
						wigAction.Parms.Add(wigParm);
						wigAction.Parms.Add(wigParm2);
						return;						
					case "Commands":
						wigParm = new wigParm();
						wigParm.Value = line.Substring(0, line.IndexOf("."));
						int idx1 = line.IndexOf("[");
						int idx2 = line.IndexOf("]");
						string str = line.Substring(idx1, idx2 - idx1);
						str = str.Replace("\"", "");
						str = str.Replace("[", "");
						str = str.Replace("}", "");
						wigParm.Value = wigParm.Value + "." + str;
						wigParm2 = new wigParm();
						wigParm2.Value = line.Substring(line.IndexOf("=") + 1);
						wigParm2.Value = wigParm2.Value.Trim();

						wigAction.Parms.Add(wigParm);
						wigAction.Parms.Add(wigParm2);
						return;

					//Sync has no parms in lua
					case "Sync":
						wigParm = new wigParm();
						wigParm.Value = line.Substring(0, line.IndexOf(":"));
						wigParm2 = new wigParm();
						wigAction.Parms.Add(wigParm);
						return;

					case "CartridgeComplete" :
						wigParm = new wigParm();
						wigParm.Value = line.Substring(0, line.IndexOf("."));
						wigParm2 = new wigParm();
						wigParm2.Value = line.Substring(line.IndexOf("=") + 1);
						wigParm2.Value = wigParm2.Value.Trim();
						wigAction.Parms.Add(wigParm);
						wigAction.Parms.Add(wigParm2);
						return;
						
					case "ZoneActive":
						wigParm = new wigParm();
						wigParm.Value = line.Substring(0, line.IndexOf("."));
						wigParm2 = new wigParm();
						wigParm2.Value = line.Substring(line.IndexOf("=") + 1);
						wigParm2.Value = wigParm2.Value.Trim();
						wigParm2.Value = wigParm2.Value.Replace("\"", "");
						wigAction.Parms.Add(wigParm);
						wigAction.Parms.Add(wigParm2);
						return;
					
					case "TaskActive":
						wigParm = new wigParm();
						wigParm.Value = line.Substring(0, line.IndexOf("."));
						wigParm2 = new wigParm();
						wigParm2.Value = line.Substring(line.IndexOf("=") + 1);
						wigParm2.Value = wigParm2.Value.Trim();
						wigParm2.Value = wigParm2.Value.Replace("\"", "");
						wigAction.Parms.Add(wigParm);
						wigAction.Parms.Add(wigParm2);
						return;
						
					case "TaskCorrect":
						
						wigParm = new wigParm();
						wigParm.Value = line.Substring(0, line.IndexOf("."));
						wigParm2 = new wigParm();
						wigParm2.Value = line.Substring(line.IndexOf("=") + 1);
						wigParm2.Value = wigParm2.Value.Trim();
						wigParm2.Value = wigParm2.Value.Replace("\"", "");
						wigAction.Parms.Add(wigParm);
						wigAction.Parms.Add(wigParm2);
						return;
					case "TaskComplete":
						
						wigParm = new wigParm();
						wigParm.Value = line.Substring(0, line.IndexOf("."));
						wigParm2 = new wigParm();
						wigParm2.Value = line.Substring(line.IndexOf("=") + 1);
						wigParm2.Value = wigParm2.Value.Trim();
						wigParm2.Value = wigParm2.Value.Replace("\"", "");
						wigAction.Parms.Add(wigParm);
						wigAction.Parms.Add(wigParm2);
						return;
					case "TimerTick" :
						wigParm = new wigParm();
						wigParm.Value = line.Substring(0, line.IndexOf(":"));
						wigAction.Parms.Add(wigParm);
						return;
					
					case "TimerStart" :
						wigParm = new wigParm();
						wigParm.Value = line.Substring(0, line.IndexOf(":"));
						wigAction.Parms.Add(wigParm);
						return;
						
					case "TimerStop" :
						wigParm = new wigParm();
						wigParm.Value = line.Substring(0, line.IndexOf(":"));
						wigAction.Parms.Add(wigParm);
						return;
					
					case "Increment" :
					case "Decrement":
					
						wigParm = new wigParm();
						wigParm.Value = line.Substring(0, line.IndexOf(" ")).Trim();
						wigParm2 = new wigParm();
						wigParm2.Value = line.Substring(line.LastIndexOf(" ")).Trim();
						wigAction.Parms.Add(wigParm);
						wigAction.Parms.Add(wigParm2);
						return;
					
					case "ZoneState":
					case "ChangeMedia":
					
						wigParm = new wigParm();
						wigParm.Value = line.Substring(0, line.IndexOf("."));
						wigParm2 = new wigParm();
						wigParm2.Value = line.Substring(line.IndexOf("=") + 1);
						wigParm2.Value = wigParm2.Value.Trim();
						wigAction.Parms.Add(wigParm);
						wigAction.Parms.Add(wigParm2);
						return;
						
					case "ChangeIcon":
					
						wigParm = new wigParm();
						wigParm.Value = line.Substring(0, line.IndexOf("."));
						wigParm2 = new wigParm();
						wigParm2.Value = line.Substring(line.IndexOf("=") + 1);
						wigParm2.Value = wigParm2.Value.Trim();
						wigAction.Parms.Add(wigParm);
						wigAction.Parms.Add(wigParm2);
						return;
					
					default:
						return;
				}
				
				// Reached only after the MoveTo case: the target is the call argument. Targets
				// outside the listed prefixes throw.
				wigParm2 = new wigParm();
				wigParm2.Value = line.Substring(line.IndexOf("(") + 1);
				wigParm2.Value = wigParm2.Value.Replace(")", "");
				if (!wigParm2.Value.StartsWith("Player") &
				    !wigParm2.Value.StartsWith("zcharacter") &
				    !wigParm2.Value.StartsWith("zone") &
				    !wigParm2.Value.StartsWith("nil") &
				    !wigParm2.Value.StartsWith("zitem"))
				{
					throw new Exception();
				}
				
				wigAction.Parms.Add(wigParm);
				wigAction.Parms.Add(wigParm2);
			}
			else
			{
				// "&&" binds tighter than "||": any "+" counts, but a "-" counts only in lines
				// without a dot.
				if (line.Contains("+") || line.Contains("-") && !line.Contains("."))
				{
					wigParm amountParm = new wigParm();
					
					if (line.Contains("+"))
					{
						wigAction.Name = "Increment";
						amountParm.Value = line.Substring(line.IndexOf("+") + 1).Trim();
					}
					else if (line.Contains("-"))
					{
						wigAction.Name = "Decrement";
						amountParm.Value = line.Substring(line.IndexOf("-") + 1).Trim();
					}

					wigParm variableParm = new wigParm();
					variableParm.Value = line.Substring(0, line.IndexOf(" ="));
					variableParm.Value = variableParm.Value.Trim();
					wigAction.Parms.Add(variableParm);
					wigAction.Parms.Add(amountParm);
					return;											
				}
								
				wigAction.Name = "SetProperty";
				wigParm wigParm2 = new wigParm();
				// The name is cut at the first "=", and the value after the last one with all
				// quotes removed.
				wigParm2.Value = line.Substring(0, line.IndexOf("=")).Trim();
				wigParm2.Value = wigParm2.Value.Trim();

				wigParm wigParm3 = new wigParm();
				wigParm3.Value = line.Substring(line.LastIndexOf("=") + 1).Trim();
				wigParm3.Value = wigParm3.Value.Replace("\"", "");
				wigParm3.Value = wigParm3.Value.Trim();

				wigAction.Parms.Add(wigParm2);
				wigAction.Parms.Add(wigParm3);

			}
		}

		private static string TranslateLuaScreenName(string s)
		{
			string result = "";

			switch(s)
			{
				case "ITEMSCREEN" :
					result = "item screen";
					break;
				case "LOCATIONSCREEN" :
					result = "locations screen";
					break;
				case "TASKSCREEN":
					result = "task screen";
					break;
				case "MAINSCREEN":
					result = "main screen";
					break;
				case "INVENTORYSCREEN":
					result = "inventory screen";
					break;
			}
			
			return result;
		}

		private static void ParseDialog(wigAction wigAction, string data)
		{
			if (data.StartsWith("Wherigo.Dialog")) wigAction.Name = "Dialog";
						
			int ini_text_start = 0;
			int ini_media_start = 0;
			
			int ini_text_end = 0;
			int ini_media_end = 0;			
			
			//pulling and parsing a wigDialog is hard because
			//attributes can occur in an random order, and some may not 
			//be present at all
			int parmstart = data.IndexOf("{") + 1;
			
			int countOpen = 0;
			int countEnd = 0;
			
			int parmstartidx = 0, parmendidx = 0;
			
			string parms = "";
			
			//use a scanner to split the attribute parms out
			//from the tables
			for (int i = parmstart; i < data.Length; i++)
			{
				string s = data[i].ToString();
				if (s == "{")
				{
					countOpen++;
					parmstartidx = i;
				}
				else if (s == "}")
				{
					countEnd++;
					parmendidx = i;
				}
				
				// Each time the opens and closes seen so far are equal and non-zero, one table has
				// closed and its attributes are read. The counters then reset for the next table.
				if (countOpen != 0 && countEnd != 0 && countOpen == countEnd)
				{				
					// parmstartidx is the last "{" seen, so for nested tables only the innermost
					// text is taken.
					parms = data.Substring(parmstartidx, parmendidx - parmstartidx);
					
					parms =	parms.Replace("{", "");
					parms =	parms.Replace("}", "");
					
					ini_text_start = parms.IndexOf("Text=");
					ini_media_start = parms.IndexOf("Media=");
					
					if (ini_text_start != -1)
					{
						//check to see if media is after text
						if (!data.Contains("]] ..") && !data.Contains("]].."))
						{
							ini_text_end = parms.IndexOf("]]", ini_text_start);
						}
						else
						{
							ini_text_end = parms.IndexOf(",", ini_text_start);
						}
						
						if (ini_text_end == -1)
						{
							ini_text_end = parms.IndexOf(",", ini_text_start);
						}
						
						if (ini_text_end != -1)
						{
							//check to see if media is after text
							if (!data.Contains("]] ..") && !data.Contains("]].."))
							{
								ini_text_end += 2;
							}
							
							wigParm wigParm = new wigParm();
							wigParm.Value = parms.Substring(ini_text_start + "Text=".Length, ini_text_end - ini_text_start - "Text=".Length);
							
							//used for multi line text "replace the [[ ]] if there
							//string addition like statusttext(string1 .. string 2 ..string 3)
							//ends up the same way so we check for it
							if (wigParm.Value.StartsWith("[[") && wigParm.Value.EndsWith("]]"))
							{
								if (!data.Contains("]] ..") && !data.Contains("]].."))
								{
									wigParm.Value = wigParm.Value + "]]";
								}
							}
							
							//used for multi line text "replace the [[ ]] if there
							//string addition like statusttext(string1 .. string 2 ..string 3)
							//ends up the same way so we check for it
							if (wigParm.Value.StartsWith("[[") && wigParm.Value.EndsWith("]]"))
							{
								//multiline string
								//strip the [[ and ]] so the display in the textbox is correct
								//new lines are embeded and handled correctly, the cannonical data is still stored in the luastring
								//we are cutting the mustard for the ui at this point and it spoofing this data 
								//into the correct textbox.
								if (!data.Contains("]] ..") && !data.Contains("]].."))
								{
									wigParm.Value = wigParm.Value.Replace("[[", "");
									wigParm.Value = wigParm.Value.Replace("]]", "");
								}
							}
							
							wigAction.Parms.Add(wigParm);
						}
					}
						
					//get the media string now
					if (ini_media_start != -1)
					{
						ini_media_end = parms.IndexOf(",", ini_media_start);
						
						if (ini_media_end == -1)
						{
							ini_media_end = parms.IndexOf("}", ini_media_start);
						}
						
						if (ini_media_end == -1)
						{
							ini_media_end = parms.Length;
						}
						
						if (ini_media_end != -1)
						{
							string mediaobjectname = parms.Substring(ini_media_start + "Media=".Length, ini_media_end - ini_media_start - "Media=".Length);
							mediaobjectname = mediaobjectname.Replace("\"", "");
							mediaobjectname = mediaobjectname.Replace("{", "");
							mediaobjectname = mediaobjectname.Replace("}", "");
							
							//see if a parm was allready created
							if (wigAction.Parms.Count == 0)
							{
								wigParm wigParm = new wigParm();
								wigParm.OptionalData = "zmedia=" + mediaobjectname;
								wigAction.Parms.Add(wigParm);
							}
							else
							{
								//if a parm is there then the media attr was found after 
								//"text" which means the wigmedia needs to be appened
								if (ini_text_start == -1)
								{
									wigParm wigParm = new wigParm();
									wigParm.OptionalData = "zmedia=" + mediaobjectname;
									wigAction.Parms.Add(wigParm);
								}
								else
								{
									//copy the lastadded wigParm, until the end of the collection
									//and reappend it to the optionaldata attribute, if we dont do this the original attributes will
									//be overwritten.
									if (wigAction.Parms[wigAction.Parms.Count - 1].OptionalData != null)
									{
										wigAction.Parms[wigAction.Parms.Count - 1].OptionalData += ",zmedia=" + mediaobjectname;
									}
									else
									{
										wigAction.Parms[wigAction.Parms.Count - 1].OptionalData += "zmedia=" + mediaobjectname;
									}
								}
							}
						}
					}
					
					countOpen = 0;
					countEnd = 0;
				}
			}
		}

		private static void ParseMessageBox(wigAction wigAction, string data)
		{
			//sample messagebox output
			//Wherigo.MessageBox{ Text = "Text Parm entered at runtime ", Media = cart.Media4, Buttons = {"button1","button2","button3"}, Callback = cart.MsgBoxCBFuncs.MsgBoxCB3 }
			
			int ini_text_start = data.IndexOf("Text=");
			int ini_media_start = data.IndexOf("Media=");
			int ini_button_start = data.IndexOf("Buttons=");
			int ini_cb_start = data.IndexOf("Callback=");
			
			if (data.StartsWith("Wherigo.MessageBox")) wigAction.Name = "MessageBox";
			
			int ini_tmp_end;
			
			if (ini_text_start != -1)
			{
				//It happens some times that text is thhe last attribute, we
				//have a problem where we get errant ]] in the string, this will
				//allow for that condition
				if (!data.Contains("]] ..") && !data.Contains("]].."))
				{
					// A plain Text ends at its "]]". With concatenation, it ends just before the
					// next attribute in the order Media, Buttons, Callback, else before the last
					// "}".
					ini_tmp_end = data.IndexOf("]]", ini_text_start);
				}
				else if (ini_media_start != -1)
				{
					ini_tmp_end = ini_media_start - 1;
				}
				else if (ini_button_start != -1)
				{
					ini_tmp_end = ini_button_start - 1;
				}
				else if (ini_cb_start != -1)
				{
					ini_tmp_end = ini_cb_start - 1;
				}
				else
				{
					ini_tmp_end = data.LastIndexOf("}") - 1;
				}
				
				if (ini_tmp_end == -1)
				{
					ini_tmp_end = data.IndexOf(",", ini_text_start);
				}

				if (ini_tmp_end != -1)
				{
					//check to see if media is after text
					if (!data.Contains("]] ..") && !data.Contains("]].."))
					{
						ini_tmp_end += 2;
					}
					
					wigParm wigParm = new wigParm();
					wigParm.Value = data.Substring(ini_text_start + "Text=".Length, ini_tmp_end - (ini_text_start) - "Text=".Length);
					
					//used for multi line text "replace the [[ ]] if there
					//string addition like statusttext(string1 .. string 2 ..string 3)
					//ends up the same way so we check for it
					if (wigParm.Value.StartsWith("[[") && !wigParm.Value.EndsWith("]]"))
					{
						//check to see if media is after text
						if (!data.Contains("]] ..") && !data.Contains("]].."))
						{
							wigParm.Value = wigParm.Value + "]]";
						}
					}

					//used for multi line text "replace the [[ ]] if there
					//string addition like statusttext(string1 .. string 2 ..string 3)
					//ends up the same way so we check for it
					if (wigParm.Value.StartsWith("[[") && wigParm.Value.EndsWith("]]"))
					{
						//multiline string
						//strip the [[ and ]] so the display in the textbox is correct
						//new lines are embeded and handled correctly, the cannonical data is still stored in the luastring
						//we are cutting the mustard for the ui at this point and it spoofing this data 
						//into the correct textbox.

						//if its a [[ string ]] string remove the braces
						if (!data.Contains("]] ..") && !data.Contains("]].."))
						{
							wigParm.Value = wigParm.Value.Replace("[[", "");
							wigParm.Value = wigParm.Value.Replace("]]", "");
						}
					}

					//fix for nil when passed as parm
					if (wigParm.Value.Length == 0)
					{
						wigParm.Value = " ";
					}

					wigAction.Parms.Add(wigParm);
				}
			}
			
			//get the media object
			if (ini_media_start != -1)
			{
				ini_tmp_end = data.IndexOf(",", ini_media_start);
				if (ini_tmp_end == -1)
				{
					ini_tmp_end = data.IndexOf("}", ini_media_start);
				}
				
				if (ini_tmp_end != -1)
				{
					string mediaobjectname = data.Substring(ini_media_start + "Media=".Length, ini_tmp_end - ini_media_start - "Media=".Length);
					mediaobjectname = mediaobjectname.Replace("\"", "");
					
					//see if a parm was allready created
					if (wigAction.Parms.Count == 0)
					{
						wigParm wigParm = new wigParm();
						wigParm.OptionalData = "zmedia=" + mediaobjectname;
						wigAction.Parms.Add(wigParm);
					}
					else
					{
						//if a parm is there then the media attr was found after 
						//"text" which means the wigmedia needs to be appened
						if (wigAction.Parms[0].OptionalData != null)
						{
							wigAction.Parms[0].OptionalData += ",zmedia=" + mediaobjectname;
						}
						else
						{
							wigAction.Parms[0].OptionalData += "zmedia=" + mediaobjectname;
						}
					}
				}
			}
			
			//is there a callback object?
			if (ini_cb_start != -1)
			{
				int bitidxstart = data.IndexOf("Callback=");
				int bitidxend = data.IndexOf("}", bitidxstart);
				
				string bit = data.Substring(bitidxstart + "Callback=".Length, bitidxend - bitidxstart - "Callback=".Length);
				
				int callbackkey = 0;
				
				// The callback number is whatever follows "MsgBoxCBFuncs.MsgBoxCB" up to the next
				// "}"; text that is not a number throws and makes the event raw.
				callbackkey = Convert.ToInt32(bit.Substring(bit.IndexOf("MsgBoxCBFuncs.MsgBoxCB") + "MsgBoxCBFuncs.MsgBoxCB".Length));
				
				if (wigAction.Parms.Count == 0)
				{
					wigParm wigParm = new wigParm();
					wigParm.OptionalData = "callbackeventkey=" + callbackkey.ToString();
					wigAction.Parms.Add(wigParm);
				}
				else
				{
					//if a parm is there then the media attr was found after 
					//"text" which means the wigmedia needs to be appened
					if (wigAction.Parms[0].OptionalData != null)
					{
						wigAction.Parms[0].OptionalData += ",callbackeventkey=" + callbackkey.ToString();
					}
					else
					{
						wigAction.Parms[0].OptionalData += "callbackeventkey=" + callbackkey.ToString();
					}
				}
			}
			
			//is there a button collection?
			if (ini_button_start != -1)
			{
				ini_tmp_end = data.IndexOf("}", ini_button_start);
				
				if (ini_tmp_end != -1)
				{
					// The slice starts one past "Buttons=" to skip the opening brace; the
					// remaining braces are removed next.
					string bit = data.Substring(ini_button_start + "Buttons=".Length + 1, ini_tmp_end - ini_button_start - "Buttons=".Length);
					
					bit = bit.Replace("}", "");
					bit = bit.Replace("{", "");
					
					string[] buttons = bit.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
					
					int count = 1;
					
					foreach (string button in buttons)
					{
						wigParm wigParm = new wigParm();
						
						// Buttons are numbered button1, button2. The third is always stored as
						// cancel, matching the check in GetButtonClicked where a nil action
						// becomes "cancel".
						if (count != 3)
							wigParm.OptionalData = "button=button" + count.ToString();
						else
							wigParm.OptionalData = "button=cancel";

						string optionaldata = button.Replace("\"", "");
						wigParm.OptionalData += ",text=" + optionaldata;
						
						wigAction.Parms.Add(wigParm);
						count++;
					}
				}
			}
		}

		/// <summary>
		/// retrieves a dialog or messagebox block from luadata, due to thier non-uniform nature
		/// it is necessary to parse them as a chunk verus trying to look for standard terminators
		///
		/// we have to do this because text strings will include ends and we need to find the exact end of the object
		/// which could include multiple nexted objects that are in strings
		/// </summary>
		/// <param name="data"></param>
		/// <param name="idx"></param>
		/// <param name="lastIdx">last index found, used to get the rest of upstream parsing to
		/// work around this block of code</param>
		/// <param name="skipCount"></param>
		/// <returns></returns>
		private static string GetMessageBoxOrDialog(string data, int idx, ref int lastIdx, ref int skipCount)
		{
			// The block is cut by counting braces from the dialog's start, so braces and the word
			// "end" inside the text do not end it early. The first "}" that balances every "{"
			// closes the block.
			string result = data.Substring(idx);
			data = "";
			int countOpen = 0;
			int countClose = 0;
			lastIdx = idx;
			
			// If the braces never balance, the rest of the data is returned.
			for (int i = 0; i < result.Length; i++)
			{
				if (result.Substring(i, 1) == "{")
				{
					countOpen++;
				}
				if (result.Substring(i, 1) == "}")
				{
					countClose++;
					if (countClose == countOpen)
					{
						data += result.Substring(i, 1);
						// lastIdx advances with each copied character, so it ends just past the
						// closing brace in the whole data.
						lastIdx += 1;
						break;
					}
				}
				
				data += result.Substring(i, 1);
				lastIdx += 1;
			}
			
			//set the skipcount to the number of lines in the block
			string[] skip = data.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			skipCount = skip.Length;
						
			return data;
		}

		private static void ParseIfStatements(string line, wigCondition wigCondition, ref string dataElements)
		{	
			string type = "";
										
			//optimization - order is importaint due to && clause
			if (line.Contains("ZoneState") && line.Contains("Proximity"))
			{
				type = "InProximity";
			}
			else if (line.Contains("ZoneState") && line.Contains("Distant"))
			{
				type = "InDistance";
			}
			else if (line.Contains("Contains"))
			{
				type = "Contains";
			}
			else if (line.Contains("target"))
			{
				type = "Target";
			}
			else if (line.Contains("action"))
			{
				type = "ButtonClicked";
			}				
			else if (line.ToLower().StartsWith("wherigo.nocaseequals"))
			{
				type = "Compare";
			}
			else
			{
				type = "Compare";					
			}


			wigCondition.Name = type;

			switch (type)
			{
				case "InProximity":						
				case "InDistance":
					GetZoneStateParms(wigCondition, line);
					break;						
				case "Contains":
					GetContains(wigCondition, line);
					break;						
				case "Target":						
					GetTarget(wigCondition, line);
					break;						
				case "ButtonClicked":						
					GetButtonClicked(wigCondition, line);
					break;							
				case "Compare":
					GetCompare(wigCondition, line);
					break;
			}
		}

		private static void GetCompare(wigCondition wigCondition, string line)
		{
			//each function value will need to be reviewed for operandes like CONTAINS and LT GT OR AND.
			string itemParm1 = "";
			string itemProperty = "";
			string itemOp = "";
			int itemOpIndex = -1;
			string itemParm2 = "";

			if (line.ToLower().Contains("wherigo.nocaseequals"))
			{
				//special case comparision wherigo.nocaseequals
				string compareLine = line.Replace("Wherigo.NoCaseEquals", "");

				//a leading not negates the comparison
				if (compareLine.StartsWith("not"))
				{
					itemOp = ConvertLuaOperandToName("~=");
					compareLine = compareLine.Replace("not", "");
				}
				else
				{
					itemOp = ConvertLuaOperandToName("==");
					compareLine = compareLine.Replace("==", "");
				}
				
				compareLine = compareLine.Substring(0, compareLine.IndexOf(","));
				itemParm1 = compareLine.Trim();
				itemParm2 = line.Substring(line.IndexOf(",") + 1);
				itemParm2 = itemParm2.Replace("\"", "");
				itemParm2 = itemParm2.Trim();
			}
			else
			{
				//dot notated property - let split apart property
				if (line.Contains("."))
				{
					itemParm1 = line.Substring(0, line.IndexOf("."));

					// The property runs from the dot to the first space in the line. A line like
					// "zone1.Active == true" gives object "zone1" and property "Active".
					if (line.IndexOf(" ", line.IndexOf(".")) > -1)
					{
						itemProperty = line.Substring(line.IndexOf(".") + 1, line.IndexOf(" ") - line.IndexOf(".")).Trim();
					}
					else
					{
						itemProperty = line.Substring(line.IndexOf(".") + 1);
					}
					
					// Properties not listed for the object's type are unsupported and make the
					// event raw.
					if (!IsValidObjectProperty(itemParm1, itemProperty))
					{
						throw new Exception();
					}
				}
				else
				{
					if (line.IndexOf(" ") > -1)
					{
						itemParm1 = line.Substring(0, line.IndexOf(" "));
					}
					else
					{
						itemParm1 = line.Substring(0);
					}
				}

				if (ContainOperand(line, ref itemOp, ref itemOpIndex))
				{
					itemOp = ConvertLuaOperandToName(itemOp);					
					itemParm2 = line.Substring(line.IndexOf(" ", itemOpIndex)).Trim();
					
					// A clause split just before "not" can carry a trailing " and not" or " or
					// not", which is trimmed from the value.
					if (itemParm2.EndsWith(" and not"))
					{
						itemParm2 = itemParm2.Substring(0, itemParm2.Length - ("and not".Length + 1));
					}
					else if (itemParm2.EndsWith(" or not"))
					{
						itemParm2 = itemParm2.Substring(0, itemParm2.Length - ("or not".Length + 1));
					}
				}
				else
				{
					itemOp = ConvertLuaOperandToName("==");
					itemParm2 = "true";
				}
			}

			wigParm wigParm1 = new wigParm();
			wigParm1.Value = itemParm1;

			if (itemProperty != "")
			{
				wigParm1.Value = wigParm1.Value + "." + itemProperty;
			}
			
			wigCondition.Parms.Add(wigParm1);

			if (itemOp != "")
			{
				wigParm wigParm2 = new wigParm();
				wigParm2.Value = itemOp;
				wigCondition.Parms.Add(wigParm2);
			}

			if (itemParm2 != "")
			{				
				wigParm wigParm3 = new wigParm();				
				wigParm3.Value = itemParm2.Replace("\"", "");
				wigCondition.Parms.Add(wigParm3);
			}
		}

		private static bool ContainOperand(string line, ref string op, ref int opidx)
		{
			bool result = false;
			
			// Tests run in this order and only spaced operators count. A clause with ">=" does not
			// contain " > ", so it reaches the ">=" test.
			if (line.Contains(" == "))
			{
				op = "==";
				opidx = line.IndexOf(op);
				result = true;
			}
			else if (line.Contains(" ~= "))
			{
				op = "~=";
				opidx = line.IndexOf(op);
				result = true;
			}
			else if (line.Contains(" > "))
			{
				op = ">";
				opidx = line.IndexOf(op);
				result = true;
			}
			else if (line.Contains(" < "))
			{
				op = "<";
				opidx = line.IndexOf(op);
				result = true;
			}
			else if (line.Contains(" >= "))
			{
				op = ">=";
				opidx = line.IndexOf(op);
				result = true;
			}
			else if (line.Contains(" <= "))
			{
				op = "<=";
				opidx = line.IndexOf(op);
				result = true;
			}
			else if (line.Contains(" Contains "))
			{
				op = "Contains";
				opidx = line.IndexOf(op);
				result = true;
			}
			else
			{
				op = "";
				opidx = -1;
				result = false;
					
			}

			return result;
		}
		
		private static string ConvertLuaOperandToName(string op)
		{
			//maps case statementes like : ==(equal), ~=(Not Equal To) to
			//names used by the conditional interface						
			string result = "";
			switch (op)
			{
				case "==":
					result = "Equal";
					break;
				case "~=":
					result = "Not Equal To";
					break;
				case "<":
					result = "Less Than";
					break;
				case ">":
					result = "Greater Than";
					break;
				case "<=":
					result = "Less Than or Equal To";
					break;
				case ">=":
					result = "Greater Than or Equal To";
					break;
				// Contains maps to an empty name, so no operator parm is added for it.
				case "Contains":
					result = "";
					break;
			}

			return result;
		}

		private static void GetButtonClicked(wigCondition wigCondition, string line)
		{
			//always name element 1
			string[] statements = line.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

			wigParm wigParm = new wigParm();

			// The third word is the compared value in a clause of the form "action == value".
			wigParm.Value = statements[2];
			wigParm.Value = wigParm.Value.Replace("\"", "");
			if (wigParm.Value == "nil") wigParm.Value="cancel";
			wigCondition.Parms.Add(wigParm);
		}

		private static void GetTarget(wigCondition wigCondition, string line)
		{
			//always name element 1
			string[] statements = line.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

			wigParm wigParm = new wigParm();

			wigParm.Value = statements[2];

			wigCondition.Parms.Add(wigParm);
		}

		private static void GetContains(wigCondition wigCondition, string line)
		{
			wigParm wigParm = new wigParm();
			wigParm.Value = line.Substring(0, line.IndexOf(":"));

			if (wigParm.Value.StartsWith("not "))
			{
				wigParm.Value = wigParm.Value.Substring(wigParm.Value.IndexOf("not ") + "not ".Length);
			}

			if (!wigParm.Value.StartsWith("zitem") && !wigParm.Value.StartsWith("zcharacter") && !wigParm.Value.StartsWith("zone") && !wigParm.Value.StartsWith("Player"))
			{
				throw new Exception();
			}

			wigParm wigParm2 = new wigParm();
			wigParm2.Value = "contains";
			
			if (line.StartsWith("not "))
			{
				wigParm2.Value = "does not contain";
			}
                        
			wigParm wigParm3 = new wigParm();
			wigParm3.Value = line.Substring(line.IndexOf("Contains") + "Contains".Length);

			if (!wigParm3.Value.StartsWith("zitem") && !wigParm3.Value.StartsWith("zcharacter") && !wigParm3.Value.StartsWith("Player"))
			{
				throw new Exception();
			}

			wigCondition.Parms.Add(wigParm);
			wigCondition.Parms.Add(wigParm2);
			wigCondition.Parms.Add(wigParm3);
		}

		private static void GetZoneStateParms(wigCondition wigCondition, string line)
		{
			//always name element 1
			string[] statements = line.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

			wigParm wigParm2 = new wigParm();
			// Expects "zone.ZoneState == ZoneState.X"; "==" gives is, any other operator gives is
			// not, as the condition dialog names them. The state parm is stored before the zone.
			wigParm2.Value = statements[1];

			if (wigParm2.Value == "==")
			{
				wigParm2.Value = "is";
			}
			else
			{
				wigParm2.Value = "is not";
			}

			wigParm wigParm1 = new wigParm();
			wigParm1.Value = statements[0].Substring(0, statements[0].IndexOf("."));

			wigCondition.Parms.Add(wigParm2);
			wigCondition.Parms.Add(wigParm1);
		}
		
		private static bool IsCartObjectByLuaName(string luaName)
		{
			foreach (DictionaryEntry de in CartridgeData.Instance.Cartridge.ZObjectTable)
			{
				Guid guid = (Guid)de.Key;
				ZObject o = (ZObject)de.Value;

				string _LuaName = LuaOutput.TranslateToLuaName(o) + LuaOutput.GetLuaName(o.Name);

				if (_LuaName == luaName)
				{
					return true;
				}
			}

			return false;
		}
		
		private static bool IsValidFunctionBody(string data)
		{
			int countif = 0;
			int countend = 0;
			bool result = true;
			
			string[] lines = data.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			
			foreach (string line in lines)
			{
				string temp = line.Trim();

				if (temp.StartsWith("if"))
				{	
					countif++;
				}
				else if (temp.StartsWith("end"))
				{
					countend++;				
				}
			}
						
			//the function's own end is not counted
			countend--;
			
			//If an if has no enclosing end, its not valid. so we get rid of it
			if (countif != countend)
			{
				return false;
			}
			
			// Two if lines in a row reject the body.
			for (int i = 0; i < lines.Length; i++)
			{				
				if (lines[i].Trim().StartsWith("if") && i > 0 && lines[i - 1].Trim().StartsWith("if"))
				{
					result = false;
					break;
				}
			}
			
			return result;
		}

		private static bool IsValidAction(wigAction wigAction)
		{
			bool result = true;
			// Valid only when a template exists for the name and at least one parm was parsed.
			wigTAction wigTAction = wigTemplates.GetTemplateForActionName(wigAction.Name);
		
			//if this action is not known exit
			if (wigTAction == null)
			{
				return false;
			}

			//an action should have at minimum one parm
			if (wigAction.Parms.Count == 0)
			{
				return false;
			}

			return result;
		}

		private static bool IsValidObjectProperty(string objName, string propName)
		{
			//this method checks to see if a property name is valid for an object like character.depth

			string[] props = new String[]{""};
	
			if (objName.StartsWith("cart"))
			{
				props = new string[ZonesFramework.Cartridge.PropertyValues().Length];
				ZonesFramework.Cartridge.PropertyValues().CopyTo(props, 0);
			}
			else if (objName.StartsWith("zone"))
			{
				props = new string[ZonesFramework.Zone.PropertyValues().Length];
				ZonesFramework.Zone.PropertyValues().CopyTo(props, 0);
			}
			else if (objName.StartsWith("zitem"))
			{
				props = new string[ZonesFramework.Item.PropertyValues().Length];
				ZonesFramework.Item.PropertyValues().CopyTo(props, 0);
			}
			else if (objName.StartsWith("ztask"))
			{
				props = new string[ZonesFramework.Task.PropertyValues().Length];
				ZonesFramework.Task.PropertyValues().CopyTo(props, 0);
			}
			else if (objName.StartsWith("zcharacter"))
			{
				props = new string[ZonesFramework.Character.PropertyValues().Length];
				ZonesFramework.Character.PropertyValues().CopyTo(props, 0);
			}
			else if (objName.StartsWith("ztimer"))
			{
				props = new string[ZonesFramework.ZTimer.PropertyValues().Length];
				ZonesFramework.ZTimer.PropertyValues().CopyTo(props, 0);
			}
			else if (objName.StartsWith("zvariable"))
			{
				props = new string[ZonesFramework.ZVariable.PropertyValues().Length];
				ZonesFramework.ZVariable.PropertyValues().CopyTo(props, 0);
			}
			else if (objName.StartsWith("zmedia"))
			{
				props = new string[ZonesFramework.ZMedia.PropertyValues().Length];
				ZonesFramework.ZMedia.PropertyValues().CopyTo(props, 0);
			}

			bool result = false;
			
			for (int i = 0; i < props.Length; i++)
			{
				if (propName.ToLower() == props[i].ToLower())
				{
					result = true;
					break;
				}
			}
			return result;
		}
		
		#endregion
	}
}
