using System;
using System.Collections;
using System.IO;
using ZonesFramework;
using static ZonesFramework.Enums;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using ZonesAuthor.template20;

namespace ZonesAuthor {
	internal class LuaOutput {
		private Cartridge m_cartridge;
		private const string delim = "~";
		private const string beginendLine = "^";
		private const string constMsgBoxFn = "MsgBoxCBFuncs";
		string MsgBoxCBFuncsLabel = "";
		List<string> WorksWithListLines = new List<string>();
		StreamWriter sw;

		public Cartridge cartridge {
			get { return m_cartridge; }
			set { m_cartridge = value; }
		}
		public LuaOutput(Cartridge cart) {
			cartridge = cart;
		}

		public void WriteData() {
			sw = new StreamWriter(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(cartridge.FileName), System.IO.Path.GetFileNameWithoutExtension(cartridge.FileName) + ".lua"), false);
			this.WriteHeader();
			this.WriteMedia();
			this.WriteCartridge();
			this.WriteZones();
			this.WriteCharacters();
			this.WriteItems();
			this.WriteTasks();
			this.WriteVariables();
			this.WriteTimers();
			this.WriteInputs();
			this.WriteWorksWithLines();
			WriteLine("--");
			WriteLine("-- Events/Conditions/Actions --");
			WriteLine("--");
			WriteLine("");
			WriteLine("-------------------------------------------------------------------------------");
			WriteLine("------Builder Generated functions, Do not Edit, this will be overwritten------");
			WriteLine("-------------------------------------------------------------------------------");
			List<wigEvent> wigEvents = CartridgeData.Instance.WigCartEvents.GetEventsByType(wigCartEvents.EventTypes.WigEvent);
			foreach (wigEvent wigEvent in wigEvents) {
				WriteLine(GetFunctionName(wigEvent));
				//	now write the body of the function (the ifs, and the actions)
				WriteFunctionBody(wigEvent);
				WriteLine("end");
			}
			WriteLine("------End Builder Generated functions, Do not Edit, this will be overwritten------");
			WriteLine("-------------------------------------------------------------------------------");
			WriteLine("------Builder Generated callbacks, Do not Edit, this will be overwritten------");
			WriteLine("-------------------------------------------------------------------------------");
			int lastCallbackKey = this.GetLastCallBackKey();
			wigCartEvents.LastCallbackKey = lastCallbackKey;
			WriteLine("--#LASTCALLBACKKEY=" + template20.wigCartEvents.LastCallbackKey.ToString() + "#--");

			wigEvents = CartridgeData.Instance.WigCartEvents.GetEventsByType(wigCartEvents.EventTypes.CallbackEvent);
			string strMsgCBFuncs = "cart" + GetLuaName(cartridge.Name) + ".MsgBoxCBFuncs";
			foreach (wigEvent wigEvent in wigEvents) {
				WriteLine(strMsgCBFuncs + ".MsgBoxCB" + wigEvent.Callbackkey + " = function(action)");
				//	now write the body of the function (the ifs, and the actions)
				WriteFunctionBody(wigEvent);
				WriteLine("end");
				this.ValidateFunctionForm(wigEvent);
				WriteLine("");
			}
			WriteLine("------End Builder Generated callbacks, Do not Edit, this will be overwritten------");

			WriteLine("-- #Author Functions Go Here# --");
			if(CartridgeData.Instance.AuthorScripts != null && CartridgeData.Instance.AuthorScripts.Length>0) {
				WriteLine(CartridgeData.Instance.AuthorScripts);
			}
			WriteLine("-- #End Author Functions# --");

			WriteLine("-- Nothing after this line --");
			string cartName = "cart" + GetLuaName(cartridge.Name);
			WriteLine("return " + cartName);

			sw.Close();
		}

