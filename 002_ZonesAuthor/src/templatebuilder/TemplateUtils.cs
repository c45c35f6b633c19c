using System;
using ZonesAuthor;
using ZonesFramework;

namespace ZonesAuthor.templatebuilder
{
	class TemplateUtils
	{
		/// <summary>
		/// Resolves the template for a condition, evaluate or action. Custom conditions are matched
		/// by CustomId against the target's commands, and anything else is matched against
		/// t.TemplateList. Returns null when nothing matches.
		/// </summary>
		public static TemplateData FindTemplateData(Object obj, Template t)
		{
			if (obj is Condition)
			{
				Condition c = (Condition)obj;
				// A custom condition with no matching command, or with a target that is neither
				// Item nor Character, falls through to the ordinary template search by Name.
				if (c.Custom == true)
				{
					TemplateData td = new TemplateData();
					Guid randomId = c.CustomId;
					if (c.Target is Item)
					{
						foreach (ZCommand zc in ((Item)c.Target).ZCommands)
						{
							if (zc.Id == c.CustomId)
							{
								td = GetCustomTemplate(zc, false);
								// The key is set to the condition name so that later lookups by
								// key refer to this custom entry.
								td.Key = c.Name;
								return td;
							}
						}
					}
					else if (c.Target is Character)
					{
						foreach (ZCommand zc in ((Character)c.Target).ZCommands)
						{
							if (zc.Id == c.CustomId)
							{
								td = GetCustomTemplate(zc, false);
								td.Key = c.Name;
								return td;
							}
						}
					}
				}
			}
			if (obj is Evaluate)
			{
				Evaluate e = (Evaluate)obj;
				if (e.Custom == true)
				{
					TemplateData td = new TemplateData();
					Guid randomId = e.CustomId;
					// e.Source must parse as a Guid, or the Guid constructor throws. A null lookup
					// result makes this method return null.
					ZObject source = CartridgeData.Instance.Cartridge.LookupZObject(new Guid(e.Source.ToString()));
					if (source is Item)
					{
						// This branch casts obj to Condition even though obj is an Evaluate here,
						// so the cast throws when it is reached.
						foreach (ZCommand zc in ((Item)((Condition)obj).Target).ZCommands)
						{
							if (zc.Id == ((Condition)obj).CustomId)
							{
								td = GetCustomTemplate(zc, false);
								td.Key = ((Condition)obj).Name;
								return td;
							}
						}
					}
					else if (source is Character)
					{
						foreach (ZCommand zc in ((Character)((Condition)obj).Target).ZCommands)
						{
							if (zc.Id == ((Condition)obj).CustomId)
							{
								td = GetCustomTemplate(zc, false);
								td.Key = ((Condition)obj).Name;
								return td;
							}
						}
					}
					else if (source == null)
					{
						return null;
					}
				}
			}
			
			foreach (TemplateData td in t.TemplateList)
			{
				if (obj is Condition)
				{
					if (td.Key == ((Condition)obj).Name)
					{
						// These keys are shared by several object kinds, so the target's runtime
						// type name must also match the template's EType. If neither matches, the
						// loop keeps searching.
						if (td.Key == "OnStart" || td.Key == "OnStop")
						{
							if(((Condition)obj).Target.GetType().Name == "ZTimer" && td.EType.ToString().ToLower() == "timer")
									return td;
							else if(((Condition)obj).Target.GetType().Name == "Cartridge" && td.EType.ToString().ToLower() == "cartridge")
								return td;
						}
						else if (td.Key == "OnExamine")
						{
							if (((Condition)obj).Target.GetType().Name == "Character" && td.EType.ToString().ToLower() == "character")
								return td;
							else if (((Condition)obj).Target.GetType().Name == "Item" && td.EType.ToString().ToLower() == "item")
								return td;
						}
						else if (td.Key == "OnUseWith")
						{
							if (((Condition)obj).Target.GetType().Name == "Character" && td.EType.ToString().ToLower() == "character")
								return td;
							else if (((Condition)obj).Target.GetType().Name == "Item" && td.EType.ToString().ToLower() == "item")
								return td;
						}
						else
							return td;
					}
				}
				else if (obj is Evaluate)
				{
					if (((Evaluate)obj).Keyword == "Compare")
					{
						// A dotted parameter such as "obj.prop" selects the property comparison
						// template. Any other parameter selects the variable comparison template.
						if (((Evaluate)obj).Parameter.ToString().Contains("."))
						{
							if (td.SubKey == "Property")
								return td;
						}
						else
						{
							if (td.SubKey == "Variable")
								return td;
						}
					}
					else
					{
						if (td.Key == ((Evaluate)obj).Keyword)
							return td;
					}
				}
				else if (obj is ActionItem && td.TType == Template.templateType.Actions)
				{
					// Plain action templates have a null InternalKey and match on event name
					// alone, ignoring case. Templates with an InternalKey match only when
					// InternalKey plus the parameter equals Key, for example "State" + "true"
					// gives "statetrue".
					if (td.Key.ToLower() == ((ActionItem)obj).EventName.ToLower() && td.InternalKey == null)
						return td;
					else if (td.InternalKey != null && ((ActionItem)obj).Parameter != null && td.InternalKey.ToLower() + (((ActionItem)obj).Parameter.ToString().ToLower()) == td.Key.ToLower() && ((ActionItem)obj).EventName.ToLower() == td.InternalKey.ToLower())
						return td;
				}
			}
			return null;
		}

