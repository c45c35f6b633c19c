/*
 * Builds a single Evaluate comparison from user input: a source, a source type, an operator and a
 * comparison value. Two radio buttons switch between a variable picker and a property picker, and
 * only one of them is visible at a time. Each event handler writes straight into the public
 * evaluate field, so that field holds the result of the latest edit. The value editor changes with
 * the selection: a text box, a number box, a true/false check box, a Visible check box or an enum
 * list. The Bind methods load saved data back into the controls.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using ZonesFramework;
using static ZonesFramework.Enums;


namespace ZonesAuthor.usercontrols
{
	public class uComparePicker : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Created in the constructor and changed in place by the handlers, so callers read it
		/// after the user edits. BindPropertyData reads the Evaluate passed to it and does not
		/// assign this field.
		/// </summary>
		public Evaluate evaluate;
		private System.Windows.Forms.Label label1;
		private uEnumList uEnumListOp;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtValue;
		private System.Windows.Forms.Label label3;
		private uObjectIdPicker uObjectIdPicker1;
		private uPropertyPicker uPropertyPicker1;
		private System.Windows.Forms.RadioButton rbVariablePicker;
		private System.Windows.Forms.RadioButton rbPropertyPicker;
		private uEnumList uEnumPropertyList;
		private System.Windows.Forms.CheckBox chkVisible;
		private System.Windows.Forms.CheckBox chkTrueFalse;
		private System.Windows.Forms.NumericUpDown numValue;

		private System.ComponentModel.Container components = null;

		public uComparePicker()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Handlers are attached after InitializeComponent, because the child controls exist
			// only after that call.
			uObjectIdPicker1.ObjectSelected+= new System.EventHandler(uObjectIdPicker1_ObjectSelected);

			uPropertyPicker1.PropertySelected+= new System.EventHandler(uPropertyPicker1_PropertySelected);
			uPropertyPicker1.ObjectSelected+= new System.EventHandler(uPropertyPicker1_ObjectSelected);

			uEnumListOp.EnumSelected+= new System.EventHandler(uEnumListOp_EnumSelected);
			numValue.ValueChanged+= new System.EventHandler(numValue_ValueChanged);
			chkTrueFalse.CheckStateChanged+= new System.EventHandler(chkTrueFalse_CheckStateChanged);
			// Fills the operator list with every Operators value and preselects Equal, which
			// matches the Op value set below.
			uEnumListOp.SetList(Enum.GetValues(typeof(Operators)),(Operators)Operators.Equal);

			Init();

			// Starts from the variable picker's current selection and the designer's empty text,
			// so Parameter is "" until the user edits a value.
			this.evaluate = new Evaluate();
			this.evaluate.Source = this.uObjectIdPicker1.SelectedObject;
			this.evaluate.SourceType = this.uObjectIdPicker1.SelectedType;
			this.evaluate.Op = Operators.Equal;
			this.evaluate.Parameter = this.txtValue.Text;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.uEnumListOp = new uEnumList();
			this.label2 = new System.Windows.Forms.Label();
			this.txtValue = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.uObjectIdPicker1 = new uObjectIdPicker();
			this.uPropertyPicker1 = new uPropertyPicker();
			this.rbVariablePicker = new System.Windows.Forms.RadioButton();
			this.rbPropertyPicker = new System.Windows.Forms.RadioButton();
			this.uEnumPropertyList = new uEnumList();
			this.chkVisible = new System.Windows.Forms.CheckBox();
			this.chkTrueFalse = new System.Windows.Forms.CheckBox();
			this.numValue = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.numValue)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 16);
			this.label1.TabIndex = 2;
			this.label1.Text = "Source";
			// 
			// uEnumListOp
			// 
			this.uEnumListOp.Location = new System.Drawing.Point(296, 32);
			this.uEnumListOp.Name = "uEnumListOp";
			this.uEnumListOp.Size = new System.Drawing.Size(144, 24);
			this.uEnumListOp.TabIndex = 3;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(296, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 16);
			this.label2.TabIndex = 4;
			this.label2.Text = "Operator";
			// 
			// txtValue
			// 
			this.txtValue.Location = new System.Drawing.Point(448, 32);
			this.txtValue.Name = "txtValue";
			this.txtValue.Size = new System.Drawing.Size(160, 20);
			this.txtValue.TabIndex = 5;
			this.txtValue.Text = "";
			this.txtValue.TextChanged += new System.EventHandler(this.txtValue_TextChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(448, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 16);
			this.label3.TabIndex = 6;
			this.label3.Text = "Value";
			// 
			// uObjectIdPicker1
			// 
			this.uObjectIdPicker1.Location = new System.Drawing.Point(8, 24);
			this.uObjectIdPicker1.Name = "uObjectIdPicker1";
			this.uObjectIdPicker1.Size = new System.Drawing.Size(224, 104);
			this.uObjectIdPicker1.TabIndex = 7;
			// 
			// uPropertyPicker1
			// 
			this.uPropertyPicker1.Location = new System.Drawing.Point(8, 32);
			this.uPropertyPicker1.Name = "uPropertyPicker1";
			this.uPropertyPicker1.Size = new System.Drawing.Size(264, 168);
			this.uPropertyPicker1.TabIndex = 8;
			this.uPropertyPicker1.Visible = false;
			// 
			// rbVariablePicker
			// 
			this.rbVariablePicker.Checked = true;
			this.rbVariablePicker.Location = new System.Drawing.Point(64, 8);
			this.rbVariablePicker.Name = "rbVariablePicker";
			this.rbVariablePicker.TabIndex = 9;
			this.rbVariablePicker.TabStop = true;
			this.rbVariablePicker.Text = "Variable";
			this.rbVariablePicker.CheckedChanged += new System.EventHandler(this.rbVariablePicker_CheckedChanged);
			// 
			// rbPropertyPicker
			// 
			this.rbPropertyPicker.Location = new System.Drawing.Point(136, 8);
			this.rbPropertyPicker.Name = "rbPropertyPicker";
			this.rbPropertyPicker.TabIndex = 10;
			this.rbPropertyPicker.Text = "Property";
			this.rbPropertyPicker.CheckedChanged += new System.EventHandler(this.rbPropertyPicker_CheckedChanged);
			// 
			// uEnumPropertyList
			// 
			this.uEnumPropertyList.Location = new System.Drawing.Point(448, 32);
			this.uEnumPropertyList.Name = "uEnumPropertyList";
			this.uEnumPropertyList.Size = new System.Drawing.Size(248, 24);
			this.uEnumPropertyList.TabIndex = 11;
			this.uEnumPropertyList.Visible = false;
			this.uEnumPropertyList.EnumSelected += new System.EventHandler(this.uEnumPropertyList_EnumSelected);
			// 
			// chkVisible
			// 
			this.chkVisible.Location = new System.Drawing.Point(448, 32);
			this.chkVisible.Name = "chkVisible";
			this.chkVisible.TabIndex = 12;
			this.chkVisible.Text = "Visible";
			this.chkVisible.Visible = false;
			this.chkVisible.CheckStateChanged += new System.EventHandler(this.chkVisible_CheckStateChanged);
			// 
			// chkTrueFalse
			// 
			this.chkTrueFalse.Location = new System.Drawing.Point(472, 80);
			this.chkTrueFalse.Name = "chkTrueFalse";
			this.chkTrueFalse.TabIndex = 13;
			this.chkTrueFalse.Text = "True/False";
			this.chkTrueFalse.Visible = false;
			// 
			// numValue
			// 
			this.numValue.Location = new System.Drawing.Point(472, 112);
			this.numValue.Name = "numValue";
			this.numValue.Size = new System.Drawing.Size(72, 20);
			this.numValue.TabIndex = 14;
			this.numValue.Visible = false;
			// 
			// uComparePicker
			// 
			this.Controls.Add(this.numValue);
			this.Controls.Add(this.chkTrueFalse);
			this.Controls.Add(this.chkVisible);
			this.Controls.Add(this.uEnumPropertyList);
			this.Controls.Add(this.rbPropertyPicker);
			this.Controls.Add(this.rbVariablePicker);
			this.Controls.Add(this.uPropertyPicker1);
			this.Controls.Add(this.txtValue);
			this.Controls.Add(this.uObjectIdPicker1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.uEnumListOp);
			this.Controls.Add(this.label1);
			this.Name = "uComparePicker";
			this.Size = new System.Drawing.Size(712, 216);
			((System.ComponentModel.ISupportInitialize)(this.numValue)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Limits the variable picker to ZVariable type names. The property picker is set up with
		/// its own default list of types.
		/// </summary>
		public void Init()
		{
			//only get variables
			ArrayList types = new ArrayList();
			types.Add("ZVariable");
			uObjectIdPicker1.SetObjectTypes(types);

			uPropertyPicker1.SetObjectTypes();
		}

		private void uObjectIdPicker1_ObjectSelected(object sender, EventArgs e)
		{
			// In variable mode, Source holds the picked object itself, not the "id.property"
			// string used in property mode.
			this.evaluate.Source = sender;
			this.evaluate.SourceType = this.uObjectIdPicker1.SelectedType;

			// Only the editor's visibility changes here and Parameter is not reset. If the user
			// types "abc" and then picks a Number variable, Parameter stays "abc" until numValue
			// changes.
			if(sender is ZVariable)
			{
				if(((ZVariable)sender).Type == VariableTypes.String)
				{
					txtValue.Show();
					chkTrueFalse.Hide();
					numValue.Hide();
				}

				if(((ZVariable)sender).Type == VariableTypes.Number)
				{
					txtValue.Hide();
					chkTrueFalse.Hide();
					numValue.Show();
				}

				if(((ZVariable)sender).Type == VariableTypes.Flag)
				{
					txtValue.Hide();
					chkTrueFalse.Show();
					numValue.Hide();
				}
			}
		}

		private void uEnumListOp_EnumSelected(object sender, EventArgs e)
		{
			// The sender's text is parsed as an Operators name, ignoring case. Enum.Parse throws
			// if the text names no member.
			this.evaluate.Op =(Operators)Enum.Parse(typeof(Operators),sender.ToString(),true);
		}

		private void txtValue_TextChanged(object sender, System.EventArgs e)
		{
			this.evaluate.Parameter =this.txtValue.Text;
		}

		private void numValue_ValueChanged(object sender, EventArgs e)
		{
			// The decimal is turned into a string using the current culture's number format.
			this.evaluate.Parameter = this.numValue.Value.ToString();
		}

		private void chkTrueFalse_CheckStateChanged(object sender, EventArgs e)
		{
			// Boolean.ToString gives "True" or "False", and lower-casing stores "true" or "false".
			this.evaluate.Parameter = this.chkTrueFalse.Checked.ToString().ToLower();
		}

		private void chkVisible_CheckStateChanged(object sender, EventArgs e)
		{
			this.evaluate.Parameter = this.chkVisible.Checked.ToString().ToLower();
		}

		private void uEnumPropertyList_EnumSelected(object sender, EventArgs e)
		{
			// Source becomes "<object id>.<property name>", the form BindPropertyData splits on
			// '.'. Parameter is stored as the selected enum value object, not as a string.
			this.evaluate.Source = uPropertyPicker1.SelectedObject.Id.ToString()+"."+uPropertyPicker1.PropertyName;
			this.evaluate.Parameter = (object)this.uEnumPropertyList.SelectedValue;
			this.evaluate.SourceType = this.uPropertyPicker1.SelectedType;
		}

		/// <summary>
		/// Setting Checked raises rbPropertyPicker_CheckedChanged, which swaps the pickers. Passing
		/// false unchecks the property button, and its handler then shows the variable picker.
		/// </summary>
		public void SetPropertyIndicator(bool ind)
		{
			this.rbPropertyPicker.Checked = ind;
		}

		/// <summary>
		/// set the ui - seletion object, property name, operator and compare value
		/// </summary>
		public void BindPropertyData(Evaluate evaluate)
		{
			uPropertyPicker1.SetObjectTypes();

			// Expects Source in the form "guid.property": with "guid.State", s[0] is the guid and
			// s[1] is "State".
			string source = evaluate.Source.ToString();
			string[] s = source.Split('.');
			
			//look up the source object
			ZObject zSource = null;
			// A ZGps source is a new ZGps and s[0] is not parsed. Any other type needs s[0] to be
			// a valid Guid, or new Guid throws a FormatException.
			if(evaluate.SourceType == "ZGps")
				zSource = new ZGps();
			else
				zSource = CartridgeData.Instance.Cartridge.LookupZObject(new Guid(s[0]));

			//bind the picker
			uPropertyPicker1.BindObjectType(evaluate.SourceType);
			// Type, then object, then property are bound in that order. The property is bound only
			// when text follows the dot.
			uPropertyPicker1.BindObject(zSource);

			//bind the property name
			if(s.Length>1)
				uPropertyPicker1.BindProperty(s[1]);

			//bind the value UI
			this.uEnumPropertyList.SetValue(evaluate.Parameter.ToString());
			// The same parameter text goes to both the enum list and the text box, and the
			// property selection decides which of them is visible.
			BindValue(evaluate.Parameter.ToString());
		}

		public void BindObjectData(ZObject zObject)
		{
			uObjectIdPicker1.BindObjectData(zObject);
		}

		public void BindOperator(Operators op)
		{
			uEnumListOp.Bind(op);
		}

		/// <summary>
		/// The string overload fills the text box and the object overload selects in the enum list.
		/// C# chooses by the argument's compile-time type, so a string goes to this one.
		/// </summary>
		public void BindValue(string data)
		{
			txtValue.Text=data;
		}

		public void BindValue(object data)
		{
			this.uEnumPropertyList.SetValue(data);
		}

		private void uPropertyPicker1_PropertySelected(object sender, EventArgs e)
		{
			bool isEnum = false;

			// Matches on the selected type name and then on the property name. A listed pair loads
			// that enum's values with a default selection. Any other pair leaves isEnum false,
			// which leads to the text box branch below.
			switch(uPropertyPicker1.SelectedType)
			{
				case "Item":
					switch(uPropertyPicker1.PropertyName)
					{
						case "Type":
							uEnumPropertyList.SetList(Enum.GetValues(typeof(ItemTypes)),ItemTypes.None);
							isEnum=true;
							break;
							
						case "Representation":
							uEnumPropertyList.SetList(Enum.GetValues(typeof(ItemRepresentation)),ItemRepresentation.Contained);
							isEnum=true;
							break;
						
						case "State":
							uEnumPropertyList.SetList(Enum.GetValues(typeof(ItemState)),ItemState.None);
							isEnum=true;
							break;

						case "Status":
							uEnumPropertyList.SetList(Enum.GetValues(typeof(ItemStatus)),ItemStatus.None);
							isEnum=true;
							break;

						case "OpenState":
							uEnumPropertyList.SetList(Enum.GetValues(typeof(ItemOpenStates)),ItemOpenStates.Closed);
							isEnum=true;
							break;

						
					}
					break;
				
				case "Task":
					switch(uPropertyPicker1.PropertyName)
					{
						case "State":
							uEnumPropertyList.SetList(Enum.GetValues(typeof(TaskState)),TaskState.Inactive);
							isEnum=true;
							break;

						case "TaskStatus":
							uEnumPropertyList.SetList(Enum.GetValues(typeof(TaskStatus)),TaskStatus.Incomplete);
							isEnum=true;
							break;

						case "CorrectState":
							uEnumPropertyList.SetList(Enum.GetValues(typeof(CorrectStates)),CorrectStates.None);
							isEnum=true;
							break;
					}
					break;

				case "Character":
					switch(uPropertyPicker1.PropertyName)
					{
						case "Gender":
							uEnumPropertyList.SetList(Enum.GetValues(typeof(Gender)),Gender.Male);
							isEnum=true;
							break;

						case "Type":
							uEnumPropertyList.SetList(Enum.GetValues(typeof(CharacterTypes)),CharacterTypes.None);
							isEnum=true;
							break;
					}
					break;
				
				case "ZGps":
					switch(uPropertyPicker1.PropertyName)
					{
						case "Direction":
							uEnumPropertyList.SetList(Enum.GetValues(typeof(Directions)),Directions.North);
							isEnum=true;
							break;
					}
					break;
			}

			// Visible is checked after the type switch, so it wins over any enum list set there;
			// the operator list is hidden for it, and it is shown again in the other branches.
			if(uPropertyPicker1.PropertyName=="Visible")
			{
				this.evaluate.Source = uPropertyPicker1.SelectedObject.Id.ToString()+"."+uPropertyPicker1.PropertyName;
				uEnumPropertyList.Hide();
				txtValue.Hide();
				chkVisible.Show();
				uEnumListOp.Hide();
			}
			else if(isEnum)
			{
				uEnumPropertyList.Show();
				txtValue.Hide();
				chkVisible.Hide();
				uEnumListOp.Show();
			}
			else
			{
				// Non-enum properties set Source here, as Visible does above; enum properties set it
				// once a value is picked in uEnumPropertyList.
				this.evaluate.Source = uPropertyPicker1.SelectedObject.Id.ToString()+"."+uPropertyPicker1.PropertyName;
				uEnumPropertyList.Hide();
				txtValue.Show();
				chkVisible.Hide();
				uEnumListOp.Show();
			}

			
		}

		/// <summary>
		/// Both radio handlers perform the same swap. Changing one button also unchecks the other,
		/// so both handlers run and end in the same state.
		/// </summary>
		private void rbPropertyPicker_CheckedChanged(object sender, EventArgs e)
		{
			if(rbPropertyPicker.Checked)
			{
				uPropertyPicker1.Show();
				uObjectIdPicker1.Hide();
			}
			else
			{
				uObjectIdPicker1.Show();
				uPropertyPicker1.Hide();
			}		
		}

		private void rbVariablePicker_CheckedChanged(object sender, EventArgs e)
		{
			if(rbVariablePicker.Checked)
			{
				uObjectIdPicker1.Show();
				uPropertyPicker1.Hide();
			}
			else
			{
				uPropertyPicker1.Show();
				uObjectIdPicker1.Hide();
			}
		}

		private void uPropertyPicker1_ObjectSelected(object sender, System.EventArgs e)
		{
			// Stores the selected object itself as Source. A later property pick of Visible or a
			// non-enum property replaces it with the "id.property" string.
			this.evaluate.Source = this.uPropertyPicker1.SelectedObject;
			this.evaluate.SourceType = this.uPropertyPicker1.SelectedType;
		}
	}
}