		private void ValidateFunctionForm(wigEvent we) {
			/*
			 * Counts the opening ifs and the 'end' lines of each group
			 * and writes an 'end' when they do not match.
			 */
			int ifs = 0;
			int ends = 0;
			foreach (wigConditions wc in we.WigConditions) {
				foreach (object stmtLine in wc.ScriptLines) {
					if (stmtLine is wigCondition) {
						if (((wigCondition)stmtLine).Join == null) ifs++;
					} else if (stmtLine is string && stmtLine.ToString() == "end") ends++;
				}
				if (ifs != ends) WriteLine("end");
			}
		}
		private int GetLastCallBackKey() {
			int key = 0;
			List<wigEvent> wigEvents = CartridgeData.Instance.WigCartEvents.GetEventsByType(wigCartEvents.EventTypes.CallbackEvent);
			foreach (wigEvent wc in wigEvents) {
				if (wc.Callbackkey > key) key = wc.Callbackkey;
			}
			return key;
		}
		private void WriteFunctionBody(wigEvent we) {
			if (we.LuaScript != null) {
				WriteLine(we.LuaScript);
				return;
			}
			Boolean cancelcallback = false;
			if (we.EventType == wigCartEvents.EventTypes.CallbackEvent) {
				foreach (wigConditions wc in we.WigConditions) {
					foreach (object stmtLine in wc.ScriptLines) {
						if (stmtLine is wigCondition && ((wigCondition)stmtLine).Name == "ButtonClicked") {
							cancelcallback = true;
							break;
						}
					}
					if (cancelcallback) break;
				}
				if (!cancelcallback) WriteLine("if action ~= nil then");
			}

			//	write the variable = input line if this is the OnGetInput function
			if (we.Name == "OnGetInput") {
				foreach (ZonesFramework.ZInput zinput in CartridgeData.Instance.Cartridge.ZInputs) {
					string fName = TranslateToLuaName(zinput) + GetLuaName(zinput.Name);
					if (fName == we.ObjectName) {
						//	now see if it's writing to a varibale, otherwise forget it
						ZonesFramework.ZVariable zVar = (ZonesFramework.ZVariable)CartridgeData.Instance.Cartridge.Variables[zinput.InputVariableId];
						if (zVar != null) {
							string varName = TranslateToLuaName(zVar) + GetLuaName(zVar.Name);
							if (zVar.Type == ZonesFramework.Enums.VariableTypes.String)
								WriteLine(varName + " = input");
							else if (zVar.Type == ZonesFramework.Enums.VariableTypes.Number)
								WriteLine(varName + " = tonumber(input)");
							break;
						}
					}
				}
			}

			//	now iterate through the conditions
			foreach (wigConditions wc in we.WigConditions) {
				WriteLine("-- #GroupDescription=" + wc.Description + " --");
				WriteLine("-- #Comment=" + wc.Comment + " --");
				//	now iterate throug the conditions/actions
				string ifString = "";
				int index = 0;
				foreach (object stmtLine in wc.ScriptLines) {
					if (stmtLine is wigCondition) {
						wigCondition temp1 = (wigCondition)stmtLine;
						string wigCondString = TranslateWigConditionToLua(temp1);
						//	now figure out what to write
						if (index <= wc.ScriptLines.Count - 2) {
							//	look at next element in array
							if (wc.ScriptLines[index + 1] is wigCondition) {
								ifString += " "+((wigCondition)stmtLine).Join+ " " + wigCondString;
							} else {
								if (((wigCondition)stmtLine).Join != "else") { ifString += " " + ((wigCondition)stmtLine).Join + " " + wigCondString; ifString = "if " + ifString; } else ifString = ifString + "elseif " + wigCondString;
								WriteLine(ifString + " then");

								ifString = "";
							}
						}
					} else if (stmtLine is wigAction) {
						wigAction wacting = (wigAction)stmtLine;
						string wigActString = TranslateWigActionToLua(wacting);
						WriteLine(wigActString);
					} else if (stmtLine is string) {
						WriteLine(stmtLine.ToString());
					}
					index++;
				}
			}

			//	this is to close the if action==callbackvalue check
			if (we.EventType == wigCartEvents.EventTypes.CallbackEvent && !cancelcallback)
				WriteLine("end");
		}
		private string TranslateWigConditionToLua(wigCondition wigCondition) {
			string cond = "";

			switch (wigCondition.Name) {
				case "InProximity":
					cond = wigCondition.Parms[1].Value + ".ZoneState";
					if (wigCondition.Parms[0].Value != null && wigCondition.Parms[0].Value != "") {
						if (wigCondition.Parms[0].Value.ToLower() == "is") {
							cond += " == ";
						} else {
							cond += " ~= ";
						}
					} else {
						cond += " ==";
					}
					cond += "\"Proximity\"";
					break;
				case "InDistance":
					cond = wigCondition.Parms[1].Value + ".ZoneState";
					if (wigCondition.Parms[0].Value != null) {
						if (wigCondition.Parms[0].Value == "is not") {
							cond += " ~= ";
						} else {
							cond += " == ";
						}
					} else {
						cond += " ==";
					}
					cond += "\"Distant\"";
					break;
				case "Contains":
					if (wigCondition.Parms[1].Value != null && wigCondition.Parms[1].Value.ToLower() != "contains") cond = " not ";
					cond = cond + wigCondition.Parms[0].Value + ":Contains(" + wigCondition.Parms[2].Value + ")";
					break;
				case "Compare":
					if (!wigCondition.Parms[0].Value.Contains(".")) {   //    This is custom text we can compare against variables
						if (wigCondition.Parms[1].Value == "Equal" || wigCondition.Parms[1].Value == "Not Equal To" || wigCondition.Parms[1].Value == "Not Equal") {
							ZonesFramework.ZVariable v1, v2;
							v1 = (ZonesFramework.ZVariable)CartridgeData.GetZObjectByLuaName(wigCondition.Parms[0].Value, CartridgeData.Instance.Cartridge);
							v2 = (ZonesFramework.ZVariable)CartridgeData.GetZObjectByLuaName(wigCondition.Parms[2].Value, CartridgeData.Instance.Cartridge);
							if (v2 == null) {
								if (v1.Type == ZonesFramework.Enums.VariableTypes.String) {
									//	case insensitive string compare
									if (wigCondition.Parms[1].Value == "Equal") {
										cond = "Wherigo.NoCaseEquals(" + wigCondition.Parms[0].Value + ",\"" + wigCondition.Parms[2].Value + "\")";
									} else if (wigCondition.Parms[1].Value == "Not Equal To" || wigCondition.Parms[1].Value == "Not Equal") {
										cond = "not Wherigo.NoCaseEquals(" + wigCondition.Parms[0].Value + ",\"" + wigCondition.Parms[2].Value + "\")";
									}
								} else if (v1.Type == ZonesFramework.Enums.VariableTypes.Number) {
									cond = wigCondition.Parms[0].Value + " " + GetLuaOperand(wigCondition.Parms[1].Value) + " ";
									cond += wigCondition.Parms[2].Value;
								} else {
									cond = wigCondition.Parms[0].Value + " " + GetLuaOperand(wigCondition.Parms[1].Value) + " ";
									if (wigCondition.Parms[2].Value != "true" && wigCondition.Parms[2].Value != "false" && !wigCondition.Parms[2].Value.Contains(".")) cond += "\"" + wigCondition.Parms[2].Value + "\"";
									else
										cond += wigCondition.Parms[2].Value;
								}
							} else {
								cond = wigCondition.Parms[0].Value + " " + GetLuaOperand(wigCondition.Parms[1].Value) + " ";
								cond += wigCondition.Parms[2].Value;
							}
						} else {
							ZonesFramework.ZVariable v1, v2;
							v1 = (ZonesFramework.ZVariable)CartridgeData.GetZObjectByLuaName(wigCondition.Parms[0].Value, CartridgeData.Instance.Cartridge);
							v2 = (ZonesFramework.ZVariable)CartridgeData.GetZObjectByLuaName(wigCondition.Parms[2].Value, CartridgeData.Instance.Cartridge);
							if (v2 == null) {
								if (v1.Type == ZonesFramework.Enums.VariableTypes.Number) {
									cond = wigCondition.Parms[0].Value + " " + GetLuaOperand(wigCondition.Parms[1].Value) + " ";
									cond += wigCondition.Parms[2].Value;
								} else {
									cond = wigCondition.Parms[0].Value + " " + GetLuaOperand(wigCondition.Parms[1].Value) + " ";
									if (wigCondition.Parms[2].Value != "true" && wigCondition.Parms[2].Value != "false" && !wigCondition.Parms[2].Value.Contains(".")) cond += "\"" + wigCondition.Parms[2].Value + "\"";
									else
										cond += wigCondition.Parms[2].Value;
								}
							} else {
								cond = wigCondition.Parms[0].Value + " " + GetLuaOperand(wigCondition.Parms[1].Value) + " ";
								cond += wigCondition.Parms[2].Value;
							}
						}
					} else {
						if (wigCondition.Parms[0].Value.Contains(".")) {   //    This is not someone typing in text as a value
							cond = wigCondition.Parms[0].Value + " " + GetLuaOperand(wigCondition.Parms[1].Value) + " ";
							string[] p1 = wigCondition.Parms[0].Value.Split(".".ToCharArray());
							ZonesFramework.ZObject zo = CartridgeData.GetZObjectByLuaName(p1[0], CartridgeData.Instance.Cartridge);
							PropertyInfo pInfo = GetTypeFromObject(zo).GetProperty(p1[1]);
							if (pInfo.PropertyType.IsEnum) {
								cond = cond + "\"" + wigCondition.Parms[2].Value + "\"";
							} else if (pInfo.PropertyType.Name == "Boolean") {
								cond += wigCondition.Parms[2].Value;
							} else if (pInfo.PropertyType.Name == "Int32") {
								cond += wigCondition.Parms[2].Value;
							} else {
								cond = cond + "\"" + wigCondition.Parms[2].Value + "\"";
							}
						} else {    //    This is a real object compared against custom text  Example: Player.Gender == "Male" or myitem.Icon
							cond = wigCondition.Parms[0].Value + " " + GetLuaOperand(wigCondition.Parms[1].Value) + " ";
							if (wigCondition.Parms[2].Value != "true" && wigCondition.Parms[2].Value != "false" && !wigCondition.Parms[2].Value.Contains(".")) {
								cond = cond + "\"" + wigCondition.Parms[2].Value + "\"";
							} else {
								string[] p1 = wigCondition.Parms[2].Value.Split(".".ToCharArray());
								ZonesFramework.ZObject zo = CartridgeData.GetZObjectByLuaName(p1[0], CartridgeData.Instance.Cartridge);
								PropertyInfo pInfo = GetTypeFromObject(zo).GetProperty(p1[1]);
								if (pInfo.PropertyType.IsEnum) {
									cond = cond + "\"" + wigCondition.Parms[2].Value + "\"";
								} else if (pInfo.PropertyType.Name == "Boolean") {
									cond += wigCondition.Parms[2].Value;
								} else if (pInfo.PropertyType.Name == "Int32") {
									cond += wigCondition.Parms[2].Value;
								} else {
									cond = cond + "\"" + wigCondition.Parms[2].Value + "\"";
								}
							}
						}
					}
					break;
				case "Target":
					cond = "target == ";
					cond += wigCondition.Parms[0].Value;
					break;
				case "ButtonClicked":
					if (wigCondition.Parms[0].Value.ToLower() == "cancel") cond = "action == nil"; else cond = "action == \"" + wigCondition.Parms[0].Value + "\"";
					break;
				default:
					break;
			}
			return cond;
		}
		private Type GetTypeFromObject(ZonesFramework.ZObject zo) {
			Type returnType = null;
			switch (zo.GetType().Name) {
				case "Cartridge":
					returnType = typeof(ZonesFramework.Cartridge);
					break;
				case "Zone":
					returnType = typeof(ZonesFramework.Zone);
					break;
				case "Item":
					returnType = typeof(ZonesFramework.Item);
					break;
				case "Task":
					returnType = typeof(ZonesFramework.Task);
					break;
				case "Character":
					returnType = typeof(ZonesFramework.Character);
					break;
				case "ZTimer":
					returnType = typeof(ZonesFramework.ZTimer);
					break;
				case "ZVariable":
					returnType = typeof(ZonesFramework.ZVariable);
					break;
				case "SystemVariable":
					returnType = typeof(ZonesFramework.SystemVariable);
					break;
				case "ZMedia":
					returnType = typeof(ZonesFramework.ZMedia);
					break;
				case "ZInput":
					returnType = typeof(ZonesFramework.ZInput);
					break;
			}
			return returnType;
		}
		private string TranslateWigActionToLua(wigAction wigAction) {
			string act = "";
			switch (wigAction.Name) {
				case "SetProperty":
					act = wigAction.Parms[0].Value + " = ";
					if (wigAction.Parms[1].Value == "true" || wigAction.Parms[1].Value == "false") {
						act += wigAction.Parms[1].Value;
					} else if (wigAction.Parms[1].Value.StartsWith("[[")) {	//	string constant
						act += wigAction.Parms[1].Value.Trim();
					} else if (wigAction.Parms[1].Value.Contains(".")) {
						act += wigAction.Parms[1].Value.Trim();
					} else {
						//	need to figure out what the right side is

						//	go through variables and see if the right side is a variable
						bool bVar = false;
						foreach (ZonesFramework.ZVariable v in CartridgeData.Instance.Cartridge.Variables) {
							string vName = TranslateToLuaName(v) + GetLuaName(v.Name);
							if (vName == wigAction.Parms[1].Value.Trim()) {
								bVar = true;
								break;
							}
						}
						if (bVar) {
							act += wigAction.Parms[1].Value;
						} else {

							if (wigAction.Parms[0].Value.Contains(".")) {   //    This is not someone typing in text as a value
								string[] p1 = wigAction.Parms[0].Value.Split(".".ToCharArray());
								ZonesFramework.ZObject zo = CartridgeData.GetZObjectByLuaName(p1[0], CartridgeData.Instance.Cartridge);
								PropertyInfo pInfo = GetTypeFromObject(zo).GetProperty(p1[1]);
								if (pInfo.PropertyType.IsEnum) {
									act = act + "\"" + wigAction.Parms[1].Value + "\"";
								} else if (pInfo.PropertyType.Name == "Boolean") {
									act += wigAction.Parms[1].Value;
								} else if (pInfo.PropertyType.Name == "Int32") {
									act += wigAction.Parms[1].Value;
								} else {
									act = act + "\"" + wigAction.Parms[1].Value.Trim() + "\"";
								}
							} else {    //    This is a variable
								ZonesFramework.ZObject zo = CartridgeData.GetZObjectByLuaName(wigAction.Parms[0].Value, CartridgeData.Instance.Cartridge);
								switch(((ZonesFramework.ZVariable)zo).Type) {
									case ZonesFramework.Enums.VariableTypes.Number:
									case ZonesFramework.Enums.VariableTypes.Flag:
										act += wigAction.Parms[1].Value;
										break;
									case ZonesFramework.Enums.VariableTypes.String:
										act = act + "\"" + wigAction.Parms[1].Value.Trim() + "\"";
										break;
								}
							}
						}
					}
					break;
				case "MoveTo":
					act = wigAction.Parms[0].Value + ":" + wigAction.Name + "(" + wigAction.Parms[1].Value + ")";
					break;
				case "Visible":
					act = wigAction.Parms[0].Value + ".Visible = ";
					act += wigAction.Parms[1].Value.ToLower();
					break;
				case "Commands":
					//	need to write the commands
					string[] p = wigAction.Parms[0].Value.Split(".".ToCharArray());
					act = p[0] + ".Commands[\"" + GetLuaName(p[1]) + "\"].Enabled = " + wigAction.Parms[1].Value.ToLower();
					break;
				case "ShowScreen":
					act = "Wherigo.ShowScreen(Wherigo." + TranslateScreenNameToLua(wigAction.Parms[0].Value) + ")";
					break;
				case "ShowDetailScreen":
					act = "Wherigo.ShowScreen(Wherigo.DETAILSCREEN," + wigAction.Parms[0].Value + ")";
					break;
				case "Sync":
					act = wigAction.Parms[0].Value + ":RequestSync()";
					break;
				case "CartridgeComplete":
					act = wigAction.Parms[0].Value + ".Complete = " + wigAction.Parms[1].Value.ToLower();
					break;
				case "ZoneActive":
					act = wigAction.Parms[0].Value + ".Active = " + wigAction.Parms[1].Value;
					break;
				case "TaskActive":
					act = wigAction.Parms[0].Value + ".Active = " + wigAction.Parms[1].Value;
					break;
				case "TaskCorrect":
					act = wigAction.Parms[0].Value + ".CorrectState = \"" + wigAction.Parms[1].Value + "\"";
					break;
				case "TaskComplete":
					act = wigAction.Parms[0].Value + ".Complete = " + wigAction.Parms[1].Value;
					break;
				case "TimerTick":
					act = wigAction.Parms[0].Value + ":Tick()";
					break;
				case "TimerStart":
					act = wigAction.Parms[0].Value + ":Start()";
					break;
				case "TimerStop":
					act = wigAction.Parms[0].Value + ":Stop()";
					break;
				case "Increment":
					act = wigAction.Parms[0].Value + " = " + wigAction.Parms[0].Value + " + " + wigAction.Parms[1].Value.Trim();
					break;
				case "Decrement":
					act = wigAction.Parms[0].Value + " = " + wigAction.Parms[0].Value + " - " + wigAction.Parms[1].Value.Trim();
					break;
				case "Play":
					act = "Wherigo.PlayAudio(" + wigAction.Parms[0].Value + ")";
					break;
				case "ChangeMedia":
					act = wigAction.Parms[0].Value + ".Media = " + wigAction.Parms[1].Value;
					break;
				case "ZoneState":
					act = wigAction.Parms[0].Value + ".ZoneState = " + wigAction.Parms[1].Value;
					break;
				case "ChangeIcon":
					act = wigAction.Parms[0].Value + ".Icon = " + wigAction.Parms[1].Value;
					break;
				case "GetInput":
					act = "Wherigo.GetInput(" + wigAction.Parms[0].Value + ")";
					break;
				case "ShowStatusText":
					act = "Wherigo.ShowStatusText(";
					if (wigAction.Parms[0].Value.StartsWith("[[")) {
						act += wigAction.Parms[0].Value;
					} else {
						act = act + "[[" + wigAction.Parms[0].Value + "]]";
					}
					act += ")";
					break;
				case "MessageBox":
					act = BuildMessageBox(wigAction);
					break;
				case "Dialog":
					act = BuildDialog(wigAction);
					break;
				case "StopSound":
					act = "Wherigo.Command(\"StopSound\")";
					break;
				case "SaveClose":
					act = "Wherigo.Command(\"SaveClose\")";
					break;
				case "Alert":
					act = "Wherigo.Command(\"Alert\")";
					break;
				case "DriveTo":
					act = "Wherigo.Command(\"DriveTo\")";
					break;
			}
			return act;
		}
		private string BuildDialog(wigAction wigAction) {
			string sRet = "";
			string strDlg = "Wherigo.Dialog{";
			string strMsg = "";
			string strText = "";
			string strMedia = "";
			foreach (wigParm parm in wigAction.Parms) {
				strMsg = "{";
				strText = "";
				strMedia = "";
				if (parm.Value != null && parm.Value.Length > 0) {
					if (!parm.Value.StartsWith("[["))
						strText = "Text=" + "[[" + parm.Value + "]]";
					else
						strText = "Text=" + parm.Value;
					strText += ",";
				}
				if (parm.OptionalData != null) {
					//	get the media
					Dictionary<string, string> dict = wigParm.GetOptionalParm(parm);
					if (dict.Count > 0) {
						if (dict["zmedia"].Length > 0)
							strMedia = "Media=" + dict["zmedia"];
					}
				}
				strMsg = strMsg + strText + strMedia + "},";
				sRet += strMsg;
			}
			sRet += "}";
			strMsg = strDlg + sRet;

			return strMsg;
		}
		private string BuildMessageBox(wigAction wigAction) {
			string sRet = "";
			string strMsgBox = "Wherigo.MessageBox{";
			string strText = "";
			string strMedia = "";
			string strButtons = "";
			string strCB = "";

			if (wigAction.Parms.Count > 0) {
				if (wigAction.Parms[0].Value != null && wigAction.Parms[0].Value.Length > 0) {
					if (!wigAction.Parms[0].Value.StartsWith("[["))
						strText = "Text=" + "[[" + wigAction.Parms[0].Value + "]]";
					else
						strText = "Text=" + wigAction.Parms[0].Value;
					strText += ",";
				}
				//	now get optional data, the media and the name of the callback function
				Dictionary<string, string> dict = wigParm.GetOptionalParm(wigAction.Parms[0]);
				if (dict != null && dict.Count > 0) {
					if (dict.ContainsKey("zmedia"))
						strMedia = "Media=" + dict["zmedia"] + ",";
					if (dict.ContainsKey("callbackeventkey"))
						strCB = "Callback=cart" + GetLuaName(cartridge.Name) + ".MsgBoxCBFuncs.MsgBoxCB" + dict["callbackeventkey"];
				}

				//	now do the buttons
				if (wigAction.Parms.Count > 1) {
					strButtons = "Buttons={";
					for (int i = 1; i < wigAction.Parms.Count; i++) {
						Dictionary<string, string> dictbtn = wigParm.GetOptionalParm(wigAction.Parms[i]);
						if (dictbtn.ContainsKey("text")) {
							strButtons = strButtons + "\"" + dictbtn["text"] + "\",";
						}
					}
					strButtons += "},";
				}
			}

			sRet = strMsgBox + strText + strMedia + strButtons + strCB + "}";
			return sRet;
		}
		private string WriteCartIntroData(IntroCreditData introCreditData) {
			string sRet = "";
			sRet = "Wherigo.MessageBox{";
			string mediaPrefix = "";
			if (introCreditData.objContent != null && introCreditData.objContent.Length > 0) {
				if (!introCreditData.objContent.StartsWith("[["))
					sRet = sRet + "Text=" + "[[" + GetLuaString(introCreditData.objContent) + "]]";
				else
					sRet = sRet + "Text=" + GetLuaString(introCreditData.objContent);
			}
			sRet += ",";
			if (cartridge.IntroData.objMediaId != Guid.Empty) {
				ZonesFramework.ZMedia zm = cartridge.Media[cartridge.IntroData.objMediaId];
				mediaPrefix = "zmedia" + GetLuaName(zm.Name);
				sRet = sRet + "Media=" + mediaPrefix + "}";
			}
			return sRet;
		}
		private string TranslateScreenNameToLua(string s) {
			string sRet = "";
			switch (s.ToLower()) {
				case "item screen": sRet = "ITEMSCREEN"; break;
				case "locations screen": sRet = "LOCATIONSCREEN"; break;
				case "task screen": sRet = "TASKSCREEN"; break;
				case "main screen": sRet = "MAINSCREEN"; break;
				case "inventory screen": sRet = "INVENTORYSCREEN"; break;
			}
			return sRet;
		}

