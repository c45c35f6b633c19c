/*
 * A modal dialog that creates a new ZVariable or edits an existing one, holding a name,
 * description and a typed value. The value is entered in one of three overlapping controls (text
 * box, checkbox or spinner), and the type list shows the one matching the chosen VariableTypes
 * entry. BindData loads an existing variable and locks its type. On Ok, ValidateFields checks the
 * name, then btnOk_Click adds a new variable to the cartridge, writes the value in the form that
 * matches the type, and renames the object in the script when an existing variable's name changed.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZonesAuthor.ZObjects
{
	/// <summary>
	/// Summary description for Variable.
	/// </summary>
	public class frmVariable : System.Windows.Forms.Form
	{
		/// <summary>
		/// Either a fresh ZVariable from the parameterless constructor or the caller's object,
		/// written to by btnOk_Click.
		/// </summary>
		private ZonesFramework.ZObject zObject;
		/// <summary>
		/// True only on the create path; controls the cartridge add and skips the script rename.
		/// </summary>
		private bool adding;
		private ZonesAuthor.usercontrols.uBaseAttributes uBaseAttributes1;
		private System.Windows.Forms.Button btnOk;
		private ZonesAuthor.usercontrols.uEnumList uEnumList1;
		private System.Windows.Forms.Label lblVariableType;
		private System.Windows.Forms.TextBox txtData;
		private System.Windows.Forms.CheckBox chkData;
		private System.Windows.Forms.NumericUpDown numData;
		private System.ComponentModel.Container components;

		/// <summary>
		/// Name at open, compared against to skip the duplicate check and to rename in the script;
		/// empty for a new variable, and ValidateFields writes it back into the name field when it
		/// rejects a leading digit.
		/// </summary>
		private string oldname = "";
		/// <summary>
		///  This constructor is used to create a variable from scratch.
		/// </summary>
		public frmVariable()
		{
			InitializeComponent();
			// Lists every VariableTypes value and preselects String for a new variable.
			uEnumList1.SetList(Enum.GetValues(typeof(ZonesFramework.Enums.VariableTypes)), ZonesFramework.Enums.VariableTypes.String);
			uBaseAttributes1.SetOverrides(new bool[] {false, false, false, false});
			uBaseAttributes1.SetTabOverrides(new bool[] {false, false});
			uBaseAttributes1.SetVisibleOverride(false);
			uBaseAttributes1.SetMediaOverride(false);
			zObject = new ZonesFramework.ZVariable();
			adding = true;
			uBaseAttributes1.SetZObject(zObject);
		}
		/// <summary>
		/// This constructor is used to edit an existing variable.
		/// </summary>
		public frmVariable(ZonesFramework.ZObject zObject)
		{
			InitializeComponent();
			this.zObject = zObject;
			oldname = zObject.Name;
			// The edit path preselects the variable's stored type instead.
			uEnumList1.SetList(Enum.GetValues(typeof(ZonesFramework.Enums.VariableTypes)), ((ZonesFramework.ZVariable)zObject).Type);
			uBaseAttributes1.SetOverrides(new bool[] {false, false, false, false});
			uBaseAttributes1.SetTabOverrides(new bool[] {false, false});
			uBaseAttributes1.SetVisibleOverride(false);
			uBaseAttributes1.SetMediaOverride(false);
			BindData();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
				if (components != null)
					components.Dispose();
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmVariable));
			this.uBaseAttributes1 = new ZonesAuthor.usercontrols.uBaseAttributes();
			this.btnOk = new System.Windows.Forms.Button();
			this.uEnumList1 = new ZonesAuthor.usercontrols.uEnumList();
			this.lblVariableType = new System.Windows.Forms.Label();
			this.txtData = new System.Windows.Forms.TextBox();
			this.chkData = new System.Windows.Forms.CheckBox();
			this.numData = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.numData)).BeginInit();
			this.SuspendLayout();
			// 
			// uBaseAttributes1
			// 
			this.uBaseAttributes1.Alias = null;
			this.uBaseAttributes1.Alt = null;
			this.uBaseAttributes1.Conditions = null;
			this.uBaseAttributes1.Description = null;
			this.uBaseAttributes1.Giveable = false;
			this.uBaseAttributes1.IconId = new System.Guid("00000000-0000-0000-0000-000000000000");
			this.uBaseAttributes1.Id = new System.Guid("00000000-0000-0000-0000-000000000000");
			this.uBaseAttributes1.Inventory = null;
			this.uBaseAttributes1.Location = new System.Drawing.Point(16, 16);
			this.uBaseAttributes1.MediaId = new System.Guid("00000000-0000-0000-0000-000000000000");
			this.uBaseAttributes1.Moveable = false;
			this.uBaseAttributes1.Name = "uBaseAttributes1";
			this.uBaseAttributes1.ObjName = "";
			this.uBaseAttributes1.Prefix = null;
			this.uBaseAttributes1.Size = new System.Drawing.Size(600, 286);
			this.uBaseAttributes1.TabIndex = 0;
			this.uBaseAttributes1.Takeable = false;
			this.uBaseAttributes1.Useable = false;
			this.uBaseAttributes1.Visible = false;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(276, 406);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 9;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// uEnumList1
			// 
			this.uEnumList1.Location = new System.Drawing.Point(357, 335);
			this.uEnumList1.Name = "uEnumList1";
			this.uEnumList1.Size = new System.Drawing.Size(248, 24);
			this.uEnumList1.TabIndex = 11;
			this.uEnumList1.EnumSelected += new System.EventHandler(this.uEnumList1_EnumSelected);
			// 
			// lblVariableType
			// 
			this.lblVariableType.Location = new System.Drawing.Point(357, 311);
			this.lblVariableType.Name = "lblVariableType";
			this.lblVariableType.Size = new System.Drawing.Size(100, 23);
			this.lblVariableType.TabIndex = 12;
			this.lblVariableType.Text = "Variable Type";
			// 
			// txtData
			// 
			this.txtData.Location = new System.Drawing.Point(357, 367);
			this.txtData.Name = "txtData";
			this.txtData.Size = new System.Drawing.Size(208, 20);
			this.txtData.TabIndex = 13;
			this.txtData.Visible = false;
			// 
			// chkData
			// 
			this.chkData.Location = new System.Drawing.Point(357, 367);
			this.chkData.Name = "chkData";
			this.chkData.Size = new System.Drawing.Size(256, 24);
			this.chkData.TabIndex = 14;
			this.chkData.Text = "Flag (True/False)";
			this.chkData.Visible = false;
			// 
			// numData
			// 
			this.numData.Location = new System.Drawing.Point(357, 367);
			this.numData.Maximum = new decimal(new int[] {
																											 2147483647,
																											 0,
																											 0,
																											 0});
			this.numData.Minimum = new decimal(new int[] {
																											 2147483647,
																											 0,
																											 0,
																											 -2147483648});
			this.numData.Name = "numData";
			this.numData.Size = new System.Drawing.Size(131, 20);
			this.numData.TabIndex = 15;
			this.numData.Visible = false;
			// 
			// frmVariable
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(621, 436);
			this.Controls.Add(this.numData);
			this.Controls.Add(this.chkData);
			this.Controls.Add(this.txtData);
			this.Controls.Add(this.lblVariableType);
			this.Controls.Add(this.uEnumList1);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.uBaseAttributes1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmVariable";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Variable";
			this.Activated += new System.EventHandler(this.frmVariable_Activated);
			((System.ComponentModel.ISupportInitialize)(this.numData)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#region "Private Methods"

		private void BindData()
		{
			uBaseAttributes1.SetZObject(zObject);

			// The designer places all three value controls at the same spot and hides them, so
			// only the one matching the stored type is shown and filled.
			switch (((ZonesFramework.ZVariable)zObject).Type)
			{
				case ZonesFramework.Enums.VariableTypes.String:
					txtData.Show();
					txtData.Text = ((ZonesFramework.ZVariable)zObject).Data.ToString();
					break;
				case ZonesFramework.Enums.VariableTypes.Number:
					numData.Show();
					// The spinner runs from -2147483647 to 2147483647 with no decimals, so the
					// stored value is read back as a whole number.
					numData.Value = Convert.ToInt32(((ZonesFramework.ZVariable)zObject).Data);
					break;
				case ZonesFramework.Enums.VariableTypes.Flag:
					chkData.Show();
					chkData.Checked = Convert.ToBoolean(((ZonesFramework.ZVariable)zObject).Data);
					break;
			}
			// Locks the type while editing; btnOk_Click still parses the type from this list, so
			// it stays the stored one.
			uEnumList1.Enabled = false;
		}

		#endregion

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if (!ValidateFields())
			{
				// Ok closes the dialog only when this handler ends by setting OK.
				this.DialogResult = DialogResult.None;
				return;		
			}
			if (adding == true)
			{
				CartridgeData.Instance.Cartridge.Variables.Add(zObject);
				CartridgeData.Instance.Cartridge.LoadObjectTable(CartridgeData.Instance.Cartridge);
				oldname = zObject.Name;
			}

			zObject.Name = uBaseAttributes1.ObjName;
			zObject.Description = uBaseAttributes1.Description;

			((ZonesFramework.ZVariable)zObject).Type = (ZonesFramework.Enums.VariableTypes)Enum.Parse(typeof(ZonesFramework.Enums.VariableTypes), uEnumList1.SelectedValue,true);

			// The type is reparsed from the list ignoring case, and Data then holds a string, a
			// decimal from the spinner, or a bool, matching the control shown.
			switch (((ZonesFramework.ZVariable)zObject).Type)
			{
				case ZonesFramework.Enums.VariableTypes.String:
					((ZonesFramework.ZVariable)zObject).Data = txtData.Text;
					break;
				case ZonesFramework.Enums.VariableTypes.Number:
					((ZonesFramework.ZVariable)zObject).Data = numData.Value;
					break;
				case ZonesFramework.Enums.VariableTypes.Flag:
					((ZonesFramework.ZVariable)zObject).Data = chkData.Checked;
					break;
			}

			zObject.MediaId = uBaseAttributes1.MediaId;
			zObject.IconId = uBaseAttributes1.IconId;
			zObject.Visible = uBaseAttributes1.Visible;

			//Update the script if the name changed
			if (!adding && oldname != zObject.Name)
			{
				string oldLuaName = LuaOutput.TranslateToLuaName((ZonesFramework.IZObject)zObject) + LuaOutput.GetLuaName(oldname);
				string newLuaName = LuaOutput.TranslateToLuaName((ZonesFramework.IZObject)zObject) + LuaOutput.GetLuaName(zObject.Name);
				CartridgeData.Instance.WigCartEvents.RenameObjectInScript(oldLuaName, newLuaName);
			}

			this.DialogResult = DialogResult.OK;
		}

		private void uEnumList1_EnumSelected(object sender, System.EventArgs e)
		{
			// All three are hidden first because they overlap; the match below is case-sensitive,
			// and a value other than the three names leaves none visible.
			txtData.Hide();
			numData.Hide();
			chkData.Hide();
			switch (uEnumList1.SelectedValue)
			{
				case "String":
					txtData.Show();
					break;
				case "Number":
					numData.Show();
					break;
				case "Flag":
					chkData.Show();
					break;
			}
		}

		/// <summary>
		/// Name problems and a description that fails the Lua check each show a message and return
		/// false at once.
		/// </summary>
		private bool ValidateFields()
		{
			string errors = "";
			bool flag = true;
			ArrayList errFields = new ArrayList();

			if (uBaseAttributes1.ObjName==null)
			{
				MessageBox.Show("Name Required.","Required Fields",MessageBoxButtons.OK,MessageBoxIcon.Stop,MessageBoxDefaultButton.Button1);
				return false;
			}
			if (uBaseAttributes1.ObjName == "" || uBaseAttributes1.ObjName.Length == 0) 
			{
				MessageBox.Show("Name Required.","Required Fields",MessageBoxButtons.OK,MessageBoxIcon.Stop,MessageBoxDefaultButton.Button1);
				return false;
			}
			try
			{
				// Parses only the first character, so a leading digit succeeds and rejects the
				// name, e.g. "3rd" gives 3; "x1" throws a FormatException, which the empty catch
				// swallows to let the name through.
				Convert.ToInt32(uBaseAttributes1.ObjName.Substring(0,1));
				MessageBox.Show("Variable names cannot start with a number", "Invalid Variable Name", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
				// Puts the old name back in the control, which clears it for a new variable since
				// oldname is empty then.
				this.uBaseAttributes1.ObjName = oldname;
				this.uBaseAttributes1.SetTextName = oldname;
				return false;
			}
			catch{}

			// New objects and renamed objects are checked, by lowercased type name such as "zvariable".
			if ((adding || uBaseAttributes1.ObjName != oldname) && CartridgeData.IsDuplicate(uBaseAttributes1.ObjName, zObject.GetType().Name.ToLower(), CartridgeData.Instance.Cartridge))
			{
				MessageBox.Show("Duplicate name found for this object type.", "Duplicate Name", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
				uBaseAttributes1.SetFocus("txtName");
				return false;
			}


			if (errors.Length > 0)
			{
				MessageBox.Show("Required Field(s)\r\n\r\n" + errors, "Required Fields", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
				if (errFields.Count > 0)
				{
     				uBaseAttributes1.SetFocus((string)errFields[0]);
				}
			}
			else
			{
				if (!LuaOutput.IsValidLuaString(uBaseAttributes1.Description))
				{
					MessageBox.Show("Invalid text in the description field.", "Invalid Text", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
					return false;
				}
			}
			return flag;
		}

		private void frmVariable_Activated(object sender, System.EventArgs e)
		{
			// Runs on every activation, so focus returns to the name box each time the dialog
			// comes to the front.
			uBaseAttributes1.SetFocus("txtName");
		}

	}
}
