/*
 * Shows a modal dialog that lists the scenarios in ScenarioData.Instance.ScenarioList as a tree
 * grouped by topic, optionally keeping only scenarios whose Verb matches a filter. Selecting a
 * scenario copies it into selectedScenario, and BuildRule draws its Sentence as one row of labels
 * and clickable links, with one link per InputData blank. Clicking a link opens a picker chosen by
 * that blank's type. When the picker returns OK, the blank's val, objval and valSet are filled in
 * and the row is rebuilt. The Ok button returns DialogResult.OK only when every blank is set, and
 * selectedScenario is public so it can carry the result.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ZonesFramework;
using ZonesAuthor.conditionbuilder;

namespace ZonesAuthor.scenariobuilder
{
	public class frmScenarioPicker : System.Windows.Forms.Form
	{
		/// <summary>
		/// Null or empty means every scenario is listed. Otherwise it is compared with
		/// Scenario.Verb ignoring case, and it is also shown in lblDoWhen.
		/// </summary>
		private string filter;
		/// <summary>
		/// Null until a scenario node is selected or the three-argument constructor supplies one.
		/// btnOk_Click treats null as not set.
		/// </summary>
		public Scenario	selectedScenario;
		private System.Windows.Forms.TreeView tvList;
		private System.Windows.Forms.Label	lblDoWhen;
		private System.Windows.Forms.Panel	pnlSentence;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button	btnCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Leaves filter null, so Build lists every scenario, and does not call
		/// ScenarioData.ResetInputData.
		/// </summary>
		public frmScenarioPicker()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			Build();
		}

		public frmScenarioPicker(string filter)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.filter	= filter;
			lblDoWhen.Text	= filter;
			// Runs before Build, so the tree is built from the list after ResetInputData.
			ScenarioData.ResetInputData(ScenarioData.Instance.ScenarioList);
			Build();
		}

		public frmScenarioPicker(string filter, Scenario scenario)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.filter	= filter;
			lblDoWhen.Text	= filter;
			ScenarioData.ResetInputData(ScenarioData.Instance.ScenarioList);
			// Bind has to come after the assignment below, because BuildRule reads
			// selectedScenario.Sentence and InputData.
			Build();
			selectedScenario = scenario;
			Bind();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tvList = new System.Windows.Forms.TreeView();
			this.lblDoWhen = new System.Windows.Forms.Label();
			this.pnlSentence = new System.Windows.Forms.Panel();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// tvList
			// 
			this.tvList.ImageIndex = -1;
			this.tvList.Location = new System.Drawing.Point(8, 16);
			this.tvList.Name = "tvList";
			this.tvList.SelectedImageIndex = -1;
			this.tvList.Size = new System.Drawing.Size(376, 448);
			this.tvList.TabIndex = 0;
			this.tvList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvList_AfterSelect);
			// 
			// lblDoWhen
			// 
			this.lblDoWhen.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDoWhen.Location = new System.Drawing.Point(408, 24);
			this.lblDoWhen.Name = "lblDoWhen";
			this.lblDoWhen.Size = new System.Drawing.Size(168, 16);
			this.lblDoWhen.TabIndex = 2;
			// 
			// pnlSentence
			// 
			this.pnlSentence.BackColor = System.Drawing.Color.White;
			this.pnlSentence.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pnlSentence.Location = new System.Drawing.Point(400, 48);
			this.pnlSentence.Name = "pnlSentence";
			this.pnlSentence.Size = new System.Drawing.Size(488, 152);
			this.pnlSentence.TabIndex = 3;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(488, 440);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 4;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(576, 440);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			// 
			// frmScenarioPicker
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(904, 470);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.pnlSentence);
			this.Controls.Add(this.lblDoWhen);
			this.Controls.Add(this.tvList);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmScenarioPicker";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "frmScenarioPicker";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Rebuilds the tree from scratch under one root node. A topic node is attached only when
		/// at least one of its scenarios passes the filter, so topics with no match are left out.
		/// Each Tag holds the ScenarioTopic or Scenario, which lets tvList_AfterSelect tell
		/// scenario leaves apart from other nodes.
		/// </summary>
		private void Build()
		{
			tvList.BeginUpdate();
			tvList.Nodes.Clear();

			TreeNode tnScenario = new TreeNode("Scenarios");
			tvList.Nodes.Add(tnScenario);

			TreeNode tnTopic = null;
			bool build = false;
			foreach(ScenarioTopic topic in ScenarioData.Instance.ScenarioList)
			{
				tnTopic = new TreeNode(topic.Topic);
				tnTopic.Tag = topic;
				build = false;
				foreach(Scenario scenario in topic.Scenarios)
				{
					if(filter != null && filter != "")
					{
						// Both sides are lowered, so a filter of "Drop" matches a Verb of "drop".
						if(scenario.Verb.ToLower() == filter.ToLower())
						{
							TreeNode tnStatement = new TreeNode(scenario.Statement);
							tnStatement.Tag = scenario;
							tnTopic.Nodes.Add(tnStatement);
							build = true;
						}
					}
					else
					{
						TreeNode tnStatement = new TreeNode(scenario.Statement);
						tnStatement.Tag = scenario;
						tnTopic.Nodes.Add(tnStatement);
						build = true;
					}
				}
				if(build == true)
				{
					tnScenario.Nodes.Add(tnTopic);
					build = false;
				}
			}

			tvList.ExpandAll();
			tvList.EndUpdate();
		}

		private void Bind()
		{
			BuildRule();
		}

		/// <summary>
		/// Only scenario leaves react. It builds a fresh Scenario carrying Id, Sentence, Verb,
		/// Keyword and a new ArrayList filled with the tagged scenario's InputData entries, then
		/// redraws the sentence. Statement is not carried over.
		/// </summary>
		private void tvList_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if(e.Node.Tag is Scenario)
			{
				selectedScenario = new Scenario();
				selectedScenario.Id = ((Scenario)e.Node.Tag).Id;
				selectedScenario.InputData = new ArrayList();
				foreach(InputData iData in ((Scenario)e.Node.Tag).InputData)
				{
					selectedScenario.InputData.Add(iData);
				}
				selectedScenario.Sentence = ((Scenario)e.Node.Tag).Sentence;
				selectedScenario.Verb = ((Scenario)e.Node.Tag).Verb;
				selectedScenario.Keyword = ((Scenario)e.Node.Tag).Keyword;
				BuildRule();
			}
		}

		/// <summary>
		/// Turns the sentence into controls by formatting each {n} slot as "#{n}#" and splitting on
		/// '#'. For "When {0} is {1}" with two inputs, the formatted text is "When #{0}# is #{1}#",
		/// which splits into "When ", "{0}", " is ", "{1}" and an empty piece that is skipped. That
		/// gives label, link, label, link.
		/// </summary>
		private void BuildRule()
		{
			//Clears out the current sentence.
			pnlSentence.Controls.Clear();

			//Controls that will be added back to pnlSentence.
			ArrayList controls	= new ArrayList();

			//Used to replace the #-# #-# placeholder in the scenario data.
			object[] data = new object[selectedScenario.InputData.Count];

			//Loop through the scenario data and create a numerical placholder (#-#) in the sentence.
			int i = 0;
			foreach(InputData iData in selectedScenario.InputData)
			{
				data[i] = "#{" + i.ToString() + "}#";
				i++;
			}

			//Get actual unfilled in sentence
			string sentence = String.Format(selectedScenario.Sentence, data);

			//Variables used for positioning the controls in the sentences
			int top = 0;
			// Each control starts where the previous one ended, using its PreferredWidth. top
			// never changes, so the whole sentence sits on one line.
			int left = 0;
			// Index of the next InputData to bind. Links take blanks in the order their
			// placeholders appear in the text, not by the number inside the braces.
			int curr = 0;

			//Loop though the entire sentence with the #-# blank identifiers
			//Break it into string array seperated by #.
			foreach(string s in sentence.Split(Convert.ToChar("#")))
			{
				//If the array element is not empty.
				if(s != "")
				{
					//If the string element does not contain a { then it is not blank
					//and should be added as a label to the controls collection.
					//Else the string element has a { and it is a blank.  And a
					//LinkLabel control is added to controls collection.
					if(s.IndexOf("{") == -1)
					{//label
						Label l = new Label();
						l.AutoSize	= true;
						l.Location	= new Point(left, top);
						l.Text		= s;

						controls.Add(l);
						left += l.PreferredWidth;
					}
					else
					{//link
						LinkLabel ll = new LinkLabel();
						ll.AutoSize	= true;
						ll.Location	= new Point(left, top);
						// Shows the chosen value once one is set, and the blank's name until then.
						if(((InputData)selectedScenario.InputData[curr]).val != null)
						{
							ll.Text		= ((InputData)selectedScenario.InputData[curr]).val;
						}
						else
						{
							ll.Text		= ((InputData)selectedScenario.InputData[curr]).name;
						}

						// The Tag carries the InputData so link_LinkClicked knows which blank to
						// edit.
						ll.Tag		= selectedScenario.InputData[curr];

						ll.LinkClicked += new LinkLabelLinkClickedEventHandler(link_LinkClicked);
						controls.Add(ll);
						left += ll.PreferredWidth;

						curr ++;
					}
				}
			}

			//When all labels or link label controls are added to the controls collection
			//they are added to the pnlSentence control.
			foreach(Object o in controls)
			{
				pnlSentence.Controls.Add((Control)o);
			}
		}

		/// <summary>
		/// Redraws the sentence only when GetData reports that a value was set, so the link shows
		/// the new text.
		/// </summary>
		private void link_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			LinkLabel sndr = (LinkLabel)sender;
			InputData iData = (InputData)sndr.Tag;

			if(GetData(iData))
			{
				BuildRule();
			}
		}

		/// <summary>
		/// Picks a dialog from the blank's type string. It returns true only when that dialog
		/// returned OK and val, objval and valSet were written; otherwise the blank is left
		/// unchanged.
		/// </summary>
		private bool GetData(InputData inputData)
		{
			bool ret = false;

			ArrayList lst = new ArrayList();

			switch(inputData.type)
			{
				case "Action":
				{	
					frmActionPicker picker = new frmActionPicker(inputData.obj);
					if(picker.ShowDialog(this) == DialogResult.OK)
					{
						inputData.val		= picker.SelectedEnum.ToString();
						inputData.objval	= picker.SelectedEnum;
						inputData.valSet	= true;
						ret = true;
					}
				}
				break;
				case "Event":
				{
					frmEventPicker picker = new frmEventPicker(inputData.obj);
					if(picker.ShowDialog(this) == DialogResult.OK)
					{
						inputData.val		= picker.SelectedEnum.ToString();
						inputData.objval	= picker.SelectedEnum;
						inputData.valSet	= true;
						ret = true;
					}
				}
				break;
				case "Property":
				{
					//Get the proper of the first input data item (selected object).
					if(((InputData)(selectedScenario.InputData[0])).val != null)
					{
						if(((InputData)(selectedScenario.InputData[0])).val != "Anything")
						{
							// The picker receives the runtime type name of the chosen object and
							// its ZObject Name.
							frmPropertyPicker picker = new frmPropertyPicker(((InputData)(selectedScenario.InputData[0])).objval.GetType().Name, ((ZObject)((InputData)(selectedScenario.InputData[0])).objval).Name);
							if(picker.ShowDialog(this) == DialogResult.OK)
							{
								inputData.val		= picker.SelectedObject.ToString();
								inputData.objval	= picker.SelectedObject;
								inputData.valSet	= true;
								ret = true;
							}
						}
						else
						{
							MessageBox.Show("Select an Object first.");
						}
					}
					else
					{
						MessageBox.Show("Select an Object first.");
					}
				}
				break;
				case "Value":
				{
					// A Value blank needs blank 1, the property, set first. GetProperty then picks
					// the editor that fits that property's type.
					if(((InputData)(selectedScenario.InputData[1])).val != null)
					{
						ret = GetProperty(inputData);
					}
					else
					{
						MessageBox.Show("Select a Property first.");
					}
				}
				break;
				case "Object":
				{
					//Check to see if the type closes off the possible choices.
					if(inputData.objects.IndexOf(",") > -1)
					{
						//Each of the objects in the comma delimited list.
						foreach(string s in inputData.objects.Split(Convert.ToChar(",")))
						{
							lst.Add(s.Trim());
						}
					}
					else
					{
						lst = Cartridge.GetZObjects();
					}

					frmObjectDialog picker = new frmObjectDialog("Select an Object", lst);
					if(picker.ShowDialog(this) == DialogResult.OK)
					{
						inputData.val		= picker.SelectedObject.Name;
						inputData.objval	= picker.SelectedObject;
						inputData.valSet	= true;
						ret = true;
					}
				}
				break;
				case "Operand":
				{
					frmGetEnum picker = new frmGetEnum(Enum.GetValues(typeof(ZonesFramework.Enums.Operators)), "Pick an Operand");
					if(picker.ShowDialog(this) == DialogResult.OK)
					{
						inputData.val		= picker.SelectedValue.ToString();
						inputData.objval	= picker.SelectedValue;
						inputData.valSet	= true;
						ret = true;
					}
				}
				break;
				case "Message":
				{
					frmMessageBoxBuilder mb = new frmMessageBoxBuilder();
					if(mb.ShowDialog(this) == DialogResult.OK)
					{
						inputData.objval	= mb.actionItem;
						inputData.val		= mb.actionItem.Parameter.ToString();
						inputData.valSet	= true;
						ret = true;
					}
				}
				break;
				case "Input":
				{
					frmGetInputBuilder input = new frmGetInputBuilder();	
					if(input.ShowDialog(this) == DialogResult.OK)
					{
						inputData.objval	= input.zObject;
						inputData.val		= ((ZInput)input.zObject).Name;
						inputData.valSet	= true; 
						ret = true;
					}
				}
				break;
				case "Notify":
				{
					frmGetString notify = new frmGetString("Notify Message");	
					if(notify.ShowDialog(this) == DialogResult.OK)
					{
						inputData.objval	= notify.SelectedText;
						inputData.val		= notify.SelectedText;
						inputData.valSet	= true; 
						ret = true;
					}
				}
				break;
				default:
				{
					//Check to see if the type closes off the possible choices.
					if(inputData.type.IndexOf(",", 0) > -1)
					{
						//Each of the objects in the comma delimited list.
						foreach(string s in inputData.type.Split(Convert.ToChar(",")))
						{
							lst.Add(s.Trim());
						}
					}
					else
					{
						lst.Add(inputData.type);
					}

					frmObjectDialog picker = new frmObjectDialog("Select a " + inputData.name, lst);
					if(picker.ShowDialog(this) == DialogResult.OK)
					{
						inputData.val		= picker.SelectedObject.Name;
						inputData.objval	= picker.SelectedObject;
						inputData.valSet	= true;
						ret = true;
					}
				}
				break;
			}

			return ret;
		}

		/// <summary>
		/// Maps the runtime type name of blank 0's object to a ZonesFramework type and looks up the
		/// property named by blank 1's objval. It then asks for a value by property type: an enum
		/// picker for enums, a string prompt for String, and an integer prompt for Int32. Any other
		/// property type returns false without showing a dialog.
		/// </summary>
		private bool GetProperty(ZonesAuthor.scenariobuilder.InputData inputData)
		{
			bool ret	= false;
			Type t		= null;
			Array enumm;

			switch(((InputData)selectedScenario.InputData[0]).objval.GetType().Name)
			{
				case "Cartridge":
					t = typeof(ZonesFramework.Cartridge);
					break;
				case "Zone":
					t = typeof(ZonesFramework.Zone);
					break;
				case "Item":
					t = typeof(ZonesFramework.Item);
					break;
				case "Task":
					t = typeof(ZonesFramework.Task);
					break;
				case "Character":
					t = typeof(ZonesFramework.Character);
					break;
				case "ZTimer":
					t = typeof(ZonesFramework.ZTimer);
					break;
				case "ZVariable":
					t = typeof(ZonesFramework.ZVariable);
					break;
				case "ZMedia":
					t = typeof(ZonesFramework.ZMedia);
					break;
				case "ZInput":
					t = typeof(ZonesFramework.ZInput);
					break;
			}

			System.Reflection.PropertyInfo pi = t.GetProperty(((InputData)selectedScenario.InputData[1]).objval.ToString());

			//If the property is a enum display a enum picker
			if(pi.PropertyType.IsEnum == true)
			{
				enumm = null;
				enumm = Enum.GetValues(pi.PropertyType);

				frmGetEnum picker = new frmGetEnum(enumm, pi.PropertyType.Name);
				if(picker.ShowDialog(this) == DialogResult.OK)
				{
					inputData.val		= picker.SelectedValue.ToString();
					inputData.objval	= picker.SelectedValue;
					inputData.valSet	= true;
					ret = true;
				}
			}
			else if(pi.PropertyType.Name == "String")
			{
				// The prompt text is the name of blank 2, not of the blank being edited.
				frmGetString value = new frmGetString(((ZonesAuthor.scenariobuilder.InputData)(selectedScenario.InputData[2])).name);
				if(value.ShowDialog(this) == DialogResult.OK)
				{
					inputData.val		= value.SelectedText;
					inputData.objval	= value.SelectedText;
					inputData.valSet	= true;
					ret = true;
				}
			}
			else if(pi.PropertyType.Name == "Int32")
			{
				frmGetInt value = new frmGetInt(((ZonesAuthor.scenariobuilder.InputData)(selectedScenario.InputData[2])).name);
				if(value.ShowDialog(this) == DialogResult.OK)
				{
					inputData.val		= Convert.ToString(value.SelectedValue);
					inputData.objval	= value.SelectedValue;
					inputData.valSet	= true;
					ret = true;
				}
			}

			return ret;
		}

		/// <summary>
		/// Accepts only when a scenario is selected, it has at least one blank, and every blank has
		/// valSet. A scenario with zero blanks is refused. Setting DialogResult to None keeps the
		/// dialog open; Cancel closes it through its own DialogResult.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			bool ret = false;
			if(selectedScenario != null)
			{
				ret = selectedScenario.InputData.Count > 0;
				foreach(InputData id in selectedScenario.InputData)
				{
					if(!id.valSet)
					{
						ret = false;
					}
				}
			}

			if(!ret)
			{
				MessageBox.Show("Not all values have been set.", "Values", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
				// Ok closes the dialog only when this handler sets OK.
				this.DialogResult = DialogResult.None;
			}
			else
			{
				this.DialogResult = DialogResult.OK;
			}
		}
	}
}