		private void WriteWorksWithLines() {
			if (WorksWithListLines.Count > 0) {
				WriteLine("-- WorksWithList for zobject zcommands --");
				foreach (string str in WorksWithListLines) {
					WriteLine(str);
				}
				WriteLine("");
			}

		}
		private void WriteHeader() {
			WriteLine("require \"Wherigo\"");
			WriteLine("ZonePoint = Wherigo.ZonePoint");
			WriteLine("Distance = Wherigo.Distance");
			WriteLine("Player = Wherigo.Player");
			WriteLine("");
			WriteLine("-- #Author Directives Go Here# --");
			if (CartridgeData.Instance.AuthorDirectives != null && CartridgeData.Instance.AuthorDirectives.Length > 0) {
				WriteLine(CartridgeData.Instance.AuthorDirectives);
			}
			WriteLine("-- #End Author Directives# --");
			WriteLine("");
			string cartName = "cart" + GetLuaName(cartridge.Name);
			WriteLine(cartName + " = Wherigo.ZCartridge()");
			WriteLine("");
			WriteLine("-- MessageBox Callback Functions Table used by the Builder --");
			WriteLine(cartName + ".MsgBoxCBFuncs = {}");
			MsgBoxCBFuncsLabel = cartName + ".MsgBoxCBFuncs";
			WriteLine("");
		}
		private void WriteCartridge() {
			string luaname = "cart" + GetLuaName(cartridge.Name);
			WriteLine("-- Cartridge Info --");
			WriteZObjectAttributes(luaname, cartridge);
			WriteLine(luaname + ".Activity=\"" + cartridge.Activity + "\"");
			WriteLine(luaname + ".StartingLocationDescription=[[" + GetLuaEncodedString(cartridge.StartingLocationDescription) + "]]");

			if (cartridge.StartingLocation.Latitude == Jalletra.Wherigo.ZonesEngine.ZonesEngineDll.INVALID_ZONEPOINT.Latitude
						&& cartridge.StartingLocation.Longitude == Jalletra.Wherigo.ZonesEngine.ZonesEngineDll.INVALID_ZONEPOINT.Longitude
						&& cartridge.StartingLocation.Altitude == Jalletra.Wherigo.ZonesEngine.ZonesEngineDll.INVALID_ZONEPOINT.Altitude) {
				WriteLine(luaname + ".StartingLocation = Wherigo.INVALID_ZONEPOINT");
			} else {
				WriteLine(luaname + ".StartingLocation = ZonePoint(" + Utils.FormatLat(cartridge.StartingLocation.Latitude.ToString()) + "," + Utils.FormatLon(cartridge.StartingLocation.Longitude.ToString()) + "," + cartridge.StartingLocation.Altitude + ")");
			}
			WriteLine(luaname + ".Version=\"" + cartridge.Version + "\"");
			WriteLine(luaname + ".Company=\"" + cartridge.Company + "\"");
			WriteLine(luaname + ".Author=\"" + cartridge.Author + "\"");
			WriteLine(luaname + ".BuilderVersion=\"" + cartridge.BuilderVersion + "\"");
			WriteLine(luaname + ".CreateDate=\"" + Utils.FormatDate(cartridge.CreateDate.ToString()) + "\"");
			WriteLine(luaname + ".PublishDate=\"" + Utils.FormatDate(cartridge.PublishDate.ToString()) + "\"");
			WriteLine(luaname + ".UpdateDate=\"" + Utils.FormatDate(cartridge.UpdateDate.ToString()) + "\"");
			WriteLine(luaname + ".LastPlayedDate=\"" + Utils.FormatDate(cartridge.LastPlayedDate.ToString()) + "\"");
			WriteLine(luaname + ".TargetDevice=\"" + cartridge.TargetDevice + "\"");
			WriteLine(luaname + ".TargetDeviceVersion=\"" + Utils.FormatNumber(cartridge.TargetDeviceVersion.ToString()) + "\"");
			WriteLine(luaname + ".StateId=\"" + cartridge.StateId + "\"");
			WriteLine(luaname + ".CountryId=\"" + cartridge.CountryId + "\"");
			WriteLine(luaname + ".Complete=" + cartridge.Complete.ToString().ToLower());
			WriteLine(luaname + ".UseLogging=" + cartridge.UseLogging.ToString().ToLower());
			if (cartridge.IntroData != null)
				WriteIntroCreditData(cartridge.IntroData, "introObj", luaname);
			if (cartridge.CreditData != null)
				WriteIntroCreditData(cartridge.CreditData, "creditObj", luaname);

			WriteMedia(luaname, cartridge.MediaId, cartridge.IconId);
			WriteLine("");
		}
		private void WriteIntroCreditData(IntroCreditData icd, string prefix, string luaname) {
			WriteLine(luaname + "." + prefix + "Id=\"" + icd.objId + "\"");
			WriteLine(luaname + "." + prefix + "Content=[[" + GetLuaEncodedString(icd.objContent) + "]]");
			WriteLine(luaname + "." + prefix + "Name=\"" + GetLuaName(icd.objName) + "\"");
			WriteLine(luaname + "." + prefix + "Description=[[" + GetLuaEncodedString(icd.objDescription) + "]]");
			if (icd.objMediaId != Guid.Empty) {
				ZonesFramework.ZMedia zmedia = cartridge.Media[icd.objMediaId];
				WriteLine(luaname + "." + prefix + "Media=zmedia" + GetLuaName(zmedia.Name));
			}
		}
		private void WriteMedia(string luaname, Guid mediaId, Guid iconId) {
			if (mediaId != Guid.Empty) {
				ZonesFramework.ZMedia zmedia = cartridge.Media[mediaId];
				WriteLine(luaname + ".Media=zmedia" + GetLuaName(zmedia.Name));
			}
			if (iconId != Guid.Empty) {
				ZonesFramework.ZMedia zmedia = cartridge.Media[iconId];
				WriteLine(luaname + ".Icon=zmedia" + GetLuaName(zmedia.Name));
			}
		}
		private void WriteZones() {
			WriteLine("-- Zones --");
			string luaname = "";
			string pointString;
			foreach (Zone z in cartridge.Zones) {
				luaname = "zone" + GetLuaName(z.Name);
				WriteLine(luaname + " = Wherigo.Zone(cart" + GetLuaName(cartridge.Name) + ")");
				WriteZObjectAttributes(luaname, z);
				WriteLine(luaname + ".DistanceRange = Distance(" + Utils.FormatNumber(z.DistanceRange.ToString()) + ", \"" + z.DistanceRangeUom.ToString().ToLower() + "\")");
				WriteLine(luaname + ".ShowObjects=\"" + z.ShowContainedObjects + "\"");
				WriteLine(luaname + ".ProximityRange = Distance(" + Utils.FormatNumber(z.OnProximityRange.ToString()) + ", \"" + z.OnProximityRangeUom.ToString().ToLower() + "\")");
				WriteLine(luaname + ".AllowSetPositionTo=" + z.SetPositionTo.ToString().ToLower());
				WriteLine(luaname + ".Active=" + z.Active.ToString().ToLower());
				pointString = luaname + ".Points = {\r\n";
				foreach (ZonePoint p in z.ZonePointCollection) {
					pointString = pointString + "  ZonePoint(" + Utils.FormatLat(p.Latitude.ToString()) + "," + Utils.FormatLon(p.Longitude.ToString()) + "," + Utils.FormatNumber(p.Altitude.ToString()) + "),\r\n";
				}
				//	Remove last trailing , from points
				pointString = pointString.Remove(pointString.Length - 3, 3);
				pointString = pointString + "\r\n}";
				WriteLine(pointString);
				WriteLine(luaname + ".OriginalPoint = ZonePoint(" + Utils.FormatLat(z.OriginalPoint.Latitude.ToString()) + "," + Utils.FormatLon(z.OriginalPoint.Longitude.ToString()) + "," + Utils.FormatNumber(z.OriginalPoint.Altitude.ToString()) + ")");
				WriteLine(luaname + ".DistanceRangeUOM = \"" + z.DistanceRangeUom + "\"");
				WriteLine(luaname + ".ProximityRangeUOM = \"" + z.OnProximityRangeUom + "\"");
				WriteLine(luaname + ".OutOfRangeName = \"" + z.OutOfRangeName + "\"");
				WriteLine(luaname + ".InRangeName = \"" + z.InRangeName + "\"");
				WriteMedia(luaname, z.MediaId, z.IconId);
				WriteCommands(luaname, z);
				WriteLine("");
			}
			if (cartridge.Zones.Count == 0)
				WriteLine("");
		}
		private void WriteItems() {
			WriteLine("-- Items --");
			string luaname = "";
			string strContainer = "";
			foreach (Item item in cartridge.Items) {
				luaname = "zitem" + GetLuaName(item.Name);
				strContainer = GetContainer(luaname, item);
				string line = luaname + " = Wherigo.ZItem";
				if (strContainer.Length == 0)
					line += "(cart" + GetLuaName(cartridge.Name) + ")";
				else
					line = line + "{Cartridge=cart" + GetLuaName(cartridge.Name) + ", Container=" + strContainer + "}";
				WriteLine(line);

				WriteZObjectAttributes(luaname, item);
				WriteLocation(luaname, item.ObjectLocation);
				WriteMedia(luaname, item.MediaId, item.IconId);
				WriteLine(luaname + ".Locked = " + item.Locked.ToString().ToLower());
				WriteLine(luaname + ".Opened = " + item.Opened.ToString().ToLower());
				WriteCommands(luaname, item);
				WriteLine("");
			}
			if (cartridge.Items.Count == 0)
				WriteLine("");
		}
		private void WriteCharacters() {
			WriteLine("-- Characters --");
			string luaname = "";
			string strContainer = "";
			foreach (Character character in cartridge.Characters) {
				luaname = "zcharacter" + GetLuaName(character.Name);
				strContainer = GetContainer(luaname, character);
				string line = (luaname + " = Wherigo.ZCharacter");
				if (strContainer.Length == 0)
					line += "(cart" + GetLuaName(cartridge.Name) + ")";
				else
					line = line + "{Cartridge=cart" + GetLuaName(cartridge.Name) + ", Container=" + strContainer + "}";
				WriteLine(line);
				WriteZObjectAttributes(luaname, character);
				WriteMedia(luaname, character.MediaId, character.IconId);
				WriteLine(luaname + ".Gender=\"" + character.Gender + "\"");
				WriteLine(luaname + ".Type=\"" + character.Type + "\"");
				WriteLocation(luaname, character.ObjectLocation);
				WriteCommands(luaname, character);
				WriteLine("");
			}
			if (cartridge.Characters.Count == 0)
				WriteLine("");
		}
		private void WriteTasks() {
			WriteLine("-- Tasks --");
			string luaname = "";
			bool active = false;
			bool complete = false;
			foreach (Task task in cartridge.Tasks) {
				luaname = "ztask" + GetLuaName(task.Name);
				WriteLine(luaname + " = Wherigo.ZTask(cart" + GetLuaName(cartridge.Name) + ")");
				WriteZObjectAttributes(luaname, task);
				WriteMedia(luaname, task.MediaId, task.IconId);
				active = task.Active;
				complete = task.Complete;
				WriteLine(luaname + ".Active=" + active.ToString().ToLower());
				WriteLine(luaname + ".Complete=" + complete.ToString().ToLower());
				WriteLine(luaname + ".CorrectState = \"" + task.CorrectState + "\"");
				WriteLine("");
			}
			if (cartridge.Tasks.Count == 0)
				WriteLine("");
		}
		private void WriteTimers() {
			WriteLine("-- ZTimers --");
			string luaname = "";
			double durationSeconds = 0;
			double intervalSeconds = 0;
			foreach (ZTimer t in cartridge.Timers) {
				luaname = "ztimer" + GetLuaName(t.Name);
				WriteLine(luaname + " = Wherigo.ZTimer(cart" + GetLuaName(cartridge.Name) + ")");
				WriteZObjectAttributes(luaname, t);
				durationSeconds = t.Duration * .001;
				intervalSeconds = t.Interval * .001;
				if (t.TimerType == TimerTypes.Interval)
					durationSeconds = intervalSeconds;
				WriteLine(luaname + ".Duration=" + Utils.FormatNumber(durationSeconds.ToString()));
				WriteLine(luaname + ".Type=\"" + t.TimerType + "\"");
				WriteLine("");
			}
			if (cartridge.Timers.Count == 0)
				WriteLine("");
		}
		private void WriteInputs() {
			WriteLine("-- Inputs --");
			string luaname = "";
			string choices = "";
			foreach (ZonesFramework.ZInput input in cartridge.ZInputs) {
				luaname = "zinput" + GetLuaName(input.Name);
				WriteLine(luaname + " = Wherigo.ZInput(cart" + GetLuaName(cartridge.Name) + ")");
				WriteZObjectAttributes(luaname, input);
				choices = "";
				//	write out choices, inputvariableid, inputtype, text
				if (input.Choices.Count > 0) {
					foreach (string s in input.Choices) {
						choices = choices + "\"" + s + "\", ";
					}
					choices = choices.Remove(choices.Length - 2, 2);
					WriteLine(luaname + ".Choices = {" + GetLuaString(choices) + "}");
				}
				WriteLine(luaname + ".InputType=\"" + input.InputType + "\"");
				WriteLine(luaname + ".InputVariableId=\"" + input.InputVariableId + "\"");
				WriteLine(luaname + ".Text=[[" + GetLuaEncodedString(input.Text) + "]]");
				WriteMedia(luaname, input.MediaId, input.IconId);
				WriteLine("");
			}
			if (cartridge.ZInputs.Count == 0)
				WriteLine("");
		}
		private void WriteVariables() {
			WriteLine("-- Cartridge Variables --");
			string zvar = "";
			string varbytable = "";
			string tempval = "";
			foreach (ZonesFramework.ZVariable zv in cartridge.Variables) {
				zvar = GetLuaName(zv.Name) + " = ";
				tempval = zv.Data.ToString();
				if (tempval.ToLower() == "true" || tempval.ToLower() == "false") {
					tempval = tempval.ToLower();
				}
				if (zv.Type == VariableTypes.String) {
					zvar = zvar + "\"" + tempval + "\"";
				} else {
					zvar += tempval;
				}
				WriteLine(zvar);
				varbytable = varbytable + zvar + ", ";
			}
			if (varbytable.Length > 0) {
				varbytable = varbytable.Remove(varbytable.Length - 2, 2);
				WriteLine("cart" + GetLuaName(cartridge.Name) + ".ZVariables = {" + varbytable + "}");
				WriteLine("");
			}

			//	now write out variables for the builder to read so it does not crash
			WriteLine("-- Builder Variables (to be read by the builder only) --");
			{
				string buildervarprefix = "";
				WriteLine("buildervar = {}");
				foreach (ZonesFramework.ZVariable zvt in cartridge.Variables) {
					buildervarprefix = "buildervar";
					WriteLine(buildervarprefix + "." + GetLuaName(zvt.Name) + " = {}");
					WriteLine(buildervarprefix + "." + GetLuaName(zvt.Name) + ".Id =\"" + zvt.Id + "\"");
					WriteLine(buildervarprefix + "." + GetLuaName(zvt.Name) + ".Name = \"" + zvt.Name + "\"");
					WriteLine(buildervarprefix + "." + GetLuaName(zvt.Name) + ".Type = \"" + zvt.Type + "\"");
					WriteLine(buildervarprefix + "." + GetLuaName(zvt.Name) + ".Data=[[" + zvt.Data + "]]");
					WriteLine(buildervarprefix + "." + GetLuaName(zvt.Name) + ".Description=[[" + GetLuaEncodedString(zvt.Description) + "]]");
					WriteLine("");
				}
				if (cartridge.Variables.Count > 0)
					WriteLine("");
			}
		}
		private void WriteZObjectAttributes(string zObjectName, ZObject zObject) {
			WriteLine(zObjectName + ".Id=\"" + zObject.Id + "\"");
			WriteLine(zObjectName + ".Name=\"" + zObject.Name + "\"");
			WriteLine(zObjectName + ".Description=" + GetLongString(zObject.Description));
			WriteLine(zObjectName + ".Visible=" + zObject.Visible.ToString().ToLower());

			if (zObject is ZMedia) {
				if (zObject.AltText == null) {
					WriteLine(zObjectName + ".AltText=\"\"");
				} else if (zObject.AltText == "") {
					WriteLine(zObjectName + ".AltText=\"\"");
				} else {
					WriteLine(zObjectName + ".AltText=\"" + zObject.AltText + "\"");
				}
			}
		}
		private void WriteLocation(string luaname, ZonePoint ObjectLocation) {
			if (ObjectLocation.InvalidZonePoint) {
				WriteLine(luaname + ".ObjectLocation = Wherigo.INVALID_ZONEPOINT");
				return;
			}

			double lat = ObjectLocation.Latitude;
			double lon = ObjectLocation.Longitude;
			double alt = ObjectLocation.Altitude;
			WriteLine(luaname + ".ObjectLocation = ZonePoint(" + Utils.FormatLat(lat.ToString()) + "," + Utils.FormatLon(lon.ToString()) + "," + Utils.FormatNumber(alt.ToString()) + ")");
		}
		private void WriteMedia() {
			string mediaName = "";
			foreach (ZMedia media in cartridge.Media) {
				mediaName = "zmedia" + GetLuaName(media.Name);
				WriteLine(mediaName + " = Wherigo.ZMedia(cart" + GetLuaName(cartridge.Name) + ")");
				WriteLine(mediaName + ".Name=\"" + media.Name + "\"");
				WriteLine(mediaName + ".Description=" + GetLongString(media.Description));
				WriteLine(mediaName + ".AltText=\"" + GetLuaEncodedString(media.AltText) + "\"");
				WriteLine(mediaName + ".Id=\"" + media.Id + "\"");
				WriteLine(mediaName + ".Resources = {");
				string directives = "";
				foreach (ZMediaObject zmo in media.ZMediaObjects) {
					directives = "";
					if (zmo.Directives.Count > 0)
						directives = "\"";
					foreach (MediaDirectives t in zmo.Directives) {
						directives = directives + t + ",";
					}
					if (directives.Length > 0)
						directives = directives + "\"";
					WriteLine("{ Type = \"" + zmo.MediaType + "\", Filename = \"" + zmo.Filename + "\", Directives = {" + directives + "},},");
				}
				WriteLine("}");
			}
		}
		private string GetContainer(string luaname, ZObject zo) {
			string retval = "";
			bool found = false;
			foreach (Zone z in cartridge.Zones) {
				if (z.Inventory.Contains(zo.Id)) {
					retval = "zone" + GetLuaName(z.Name);
					found = true;
					break;
				}
			}
			if (!found) {
				foreach (Item i in cartridge.Items) {
					if (i.Inventory.Contains(zo.Id)) {
						retval = "zitem" + GetLuaName(i.Name);
						found = true;
						break;
					}
				}
			}
			if (!found) {
				foreach (Character c in cartridge.Characters) {
					if (c.Inventory.Contains(zo.Id)) {
						retval = "zcharacter" + GetLuaName(c.Name);
						break;
					}
				}
			}
			return retval;
		}
		private void WriteCommands(string luaname, ZObject zo) {
			string zcommands = luaname + ".Commands = {\r\n";
			ArrayList zCommandArray = new ArrayList();

			if (zo is ZonesFramework.Item) {
				zCommandArray = ((ZonesFramework.Item)(zo)).ZCommands;
			} else if (zo is ZonesFramework.Character) {
				zCommandArray = ((ZonesFramework.Character)(zo)).ZCommands;
			} else if (zo is ZonesFramework.Zone) {
				zCommandArray = ((ZonesFramework.Zone)(zo)).ZCommands;
			}

			bool cmdWith = false;
			bool enabled = false;
			int ind = 0;

			if (zCommandArray.Count == 0) {
				return;
			}

			foreach (ZonesFramework.ZCommand cmd in zCommandArray) {
				enabled = cmd.Enabled;
				cmdWith = cmd.CmdWith;
				if (cmd.Text.ToLower() == "give") cmdWith = true;
				string workswithlist = "WorksWithList={";
				if (!cmd.WorksWithAll) {
					foreach (System.Guid id in cmd.WorksWithList) {
						ZonesFramework.ZObject zObj = CartridgeData.Instance.Cartridge.LookupZObject(id);
						workswithlist += GetLuaTypeFromZObject(zObj) + GetLuaName(zObj.Name) + ", ";
					}
					workswithlist = workswithlist + "}";
				} else {
					workswithlist = "";
				}
				if (workswithlist.Length > 0) {
					//	store this for later to write after all variables have been defined
					string pp = TranslateToLuaName(zo) + GetLuaName(zo.Name) + ".Commands." + GetLuaName(cmd.Text);
					WorksWithListLines.Add(pp + "." + workswithlist);
				}
				string custom = "";
				if (cmd.EmptyTargetListText != null && cmd.EmptyTargetListText != "") custom = ", EmptyTargetListText=\"" + cmd.EmptyTargetListText + "\"";
				zcommands = zcommands + "  " + GetLuaName(cmd.Text) + " = Wherigo.ZCommand{" + "Text=\"" + cmd.Text + "\"" + ", CmdWith=" + cmdWith.ToString().ToLower() + ", Enabled=" + enabled.ToString().ToLower() + custom + "}";
				if (ind < zCommandArray.Count) {
					zcommands += ",\r\n";
				}
				++ind;
			}
			zcommands = zcommands + "}";
			WriteLine(zcommands);

			foreach (ZonesFramework.ZCommand cmd in zCommandArray) {
				//	see if user defined command
				if (cmd.Custom) {
					WriteLine(luaname + ".Commands." + GetLuaName(cmd.Text) + ".Custom = true");
					WriteLine(luaname + ".Commands." + GetLuaName(cmd.Text) + ".Id=\"" + cmd.Id + "\"");
					WriteLine(luaname + ".Commands." + GetLuaName(cmd.Text) + ".WorksWithAll = " + cmd.WorksWithAll.ToString().ToLower());
					if (!cmd.WorksWithAll) {
						string ids = "";
						foreach (System.Guid id in cmd.WorksWithList) {
							ZonesFramework.ZObject zObj = CartridgeData.Instance.Cartridge.LookupZObject(id);
							ids = ids + "\"" + zObj.Id + "\", ";
						}
						WriteLine(luaname + ".Commands." + GetLuaName(cmd.Text) + ".WorksWithListIds = {" + ids + "}");
					}
				}
			}
		}
		static string GetLuaTypeFromZObject(ZonesFramework.ZObject z) {
			string retval = "";
			switch (z.GetType().Name.ToLower()) {
				case "cartridge": return "zcartridge";
				case "zone": return "zone";
				case "character": return "zcharacter";
				case "item": return "zitem";
				case "task": return "ztask";
				case "media":
				case "zmedia": return "zmedia";
				case "input":
				case "zinput": return "zinput";
				case "timer":
				case "ztimer": return "ztimer";
				case "variable":
				case "zvariable": return "zvariable";
				default: break;
			}
			return retval;
		}
		private void WriteMsgBoxCallbacks() {
			WriteLine("-- Builder Generated Function Callbacks --");
			WriteLine("-- #begincallbacks# --");
			int lastUsed = 0;
			foreach (CartridgeData.CallBackData cbd in CartridgeData.Instance.CallBackList) {
				WriteLine(cbd.script);
			}
			lastUsed = CartridgeData.Instance.CallBackList.Count;
			if (CartridgeData.Instance.ZMessageBoxList.Count > 0) {
				string callbackLuaName = "";
				int p1 = 0;
				foreach (ZonesFramework.ZMessageBox zmb in CartridgeData.Instance.ZMessageBoxList) {
					callbackLuaName = MsgBoxCBFuncsLabel + "." + zmb.Name.Trim() + " = function(action)";
					WriteLine(callbackLuaName);
					p1 = zmb.LuaScript.IndexOf("\r\n");
					WriteLine(zmb.LuaScript.Substring(p1 + 2));
					++lastUsed;
				}
			}
			WriteLine("-- #endcallbacks# --");
			WriteLine("-- #CBLASTUSED=" + lastUsed.ToString() + "# --");
			WriteLine("-- End Builder Generated Function Callbacks --");
			WriteLine("");
		}
		public static string GetLuaName(string name) {
			if (name == null) return "";
			string retval = GetLuaString(name);
			retval = retval.Replace(" ", "");
			retval = retval.Replace("-", "");
			retval = retval.Replace("'", "");
			retval = retval.Replace("!", "");
			retval = retval.Replace(".", "");
			retval = retval.Replace(":", "");
			retval = retval.Replace("(", "");
			retval = retval.Replace(")", "");
			retval = retval.Replace(",", "");
			retval = retval.Replace("+", "");
			retval = retval.Replace("*", "");
			retval = retval.Replace("/", "");
			retval = retval.Replace("%", "");
			retval = retval.Replace("^", "");
			retval = retval.Replace("#", "");
			retval = retval.Replace("==", "");
			retval = retval.Replace("~=", "");
			retval = retval.Replace("<=", "");
			retval = retval.Replace(">=", "");
			retval = retval.Replace("<", "");
			retval = retval.Replace(">", "");
			retval = retval.Replace("=", "");
			retval = retval.Replace("{", "");
			retval = retval.Replace("}", "");
			retval = retval.Replace("[", "");
			retval = retval.Replace("]", "");
			retval = retval.Replace(";", "");
			retval = retval.Replace("..", "");
			retval = retval.Replace("...", "");
			retval = retval.Replace("?", "");
			retval = retval.Replace("&", "");
			retval = retval.Replace("~", "");
			retval = retval.Replace("@", "");
			retval = retval.Replace("|", "");
			retval = retval.Replace("\\", "");
			retval = retval.Replace("\"", "");
			retval = retval.Replace("`", "");
			retval = retval.Replace("$", "");
			return retval;
		}
		public static string GetLuaString(string s) {
			if (s == null) return null;
			string str = s;
			string[] chars = new string[str.Length];
			for (int i = 0; i < str.Length; i++) {
				if (str[i] > 0x7F) chars[i] = " "; else chars[i] = Convert.ToString(str[i]);
			}
			string retstring = "";
			for (int n = 0; n < chars.Length; n++)
				retstring = retstring + chars[n];
			return retstring;
		}
		/// <summary>
		/// s between the Lua long brackets of the lowest level that s does not close: "[[walk]]",
		/// or "[=[[Wizard Created Zone]]=]" for a text that ends in ']'.
		/// </summary>
		public static string GetLongString(string s) {
			string level = "";
			while ((s + "]").Contains("]" + level + "]"))
				level += "=";
			return "[" + level + "[" + s + "]" + level + "]";
		}
		public static bool IsValidLuaString(string s) {
			if (s == null) return true;
			string str = s;
			bool retVal = true;
			for (int i = 0; i < str.Length; i++) {
				if (str[i] > 0x7F) {
					retVal = false;
					break;
				}
			}
			return retVal;
		}
		private void WriteLine(string data) {
			sw.WriteLine(data);
		}
		public static string TranslateToLuaName(ZonesFramework.IZObject zo) {
			return TranslateToLuaName(zo.GetType().Name);
		}
		public static string TranslateToLuaName(string name) {
			string sRet = "";
			switch (name.ToLower()) {
				case "cartridge": sRet = "cart"; break;
				case "zone": sRet = "zone"; break;
				case "item": sRet = "zitem"; break;
				case "character": sRet = "zcharacter"; break;
				case "task": sRet = "ztask"; break;
				case "variable":
				case "systemvariable":
					sRet = "zvariable"; break;
				case "zinput": sRet = "zinput"; break;
				case "media":
				case "zmedia":
					sRet = "zmedia"; break;
				case "ztimer": sRet = "ztimer"; break;
			}
			return sRet;
		}
		private void WriteEventsConditionsActions() {
			WriteLine("--");
			WriteLine("-- Events/Conditions/Actions --");
			WriteLine("--");
			WriteLine("");
			ArrayList eventXML = new ArrayList();
			foreach (DictionaryEntry de in cartridge.ZObjectTable) {
				ZonesFramework.ZObject zo = (ZonesFramework.ZObject)de.Value;
				ArrayList al = new ArrayList();
				foreach (ZonesFramework.Condition c in zo.Conditions)
					al.Add(c);
				foreach (ZonesFramework.Condition condition in al) {
					if (condition.LuaScript != null && condition.LuaScript.Length > 0) {
						string s = "";
						if (condition.LuaScript.StartsWith("\r\n"))
							condition.LuaScript = condition.LuaScript.Substring(2);
						if (condition.LuaScript.StartsWith("\n"))
							condition.LuaScript = condition.LuaScript.Substring(1);
						if (condition.LuaScript.StartsWith("\r"))
							condition.LuaScript = condition.LuaScript.Substring(1);

						int p = condition.LuaScript.IndexOf(")");
						s = condition.LuaScript.Substring(0, p + 1);
						s = s.Replace("\r\n", "");
						s = s.Replace("\n", "");
						s = s.Replace("\r", "");
						if (!s.EndsWith(")")) {
							WriteLine("-- BUILDERERROR --");
							WriteLine("-- " + CheckCartNameChange(s) + " --");
							if (condition.LuaScript.StartsWith("\r\n"))
								condition.LuaScript = condition.LuaScript.Substring(2);
							condition.LuaScript = LuaOutput.StripCRLF(condition.LuaScript);
							WriteLine(condition.LuaScript);
							WriteLine("-- ENDBUILDERERROR --");
							WriteLine("");
						} else {
							WriteLine("-- #" + CheckCartNameChange(s) + "# --");
							if (condition.LuaScript.StartsWith("\r\n"))
								condition.LuaScript = condition.LuaScript.Substring(2);
							condition.LuaScript = LuaOutput.StripCRLF(condition.LuaScript);
							condition.LuaScript = CheckCartNameChange(condition.LuaScript);
							WriteLine(condition.LuaScript);
							WriteLine("-- #endfunction --");
							WriteLine("");
						}
					}
				}
			}
		}
		private string CheckCartNameChange(string script) {
			Regex cartPattern = new Regex(@"cart[a-zA-Z0-9]+", RegexOptions.Compiled
			| RegexOptions.CultureInvariant
			| RegexOptions.IgnoreCase
			| RegexOptions.IgnorePatternWhitespace);
			string cname = "cart" + GetLuaName(cartridge.Name);
			string foundcname = "";
			MatchCollection cartMatches = cartPattern.Matches(script);
			if (cartMatches.Count > 0) foundcname = cartMatches[0].Value;
			string retval = "";
			if (foundcname.Length > 0) {
				if (foundcname != cname) {
					retval = script.Replace(foundcname, cname);
				} else {
					retval = script;
				}
			} else {
				retval = script;
			}
			return retval;
		}

