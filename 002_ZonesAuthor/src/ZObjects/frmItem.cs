/*
 * Provides the dialog for creating or editing an Item. A shared attributes control holds the name,
 * description, media and visibility, while the form itself handles the Locked and Opened flags,
 * the item's location and its command list. The parameterless constructor builds a new Item seeded
 * with one enabled command per ZUserActions name, and the other constructor binds an existing
 * object. A picked location waits in the location label's Tag until Ok, which also adds a new item
 * to the cartridge and renames script references. Command ticks, additions, edits and deletions go
 * straight to the object's ZCommands and script events.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Win32;
using ZonesFramework;

namespace ZonesAuthor.ZObjects
{
	/// <summary>
	/// Summary description for frmItem.
	/// </summary>
	public class frmItem : System.Windows.Forms.Form
	{
        #region variables
        /// <summary>
        /// The object being edited; cast to Item wherever Locked, Opened or ZCommands are used, so
        /// it must be an Item.
        /// </summary>
        ZonesFramework.ZObject zObject;
		/// <summary>
		/// Set only by the parameterless constructor; makes Ok add the object to the cartridge and
		/// makes ValidateFields always run the duplicate-name check.
		/// </summary>
		bool adding;
        /// <summary>
        /// True while BindCommands refills the list, so lvCommands_ItemChecked does not write row
        /// states back to the commands.
        /// </summary>
        bool bBinding = false;
        /// <summary>
        /// Coordinate display style used by BindObjectLocation; stays "dec" unless a Coordinates
        /// setting is found.
        /// </summary>
        string coord = "dec";
        /// <summary>
        /// Name the object had when the form opened (empty for a new item); compared on Ok to
        /// detect renames for the duplicate check and script renaming.
        /// </summary>
        string  oldname = "";
        bool giveable;
        bool takeable;
        bool useable;

		private ZonesAuthor.usercontrols.uBaseAttributes uBaseAttributes1;
		private System.Windows.Forms.Button btnOk;
        private GroupBox groupBox3;
        private CheckBox chkLocked;
        private CheckBox chkOpen;
        private GroupBox groupBox6;
        private Label lblZObjectLocation;
        /// <summary>
        /// Whether the Tag of lblZObjectLocation holds a location to save; when false, Ok stores
        /// 360 in each coordinate instead.
        /// </summary>
        private bool bLocationSet = false;
        private Button btnClearOriginalLocation;
        private Button btnZoneCenter;
        private GroupBox groupBox7;
        private Button btnNewCommand;
        private Button btnViewCommand;
        private Button btnDeleteCommand;
        private Button btnEditCommand;
        private ContextMenuStrip contextCommands;
        private CheckBox chkGiveable;
        private CheckBox chkTakeable;
        private CheckBox chkUseable;
        private ListView lvCommands;
        private ColumnHeader columnHeader1;
        private Label lblInZone;
        private System.ComponentModel.IContainer components;
        #endregion

        /// <summary>
        /// Creates a new Item and seeds its commands; nothing joins the cartridge until Ok
        /// succeeds.
        /// </summary>
        public frmItem()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            uBaseAttributes1.SetOverrides( new bool[]{false, false,false, false});
			
            // The new Item goes to the attributes control before its commands exist; BindCommands
            // at the end shows them.
            zObject = new Item();
            uBaseAttributes1.SetZObject(zObject);
            uBaseAttributes1.SetTabOverrides( new bool[]{false, true});
			
			adding = true;
            InitRegValues();

            // Each ZUserActions name becomes an enabled command with CmdWith off, so an enum with
            // three names yields three checked rows.
            foreach (string ev in System.Enum.GetNames(typeof(ZonesFramework.ZObject.ZUserActions)))
            {
                ZCommand cmd = new ZCommand(ev);
                cmd.Enabled = true;
                cmd.CmdWith = false;
                ((Item)zObject).ZCommands.Add(cmd);
            }
            BindCommands();
		}

		/// <summary>
		/// Edits an existing object, which must be an Item; its name is kept in oldname before any
		/// change so renames can be detected.
		/// </summary>
		public frmItem(ZonesFramework.ZObject zObject)
		{
			//
			// Required for Windows Form Designer support
            //
            InitializeComponent();
 

			this.zObject = zObject;
            oldname = zObject.Name;
            // Read before BindData, which shows the location in this style.
            InitRegValues();
			BindData();

            uBaseAttributes1.SetOverrides(new bool[] { false, false, false, false });
            uBaseAttributes1.SetTabOverrides(new bool[] { false, true});
		}

        void InitRegValues()
        {
            // Takes the data of the first General value named Coordinates; if there is none, coord
            // keeps its earlier value.
            RegValue[] regVal = ZIReg.GetRegValues("General");

            for (int i = 0; i < regVal.Length; i++)
            {
                if (regVal[i].name == "Coordinates")
                {
                    coord = regVal[i].data;
                    break;
                }
            }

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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmItem));
            this.btnOk = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.chkOpen = new System.Windows.Forms.CheckBox();
            this.chkLocked = new System.Windows.Forms.CheckBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.lblInZone = new System.Windows.Forms.Label();
            this.btnZoneCenter = new System.Windows.Forms.Button();
            this.btnClearOriginalLocation = new System.Windows.Forms.Button();
            this.lblZObjectLocation = new System.Windows.Forms.Label();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.lvCommands = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.btnViewCommand = new System.Windows.Forms.Button();
            this.btnDeleteCommand = new System.Windows.Forms.Button();
            this.btnEditCommand = new System.Windows.Forms.Button();
            this.btnNewCommand = new System.Windows.Forms.Button();
            this.contextCommands = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.uBaseAttributes1 = new ZonesAuthor.usercontrols.uBaseAttributes();
            this.groupBox3.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(351, 615);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 9;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.chkOpen);
            this.groupBox3.Controls.Add(this.chkLocked);
            this.groupBox3.Location = new System.Drawing.Point(18, 349);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(136, 104);
            this.groupBox3.TabIndex = 13;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Information";
            // 
            // chkOpen
            // 
            this.chkOpen.Location = new System.Drawing.Point(8, 48);
            this.chkOpen.Name = "chkOpen";
            this.chkOpen.Size = new System.Drawing.Size(104, 24);
            this.chkOpen.TabIndex = 1;
            this.chkOpen.Text = "Opened";
            // 
            // chkLocked
            // 
            this.chkLocked.Location = new System.Drawing.Point(8, 24);
            this.chkLocked.Name = "chkLocked";
            this.chkLocked.Size = new System.Drawing.Size(104, 24);
            this.chkLocked.TabIndex = 0;
            this.chkLocked.Text = "Locked";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.lblInZone);
            this.groupBox6.Controls.Add(this.btnZoneCenter);
            this.groupBox6.Controls.Add(this.btnClearOriginalLocation);
            this.groupBox6.Controls.Add(this.lblZObjectLocation);
            this.groupBox6.Location = new System.Drawing.Point(18, 547);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(678, 53);
            this.groupBox6.TabIndex = 16;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Location";
            // 
            // lblInZone
            // 
            this.lblInZone.Location = new System.Drawing.Point(246, 21);
            this.lblInZone.Name = "lblInZone";
            this.lblInZone.Size = new System.Drawing.Size(256, 23);
            this.lblInZone.TabIndex = 4;
            // 
            // btnZoneCenter
            // 
            this.btnZoneCenter.Location = new System.Drawing.Point(522, 21);
            this.btnZoneCenter.Name = "btnZoneCenter";
            this.btnZoneCenter.Size = new System.Drawing.Size(97, 23);
            this.btnZoneCenter.TabIndex = 3;
            this.btnZoneCenter.Text = "Center in Zone...";
            this.btnZoneCenter.UseVisualStyleBackColor = true;
            this.btnZoneCenter.Click += new System.EventHandler(this.btnZoneCenter_Click);
            // 
            // btnClearOriginalLocation
            // 
            this.btnClearOriginalLocation.Location = new System.Drawing.Point(623, 21);
            this.btnClearOriginalLocation.Name = "btnClearOriginalLocation";
            this.btnClearOriginalLocation.Size = new System.Drawing.Size(46, 23);
            this.btnClearOriginalLocation.TabIndex = 2;
            this.btnClearOriginalLocation.Text = "Clear";
            this.btnClearOriginalLocation.UseVisualStyleBackColor = true;
            this.btnClearOriginalLocation.Click += new System.EventHandler(this.btnClearOriginalLocation_Click);
            // 
            // lblZObjectLocation
            // 
            this.lblZObjectLocation.Location = new System.Drawing.Point(11, 21);
            this.lblZObjectLocation.Name = "lblZObjectLocation";
            this.lblZObjectLocation.Size = new System.Drawing.Size(237, 23);
            this.lblZObjectLocation.TabIndex = 0;
            this.lblZObjectLocation.Text = "Not Set";
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.lvCommands);
            this.groupBox7.Controls.Add(this.btnViewCommand);
            this.groupBox7.Controls.Add(this.btnDeleteCommand);
            this.groupBox7.Controls.Add(this.btnEditCommand);
            this.groupBox7.Controls.Add(this.btnNewCommand);
            this.groupBox7.Location = new System.Drawing.Point(160, 349);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(337, 192);
            this.groupBox7.TabIndex = 17;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Commands";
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
            this.lvCommands.Size = new System.Drawing.Size(316, 134);
            this.lvCommands.TabIndex = 5;
            this.lvCommands.UseCompatibleStateImageBehavior = false;
            this.lvCommands.View = System.Windows.Forms.View.Details;
            this.lvCommands.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvCommands_ItemChecked);
            this.lvCommands.SelectedIndexChanged += new System.EventHandler(this.lvCommands_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 309;
            // 
            // btnViewCommand
            // 
            this.btnViewCommand.Location = new System.Drawing.Point(164, 159);
            this.btnViewCommand.Name = "btnViewCommand";
            this.btnViewCommand.Size = new System.Drawing.Size(41, 23);
            this.btnViewCommand.TabIndex = 4;
            this.btnViewCommand.Text = "View";
            this.btnViewCommand.UseVisualStyleBackColor = true;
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
            this.uBaseAttributes1.Size = new System.Drawing.Size(746, 327);
            this.uBaseAttributes1.TabIndex = 0;
            this.uBaseAttributes1.Takeable = false;
            this.uBaseAttributes1.Useable = false;
            this.uBaseAttributes1.Visible = false;
            // 
            // frmItem
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(774, 642);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.uBaseAttributes1);
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmItem";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Item";
            this.Activated += new System.EventHandler(this.frmItem_Activated);
            this.groupBox3.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region methods
        /// <summary>
        /// Loads the object's state into the controls. The location goes into the label's Tag, and
        /// bLocationSet follows the point's InvalidZonePoint flag, so after this call both reflect
        /// the stored location, not a pending pick.
        /// </summary>
        void BindData()
        {
            uBaseAttributes1.SetZObject(zObject);

			chkLocked.Checked = ((Item)zObject).Locked;
            chkOpen.Checked = ((Item)zObject).Opened;

            lblZObjectLocation.Tag = zObject.ObjectLocation;
            if (zObject.ObjectLocation.InvalidZonePoint)
                bLocationSet = false;
            else
                bLocationSet = true;

            lblZObjectLocation.Text = BindObjectLocation();

            BindCommands();
        }
        /// <summary>
        /// Rebuilds the rows from ZCommands, one per command, with each row's Tag pointing at its
        /// ZCommand and its check box showing Enabled. The handler is detached and bBinding set so
        /// that setting Checked causes no write-backs. The clear drops any selection, so callers
        /// reselect afterwards.
        /// </summary>
        void BindCommands()
        {
            bBinding = true;
            lvCommands.ItemChecked -= new ItemCheckedEventHandler(lvCommands_ItemChecked);
            lvCommands.Items.Clear();

            ListViewItem lvItem = new ListViewItem();
            foreach (ZCommand cmd in ((Item)zObject).ZCommands)
            {
                lvItem = new ListViewItem(cmd.Text);
                lvItem.Tag = cmd;
                lvItem.Checked = cmd.Enabled;
                lvCommands.Items.Add(lvItem);
            }

            lvCommands.ItemChecked += new ItemCheckedEventHandler(lvCommands_ItemChecked);
            bBinding = false;
        }
        void btnOk_Click(object sender, System.EventArgs e)
        {
            if (!ValidateFields())
            {
                // Ok closes the dialog only when this handler ends by setting OK.
                DialogResult = System.Windows.Forms.DialogResult.None;
                return;
            }

            // A new item joins the cartridge's Items and the object table is reloaded before the
            // name from the attributes control is assigned below.
            if (adding)
            {
                CartridgeData.Instance.Cartridge.Items.Add(zObject);
                CartridgeData.Instance.Cartridge.LoadObjectTable(CartridgeData.Instance.Cartridge);
                oldname = zObject.Name;
            }

            zObject.Name = uBaseAttributes1.ObjName;
            zObject.Description = uBaseAttributes1.Description;
            zObject.MediaId = uBaseAttributes1.MediaId;
            zObject.IconId = uBaseAttributes1.IconId;
            zObject.Visible = uBaseAttributes1.Visible;
            zObject.AltText = uBaseAttributes1.Alt;

            ((Item)zObject).Locked = chkLocked.Checked;
            ((Item)zObject).Opened = chkOpen.Checked;
            
            // A pending point in the Tag replaces the object's location; otherwise the existing
            // point's three coordinates are set to 360, the same values the Clear button stores.
            if (bLocationSet)
                zObject.ObjectLocation = (ZonePoint)lblZObjectLocation.Tag;
            else
            {
                zObject.ObjectLocation.Latitude = 360.0;
                zObject.ObjectLocation.Longitude = 360.0;
                zObject.ObjectLocation.Altitude = 360.0;
            }

            // Pairs each row's command with the object's command of exactly the same Text.
            foreach (ListViewItem lv in lvCommands.Items)
            {
                ZCommand cmdLV = (ZCommand)lv.Tag;
                foreach (ZCommand cmd in ((Item)zObject).ZCommands)
                {
                    if (cmd.Text == cmdLV.Text)
                    {
                        cmd.Enabled = cmdLV.Enabled;
                        cmd.Text = cmdLV.Text;
                        cmd.EmptyTargetListText = cmdLV.EmptyTargetListText;

                        if (!adding && oldname != zObject.Name)
                        {
                            // Script references are built as TranslateToLuaName of the object
                            // followed by GetLuaName of the name, for both the old and the new
                            // name, then replaced in the cartridge events.
                            string oldObj = LuaOutput.TranslateToLuaName(zObject) + LuaOutput.GetLuaName(oldname);
                            string newObj = LuaOutput.TranslateToLuaName(zObject) + LuaOutput.GetLuaName(zObject.Name);
                            CartridgeData.Instance.WigCartEvents.RenameObjectInScript(oldObj, newObj);
                            // Renamed once: the loop meets one matching row per command.
                            oldname = zObject.Name;
                        }
                    }
                }
            }
            this.DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// Shows a message and returns false when the name is null or empty, or when adding or
        /// renaming to a name already used by this type. Otherwise the result rests on the
        /// description passing IsValidLuaString.
        /// </summary>
        bool ValidateFields()
        {
            string strMessage = "";
            bool bOk = true;
            ArrayList fields = new ArrayList();

            if (uBaseAttributes1.ObjName == null)
            {
                MessageBox.Show("Name Required.", "Required Fields", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
                return false;
            }

            if ((uBaseAttributes1.ObjName == "") || (uBaseAttributes1.ObjName.Length == 0))
            {
                MessageBox.Show("Name Required.", "Required Fields", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
                return false;
            }

            if (adding || uBaseAttributes1.ObjName != oldname)
            {
                // Duplicates are checked when adding or renaming, within names of the same lower-cased
                // type name.
                if (CartridgeData.IsDuplicate(uBaseAttributes1.ObjName, zObject.GetType().Name.ToLower(), CartridgeData.Instance.Cartridge))
                {
                    MessageBox.Show("Duplicate name found for this object type.", "Duplicate Name", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
                    // Sends focus back to the name box so the user can correct the duplicate.
                    uBaseAttributes1.SetFocus("txtName");
                    return false;
                }
            }

            if (strMessage.Length > 0)
            {
                MessageBox.Show("Required Field(s)\r\n\r\n" + strMessage, "Required Fields", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
                if (fields.Count > 0)
                    uBaseAttributes1.SetFocus((String)fields[0]);
            }
            else
            {
                if (!LuaOutput.IsValidLuaString(uBaseAttributes1.Description))
                {
                    MessageBox.Show("Invalid text in the description field.", "Invalid Text", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
                    bOk = false;
                }
                
            }

            return bOk;
        }
        /// <summary>
        /// Formats the location held in the label's Tag. It returns "Not Set" when bLocationSet is
        /// false, the Tag is null or the point is flagged invalid.
        /// </summary>
        string BindObjectLocation()
        {
            ZonePoint pt = (ZonePoint)lblZObjectLocation.Tag;
            if ((!bLocationSet) || (pt == null))
                return "Not Set";

            if (pt.InvalidZonePoint)
                return "Not Set";

            string str = "";
            // Any value other than dec, dmm or solrifen produces an empty label.
            switch (coord)
            {
                case "dec":
                    // Example: latitude 47.6062095 and longitude -122.3320708 give "47.60621
                    // -122.33207"; the # pattern rounds to five decimals and drops trailing zeros.
                    str = pt.Latitude.ToString("##.#####");
                    str += " " + pt.Longitude.ToString("###.#####");
                    break;
                case "dmm":
                    Utils.LatLonDmm dmm = Utils.GetLatLonDmm(pt.Latitude, pt.Longitude);
                    str = dmm.GetLatitude();
                    str += " " + dmm.GetLongitude();
                    break;
                case "solrifen":
                    Utils.LatLonSolrifen solrifen = Utils.GetLatLonSolrifen(pt.Latitude, pt.Longitude);
                    str = solrifen.GetLatitude();
                    str += " " + solrifen.GetLongitude();
                    break;
            }

            return str;
        }
        #endregion

        /// <summary>
        /// Drops the location at once rather than on Ok. It clears the pending Tag, stores 360
        /// coordinates on the object and removes one occurrence of the object's Id from each zone
        /// inventory that contains it. BindData then reloads the controls from the object.
        /// </summary>
        private void btnClearOriginalLocation_Click(object sender, EventArgs e)
        {
            lblZObjectLocation.Tag = (ZonePoint)null;
            bLocationSet = false;

            zObject.ObjectLocation = new ZonePoint(360.0, 360.0, 360.0);
            lblZObjectLocation.Text = BindObjectLocation();
            lblInZone.Text = "";

            foreach (Zone z in CartridgeData.Instance.Cartridge.Zones)
            {
                if (z.Inventory.Contains(zObject.Id))
                    z.Inventory.RemoveAt(z.Inventory.IndexOf(zObject.Id));
            }

            BindData();
        }

        /// <summary>
        /// Asks for a zone, then for a position in it through frmZoneObjectRef. The chosen point is
        /// rounded to five decimals through the same # format the label uses, so 47.6062095 becomes
        /// 47.60621.
        /// </summary>
        private void btnZoneCenter_Click(object sender, EventArgs e)
        {
            frmPickZoneDialog dlg = new frmPickZoneDialog();
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                frmZoneObjectRef zoneRef = new frmZoneObjectRef(dlg.SelectedZone, zObject);
                if (zoneRef.ShowDialog(this) == DialogResult.OK)
                {
                    ZonePoint latLon = new ZonePoint(zoneRef.ObjectLatLon.Latitude, zoneRef.ObjectLatLon.Longitude);
                    latLon.Latitude = Convert.ToDouble(latLon.Latitude.ToString("##.#####"));
                    latLon.Longitude = Convert.ToDouble(latLon.Longitude.ToString("###.#####"));

                    // If the returned zone does not list the object, the user may add it; that
                    // inventory change applies immediately, not on Ok.
                    if (!zoneRef.InZone.Inventory.Contains(zObject.Id))
                    {
                        DialogResult ds = MessageBox.Show("This object is not in the zone you've placed it in. Do you want to put this object in that zone?\r\n" +
                            "Zone: " + zoneRef.InZone.Name, "Object not in Zone",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                        if (ds == DialogResult.Yes)
                        {
                            zoneRef.InZone.Inventory.Add(zObject.Id);
                            BindData();
                        }
                    }

                    // Set after BindData, which reloads the stored location.
                    lblZObjectLocation.Tag = latLon;
                    bLocationSet = true;
                    lblZObjectLocation.Text = BindObjectLocation();
                    lblInZone.Text = "In " + zoneRef.InZone.Name;
                }
            }
        }

        private void btnViewCommand_Click(object sender, EventArgs e)
        {
            // Previews the checked commands as a context menu, rebuilt from the rows on each click
            // so unchecked commands never appear.
            contextCommands.Items.Clear();

            foreach (ListViewItem lv in lvCommands.Items)
            {
                if(lv.Checked)
                    contextCommands.Items.Add(((ZCommand)lv.Tag).Text);
            }

            contextCommands.Show(lvCommands, lvCommands.Location, ToolStripDropDownDirection.AboveLeft);
        }

        /// <summary>
        /// Opens the command builder for a new custom command. A text that matches an existing
        /// command when case is ignored is rejected, and nothing is added.
        /// </summary>
        private void btnNewCommand_Click(object sender, EventArgs e)
        {
            commandbuilder.frmCommandBuilder cb = new commandbuilder.frmCommandBuilder(zObject);
            if (cb.ShowDialog(this) == DialogResult.OK)
            {
                foreach (ZCommand cmd in ((Item)zObject).ZCommands)
                {
                    if (cmd.Text.ToLower() == cb.menuText.ToLower())
                    {
                        MessageBox.Show(cb.menuText + " Exists in this object's commands.", "Duplicate Command");
                        return;
                    }
                }

                // The command is appended, so after BindCommands it is the last row, which is then
                // selected and scrolled into view.
                ZCommand zcmd = new ZCommand(cb.menuText);
                zcmd.CmdWith = cb.bCommandWith;
                zcmd.Enabled = true;
                zcmd.Custom = true;
                zcmd.WorksWithAll = cb.WorksWithAll;
                zcmd.WorksWithList = cb.WorksWithList;
                zcmd.EmptyTargetListText = cb.EmptyTargetListText;

                ((Item)zObject).ZCommands.Add(zcmd);
                BindCommands();
                uBaseAttributes1.BuildEventList();

                lvCommands.Items[lvCommands.Items.Count - 1].Selected = true; ;
                lvCommands.EnsureVisible(lvCommands.Items.Count - 1);
                lvCommands.Focus();
            }
        }

        /// <summary>
        /// Reachable only with a selected row, because lvCommands_SelectedIndexChanged enables the
        /// button only while a selection exists. MultiSelect is off, so index 0 is the single
        /// selected row.
        /// </summary>
        private void btnEditCommand_Click(object sender, EventArgs e)
        {
            ListViewItem lv = lvCommands.Items[lvCommands.SelectedIndices[0]];
            ZCommand zcmd = (ZCommand)lv.Tag;
            string oldName = zcmd.Text;
            int itemIdx = 0;

            commandbuilder.frmCommandBuilder cb = new commandbuilder.frmCommandBuilder(zObject, zcmd.Text, zcmd.CmdWith, zcmd.WorksWithAll, zcmd.WorksWithList, zcmd.EmptyTargetListText);
            if (cb.ShowDialog(this) == DialogResult.OK)
            {
                // Updates the first command whose Text equals the old text exactly. itemIdx
                // records its position so the row can be reselected after rebinding, and it stays
                // 0 if nothing matches.
                for(int x = 0; x < ((Item)zObject).ZCommands.Count; x++)
                {
                    ZCommand cmd = (ZCommand)((Item)zObject).ZCommands[x];
                    if (cmd.Text == zcmd.Text)
                    {
                        cmd.Text = cb.menuText;
                        cmd.CmdWith = cb.bCommandWith;
                        cmd.WorksWithAll = cb.WorksWithAll;
                        cmd.WorksWithList = cb.WorksWithList;
                        cmd.EmptyTargetListText = cb.EmptyTargetListText;

                        // On a text change, this object's events named "On" plus GetLuaName of the
                        // old text are renamed to "On" plus GetLuaName of the new text, so they
                        // stay attached to the command.
                        if (oldName != cb.menuText)
                        {

                            string oBject = LuaOutput.TranslateToLuaName(zObject) + LuaOutput.GetLuaName(zObject.Name);
                            string eName = "On" + LuaOutput.GetLuaName(oldName);

                            List<template20.wigEvent> evtList = CartridgeData.Instance.WigCartEvents.GetEventsByType(template20.wigCartEvents.EventTypes.WigEvent);
                            foreach (template20.wigEvent evt in evtList)
                            {
                                if (evt.Name == eName && evt.ObjectName == oBject)
                                {
                                    evt.Name = "On" + LuaOutput.GetLuaName(cb.menuText);
                                }
                            }
                        }
                        
                        itemIdx = x;
                        break;
                    }
                }
                
                BindCommands();
                uBaseAttributes1.BuildEventList();

                lvCommands.Items[itemIdx].Selected = true;
                lvCommands.EnsureVisible(itemIdx);
                lvCommands.Focus();
            }
        }

        /// <summary>
        /// Like Edit, this needs a selected row; the confirmation names the command being removed.
        /// </summary>
        private void btnDeleteCommand_Click(object sender, EventArgs e)
        {
            ListViewItem lv = lvCommands.Items[lvCommands.SelectedIndices[0]];
            ZCommand zcmd = (ZCommand)lv.Tag;
            string oldName = zcmd.Text;

            if (MessageBox.Show("Delete " + oldName + " command?\r\nThis will also delete the Event and Conditions/Actions associated with the command.", 
                "Delete Command", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                // Each WigEvent whose name is "On" plus the command's Lua name and whose object is
                // this item is removed from the cartridge events before the command itself is
                // removed.
                string oBject = LuaOutput.TranslateToLuaName(zObject) + LuaOutput.GetLuaName(zObject.Name);
                string eName = "On" + LuaOutput.GetLuaName(oldName);

                List<template20.wigEvent> evtList = CartridgeData.Instance.WigCartEvents.GetEventsByType(template20.wigCartEvents.EventTypes.WigEvent);
                foreach (template20.wigEvent evt in evtList)
                {
                    if (evt.Name == eName && evt.ObjectName == oBject)
                    {
                        CartridgeData.Instance.WigCartEvents.WigEvents.Remove(evt);
                    }
                }

                ((Item)zObject).ZCommands.Remove(zcmd);
                BindCommands();
                uBaseAttributes1.BuildEventList();
            }
        }

        /// <summary>
        /// Edit and Delete are enabled only while a row is selected.
        /// </summary>
        private void lvCommands_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvCommands.SelectedIndices.Count == 0)
            {
                btnEditCommand.Enabled = false;
                btnDeleteCommand.Enabled = false;

                return;
            }

            ListViewItem lv = lvCommands.Items[lvCommands.SelectedIndices[0]];
            ZCommand zcmd = (ZCommand)lv.Tag;

            btnEditCommand.Enabled = true;
            btnDeleteCommand.Enabled = true;
        }

        /// <summary>
        /// Writes the user's tick straight to the row's ZCommand, so enabling or disabling takes
        /// effect on the object at once. The change is ignored while bBinding is set during
        /// rebuilds.
        /// </summary>
        private void lvCommands_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (bBinding)
                return;

            ListViewItem lvItem = e.Item;
            if (lvItem == null)
                return;

            ZCommand cmd = (ZCommand)lvItem.Tag;
            cmd.Enabled = lvItem.Checked;
        }

        /// <summary>
        /// Puts focus in the name box each time the form becomes active, including when a child
        /// dialog closes.
        /// </summary>
        private void frmItem_Activated(object sender, EventArgs e)
        {
            uBaseAttributes1.SetFocus("txtName");
        }
		
	}
}
