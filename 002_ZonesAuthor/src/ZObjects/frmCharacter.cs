/*
 * Shows a dialog that creates a new Character or edits an existing one in the loaded cartridge.
 * The parameterless constructor builds a fresh Character with an enabled command for every
 * ZUserActions name. The other constructor loads an existing object through BindData. Ok validates
 * the fields, adds a new character to the cartridge, copies the control values back onto the
 * object, and renames script references when the name changed. The command buttons, the checkboxes
 * and the location buttons change the object, its events and zone inventories at once. Pending
 * location state lives in lblZObjectLocation.Tag together with bLocationSet.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZonesAuthor.commandbuilder;

using ZonesFramework;
using ZonesFramework.Events;
using ZonesFramework.Conditions;
using ZonesFramework.Actions;
using ZonesFramework.Exceptions;
using static ZonesFramework.Enums;
using ZonesAuthor.template20;

namespace ZonesAuthor.ZObjects
{
	public class frmCharacter : System.Windows.Forms.Form
	{
		/// <summary>
		/// Object being edited; every use casts it to Character. In adding mode it joins the
		/// cartridge only when Ok succeeds.
		/// </summary>
		private ZonesFramework.ZObject zObject;
		/// <summary>
		/// True only when the parameterless constructor ran. It makes Ok add the object to
		/// Characters, skip the script rename, and always run the duplicate-name check.
		/// </summary>
		private bool adding;
		private ZonesAuthor.usercontrols.uBaseAttributes uBaseAttributes1;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private ZonesAuthor.usercontrols.uEnumList uEnumGender;
		private ZonesAuthor.usercontrols.uEnumList uEnumType;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ComboBox cboZones;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label lblZObjectLocation;
		/// <summary>
		/// When false, BindObjectLocation shows "Not Set" whatever Tag holds, and Ok writes the 360
		/// sentinel instead of Tag.
		/// </summary>
		private bool bLocationSet;
		private System.Windows.Forms.Button btnClearLocation;
		private System.Windows.Forms.Button btnZoneCenter;
        private Button btnViewCommand;
        private Button btnDeleteCommand;
        private Button btnEditCommand;
        private ListView lvCommands;
        private ColumnHeader columnHeader1;
        private GroupBox groupBox7;
        private Button btnNewCommand;
		private System.ComponentModel.IContainer components = null;
		private ArrayList arrPlayerCommands;
		private ArrayList arrExcludeCommands;
        private bool giveable;
        private bool takeable;
        private ContextMenuStrip contextCommands;
		private Label lblInZone;
		/// <summary>
		/// Coordinate display format used by BindObjectLocation: "dec", "dmm" or "solrifen". Any other
		/// value makes the location text empty.
		/// </summary>
		private string coord = "dec";


		private bool useable = false;
		/// <summary>
		/// Name before this edit. ValidateFields compares against it to decide whether to check for
		/// duplicates, and Ok compares against it to detect a rename.
		/// </summary>
		private string oldname;

		/// <summary>
		/// New-character mode: BindData is not called, so the location stays unset and the command
		/// list is built from the default commands added below.
		/// </summary>
		public frmCharacter()
		{
			InitializeComponent();
			InitRegValues();

			uBaseAttributes1.SetOverrides(new bool[] {false, false, false, false});
			uEnumGender.SetList(Enum.GetValues(typeof(Gender)), Gender.Male);
			uEnumType.SetList(Enum.GetValues(typeof(CharacterTypes)), CharacterTypes.NPC);
			BindZones();
			adding = true;
			zObject = new Character();
			uBaseAttributes1.SetZObject(zObject);
			uBaseAttributes1.SetTabOverrides(new bool[] { false , true });

			ZCommand zCommand;
			// One command per user-action name, enabled and not "with"-style, so a new character
			// starts with the full default command set.
			foreach (string commands in Enum.GetNames(typeof(ZObject.ZUserActions))) 
			{
				zCommand = new ZCommand(commands);
				zCommand.Enabled = true;
				zCommand.CmdWith = false;
				((Character)zObject).ZCommands.Add(zCommand);
			}
			BindCommands();
		}

		/// <summary>
		/// Edit mode: BindData must run after BindZones, because it selects the starting zone by
		/// name from the combo items BindZones adds.
		/// </summary>
		public frmCharacter(ZonesFramework.ZObject zObject)
		{
			InitializeComponent();
			this.zObject = zObject;
			oldname = zObject.Name;

			InitRegValues();
			BindZones();
			BindData();
			uBaseAttributes1.SetOverrides(new bool[] {false, false, false, false});
			uBaseAttributes1.SetTabOverrides(new bool[] { false , true });
			uEnumGender.SetList(Enum.GetValues(typeof(Gender)), ((Character)zObject).Gender);
			uEnumType.SetList(Enum.GetValues(typeof(CharacterTypes)), ((Character)zObject).Type);
		}

        /// <summary>
        /// Takes the first "General" registry value named "Coordinates" as the display format;
        /// without one, coord keeps its "dec" default.
        /// </summary>
        private void InitRegValues()
        {
            RegValue[] coords = ZIReg.GetRegValues("General");
            foreach (RegValue r in coords)
            {
                if (r.name == "Coordinates") { coord = r.data; return; }
            }
            return;
        }

        #region Windows Form Designer generated code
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

		/// <summary>
		/// Designer layout. The starting-zone group and the View button start hidden, and Edit and
		/// Delete stay disabled until lvCommands_SelectedIndexChanged sees a selection.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCharacter));
            this.uBaseAttributes1 = new ZonesAuthor.usercontrols.uBaseAttributes();
            this.btnOk = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.uEnumType = new ZonesAuthor.usercontrols.uEnumList();
            this.uEnumGender = new ZonesAuthor.usercontrols.uEnumList();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cboZones = new System.Windows.Forms.ComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lblInZone = new System.Windows.Forms.Label();
            this.btnZoneCenter = new System.Windows.Forms.Button();
            this.btnClearLocation = new System.Windows.Forms.Button();
            this.lblZObjectLocation = new System.Windows.Forms.Label();
            this.btnViewCommand = new System.Windows.Forms.Button();
            this.btnDeleteCommand = new System.Windows.Forms.Button();
            this.btnEditCommand = new System.Windows.Forms.Button();
            this.lvCommands = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.btnNewCommand = new System.Windows.Forms.Button();
            this.contextCommands = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox7.SuspendLayout();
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
            this.uBaseAttributes1.Size = new System.Drawing.Size(810, 324);
            this.uBaseAttributes1.TabIndex = 0;
            this.uBaseAttributes1.Takeable = false;
            this.uBaseAttributes1.Useable = false;
            this.uBaseAttributes1.Visible = false;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(370, 562);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 9;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.uEnumType);
            this.groupBox1.Controls.Add(this.uEnumGender);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(16, 359);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(272, 120);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Information";
            // 
            // uEnumType
            // 
            this.uEnumType.Location = new System.Drawing.Point(8, 88);
            this.uEnumType.Name = "uEnumType";
            this.uEnumType.Size = new System.Drawing.Size(248, 24);
            this.uEnumType.TabIndex = 3;
            // 
            // uEnumGender
            // 
            this.uEnumGender.Location = new System.Drawing.Point(8, 40);
            this.uEnumGender.Name = "uEnumGender";
            this.uEnumGender.Size = new System.Drawing.Size(248, 24);
            this.uEnumGender.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 72);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "Type";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Gender";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cboZones);
            this.groupBox2.Location = new System.Drawing.Point(296, 359);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(272, 80);
            this.groupBox2.TabIndex = 12;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Starting Zone";
            this.groupBox2.Visible = false;
            // 
            // cboZones
            // 
            this.cboZones.DisplayMember = "Name";
            this.cboZones.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboZones.Location = new System.Drawing.Point(16, 32);
            this.cboZones.Name = "cboZones";
            this.cboZones.Size = new System.Drawing.Size(232, 21);
            this.cboZones.TabIndex = 0;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lblInZone);
            this.groupBox3.Controls.Add(this.btnZoneCenter);
            this.groupBox3.Controls.Add(this.btnClearLocation);
            this.groupBox3.Controls.Add(this.lblZObjectLocation);
            this.groupBox3.Location = new System.Drawing.Point(16, 497);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(592, 51);
            this.groupBox3.TabIndex = 13;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Location";
            // 
            // lblInZone
            // 
            this.lblInZone.Location = new System.Drawing.Point(249, 20);
            this.lblInZone.Name = "lblInZone";
            this.lblInZone.Size = new System.Drawing.Size(180, 23);
            this.lblInZone.TabIndex = 4;
            // 
            // btnZoneCenter
            // 
            this.btnZoneCenter.Location = new System.Drawing.Point(435, 20);
            this.btnZoneCenter.Name = "btnZoneCenter";
            this.btnZoneCenter.Size = new System.Drawing.Size(98, 23);
            this.btnZoneCenter.TabIndex = 3;
            this.btnZoneCenter.Text = "Center in Zone...";
            this.btnZoneCenter.UseVisualStyleBackColor = true;
            this.btnZoneCenter.Click += new System.EventHandler(this.btnZoneCenter_Click);
            // 
            // btnClearLocation
            // 
            this.btnClearLocation.Location = new System.Drawing.Point(535, 20);
            this.btnClearLocation.Name = "btnClearLocation";
            this.btnClearLocation.Size = new System.Drawing.Size(51, 23);
            this.btnClearLocation.TabIndex = 2;
            this.btnClearLocation.Text = "Clear";
            this.btnClearLocation.UseVisualStyleBackColor = true;
            this.btnClearLocation.Click += new System.EventHandler(this.btnClearLocation_Click);
            // 
            // lblZObjectLocation
            // 
            this.lblZObjectLocation.Location = new System.Drawing.Point(11, 20);
            this.lblZObjectLocation.Name = "lblZObjectLocation";
            this.lblZObjectLocation.Size = new System.Drawing.Size(232, 23);
            this.lblZObjectLocation.TabIndex = 0;
            this.lblZObjectLocation.Text = "No Set";
            // 
            // btnViewCommand
            // 
            this.btnViewCommand.Location = new System.Drawing.Point(164, 159);
            this.btnViewCommand.Name = "btnViewCommand";
            this.btnViewCommand.Size = new System.Drawing.Size(41, 23);
            this.btnViewCommand.TabIndex = 4;
            this.btnViewCommand.Text = "View";
            this.btnViewCommand.UseVisualStyleBackColor = true;
            this.btnViewCommand.Visible = false;
            this.btnViewCommand.Click += new System.EventHandler(this.btnViewCommand_Click);
            // 
            // btnDeleteCommand
            // 
            this.btnDeleteCommand.Enabled = false;
            this.btnDeleteCommand.Location = new System.Drawing.Point(103, 159);
            this.btnDeleteCommand.Name = "btnDeleteCommand";
            this.btnDeleteCommand.Size = new System.Drawing.Size(55, 23);
            this.btnDeleteCommand.TabIndex = 3;
            this.btnDeleteCommand.Text = "Delete...";
            this.btnDeleteCommand.UseVisualStyleBackColor = true;
            this.btnDeleteCommand.Click += new System.EventHandler(this.btnDeleteCommand_Click);
            // 
            // btnEditCommand
            // 
            this.btnEditCommand.Enabled = false;
            this.btnEditCommand.Location = new System.Drawing.Point(55, 159);
            this.btnEditCommand.Name = "btnEditCommand";
            this.btnEditCommand.Size = new System.Drawing.Size(45, 23);
            this.btnEditCommand.TabIndex = 2;
            this.btnEditCommand.Text = "Edit...";
            this.btnEditCommand.UseVisualStyleBackColor = true;
            this.btnEditCommand.Click += new System.EventHandler(this.btnEditCommand_Click);
            // 
            // lvCommands
            // 
            this.lvCommands.CheckBoxes = true;
            this.lvCommands.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvCommands.FullRowSelect = true;
            this.lvCommands.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvCommands.HideSelection = false;
            this.lvCommands.Location = new System.Drawing.Point(6, 19);
            this.lvCommands.MultiSelect = false;
            this.lvCommands.Name = "lvCommands";
            this.lvCommands.Size = new System.Drawing.Size(199, 134);
            this.lvCommands.TabIndex = 5;
            this.lvCommands.UseCompatibleStateImageBehavior = false;
            this.lvCommands.View = System.Windows.Forms.View.Details;
            this.lvCommands.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvCommands_ItemChecked);
            this.lvCommands.SelectedIndexChanged += new System.EventHandler(this.lvCommands_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 193;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.lvCommands);
            this.groupBox7.Controls.Add(this.btnViewCommand);
            this.groupBox7.Controls.Add(this.btnDeleteCommand);
            this.groupBox7.Controls.Add(this.btnEditCommand);
            this.groupBox7.Controls.Add(this.btnNewCommand);
            this.groupBox7.Location = new System.Drawing.Point(614, 355);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(212, 192);
            this.groupBox7.TabIndex = 18;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Commands";
            // 
            // btnNewCommand
            // 
            this.btnNewCommand.Location = new System.Drawing.Point(6, 159);
            this.btnNewCommand.Name = "btnNewCommand";
            this.btnNewCommand.Size = new System.Drawing.Size(46, 23);
            this.btnNewCommand.TabIndex = 1;
            this.btnNewCommand.Text = "New...";
            this.btnNewCommand.UseVisualStyleBackColor = true;
            this.btnNewCommand.Click += new System.EventHandler(this.btnNewCommand_Click);
            // 
            // contextCommands
            // 
            this.contextCommands.Name = "contextCommands";
            this.contextCommands.Size = new System.Drawing.Size(61, 4);
            // 
            // frmCharacter
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(840, 592);
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.uBaseAttributes1);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCharacter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Character";
            this.Activated += new System.EventHandler(this.frmCharacter_Activated);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Pushes the object's state into the controls and resets the pending location from the
		/// stored ObjectLocation, which discards any unsaved Tag value.
		/// </summary>
		private void BindData()
		{
			uBaseAttributes1.SetZObject(zObject);

			if (((Character)zObject).StartingZoneId != Guid.Empty)
			{
				// Looks the zone up by id and selects its name, which must match an item BindZones
				// added.
				cboZones.SelectedItem = ((ZObject)CartridgeData.Instance.Cartridge.Zones[((Character)zObject).StartingZoneId]).Name;
			}
			else
			{
				// Selects the empty entry BindZones appends, meaning no starting zone.
				cboZones.SelectedItem = "";
			}

			// bind the location
			lblZObjectLocation.Tag = zObject.ObjectLocation;

			// 360 in all three fields is the not-set sentinel that Ok and btnClearLocation write;
			// any other combination counts as set.
			if (zObject.ObjectLocation.Latitude == 360 && zObject.ObjectLocation.Longitude == 360 && zObject.ObjectLocation.Altitude == 360)
			{
				bLocationSet = false;
			}
			else
			{
				bLocationSet = true;
			}

			lblZObjectLocation.Text = BindObjectLocation();
            BindCommands(); 
		}

        /// <summary>
        /// Rebuilds the list from the object's commands. Each row's Tag is the ZCommand itself, so
        /// checkbox changes reach the object directly.
        /// </summary>
        private void BindCommands()
        {
            // Detached while rows are rebuilt so that setting Checked does not run the handler
            // during the rebuild; reattached at the end.
            lvCommands.ItemChecked -= new ItemCheckedEventHandler(lvCommands_ItemChecked);
            lvCommands.Items.Clear();
            ListViewItem lvCommandItem = new ListViewItem();
            foreach (ZCommand zCommand in ((Character)zObject).ZCommands)
            {
                lvCommandItem = new ListViewItem(zCommand.Text);
                lvCommandItem.Tag = zCommand;
                lvCommandItem.Checked = zCommand.Enabled;
                lvCommands.Items.Add(lvCommandItem);
                    
            }
            lvCommands.ItemChecked +=new ItemCheckedEventHandler(lvCommands_ItemChecked); 

        }

		/// <summary>
		/// Adds zone names in cartridge order, then an empty entry. Ok maps SelectedIndex straight
		/// back into Zones, so this order must match. With no cartridge loaded the list stays
		/// empty.
		/// </summary>
		private void BindZones()
		{
			if (CartridgeData.Instance.Cartridge != null)
			{
				foreach (Zone zone in CartridgeData.Instance.Cartridge.Zones)
				{
					cboZones.Items.Add(zone.Name);
				}
				cboZones.Items.Add("");
			}
		}


		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// Validation failures show their own message box before this returns.
			if (!ValidateFields())
			{
				// Ok closes the dialog only when this handler ends by setting OK.
				DialogResult = DialogResult.None;
				return;
			}

			if (adding)
			{
				// Registers the object and rebuilds the cartridge's object table before the field
				// values are copied onto it.
				CartridgeData.Instance.Cartridge.Characters.Add(zObject);
				CartridgeData.Instance.Cartridge.LoadObjectTable(CartridgeData.Instance.Cartridge);
				// Adding also skips the rename branch below, so this value only keeps later
				// comparisons consistent.
				oldname = zObject.Name; 
			}

            //normal attributes 
            zObject.Name = uBaseAttributes1.ObjName;
            zObject.Description = uBaseAttributes1.Description;
            zObject.MediaId = uBaseAttributes1.MediaId;
            zObject.IconId = uBaseAttributes1.IconId;
            zObject.Visible = uBaseAttributes1.Visible;
            zObject.AltText = uBaseAttributes1.Alt;

            //used for character attribute
            ((Character)zObject).Type = (CharacterTypes)Enum.Parse(typeof(CharacterTypes), uEnumType.SelectedValue, true);
            ((Character)zObject).Gender = (Gender)Enum.Parse(typeof(Gender), uEnumGender.SelectedValue, true);

			// starting zone
			if (cboZones.SelectedItem != null) 
			{
				// The empty entry is last, so any other index lines up with Zones. For example,
				// zones A and B give the items A, B, ""; picking B (index 1) stores Zones[1].Id.
				if (cboZones.SelectedItem.ToString() == "")
				{
					((Character)zObject).StartingZoneId = Guid.Empty;
				}
				else
				{
					((Character)zObject).StartingZoneId = ((ZObject)CartridgeData.Instance.Cartridge.Zones[cboZones.SelectedIndex]).Id;
				}
			}

            //see if we have a location set; otherwise mark it as not set (360,360,360)
			if (bLocationSet == true)
			{
				// Stores the ZonePoint picked through btnZoneCenter, or the stored one that
				// BindData put back.
				zObject.ObjectLocation = (ZonePoint)lblZObjectLocation.Tag;
			}
			else
			{
				// Writes the not-set sentinel into the existing ZonePoint in place.
				zObject.ObjectLocation.Latitude = 360;
				zObject.ObjectLocation.Longitude = 360;
				zObject.ObjectLocation.Altitude = 360;
			}

            string oldLuaName;
            string newLuaName;
			foreach (ListViewItem lvCommandItem in lvCommands.Items)
			{
				// Rows are matched to commands by Text; with duplicate texts, every matching
				// command takes this row's values.
				ZCommand itemTag = (ZCommand)lvCommandItem.Tag;
                // find the commands in the ZObject container
                foreach (ZCommand zCommand in ((Character)zObject).ZCommands)
                {
                    if (zCommand.Text == itemTag.Text)
                    {
                        zCommand.Enabled = itemTag.Enabled;
                        zCommand.Text = itemTag.Text;
                        zCommand.EmptyTargetListText = itemTag.EmptyTargetListText;

                        if (!adding && oldname != zObject.Name)
                        {
                            // A script name is the object's Lua type prefix followed by the Lua
                            // form of its name; the script is rewritten from the old form to the
                            // new one.
                            oldLuaName = LuaOutput.TranslateToLuaName(zObject) + LuaOutput.GetLuaName(oldname);
                            newLuaName = LuaOutput.TranslateToLuaName(zObject) + LuaOutput.GetLuaName(zObject.Name);

                            CartridgeData.Instance.WigCartEvents.RenameObjectInScript(oldLuaName, newLuaName);
                            // Renamed once: the loop meets one matching row per command.
                            oldname = zObject.Name;

                        }


                    }
                    
                }
			}

			// Setting OK closes the modal dialog and reports success to its caller.
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Returns false after showing a message for a null or empty name, a duplicate name, or
		/// description text that LuaOutput rejects. The duplicate check takes precedence over the
		/// description check.
		/// </summary>
		private bool ValidateFields()
		{
			string msg = "";
			bool rt = true;

            System.Collections.ArrayList focusableControls = new System.Collections.ArrayList();

            // A null name needs its own check, because the Length test below would throw on it.
            if (uBaseAttributes1.ObjName == null)  //needed for update mode.
            {
                MessageBox.Show("Name Required.", "Required Fields", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error, 
                    MessageBoxDefaultButton.Button1); 
                return false;
            }
            if (uBaseAttributes1.ObjName == "" || uBaseAttributes1.ObjName.Length == 0)
            {
                MessageBox.Show("Name Required.", "Required Fields", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error, 
                    MessageBoxDefaultButton.Button1); 
                return false;
            }

			// Duplicates are checked when adding or renaming. The type key is the lower-cased class name,
			// e.g. "character".
			if ((adding || uBaseAttributes1.ObjName != oldname) && CartridgeData.IsDuplicate(uBaseAttributes1.ObjName, zObject.GetType().Name.ToLower(), CartridgeData.Instance.Cartridge))
			{
				MessageBox.Show("Duplicate name found for this object type.", "Duplicate Name", 
					MessageBoxButtons.OK, MessageBoxIcon.Error,
					MessageBoxDefaultButton.Button1);
                // Puts the caret back in the name box so the user can correct it.
                uBaseAttributes1.SetFocus("txtName");
                return false;
			}

			if (msg.Length > 0)
			{
				MessageBox.Show("Required Field(s)\r\n\r\n" + msg, "Required Fields", 
					MessageBoxButtons.OK, MessageBoxIcon.Error, 
					MessageBoxDefaultButton.Button1); 

                if (focusableControls.Count > 0)
                {
                    uBaseAttributes1.SetFocus((string)focusableControls[0]);
                }
			}
            else if (!LuaOutput.IsValidLuaString(uBaseAttributes1.Description))
            {
                MessageBox.Show("Invalid text in the description field.", "Invalid Text", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error, 
                    MessageBoxDefaultButton.Button1);
                
                rt = false;
            }

			return rt;
		}

		/// <summary>
		/// Turns the pending location in Tag into display text. The Tag is also what Ok saves.
		/// </summary>
		private string BindObjectLocation()
		{
			ZonePoint zonePt = (ZonePoint)lblZObjectLocation.Tag;

            if (!bLocationSet) //was a unlocate button clicked
            {
                return "Not Set";
            }

			if (zonePt == null)
			{
				return "Not Set";
			}

			// Only latitude and longitude are tested here; altitude is ignored.
			if (zonePt.Latitude == 360 && zonePt.Longitude == 360)
			{
				return "Not Set";
			}

			string sCoords = "";
			switch (coord)
			{
                case ("dec"):
                    // Up to five decimals, rounded; for example, 47.123456 shows as "47.12346".
                    sCoords = zonePt.Latitude.ToString("##.#####");
                    sCoords += " " + zonePt.Longitude.ToString("###.#####");
                    break;
                case ("dmm"):
                    // The "dmm" and "solrifen" texts come entirely from the Utils helpers.
                    Utils.LatLonDmm dmmResults = Utils.GetLatLonDmm(zonePt.Latitude,zonePt.Longitude);
                    sCoords = dmmResults.GetLatitude();
                    sCoords += " " + dmmResults.GetLongitude();
                    break;
                case ("solrifen"):
                    Utils.LatLonSolrifen solrifenResults = Utils.GetLatLonSolrifen(zonePt.Latitude,zonePt.Longitude);
                    sCoords = solrifenResults.GetLatitude();
                    sCoords += " " + solrifenResults.GetLongitude();
                    break;
			}

			return sCoords;
		}

		/// <summary>
		/// Takes effect at once rather than at Ok: the stored location becomes the sentinel and the
		/// object leaves every zone inventory that lists it.
		/// </summary>
		private void btnClearLocation_Click(object sender, System.EventArgs e)
		{
			lblZObjectLocation.Tag = null;
			bLocationSet = false;
            ((Character)zObject).ObjectLocation = new ZonePoint(360.0, 360.0, 360.0);
            lblZObjectLocation.Text = BindObjectLocation();
			lblInZone.Text = "";
            
            
            foreach (Zone zone in CartridgeData.Instance.Cartridge.Zones)
            {
                if (zone.Inventory.Contains(zObject.Id))
                {
                    // Only the first occurrence of the id in each inventory is removed.
                    zone.Inventory.RemoveAt(zone.Inventory.IndexOf(zObject.Id));
                }
            }


			// BindData re-reads the sentinel, so bLocationSet stays false.
			BindData();
		}

		/// <summary>
		/// Two dialogs run in sequence: pick a zone, then place the object relative to it. The
		/// chosen point is held in Tag until Ok saves it.
		/// </summary>
		private void btnZoneCenter_Click(object sender, System.EventArgs e)
		{
			frmPickZoneDialog fpzd = new frmPickZoneDialog();
			
			if (fpzd.ShowDialog(this) == DialogResult.OK)
			{
				frmZoneObjectRef fzo = new frmZoneObjectRef(fpzd.SelectedZone, zObject);
				if (fzo.ShowDialog(this) == DialogResult.OK)
				{
					ZonePoint pt = new ZonePoint(fzo.ObjectLatLon.Latitude, fzo.ObjectLatLon.Longitude);
					// Round-trips through the "dec" display format, so the saved value equals what
					// is shown; for example, 47.1234567 becomes 47.12346.
					pt.Latitude = Convert.ToDouble(pt.Latitude.ToString("##.#####"));
					pt.Longitude = Convert.ToDouble(pt.Longitude.ToString("###.#####"));

					lblInZone.Text = fzo.InZone.Name;

					if (!fzo.InZone.Inventory.Contains(zObject.Id))
					{
						if (MessageBox.Show("This object is not in the zone you've placed it in. Do you want to put this object in that zone?\r\nZone: " + fzo.InZone.Name, "Object not in Zone", 
							MessageBoxButtons.YesNo, MessageBoxIcon.Question,
							MessageBoxDefaultButton.Button1) == DialogResult.Yes)
						{
							// The inventory changes immediately, independent of Ok.
							fzo.InZone.Inventory.Add(zObject.Id);
							BindData(); 
						}
					}

					// Set after BindData, which reloads the stored location.
					lblZObjectLocation.Tag = pt;
					bLocationSet = true;
					lblZObjectLocation.Text = BindObjectLocation();
				}
			}
		}
        /// <summary>
        /// Lists the checked commands in a context menu shown above and to the left. The button is
        /// hidden in the designer layout.
        /// </summary>
        private void btnViewCommand_Click(object sender, EventArgs e)
        {
            contextCommands.Items.Clear();

            foreach (ListViewItem lItem in lvCommands.Items)
            {
                if (lItem.Checked)
                {
                    contextCommands.Items.Add(((ZCommand)lItem.Tag).Text);

                }
            }
            contextCommands.Show(lvCommands,lvCommands.Location,ToolStripDropDownDirection.AboveLeft);

        }
        /// <summary>
        /// Adds a custom command from the builder dialog. Names are compared case-insensitively, so
        /// "Talk" is rejected when "talk" exists.
        /// </summary>
        private void btnNewCommand_Click(object sender, EventArgs e)
        {
            commandbuilder.frmCommandBuilder fcb = new frmCommandBuilder(zObject);

            if (fcb.ShowDialog(this) == DialogResult.OK)
            {

                foreach (ZCommand zc in ((Character)zObject).ZCommands)
                {
                    if (zc.Text.ToLower() == fcb.menuText.ToLower())
                    {
                        MessageBox.Show(fcb.menuText + " Exists in this object's commands.","Duplicate Command");
                        return;
                    }
                }

                ZCommand zcmd = new ZCommand(fcb.menuText);
                zcmd.CmdWith = fcb.bCommandWith;
                zcmd.Enabled = true;
                zcmd.Custom = true;
                zcmd.WorksWithAll = fcb.WorksWithAll;
                zcmd.WorksWithList = fcb.WorksWithList;
                zcmd.EmptyTargetListText = fcb.EmptyTargetListText;
                ((Character)zObject).ZCommands.Add(zcmd);
                BindCommands();
                // Refreshes the event list in the attributes control so it reflects the changed
                // command set.
                uBaseAttributes1.BuildEventList();

                lvCommands.Items[lvCommands.Items.Count - 1].Selected = true;
                lvCommands.EnsureVisible(lvCommands.Items.Count - 1);
                lvCommands.Focus();
            }
        }
        /// <summary>
        /// Assumes a selected row; the button is enabled only while one exists.
        /// </summary>
        private void btnEditCommand_Click(object sender, EventArgs e)
        {
            ListViewItem lItem = lvCommands.Items[lvCommands.SelectedIndices[0]];
            ZCommand zcmd = (ZCommand)lItem.Tag;
            string oldText = zcmd.Text;
            int selectIndex = 0;

            commandbuilder.frmCommandBuilder fcb = new frmCommandBuilder(zObject,zcmd.Text, zcmd.CmdWith, zcmd.WorksWithAll, zcmd.WorksWithList, zcmd.EmptyTargetListText);
            if (fcb.ShowDialog(this) == DialogResult.OK)
            {
                for (int i =0; i < ((Character)zObject).ZCommands.Count; i++)
                {
                    // Finds the first command whose text matches the selection and overwrites it
                    // with the builder's values.
                    if (((ZCommand)((Character)zObject).ZCommands[i]).Text == zcmd.Text)
                    {
                        ((ZCommand)((Character)zObject).ZCommands[i]).Text = fcb.menuText;
                        ((ZCommand)((Character)zObject).ZCommands[i]).CmdWith = fcb.bCommandWith;
                        ((ZCommand)((Character)zObject).ZCommands[i]).WorksWithAll = fcb.WorksWithAll;
                        ((ZCommand)((Character)zObject).ZCommands[i]).WorksWithList = fcb.WorksWithList;
                        ((ZCommand)((Character)zObject).ZCommands[i]).EmptyTargetListText = fcb.EmptyTargetListText;

                        //rename the events associated with the command.
                        if (oldText != fcb.menuText)
                        {
                                string strOldObj = LuaOutput.TranslateToLuaName(zObject) + LuaOutput.GetLuaName(zObject.Name);
                                // Events are keyed by "On" plus the Lua form of the command text
                                // and by the object's Lua name. A renamed command therefore
                                // renames each matching event, keeping its handlers attached.
                                string strOldEvent = "On" + LuaOutput.GetLuaName(oldText);

                                System.Collections.Generic.List<ZonesAuthor.template20.wigEvent> eventList = CartridgeData.Instance.WigCartEvents.GetEventsByType(template20.wigCartEvents.EventTypes.WigEvent);

                                foreach (template20.wigEvent wevent in eventList)
                                {
                                    if (wevent.Name == strOldEvent && wevent.ObjectName == strOldObj)
                                    {
                                        wevent.Name = "On" + LuaOutput.GetLuaName(fcb.menuText);
                                    }
                                }

                        }

                        // The command keeps its list position, so the same row is reselected after
                        // the rebuild; with no match this stays 0.
                        selectIndex = i;
                        break;
                    }
                }
                BindCommands();
                uBaseAttributes1.BuildEventList();

                lvCommands.Items[selectIndex].Selected = true;
                lvCommands.EnsureVisible(selectIndex);
                lvCommands.Focus();
            }
        }
        /// <summary>
        /// After confirmation, removes the selected command and every WigEvent tied to it, keyed as
        /// in btnEditCommand_Click.
        /// </summary>
        private void btnDeleteCommand_Click(object sender, EventArgs e)
        {
            ListViewItem lItem = lvCommands.Items[lvCommands.SelectedIndices[0]];
            ZCommand zcmd = (ZCommand)lItem.Tag;

            if (MessageBox.Show("Delete " + zcmd.Text + " command?\r\nThis will also delete any Event  and Conditions/Actions associated with the command."
                ,"Delete Command",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1)
                == DialogResult.Yes)
            {
                ((Character)zObject).ZCommands.Remove(zcmd);

                string strOldObj = LuaOutput.TranslateToLuaName(zObject) + LuaOutput.GetLuaName(zObject.Name);

                System.Collections.Generic.List<ZonesAuthor.template20.wigEvent> eventList = CartridgeData.Instance.WigCartEvents.GetEventsByType(template20.wigCartEvents.EventTypes.WigEvent);

                foreach (template20.wigEvent wevent in eventList)
                {
                    if (wevent.Name == "On" + LuaOutput.GetLuaName(zcmd.Text) && wevent.ObjectName == strOldObj)
                    {
                        CartridgeData.Instance.WigCartEvents.WigEvents.Remove(wevent);
                    }
                }


                BindCommands();
                uBaseAttributes1.BuildEventList();
            }

        }
        private void lvCommands_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With nothing selected, Edit and Delete are disabled because their handlers read
            // SelectedIndices[0].
            if (lvCommands.SelectedIndices.Count == 0)
            {
                btnEditCommand.Enabled = false;
                btnDeleteCommand.Enabled = false;
                return;
            }

            ListViewItem lItem = lvCommands.Items[lvCommands.SelectedIndices[0]];
            ZCommand zCommand = (ZCommand)lItem.Tag;

            btnEditCommand.Enabled = true;
            btnDeleteCommand.Enabled = true;
        }
        /// <summary>
        /// Writes the checkbox state into the tagged command at once; Ok later copies the same
        /// value again.
        /// </summary>
        private void lvCommands_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            ListViewItem lItem = e.Item;
            // Skips the update when the event carries no item.
            if (lItem == null) { return; }

            ZCommand zCommand = (ZCommand)lItem.Tag;

            zCommand.Enabled = lItem.Checked;

        }
        /// <summary>
        /// Runs on every activation, including a return from a child dialog, so focus goes back to
        /// the name box each time.
        /// </summary>
        private void frmCharacter_Activated(object sender, EventArgs e)
        {
            uBaseAttributes1.SetFocus("txtName");
        }
	}
}