		/// <summary>
		/// Builds a template on the fly for a custom command. eval switches the wording from "When"
		/// to "If". The CommandWith form adds one link slot, for an item or character, whose data
		/// is null until it is filled in.
		/// </summary>
		public static TemplateData GetCustomTemplate(ZCommand zc, bool eval)
		{
			TemplateData td = new TemplateData();
			td.CustomId = zc.Id;
			string when = "When";
			if (eval)
				when = "If";

			if (zc.CmdWith == true)
			{
				td.InternalKey = "CommandWith";
				td.Sentence = when + " [Custom CommandWith] " + zc.Text + " occurs with {item, character}";
				td.TemplateText = when + " [Custom CommandWith] " + zc.Text + " occurs with another item or character";
				td.Links.Add("item, character");
				td.LinkData.Add(null);
				td.LinkObjectType.Add("Item, Character");
				td.LinkPropertyOnly.Add(false);
				return td;
			}
			else
			{
				td.InternalKey = "Command";
				td.Sentence = when + " [Custom Command] " + zc.Text + " occurs";
				td.TemplateText = when + " [Custom Command] " + zc.Text + " occurs";
				return td;
			}
		}

		/// <summary>
		/// Copies the action's or evaluate's objects into the template's link slots.
		/// selectedTemplateData must already have enough slots for the indexes used by its key, for
		/// example 0 to 2 for Move.
		/// </summary>
		public static void GetTemplateWithData(string tag, Object obj, ref TemplateData selectedTemplateData)
        {
			string[] words;
			string n;
			string[] val;

			if (tag == "action")
			{
				// Slot 0 defaults to the action's source. Keys handled below may overwrite it.
				if (((ActionItem)obj).Source != null)
				{
					selectedTemplateData.LinkData[0] = ((ActionItem)obj).Source;
					selectedTemplateData.LinkObjectType[0] = ((ActionItem)obj).Source.GetType().Name;
				}

				switch (selectedTemplateData.Key)
				{
					case "Move":
						selectedTemplateData.LinkData[1] = ((ActionItem)obj).Target;
						selectedTemplateData.LinkObjectType[1] = ((ActionItem)obj).Target.GetType().Name;
						// For Move, Parameter holds the destination's Guid as a string, and a null
						// lookup throws at the next GetType call.
						selectedTemplateData.LinkData[2] = CartridgeData.Instance.Cartridge.LookupZObject(new Guid(((ActionItem)obj).Parameter.ToString()));
						selectedTemplateData.LinkObjectType[2] = selectedTemplateData.LinkData[2].GetType().Name;
						break;
					case "AddInventory":
					case "RemoveInventory":
						if (((ActionItem)obj).Target != null)
						{
							selectedTemplateData.LinkData[1] = ((ActionItem)obj).Target;
							selectedTemplateData.LinkObjectType[1] = ((ActionItem)obj).Target.GetType().Name;
						}
						// A non-empty parameter replaces any target in slot 1 with the literal
						// "Player".
						if (((ActionItem)obj).Parameter != null)
						{
							if (((ActionItem)obj).Parameter.ToString() != "")
							{
								selectedTemplateData.LinkData[1] = "Player";
								selectedTemplateData.LinkObjectType[1] = "";
							}
						}
						break;
					case "SetProperty":
						selectedTemplateData.LinkData[1] = ((ActionItem)obj).Target.ToString() + "," + ((ActionItem)obj).Parameter;
						break;
					case "Set":
					case "SetFlag":
					case "Increment":
					case "Decrement":
						selectedTemplateData.LinkData[1] = ((ActionItem)obj).Parameter;
						break;
					case "VisibleTrue":
					case "VisibleFalse":
						break;
					case "State":
						// These keys are stored with the parameter appended, so that they match
						// the specific variant, for example "Correct" + "true".
						selectedTemplateData.Key = ((ActionItem)obj).EventName + ((ActionItem)obj).Parameter.ToString();
						break;
					case "Correct":
						selectedTemplateData.Key = "Correct" + ((ActionItem)obj).Parameter.ToString();
						break;
					case "Status":
						selectedTemplateData.Key = "Status" + ((ActionItem)obj).Parameter.ToString();
						break;
					case "OpenState":
						selectedTemplateData.Key = "OpenState" + ((ActionItem)obj).Parameter.ToString();
						break;
					case "ItemStatus":
						selectedTemplateData.Key = "ItemStatus" + ((ActionItem)obj).Parameter.ToString();
						break;
					case "ZoneState":
						selectedTemplateData.Key = ((ActionItem)obj).EventName + ((ActionItem)obj).Parameter.ToString();
						break;
					case "MessageBox":
						// Text between '%' signs may carry a '#'-suffixed part, and only the part
						// before '#' is kept. The preview is cut to 30 characters: with '%' it is
						// quoted and given "...", without '%' it is cut bare.
						if (((ActionItem)obj).Parameter.ToString().Contains("%"))
						{
							words = ((ActionItem)obj).Parameter.ToString().Split(new string[] { "%" }, StringSplitOptions.RemoveEmptyEntries);
							n = string.Empty;
							foreach (string word in words)
							{
								if (!word.Contains("#"))
									n += word;
								else
								{
									val = word.Split(new string[] { "#" }, StringSplitOptions.RemoveEmptyEntries);
									n += val[0];
								}
							}
							if (n.Length > 30)
								selectedTemplateData.LinkData[0] = '"' + n.Substring(0, 30) + "..." + '"';
							else
								selectedTemplateData.LinkData[0] = '"' + n + '"';
						}
						else
						{
							if (((ActionItem)obj).Parameter.ToString().Length > 30)
								selectedTemplateData.LinkData[0] = ((ActionItem)obj).Parameter.ToString().Substring(0, 30);
							else
								selectedTemplateData.LinkData[0] = ((ActionItem)obj).Parameter.ToString();
						}
						selectedTemplateData.LinkData[1] = ((ActionItem)obj).Source;
						if (((ActionItem)obj).Source != null)
							selectedTemplateData.LinkObjectType[1] = ((ActionItem)obj).Source.GetType().Name;
						// Slot 2 keeps the full, untrimmed parameter for editing.
						selectedTemplateData.LinkData[2] = ((ActionItem)obj).Parameter;
						break;
					case "Notify":
						selectedTemplateData.LinkData[0] = ((ActionItem)obj).Parameter.ToString();
						break;
					case "ShowStatusText":
						selectedTemplateData.LinkData[0] = ((ActionItem)obj).Parameter.ToString();
						break;
					case "ShowScreen":
						selectedTemplateData.LinkData[0] = ((ActionItem)obj).Target.ToString();
						break;
					case "ShowCommand":
					case "HideCommand":
						ZObject szo = ((ActionItem)obj).Source;
						Guid g = Guid.Empty;
						try
						{
							// Target should be a command Guid. If it does not parse, the catch
							// shows the raw target text instead.
							g = new Guid(((ActionItem)obj).Target.ToString());
							if (szo is Item)
							{
								foreach (ZCommand zc in ((Item)szo).ZCommands)
								{
									if (zc.Id == g)
									{
										selectedTemplateData.LinkData[0] = "[" + szo.Name + "]" + zc.Text;
										break;
									}
								}
							}
							else if (szo is Character)
							{
								foreach (ZCommand zc in ((Character)szo).ZCommands)
								{
									if (zc.Id == g)
									{
										selectedTemplateData.LinkData[0] = "[" + szo.Name + "]" + zc.Text;
										break;
									}
								}
							}
						}
						catch
						{
							selectedTemplateData.LinkData[0] = "[" + szo.Name + "]" + ((ActionItem)obj).Target.ToString();
						}
						break;
				}
			}
			else
			{
				Evaluate e = (Evaluate)obj;
				
				if (selectedTemplateData.Key != null)
				{
					switch (selectedTemplateData.Key)
					{
						case "Has":
						case "NotHas":
						case "InZone":
						case "NotInZone":
						case "InProximity":
						case "NotInProximity":
						case "InDistance":
						case "NotInDistance":
							// A source of "Player" is a literal and not a Guid, so it is stored as
							// a string and not looked up.
							if (e.Source.ToString() != "Player")
							{
								selectedTemplateData.LinkData[0] = CartridgeData.Instance.Cartridge.LookupZObject(new Guid(e.Source.ToString()));
							}
							else
							{
								selectedTemplateData.LinkData[0] = "Player";
							}
							selectedTemplateData.LinkObjectType[0] = e.SourceType;
							selectedTemplateData.LinkData[1] = CartridgeData.Instance.Cartridge.LookupZObject(new Guid(e.Parameter.ToString()));
							selectedTemplateData.LinkObjectType[1] = selectedTemplateData.LinkData[1].GetType().Name;
							break;
						case "UseObject":
							selectedTemplateData.LinkData[0] = CartridgeData.Instance.Cartridge.LookupZObject(new Guid(e.Source.ToString()));
							selectedTemplateData.LinkObjectType[0] = e.SourceType;
							ZObject useitem = CartridgeData.Instance.Cartridge.LookupZObject(new Guid(e.Parameter.ToString()));
							if (useitem != null)
							{
								selectedTemplateData.LinkData[1] = useitem;
								selectedTemplateData.LinkObjectType[1] = "Item";
							}
							break;
						case "TakeObject":
						case "Use":
						case "GiveObject":
							selectedTemplateData.LinkData[0] = CartridgeData.Instance.Cartridge.LookupZObject(new Guid(e.Source.ToString()));
							selectedTemplateData.LinkObjectType[0] = e.SourceType;
							break;
						case "GiveObjectTo":
						case "UseObjectWith":
							selectedTemplateData.LinkData[0] = CartridgeData.Instance.Cartridge.LookupZObject(new Guid(e.Source.ToString()));
							selectedTemplateData.LinkObjectType[0] = e.SourceType;
							selectedTemplateData.LinkData[1] = CartridgeData.Instance.Cartridge.LookupZObject(new Guid(e.Parameter.ToString()));
							break;
						case "Compare":
							selectedTemplateData.LinkData[0] = CartridgeData.Instance.Cartridge.LookupZObject(new Guid(e.Source.ToString()));
							selectedTemplateData.LinkObjectType[0] = e.SourceType;
							// "x.prop" gives "x,op,prop". A value without a dot gives "op,value".
							val = e.Parameter.ToString().Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
							if (val.Length == 1)
								selectedTemplateData.LinkData[1] = e.Op.ToString() + "," + val[0];
							else
								selectedTemplateData.LinkData[1] = val[0] + "," + e.Op.ToString() + "," + val[1];
							break;
						case "Contains":
							selectedTemplateData.LinkData[0] = CartridgeData.Instance.Cartridge.LookupZObject(new Guid(e.Source.ToString()));
							selectedTemplateData.LinkObjectType[0] = e.SourceType;
							ZObject source = CartridgeData.Instance.Cartridge.LookupZObject(new Guid(e.Parameter.ToString()));
							if (source != null)
							{
								selectedTemplateData.LinkData[1] = source;
								selectedTemplateData.LinkObjectType[1] = source.GetType().Name;
							}
							break;
					}
				}
				// This runs after the key switch, so for custom "with" commands slot 0 ends up
				// holding the other object named by Parameter.
				if (selectedTemplateData.InternalKey == "CommandWith")
				{
					selectedTemplateData.LinkData[0] = CartridgeData.Instance.Cartridge.LookupZObject(new Guid(e.Parameter.ToString()));
					selectedTemplateData.LinkObjectType[0] = ((ZObject)selectedTemplateData.LinkData[0]).GetType().Name;
				}
				
			}
			return;
		}
	}
}