		public static string StripCRLF(string p) {
			// remove trailing crlf
			string retval = p;
			while (retval.EndsWith("\r\n")) {
				int q = retval.LastIndexOf("\r\n");
				if (q != -1) retval = retval.Substring(0, q);
			}
			return retval;
		}
		public static string StripEndingCRLF(string p) {
			// remove trailing crlf
			string retval = p;
			bool done = false;
			while (!done) {
				if (retval.EndsWith("\r") || retval.EndsWith("\n")) {
					retval = retval.Substring(0, retval.Length - 1);
				} else {
					done = true;
				}
			}
			return retval;
		}

		private string GetFunctionName(ZonesFramework.Condition con) {
			string retstring = "";

			//	if with is in there it gets ,target as parm
			string name = TranslateToLuaName(con.Target.GetType().Name);
			string functionName = con.Name;    //	OnSomething:( name )
			string parm = "";
			if (functionName.ToLower().Contains("with")) parm = "target";
			//	timer.OnExpire is written as OnTick
			if (con.Target is ZonesFramework.ZTimer && functionName.ToLower() == "onexpire") functionName = "OnTick";
			if (functionName.ToLower().Contains("give")) parm = "target";
			if (functionName.ToLower().Contains("input")) parm = "input";
			if (!functionName.ToLower().StartsWith("on")) functionName = "On" + functionName;
			retstring = "-- #function=" + name + GetLuaName(con.Target.Name) + ":" + functionName + "(" + parm + ")# --";
			retstring = retstring + "\r\nfunction " + name + GetLuaName(con.Target.Name) + ":" + functionName + "(" + parm + ")";
			return retstring;
		}
		private string GetFunctionName(wigEvent wigevent) {
			string retstring = "";

			string functionName = GetLuaName(wigevent.Name);    //	OnSomething:( name )
			string parm = "";
			//	find out if this is an item or character with ZCommands so we can put "target"
			if (wigevent.ObjectName != null) {
				if (wigevent.ObjectName.StartsWith("zitem") || wigevent.ObjectName.StartsWith("zcharacter")) {
					if (wigevent.ObjectName.StartsWith("zitem")) {
						foreach (ZonesFramework.Item item in CartridgeData.Instance.Cartridge.Items) {
							string itemname = "zitem" + GetLuaName(item.Name);
							if (itemname == wigevent.ObjectName) {
								foreach (ZCommand zco in item.ZCommands) {
									if ("On" + GetLuaName(zco.Text) == functionName) {
										if (zco.CmdWith) {
											parm = "target";
											break;
										}
									}
								}
								break;
							}
						}
					} else if (wigevent.ObjectName.StartsWith("zcharacter")) {
						foreach (ZonesFramework.Character c in CartridgeData.Instance.Cartridge.Characters) {
							string itemname = "zcharacter" + GetLuaName(c.Name);
							if (itemname == wigevent.ObjectName) {
								foreach (ZCommand zco in c.ZCommands) {
									if ("On" + GetLuaName(zco.Text) == functionName) {
										if (zco.CmdWith) {
											parm = "target";
											break;
										}
									}
								}
								break;
							}
						}
					}
				}
				if (wigevent.ObjectName.StartsWith("zinput")) {
					parm = "input";
				}
			}
			if (!functionName.ToLower().StartsWith("on")) functionName = "On" + functionName;
			retstring = "\r\nfunction " + wigevent.ObjectName + ":" + functionName + "(" + parm + ")";
			return retstring;
		}

