/*
 * A modal dialog that edits or creates a ZInput. A ZInput holds a prompt text, an input type from
 * InputTypes, a target variable chosen among the cartridge's ZVariable objects and, for
 * MultipleChoice, a list of choice strings. The constructor that takes a ZObject fills the
 * controls from it through BindData, while the parameterless one leaves zObject null and defaults
 * the type to Number. On Ok, btnOk_Click validates the name, creates and registers a new ZInput in
 * the CartridgeData cartridge when zObject is null, then copies every control back into it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ZonesAuthor.usercontrols;
using ZonesFramework;
using static ZonesFramework.Enums;

namespace ZonesAuthor.conditionbuilder
{
	public class frmGetInputBuilder : System.Windows.Forms.Form
	{
		/// <summary>
		/// Cast to ZInput wherever it is used; null means the dialog is creating a new input, and
		/// the caller can read the result here after OK.
		/// </summary>
		public ZObject zObject;
		private ZonesAuthor.usercontrols.uBaseAttributes uBaseAttributes1;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtText;
		private ZonesAuthor.usercontrols.uEnumList uEnumList1;
		private System.Windows.Forms.Label label2;
		private ZonesAuthor.usercontrols.uObjectIdPicker uObjectIdPicker1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.GroupBox grpChoices;
		private System.Windows.Forms.Button btnDeleteChoice;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ListBox lstChoices;
		private System.Windows.Forms.Button btnAddChoice;
		private System.Windows.Forms.TextBox txtChoiceValue;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button btnAddVariable;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmGetInputBuilder(ZonesFramework.ZObject zObject)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.zObject = zObject;

			uBaseAttributes1.SetOverrides(new bool[] { false, false, false, false });
			uBaseAttributes1.SetTabOverrides(new bool[] { false, true });
			uBaseAttributes1.SetVisibleOverride(false);

			ArrayList types = new ArrayList();
			types.Add(ZonesFramework.Globals.AllZObjectTypes.ZVariable);
			uObjectIdPicker1.SetObjectTypes(types);

			BindData();

			// Attached only after BindData, which is why BindData shows the choices group itself
			// for a MultipleChoice input.
			uEnumList1.EnumSelected += new EventHandler(this.uEnumList1_EnumSelected);
		}

		/// <summary>
		/// Creation constructor: zObject stays null until Ok is pressed, and the choices group
		/// stays hidden because the type starts at Number.
		/// </summary>
		public frmGetInputBuilder()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			uEnumList1.SetList(System.Enum.GetValues(typeof(InputTypes)), InputTypes.Number);

			uBaseAttributes1.SetOverrides(new bool[] { false, false, false, false });
			uBaseAttributes1.SetTabOverrides(new bool[] { false, true });
			uBaseAttributes1.SetVisibleOverride(false);

			ArrayList types = new ArrayList();
			types.Add(ZonesFramework.Globals.AllZObjectTypes.ZVariable);
			uObjectIdPicker1.SetObjectTypes(types);

			uEnumList1.EnumSelected += new EventHandler(this.uEnumList1_EnumSelected);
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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGetInputBuilder));
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.txtText = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.grpChoices = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this.txtChoiceValue = new System.Windows.Forms.TextBox();
			this.btnAddChoice = new System.Windows.Forms.Button();
			this.lstChoices = new System.Windows.Forms.ListBox();
			this.label5 = new System.Windows.Forms.Label();
			this.btnDeleteChoice = new System.Windows.Forms.Button();
			this.uObjectIdPicker1 = new ZonesAuthor.usercontrols.uObjectIdPicker();
			this.uEnumList1 = new ZonesAuthor.usercontrols.uEnumList();
			this.uBaseAttributes1 = new ZonesAuthor.usercontrols.uBaseAttributes();
			this.btnAddVariable = new System.Windows.Forms.Button();
			this.grpChoices.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnCancel.Location = new System.Drawing.Point(360, 610);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 28;
			this.btnCancel.Text = "Cancel";
			// 
			// btnOk
			// 
			this.btnOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnOk.Location = new System.Drawing.Point(264, 610);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 27;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(5, 355);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(221, 16);
			this.label1.TabIndex = 29;
			this.label1.Text = "Text (help the player with text)";
			// 
			// txtText
			// 
			this.txtText.Location = new System.Drawing.Point(8, 374);
			this.txtText.Name = "txtText";
			this.txtText.Size = new System.Drawing.Size(557, 20);
			this.txtText.TabIndex = 30;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(48, 414);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(32, 16);
			this.label2.TabIndex = 32;
			this.label2.Text = "Type:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 446);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 16);
			this.label3.TabIndex = 34;
			this.label3.Text = "Input Variable:";
			// 
			// grpChoices
			// 
			this.grpChoices.Controls.Add(this.btnDeleteChoice);
			this.grpChoices.Controls.Add(this.label5);
			this.grpChoices.Controls.Add(this.lstChoices);
			this.grpChoices.Controls.Add(this.btnAddChoice);
			this.grpChoices.Controls.Add(this.txtChoiceValue);
			this.grpChoices.Controls.Add(this.label4);
			this.grpChoices.Location = new System.Drawing.Point(317, 414);
			this.grpChoices.Name = "grpChoices";
			this.grpChoices.Size = new System.Drawing.Size(416, 178);
			this.grpChoices.TabIndex = 35;
			this.grpChoices.TabStop = false;
			this.grpChoices.Text = "Choices";
			this.grpChoices.Visible = false;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(6, 16);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(147, 13);
			this.label4.TabIndex = 0;
			this.label4.Text = "Enter a choice and press Add";
			// 
			// txtChoiceValue
			// 
			this.txtChoiceValue.Location = new System.Drawing.Point(9, 33);
			this.txtChoiceValue.Name = "txtChoiceValue";
			this.txtChoiceValue.Size = new System.Drawing.Size(173, 20);
			this.txtChoiceValue.TabIndex = 1;
			// 
			// btnAddChoice
			// 
			this.btnAddChoice.Location = new System.Drawing.Point(9, 60);
			this.btnAddChoice.Name = "btnAddChoice";
			this.btnAddChoice.Size = new System.Drawing.Size(75, 23);
			this.btnAddChoice.TabIndex = 2;
			this.btnAddChoice.Text = "Add to List";
			this.btnAddChoice.UseVisualStyleBackColor = true;
			this.btnAddChoice.Click += new System.EventHandler(this.btnAddChoice_Click);
			// 
			// lstChoices
			// 
			this.lstChoices.FormattingEnabled = true;
			this.lstChoices.Location = new System.Drawing.Point(188, 33);
			this.lstChoices.Name = "lstChoices";
			this.lstChoices.Size = new System.Drawing.Size(222, 108);
			this.lstChoices.TabIndex = 3;
			this.lstChoices.SelectedIndexChanged += new System.EventHandler(this.lstChoices_SelectedIndexChanged);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(188, 15);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(45, 13);
			this.label5.TabIndex = 4;
			this.label5.Text = "Choices";
			// 
			// btnDeleteChoice
			// 
			this.btnDeleteChoice.Enabled = false;
			this.btnDeleteChoice.Location = new System.Drawing.Point(188, 147);
			this.btnDeleteChoice.Name = "btnDeleteChoice";
			this.btnDeleteChoice.Size = new System.Drawing.Size(60, 23);
			this.btnDeleteChoice.TabIndex = 5;
			this.btnDeleteChoice.Text = "Delete";
			this.btnDeleteChoice.UseVisualStyleBackColor = true;
			this.btnDeleteChoice.Click += new System.EventHandler(this.btnDeleteChoice_Click);
			// 
			// uObjectIdPicker1
			// 
			this.uObjectIdPicker1.FilterVariableType = null;
			this.uObjectIdPicker1.Location = new System.Drawing.Point(80, 446);
			this.uObjectIdPicker1.Name = "uObjectIdPicker1";
			this.uObjectIdPicker1.Size = new System.Drawing.Size(224, 104);
			this.uObjectIdPicker1.TabIndex = 33;
			// 
			// uEnumList1
			// 
			this.uEnumList1.Location = new System.Drawing.Point(88, 414);
			this.uEnumList1.Name = "uEnumList1";
			this.uEnumList1.Size = new System.Drawing.Size(216, 24);
			this.uEnumList1.TabIndex = 31;
			// 
			// uBaseAttributes1
			// 
			this.uBaseAttributes1.Alias = null;
			this.uBaseAttributes1.Alt = null;
			this.uBaseAttributes1.Conditions = null;
			this.uBaseAttributes1.Description = null;
			this.uBaseAttributes1.Giveable = false;
			this.uBaseAttributes1.Id = new System.Guid("00000000-0000-0000-0000-000000000000");
			this.uBaseAttributes1.Inventory = null;
			this.uBaseAttributes1.Location = new System.Drawing.Point(6, 6);
			this.uBaseAttributes1.MediaId = new System.Guid("00000000-0000-0000-0000-000000000000");
			this.uBaseAttributes1.Moveable = false;
			this.uBaseAttributes1.Name = "uBaseAttributes1";
			this.uBaseAttributes1.ObjName = "";
			this.uBaseAttributes1.Prefix = null;
			this.uBaseAttributes1.Size = new System.Drawing.Size(592, 344);
			this.uBaseAttributes1.TabIndex = 0;
			this.uBaseAttributes1.Takeable = false;
			this.uBaseAttributes1.Useable = false;
			this.uBaseAttributes1.Visible = false;
			// 
			// btnAddVariable
			// 
			this.btnAddVariable.Location = new System.Drawing.Point(88, 556);
			this.btnAddVariable.Name = "btnAddVariable";
			this.btnAddVariable.Size = new System.Drawing.Size(120, 23);
			this.btnAddVariable.TabIndex = 36;
			this.btnAddVariable.Text = "Create a Variable...";
			this.btnAddVariable.UseVisualStyleBackColor = true;
			this.btnAddVariable.Click += new System.EventHandler(this.btnAddVariable_Click);
			// 
			// frmGetInputBuilder
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(745, 645);
			this.Controls.Add(this.btnAddVariable);
			this.Controls.Add(this.grpChoices);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.uObjectIdPicker1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.uEnumList1);
			this.Controls.Add(this.txtText);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.uBaseAttributes1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmGetInputBuilder";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Create an Input Box";
			this.grpChoices.ResumeLayout(false);
			this.grpChoices.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Requires zObject to be a non-null ZInput, since every cast below would fail otherwise.
		/// </summary>
		private void BindData()
		{
			uBaseAttributes1.SetZObject(zObject);

			// create the enum list with text values
			uEnumList1.SetList(System.Enum.GetValues(typeof(InputTypes)), ((ZInput)zObject).InputType);

			// bind the variable control
			uObjectIdPicker1.BindObjectType(ZonesFramework.Globals.AllZObjectTypes.ZVariable);

			// The picker is bound only when the stored variable id still resolves in the
			// cartridge; otherwise it is left with no selection.
			if (CartridgeData.Instance.Cartridge.LookupZObject(((ZInput)zObject).InputVariableId) != null)
				uObjectIdPicker1.BindObjectData(CartridgeData.Instance.Cartridge.LookupZObject(((ZInput)zObject).InputVariableId));

			txtText.Text = ((ZInput)zObject).Text;

			// if multiple choice enable
			if (((ZInput)zObject).InputType == InputTypes.MultipleChoice)
			{
				grpChoices.Show();

				// Called once from the constructor, so the list starts empty and simply receives
				// the stored choices in order.
				foreach(string s in ((ZInput)zObject).Choices)
					lstChoices.Items.Add(s);
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// Check if all is in order...
			if(!ValidateFields())
			{
				// Ok closes the dialog only when this handler ends by setting OK.
				this.DialogResult = DialogResult.None;
				return;
			}

			// The new input is added to ZInputs before LoadObjectTable is rerun, so that call runs
			// with the new input already in the list.
			if (zObject == null)
			{
				zObject = new ZonesFramework.ZInput();
				CartridgeData.Instance.Cartridge.ZInputs.Add(zObject);
				CartridgeData.Instance.Cartridge.LoadObjectTable(CartridgeData.Instance.Cartridge);
			}

			zObject.Name = uBaseAttributes1.ObjName;
			zObject.Description = uBaseAttributes1.Description;
			zObject.MediaId = uBaseAttributes1.MediaId;
			((ZInput)zObject).Text = txtText.Text;

			// With nothing picked, InputVariableId keeps its previous value, or the ZInput default
			// for a new input.
			if (uObjectIdPicker1.SelectedObject != null)
			{
				((ZInput)zObject).InputVariableId = uObjectIdPicker1.SelectedObject.Id;
			}

			((ZInput)zObject).InputType = (InputTypes)System.Enum.Parse(typeof(InputTypes), uEnumList1.SelectedValue, true);

			((ZInput)zObject).Choices.Clear();

			// Choices were cleared above for every type, so a non-MultipleChoice input is saved
			// with an empty list even if lstChoices still holds items.
			if (((ZInput)zObject).InputType == InputTypes.MultipleChoice)
			{
				((ZInput)zObject).Choices.Clear();

				foreach (string s in lstChoices.Items)
					((ZInput)zObject).Choices.Add(s);
			}
			// btnOk has no DialogResult of its own, so this assignment is what closes the dialog.
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Only the name is checked. Messages collect in errorText, the names of the controls to
		/// focus collect in focusControl, and only the first of those receives focus.
		/// </summary>
		private bool ValidateFields()
		{
			string errorText = "";
			bool returnResult = true;
			ArrayList focusControl = new ArrayList();

			if (uBaseAttributes1.ObjName == "" || uBaseAttributes1.ObjName.Length == 0)
			{
				errorText += "Name is required.\r\n";
				focusControl.Add("txtName");
				returnResult = false;
			}

			if (errorText.Length > 0)
			{
				MessageBox.Show("Required Field(s)\r\n\r\n" + errorText, "Required Fields", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
				if (focusControl.Count > 0)
					uBaseAttributes1.SetFocus((string)focusControl[0]);
			}

			return returnResult;
		}

		private void uEnumList1_EnumSelected(object sender, EventArgs e)
		{
			// The sender here is the selected enum name as a string, not a control. Hiding the
			// group keeps lstChoices intact.
			if (((string)sender).CompareTo("MultipleChoice") == 0)
				grpChoices.Show();
			else
				grpChoices.Hide();
		}

		private void btnAddChoice_Click(object sender, EventArgs e)
		{
			// Empty text is ignored, but duplicates are not checked, and the text box is not
			// cleared after adding.
			if (txtChoiceValue.Text.Length == 0) return;

			lstChoices.Items.Add(txtChoiceValue.Text);
		}

		private void lstChoices_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lstChoices.SelectedIndex == -1)
			{
				btnDeleteChoice.Enabled = false;
				return;
			}

			// Copying the selected item into the text box means a following Add inserts a
			// duplicate.
			txtChoiceValue.Text = lstChoices.SelectedItem.ToString();
			btnDeleteChoice.Enabled = true;
		}

		private void btnDeleteChoice_Click(object sender, EventArgs e)
		{
			// Removes the first selected entry; the button is enabled only while an item is
			// selected.
			if(MessageBox.Show("Delete the choice?","Delete Choice",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1) == DialogResult.Yes)
					lstChoices.Items.RemoveAt(lstChoices.SelectedIndices[0]);
		}

		private void btnAddVariable_Click(object sender, EventArgs e)
		{
			// The variable dialog is shown modally with this form as owner, and its result is not
			// read here.
			ZonesAuthor.ZObjects.frmVariable oVar = new ZonesAuthor.ZObjects.frmVariable();
			oVar.ShowDialog(this);
		}
	}
}