		private string GetLuaIfStatement(ZonesFramework.Evaluate ev, ZonesFramework.Condition c) {
			bool specialcase = false;
			string cond = "";
			switch (ev.Keyword.ToLower()) {
				case "has":
				case "nothas":
				case "contains":
				case "notcontains":
					specialcase = true;
					cond = GetContains(ev);
					break;
				case "inzone":
				case "notinzone":
					specialcase = true;
					cond = GetZoneContains(ev);
					break;
				case "inproximity":
				case "indistance":
					specialcase = true;
					cond = ":ZoneState";
					break;
				case "use":
				case "giveobject":
				case "useobject":
				case "giveobjectto":
				case "takeobject":
				case "useobjectwith":
					specialcase = true;
					cond = GetUIAction(ev, c);
					break;
				case "compare":
					cond = GetCompare(ev);
					specialcase = true;
					break;
				default:
					break;
			}
			if (!specialcase) {
				if (ev.Keyword.ToLower().Contains("with")) {
					cond = GetUIAction(ev, c);
				}
			}
			return ev.ParentJoinOperand + " (" + cond + ") ";
		}
		private string GetContains(ZonesFramework.Evaluate ev) {
			string rs = "";
			string notoperand = "";
			string mydev = "";
			string sid = "";
			if (ev.Keyword.ToLower().Contains("not")) notoperand = "not";
			if (ev.Source.ToString().ToLower() == "player") {
				mydev = "Player";
			} else {
				ZonesFramework.ZObject zs = cartridge.LookupZObject(new System.Guid(ev.Source.ToString()));
				mydev = TranslateToLuaName(zs) + GetLuaName(zs.Name);
			}
			ZonesFramework.ZObject p = cartridge.LookupZObject(new System.Guid(ev.Parameter.ToString()));
			sid = TranslateToLuaName(p) + GetLuaName(p.Name);
			if (notoperand.Length > 0) rs = notoperand + " ";
			rs = rs + mydev + ":Contains(" + sid + ")";
			return rs;
		}
		private string GetZoneContains(ZonesFramework.Evaluate ev) {
			string rs = "";
			string notoperand = "";
			string mydev = "";
			string target = "";
			if (ev.Keyword.ToLower().Contains("not")) notoperand = "not";
			if (ev.Source.ToString().ToLower() == "player") {
				target = "Player";
			} else {
				ZonesFramework.ZObject tar = cartridge.LookupZObject(new System.Guid(ev.Source.ToString()));
				target = TranslateToLuaName(tar) + GetLuaName(tar.Name);
			}
			ZonesFramework.ZObject p = cartridge.LookupZObject(new System.Guid(ev.Parameter.ToString()));
			mydev = TranslateToLuaName(p) + GetLuaName(p.Name);
			if (notoperand.Length > 0) rs = notoperand + " ";
			rs = rs + mydev + ":Contains(" + target + ")";
			return rs;
		}

		private string GetUIAction(ZonesFramework.Evaluate ev, ZonesFramework.Condition c) {
			string ifstring = "";
			string mydev = "";
			string target = "";

			ZonesFramework.ZObject zsource = cartridge.LookupZObject(new System.Guid(ev.Source.ToString()));
			mydev = TranslateToLuaName(zsource) + GetLuaName(zsource.Name);
			try {
				ZonesFramework.ZObject tar = cartridge.LookupZObject(new System.Guid(ev.Parameter.ToString()));
				target = TranslateToLuaName(tar) + GetLuaName(tar.Name);
				//	if they are the same then it's nonsense.
				if (tar.Id == c.Target.Id) target = mydev;
			} catch {
			}
			if (target.Length == 0)
				ifstring = "target == " + mydev;
			else
				ifstring = "target == " + target;
			return ifstring;
		}
		private string GetLuaOperand(string op) {
			string goodop = "";
			switch (op.ToString().ToLower()) {
				case "equal": goodop = "=="; break;
				case "not equal to":
				case "not equal": goodop = "~="; break;
				case "less than": goodop = "<"; break;
				case "greater than": goodop = ">"; break;
				case "less than or equal to": goodop = "<="; break;
				case "greater than or equal to": goodop = ">="; break;
				case "contains": return null;
			}
			return goodop;
		}
		private string GetCompare(ZonesFramework.Evaluate ev) {
			string retval = "";
			string direciton = "";
			string ifOp = "";
			string ifMainObj = "";
			ZonesFramework.ZObject o;
			string wret;	// whether to put " before value
			switch (((ZonesFramework.Enums.Operators)(ev.Op)).ToString().ToLower()) {
				case "equal": direciton = "==";
					break;
				case "notequal":
					direciton = "~=";
					break;
				case "lessthan":
					direciton = "<";
					break;
				case "greaterthan":
					direciton = ">";
					break;
				case "lessthanequalto":
					direciton = "<=";
					break;
				case "greaterthanequalto":
					direciton = ">=";
					break;
				case "contains":
					return null;	//	we handle this seperately
			}
			//	if the source is a number we need to look it up somewhere else, it could be a variable
			o = cartridge.LookupZObject(new System.Guid(ev.Source.ToString()));
			ifMainObj = TranslateToLuaName(o) + GetLuaName(o.Name);
			char[] sep = { '.' };
			string[] words = ev.Parameter.ToString().Split(sep, StringSplitOptions.RemoveEmptyEntries);
			wret = "";
			//	Here is where we check for the compare to-do type = task, taskstatus, complete which we need to translate 
			//	from complete = true  to   taskComplete == true
			if ((o is ZonesFramework.Task) && (words[0].ToLower() == "taskstatus")) {
				words[0] = "Complete";
			}
			//	item also has same issue
			if (o is ZonesFramework.Item) {
				if (((words[0].ToLower() == "status") || (words[0].ToLower() == "state"))) {
					wret = "\"";
					words[1] = words[1].ToLower();
				}
				if ((words[0].ToLower() == "openstate")) {
					wret = "";
					words[0] = "Open";
					if (words[1].ToLower() == "opened") words[1] = " true"; else words[1] = " false";
				}
			}

			//	to lower any true or false
			for (int i = 0; i < words.Length; i++) {
				if (words[i].ToLower() == "true" || words[i].ToLower() == "false")
					words[i] = words[i].ToLower();
			}
			if (words[0].ToLower() != "data")
				ifOp = ifMainObj + "." + words[0] + " " + direciton + " ";
			else
				ifOp = ifMainObj + " " + direciton + " ";

			if ((o is ZonesFramework.ZVariable) && (((ZonesFramework.ZVariable)(o)).Type == VariableTypes.String)) {
				wret = "\"";
			}
			if (o is ZonesFramework.Task) {
				//	look for complete and change true/false to string to complete
				if (words[1].ToLower() == "complete") words[1] = " true"; else words[1] = " false";
			}
			if (o is ZonesFramework.ZVariable) {
				if (((ZonesFramework.ZVariable)(o)).Type == ZonesFramework.Enums.VariableTypes.String) {
					if (ev.Op == ZonesFramework.Enums.Operators.Equal) {
						ifOp = "NoCaseEquals(" + ifMainObj + ",\"" + GetLuaString(words[1]) + "\")";
					} else if (ev.Op == ZonesFramework.Enums.Operators.NotEqual) {
						ifOp = "not NoCaseEquals(" + ifMainObj + ",\"" + GetLuaString(words[1]) + "\")";
					}
				} else {
					ifOp = ifOp + wret + GetLuaString(words[1]) + wret;
				}
			}
			retval = ifOp;
			return retval;
		}
		private void WriteIfStatements(System.Collections.ArrayList arrIf, ZonesFramework.Condition con) {
			string ifstatement = "";
			if (arrIf.Count > 0) {
				ifstatement = "if (";
				foreach (string iState in arrIf) {
					ifstatement = ifstatement + " " + iState;
				}
				ifstatement = ifstatement + ") then";
				WriteLine("  " + ifstatement);
			}
		}
		private string GetLuaEncodedString(string s) {
			string ret = GetLuaString(s);
			return ret;
		}
	}
}
