/*
 * Edits a ZonesFramework Cartridge in a dialog. The form fills its controls from the cartridge,
 * lets the user set the starting location, intro, credits, state and country, and on Ok writes
 * everything back to CartridgeData.Instance.Cartridge. The parameterless constructor creates a
 * fresh Cartridge and makes it the shared current cartridge, while the other constructor edits an
 * existing one. Intro and credit edits are kept in working CEObjects and the state and country
 * lists are parsed from embedded CSV resources. Location changes go straight into the cartridge's
 * StartingLocation, but other fields reach the cartridge only after ValidateFields passes in
 * btnOk_Click.
 */
using System;
using System.Windows.Forms;
using ZonesFramework;
using ZonesAuthor.CEObjects;
using System.Reflection;
using System.Collections;
using static ZonesFramework.Enums;
using System.Collections.Generic;
using System.IO;

namespace ZonesAuthor.ZObjects
{
	public class frmCartridge : System.Windows.Forms.Form
    {
        /// <summary>
        /// One state row parsed from the embedded states CSV, in the order id, name, short name;
        /// ToString returns the name so the combo box shows it.
        /// </summary>
        private struct State
        {
            public int id;
            public string name;
            public string shortname;

            public override string ToString()
            {
                return name;
            }
        }
        /// <summary>
        /// One country row parsed from the embedded countries CSV, in the order id, name; ToString
        /// supplies the combo box text.
        /// </summary>
        private struct Country
        {
            public int id;
            public string name;

            public override string ToString()
            {
                return name;
            }
        }

        /// <summary>
        /// Parsed state rows, used as the DataSource of cboStates.
        /// </summary>
        private List<State> states;
        /// <summary>
        /// Parsed country rows, used as the DataSource of cboCountries.
        /// </summary>
        private List<Country> countries;
        /// <summary>
        /// Cartridge being edited, held as its base type and cast to Cartridge wherever cartridge
        /// fields are needed.
        /// </summary>
        private ZonesFramework.ZObject zObject;
        /// <summary>
        /// Working intro object; null means no intro, and btnOk_Click then clears the cartridge's
        /// IntroData.
        /// </summary>
        private ZonesFramework.CEObject ceObjectIntro;
        /// <summary>
        /// Working credits object; null means no credits, and btnOk_Click then clears the
        /// cartridge's CreditData.
        /// </summary>
        private ZonesFramework.CEObject ceObjectCredit;
        private System.Windows.Forms.Button btnOk;
		/// <summary>
		/// True only when the parameterless constructor created a new cartridge; it decides whether
		/// the starting-location dialog result is copied back.
		/// </summary>
		public bool adding;
		/// <summary>
		/// Set once a starting location has been chosen by any route, so a later Set... click opens
		/// the dialog on the existing point.
		/// </summary>
		private bool StartingSet;
		private ZonesAuthor.usercontrols.uBaseAttributes uBaseAttributes1;
		private System.Windows.Forms.Label label1;
		private ZonesAuthor.usercontrols.uEnumList uEnumListActivities;
		private System.Windows.Forms.Label lblStartingLocation;
		private System.Windows.Forms.Button btnSetStartingLocation;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtStartingDescription;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label lblCreated;
		private System.Windows.Forms.Label lblUpdated;
		private System.Windows.Forms.Label lblPublished;
		private System.Windows.Forms.Label lblIntro;
		private System.Windows.Forms.Button btnIntro;
		private System.Windows.Forms.Button btnCredits;
		private System.Windows.Forms.Label lblCredits;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox txtVersion;
		private System.Windows.Forms.TextBox txtCompany;
		private System.Windows.Forms.TextBox txtAuthor;
        private ComboBox cboStates;
        private ComboBox cboCountries;
        private Label label9;
        private Label label11;
        private Label label12;
        private TextBox txtShortDescription;
        private ToolTip toolTip1;
        private GroupBox groupBox3;
        /// <summary>
        /// Holds the coordinate display format: "dec", "dmm" or "solrifen".
        /// </summary>
        private string coord = "dec";
        /// <summary>
        /// Cartridge name at the moment the form opened; btnOk_Click compares it with the current
        /// name to decide whether script references must be renamed.
        /// </summary>
        private string oldname = "";
        private Button btnSetFromAddress;
        private CheckBox chkPlayAnywhere;
        private Button btnDeleteCredits;
        private Button btnDeleteIntro;
        private CheckBox chkUseLogging;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;

		/// <summary>
		/// Opens the form on a brand new cartridge. InitRegValues must run before anything formats
		/// coordinates, and the new Cartridge is published to CartridgeData.Instance right away
		/// because btnOk_Click writes to that shared instance rather than to zObject.
		/// </summary>
		public frmCartridge()
		{
			InitializeComponent();
            InitRegValues();
			// New cartridges default to the TourGuide activity.
			uEnumListActivities.SetList(Enum.GetValues(typeof(Activities)), Activities.TourGuide);
			uBaseAttributes1.SetOverrides(new bool[]{false, false, false, false});
			uBaseAttributes1.SetTabOverrides(new bool[]{false, true});
			uBaseAttributes1.SetVisibleOverride(false);
			adding = true;
			zObject = new ZonesFramework.Cartridge();
			CartridgeData.Instance.Cartridge = (ZonesFramework.Cartridge)zObject;
			uBaseAttributes1.SetZObject(zObject);

            BindStates();
            BindCountries();
            // Preselects the country whose name is exactly "United States"; if no row matches, the
            // combo keeps whatever selection binding gave it.
            foreach (Country c in this.cboCountries.Items)
            {
                if (c.name == "United States")
                {
                    this.cboCountries.SelectedItem = c;
                    break;
                }
            }
		}

		/// <summary>
		/// Opens the form on an existing cartridge. The state and country lists must be bound
		/// before BindData, because BindData picks the saved selections by searching the combo
		/// items.
		/// </summary>
		public frmCartridge(ZonesFramework.ZObject zObject)
		{
			InitializeComponent();
            InitRegValues();
            uEnumListActivities.SetList(Enum.GetValues(typeof(Activities)), ((Cartridge)zObject).Activity);
            // you cannot change an aut*.gwc type back to normal
            if (((Cartridge)zObject).Activity == Activities.auto)
            {
                // Locks the activity list so an auto cartridge keeps that activity.
                uEnumListActivities.Enabled = false;
            }
			this.zObject = zObject;
            this.oldname = zObject.Name;
            BindStates();
            BindCountries();
			BindData();
            uBaseAttributes1.SetOverrides(new bool[] { false, false, false, false });
            uBaseAttributes1.SetTabOverrides(new bool[] { false, true });
            uBaseAttributes1.SetVisibleOverride(false);
		}
        /// <summary>
        /// Reads the "Coordinates" entry from the "General" registry values into coord; if the
        /// entry is absent, coord stays "dec".
        /// </summary>
        private void InitRegValues()
        {
            RegValue[] genreg = ZIReg.GetRegValues("General");
            foreach (RegValue reg in genreg)
            {
                if (reg.name == "Coordinates")
                {
                    coord = reg.data;
                    break;
                }
            }
        }

        protected override void Dispose(bool disposing)
		{
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCartridge));
            this.btnOk = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lblStartingLocation = new System.Windows.Forms.Label();
            this.btnSetStartingLocation = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtStartingDescription = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblPublished = new System.Windows.Forms.Label();
            this.lblUpdated = new System.Windows.Forms.Label();
            this.lblCreated = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblIntro = new System.Windows.Forms.Label();
            this.btnIntro = new System.Windows.Forms.Button();
            this.btnCredits = new System.Windows.Forms.Button();
            this.lblCredits = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtAuthor = new System.Windows.Forms.TextBox();
            this.txtCompany = new System.Windows.Forms.TextBox();
            this.txtVersion = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cboStates = new System.Windows.Forms.ComboBox();
            this.cboCountries = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.txtShortDescription = new System.Windows.Forms.TextBox();
            this.uEnumListActivities = new ZonesAuthor.usercontrols.uEnumList();
            this.uBaseAttributes1 = new ZonesAuthor.usercontrols.uBaseAttributes();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnDeleteCredits = new System.Windows.Forms.Button();
            this.btnDeleteIntro = new System.Windows.Forms.Button();
            this.chkUseLogging = new System.Windows.Forms.CheckBox();
            this.btnSetFromAddress = new System.Windows.Forms.Button();
            this.chkPlayAnywhere = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(449, 592);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 11;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 372);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 16);
            this.label1.TabIndex = 13;
            this.label1.Text = "Activity Type:";
            // 
            // lblStartingLocation
            // 
            this.lblStartingLocation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblStartingLocation.Location = new System.Drawing.Point(12, 409);
            this.lblStartingLocation.Name = "lblStartingLocation";
            this.lblStartingLocation.Size = new System.Drawing.Size(272, 24);
            this.lblStartingLocation.TabIndex = 15;
            this.lblStartingLocation.Text = "Starting Location:";
            // 
            // btnSetStartingLocation
            // 
            this.btnSetStartingLocation.Location = new System.Drawing.Point(291, 407);
            this.btnSetStartingLocation.Name = "btnSetStartingLocation";
            this.btnSetStartingLocation.Size = new System.Drawing.Size(48, 23);
            this.btnSetStartingLocation.TabIndex = 16;
            this.btnSetStartingLocation.Text = "Set...";
            this.btnSetStartingLocation.Click += new System.EventHandler(this.btnSetStartingLocation_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 481);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(232, 16);
            this.label2.TabIndex = 17;
            this.label2.Text = "Starting Location Description";
            // 
            // txtStartingDescription
            // 
            this.txtStartingDescription.Location = new System.Drawing.Point(12, 497);
            this.txtStartingDescription.Multiline = true;
            this.txtStartingDescription.Name = "txtStartingDescription";
            this.txtStartingDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtStartingDescription.Size = new System.Drawing.Size(352, 113);
            this.txtStartingDescription.TabIndex = 18;
            this.txtStartingDescription.Text = "";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lblPublished,
            this.lblUpdated,
            this.lblCreated,
            this.label5,
            this.label4,
            this.label3});
            this.groupBox1.Location = new System.Drawing.Point(620, 163);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(338, 99);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Dates";
            // 
            // lblPublished
            // 
            this.lblPublished.Location = new System.Drawing.Point(76, 72);
            this.lblPublished.Name = "lblPublished";
            this.lblPublished.Size = new System.Drawing.Size(256, 16);
            this.lblPublished.TabIndex = 5;
            // 
            // lblUpdated
            // 
            this.lblUpdated.Location = new System.Drawing.Point(76, 47);
            this.lblUpdated.Name = "lblUpdated";
            this.lblUpdated.Size = new System.Drawing.Size(256, 16);
            this.lblUpdated.TabIndex = 4;
            // 
            // lblCreated
            // 
            this.lblCreated.Location = new System.Drawing.Point(76, 24);
            this.lblCreated.Name = "lblCreated";
            this.lblCreated.Size = new System.Drawing.Size(256, 16);
            this.lblCreated.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(16, 72);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 16);
            this.label5.TabIndex = 2;
            this.label5.Text = "Published:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(16, 48);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 16);
            this.label4.TabIndex = 1;
            this.label4.Text = "Updated:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 16);
            this.label3.TabIndex = 0;
            this.label3.Text = "Created:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblIntro
            // 
            this.lblIntro.Location = new System.Drawing.Point(6, 25);
            this.lblIntro.Name = "lblIntro";
            this.lblIntro.Size = new System.Drawing.Size(229, 16);
            this.lblIntro.TabIndex = 20;
            this.lblIntro.Text = "<None>";
            // 
            // btnIntro
            // 
            this.btnIntro.Location = new System.Drawing.Point(237, 22);
            this.btnIntro.Name = "btnIntro";
            this.btnIntro.Size = new System.Drawing.Size(64, 23);
            this.btnIntro.TabIndex = 21;
            this.btnIntro.Text = "Intro...";
            this.toolTip1.SetToolTip(this.btnIntro, resources.GetString("btnIntro.ToolTip"));
            this.btnIntro.Click += new System.EventHandler(this.btnIntro_Click);
            // 
            // btnCredits
            // 
            this.btnCredits.Location = new System.Drawing.Point(237, 47);
            this.btnCredits.Name = "btnCredits";
            this.btnCredits.Size = new System.Drawing.Size(64, 23);
            this.btnCredits.TabIndex = 23;
            this.btnCredits.Text = "Credits...";
            this.toolTip1.SetToolTip(this.btnCredits, "Cartridge Credits\r\n\r\nCreate credits that can be played\r\nfor the player of the cartri" +
                    "dge. To play \r\ncredits, create the credit, create an\r\naction when the cartridge e" +
                    "nds called\r\nPlayCredits\r\n");
            this.btnCredits.Click += new System.EventHandler(this.btnCredits_Click);
            // 
            // lblCredits
            // 
            this.lblCredits.Location = new System.Drawing.Point(6, 51);
            this.lblCredits.Name = "lblCredits";
            this.lblCredits.Size = new System.Drawing.Size(229, 16);
            this.lblCredits.TabIndex = 22;
            this.lblCredits.Text = "<None>";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.txtAuthor,
            this.txtCompany,
            this.txtVersion,
            this.label8,
            this.label7,
            this.label6});
            this.groupBox2.Location = new System.Drawing.Point(621, 31);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(337, 120);
            this.groupBox2.TabIndex = 24;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Information";
            // 
            // txtAuthor
            // 
            this.txtAuthor.Location = new System.Drawing.Point(87, 85);
            this.txtAuthor.Name = "txtAuthor";
            this.txtAuthor.Size = new System.Drawing.Size(228, 20);
            this.txtAuthor.TabIndex = 5;
            this.txtAuthor.Text = "";
            // 
            // txtCompany
            // 
            this.txtCompany.Location = new System.Drawing.Point(87, 56);
            this.txtCompany.Name = "txtCompany";
            this.txtCompany.Size = new System.Drawing.Size(228, 20);
            this.txtCompany.TabIndex = 4;
            this.txtCompany.Text = "";
            // 
            // txtVersion
            // 
            this.txtVersion.Location = new System.Drawing.Point(87, 27);
            this.txtVersion.Name = "txtVersion";
            this.txtVersion.Size = new System.Drawing.Size(89, 20);
            this.txtVersion.TabIndex = 3;
            this.txtVersion.Text = "0";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(16, 88);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(64, 16);
            this.label8.TabIndex = 2;
            this.label8.Text = "Author:";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(16, 60);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(64, 16);
            this.label7.TabIndex = 1;
            this.label7.Text = "Company:";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(16, 32);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(64, 16);
            this.label6.TabIndex = 0;
            this.label6.Text = "Version:";
            // 
            // cboStates
            // 
            this.cboStates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboStates.FormattingEnabled = true;
            this.cboStates.Location = new System.Drawing.Point(621, 463);
            this.cboStates.Name = "cboStates";
            this.cboStates.Size = new System.Drawing.Size(234, 21);
            this.cboStates.TabIndex = 25;
            // 
            // cboCountries
            // 
            this.cboCountries.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCountries.FormattingEnabled = true;
            this.cboCountries.Location = new System.Drawing.Point(621, 511);
            this.cboCountries.Name = "cboCountries";
            this.cboCountries.Size = new System.Drawing.Size(234, 21);
            this.cboCountries.TabIndex = 26;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(621, 445);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(32, 13);
            this.label9.TabIndex = 27;
            this.label9.Text = "State";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(621, 493);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(43, 13);
            this.label11.TabIndex = 28;
            this.label11.Text = "Country";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(611, 542);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(252, 13);
            this.label12.TabIndex = 29;
            this.label12.Text = "Short Description (Shows on the Wherigo Web Site)";
            this.label12.Visible = false;
            // 
            // txtShortDescription
            // 
            this.txtShortDescription.Location = new System.Drawing.Point(611, 559);
            this.txtShortDescription.Name = "txtShortDescription";
            this.txtShortDescription.Size = new System.Drawing.Size(347, 20);
            this.txtShortDescription.TabIndex = 30;
            this.txtShortDescription.Text = "";
            this.txtShortDescription.Visible = false;
            // 
            // uEnumListActivities
            // 
            this.uEnumListActivities.Location = new System.Drawing.Point(84, 368);
            this.uEnumListActivities.Name = "uEnumListActivities";
            this.uEnumListActivities.Size = new System.Drawing.Size(255, 24);
            this.uEnumListActivities.TabIndex = 14;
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
            this.uBaseAttributes1.Location = new System.Drawing.Point(8, 16);
            this.uBaseAttributes1.MediaId = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.uBaseAttributes1.Moveable = false;
            this.uBaseAttributes1.Name = "uBaseAttributes1";
            this.uBaseAttributes1.ObjName = "";
            this.uBaseAttributes1.Prefix = null;
            this.uBaseAttributes1.Size = new System.Drawing.Size(608, 335);
            this.uBaseAttributes1.TabIndex = 0;
            this.uBaseAttributes1.Takeable = false;
            this.uBaseAttributes1.Useable = false;
            this.uBaseAttributes1.Visible = false;
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 120000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 100;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.btnDeleteCredits,
            this.btnDeleteIntro,
            this.lblIntro,
            this.lblCredits,
            this.btnIntro,
            this.btnCredits});
            this.groupBox3.Location = new System.Drawing.Point(621, 331);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(336, 100);
            this.groupBox3.TabIndex = 31;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Introduction/Credits";
            this.toolTip1.SetToolTip(this.groupBox3, resources.GetString("groupBox3.ToolTip"));
            // 
            // btnDeleteCredits
            // 
            this.btnDeleteCredits.Location = new System.Drawing.Point(301, 47);
            this.btnDeleteCredits.Name = "btnDeleteCredits";
            this.btnDeleteCredits.Size = new System.Drawing.Size(33, 23);
            this.btnDeleteCredits.TabIndex = 25;
            this.btnDeleteCredits.Text = "del";
            this.btnDeleteCredits.UseVisualStyleBackColor = true;
            this.btnDeleteCredits.Click += new System.EventHandler(this.btnDeleteCredits_Click);
            // 
            // btnDeleteIntro
            // 
            this.btnDeleteIntro.Location = new System.Drawing.Point(301, 22);
            this.btnDeleteIntro.Name = "btnDeleteIntro";
            this.btnDeleteIntro.Size = new System.Drawing.Size(33, 23);
            this.btnDeleteIntro.TabIndex = 24;
            this.btnDeleteIntro.Text = "del";
            this.btnDeleteIntro.UseVisualStyleBackColor = true;
            this.btnDeleteIntro.Click += new System.EventHandler(this.btnDeleteIntro_Click);
            // 
            // chkUseLogging
            // 
            this.chkUseLogging.AutoSize = true;
            this.chkUseLogging.Location = new System.Drawing.Point(399, 372);
            this.chkUseLogging.Name = "chkUseLogging";
            this.chkUseLogging.Size = new System.Drawing.Size(215, 17);
            this.chkUseLogging.TabIndex = 34;
            this.chkUseLogging.Text = "Use Logging when Playing this cartrdige";
            this.toolTip1.SetToolTip(this.chkUseLogging, "If checked, events and actions will be logged when the player plays this cartridg" +
                    "e.");
            this.chkUseLogging.UseVisualStyleBackColor = true;
            // 
            // btnSetFromAddress
            // 
            this.btnSetFromAddress.Location = new System.Drawing.Point(225, 454);
            this.btnSetFromAddress.Name = "btnSetFromAddress";
            this.btnSetFromAddress.Size = new System.Drawing.Size(115, 23);
            this.btnSetFromAddress.TabIndex = 32;
            this.btnSetFromAddress.Text = "Set From Address...";
            this.btnSetFromAddress.UseVisualStyleBackColor = true;
            this.btnSetFromAddress.Click += new System.EventHandler(this.btnSetFromAddress_Click);
            // 
            // chkPlayAnywhere
            // 
            this.chkPlayAnywhere.AutoSize = true;
            this.chkPlayAnywhere.Enabled = false;
            this.chkPlayAnywhere.Location = new System.Drawing.Point(248, 432);
            this.chkPlayAnywhere.Name = "chkPlayAnywhere";
            this.chkPlayAnywhere.Size = new System.Drawing.Size(199, 17);
            this.chkPlayAnywhere.TabIndex = 33;
            this.chkPlayAnywhere.Text = "Play Anywhere (not implemented yet)";
            this.chkPlayAnywhere.UseVisualStyleBackColor = true;
            this.chkPlayAnywhere.CheckedChanged += new System.EventHandler(this.chkPlayAnywhere_CheckedChanged);
            // 
            // frmCartridge
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(970, 626);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.chkUseLogging,
            this.chkPlayAnywhere,
            this.btnSetFromAddress,
            this.groupBox3,
            this.txtShortDescription,
            this.label12,
            this.label11,
            this.label9,
            this.cboCountries,
            this.cboStates,
            this.groupBox2,
            this.groupBox1,
            this.txtStartingDescription,
            this.label2,
            this.btnSetStartingLocation,
            this.lblStartingLocation,
            this.uEnumListActivities,
            this.label1,
            this.btnOk,
            this.uBaseAttributes1});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCartridge";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Cartridge";
            this.Activated += new System.EventHandler(this.frmCartridge_Activated);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		/// <summary>
		/// Copies the cartridge into the controls. Dates go through Cartridge.GetFormattedDateTime,
		/// and intro and credit data are rebuilt as new CEObjects so edits stay off the cartridge
		/// until Ok. State and country ids come from CartridgeData.Instance.Cartridge, not from
		/// zObject.
		/// </summary>
		private void BindData()
		{
			uBaseAttributes1.SetZObject(zObject);
			lblStartingLocation.Text = "Starting Location: " + BindStartingLocation();
			txtStartingDescription.Text = ((Cartridge)zObject).StartingLocationDescription;
			lblCreated.Text = Cartridge.GetFormattedDateTime(((Cartridge)zObject).CreateDate);
			lblPublished.Text = Cartridge.GetFormattedDateTime(((Cartridge)zObject).PublishDate);
			lblUpdated.Text = Cartridge.GetFormattedDateTime(((Cartridge)zObject).UpdateDate);
			if(((Cartridge)zObject).IntroData != null)
			{
				// Label truncation: a description shorter than 40 characters is shown whole; one
				// of 40 or more shows its first 40 characters plus "...", so a 45-character text
				// becomes 43 characters.
				lblIntro.Text = ((Cartridge)zObject).IntroData.objDescription.Length < 40 ? ((Cartridge)zObject).IntroData.objDescription : ((Cartridge)zObject).IntroData.objDescription.Substring(0,40) + "...";
				ceObjectIntro = new ZonesFramework.CEObject(((Cartridge)zObject).IntroData.objId, ((Cartridge)zObject).IntroData.objName, ((Cartridge)zObject).IntroData.objDescription);
				ceObjectIntro.Content = ((Cartridge)zObject).IntroData.objContent;
				ceObjectIntro.MediaId = ((Cartridge)zObject).IntroData.objMediaId;
			}
			if(((Cartridge)zObject).CreditData != null)
			{
				lblCredits.Text = ((Cartridge)zObject).CreditData.objDescription.Length < 40 ? ((Cartridge)zObject).CreditData.objDescription : ((Cartridge)zObject).CreditData.objDescription.Substring(0,40) + "...";
				ceObjectCredit = new ZonesFramework.CEObject(((Cartridge)zObject).CreditData.objId, ((Cartridge)zObject).CreditData.objName, ((Cartridge)zObject).CreditData.objDescription);
				ceObjectCredit.Content = ((Cartridge)zObject).CreditData.objContent;
				ceObjectCredit.MediaId = ((Cartridge)zObject).CreditData.objMediaId;
			}
			txtVersion.Text = ((Cartridge)zObject).Version;
			txtCompany.Text = ((Cartridge)zObject).Company;
			txtAuthor.Text = ((Cartridge)zObject).Author;
            // A StateId of 0 means no state was saved, so "United States" is preselected;
            // otherwise the state with the matching id is selected, and no match leaves the state
            // combo as bound.
            if (CartridgeData.Instance.Cartridge.StateId == 0)
            {
                foreach (Country c in this.cboCountries.Items)
                {
                    if (c.name == "United States")
                    {
                        this.cboCountries.SelectedItem = c;
                        break;
                    }
                }
            }
            else
            {
                foreach (State s in this.cboStates.Items)
                {
                    if (s.id == CartridgeData.Instance.Cartridge.StateId)
                    {
                        this.cboStates.SelectedItem = s;
                        break;
                    }
                }
            }
            // The saved CountryId wins over the default above: with StateId 0 and a CountryId
            // found in the list, that country ends up selected.
            foreach (Country c in this.cboCountries.Items)
            {
                if (c.id == CartridgeData.Instance.Cartridge.CountryId)
                {
                    this.cboCountries.SelectedItem = c;
                    break;
                }
            }
            txtShortDescription.Text = ((Cartridge)zObject).ShortDescription;
            chkUseLogging.Checked = ((Cartridge)zObject).UseLogging;
		}
        /// <summary>
        /// Parses the embedded states CSV into State rows. Removing "\n" and splitting on "\r"
        /// turns "1,Name,AB\r\n2,Other,CD\r\n" into "1,Name,AB", "2,Other,CD" and an empty string.
        /// </summary>
        private void BindStates()
        {
            string states = this.GetFromResources(@"ZonesAuthor.resources.states.csv");

            char[] chrToTrim = { '\r' };

            //Replace extraneous new lines
            states = states.Replace("\n", "");
            string[] states_array = states.Split(chrToTrim);
            this.states = new List<State>();
            // The loop stops one short of the end, so it never parses the element after the final
            // line break; a row that does not end with a line break is therefore not read. A
            // non-numeric id makes Convert.ToInt32 throw, and a row with fewer than three fields
            // throws an index error.
            for (int i = 0; i < states_array.Length - 1; i++)
            {
                string state = (string)states_array[i];
                char[] split = { ',' };
                string[] stateparts = state.Split(split);
                State s = new State();
                s.id = Convert.ToInt32(stateparts[0]);
                s.name = stateparts[1];
                s.shortname = stateparts[2];
                this.states.Add(s);
            }
            this.cboStates.DataSource = this.states;
        }
        /// <summary>
        /// Parses the embedded countries CSV in the same way as BindStates, but with two fields per
        /// row: id and name.
        /// </summary>
        private void BindCountries()
        {
            string countries = this.GetFromResources(@"ZonesAuthor.resources.countries.csv");

            char[] chrToTrim = { '\r' };

            //Replace extraneous new lines
            countries = countries.Replace("\n", "");
            string[] countries_array = countries.Split(chrToTrim);
            this.countries = new List<Country>();
            for (int i = 0; i < countries_array.Length - 1; i++)
            {
                string country = (string)countries_array[i];
                char[] split = { ',' };
                string[] countryparts = country.Split(split);
                Country c = new Country();
                c.id = Convert.ToInt32(countryparts[0]);
                c.name = countryparts[1];
                this.countries.Add(c);
            }
            this.cboCountries.DataSource = this.countries;
        }
        /// <summary>
        /// Returns the full text of a manifest resource in this form's assembly. Any failure while
        /// reading, including a resource that is not found and yields a null stream, is rethrown as
        /// a plain Exception that names the resource and carries the original error text.
        /// </summary>
        internal string GetFromResources(string resourceName)
        {
            Assembly assem = this.GetType().Assembly;
            using (Stream stream = assem.GetManifestResourceStream(resourceName))
            {
                try
                {
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        return reader.ReadToEnd();
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("Error retrieving from Resources. Tried '" + resourceName + "'\r\n" + ex.ToString());
                }
            }
        }
		/// <summary>
		/// Builds the starting-location text and enables the Set... button. A point whose latitude,
		/// longitude and altitude all equal INVALID_ZONEPOINT reads "Not Set"; any other point is
		/// formatted by coord.
		/// </summary>
		private string BindStartingLocation()
		{
			if(((Cartridge)zObject).StartingLocation.Latitude == Jalletra.Wherigo.ZonesEngine.ZonesEngineDll.INVALID_ZONEPOINT.Latitude && ((Cartridge)zObject).StartingLocation.Longitude == Jalletra.Wherigo.ZonesEngine.ZonesEngineDll.INVALID_ZONEPOINT.Longitude && ((Cartridge)zObject).StartingLocation.Altitude == Jalletra.Wherigo.ZonesEngine.ZonesEngineDll.INVALID_ZONEPOINT.Altitude)
			{
				btnSetStartingLocation.Enabled = true;
				return "Not Set";
			}
			else
			{
                // Unchecking here raises chkPlayAnywhere_CheckedChanged only if the box was
                // checked, and that handler then re-enables the Set... button.
                chkPlayAnywhere.Checked = false;
				btnSetStartingLocation.Enabled = true;
				string sLL = "";
				// Any coordinate format other than dec, dmm or solrifen produces an empty string.
				switch(coord)
				{
					case "dec":
						sLL = ((Cartridge)zObject).StartingLocation.Latitude.ToString();
						sLL += " " + ((Cartridge)zObject).StartingLocation.Longitude.ToString();
						break;
					case "dmm":
						Utils.LatLonDmm DMM = Utils.GetLatLonDmm(((Cartridge)zObject).StartingLocation.Latitude,((Cartridge)zObject).StartingLocation.Longitude);
						sLL = DMM.GetLatitude();
						sLL += " " + DMM.GetLongitude();
						break;
					case "solrifen":
						Utils.LatLonSolrifen SOLRIFEN = Utils.GetLatLonSolrifen(((Cartridge)zObject).StartingLocation.Latitude,((Cartridge)zObject).StartingLocation.Longitude);
						sLL = SOLRIFEN.GetLatitude();
						sLL += " " + SOLRIFEN.GetLongitude();
						break;
				}
				return sLL;
			}
		}

		/// <summary>
		/// Validates the form, copies every control value into CartridgeData.Instance.Cartridge,
		/// stamps UpdateDate with the current time, and closes the dialog with OK.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if(!ValidateFields())
			{
				// Ok closes the dialog only when this handler ends by setting OK.
				this.DialogResult = DialogResult.None;
				return;
			}
			CartridgeData.Instance.Cartridge.Name = uBaseAttributes1.ObjName;
			CartridgeData.Instance.Cartridge.Description = uBaseAttributes1.Description;
            CartridgeData.Instance.Cartridge.MediaId = uBaseAttributes1.MediaId;
            CartridgeData.Instance.Cartridge.IconId = uBaseAttributes1.IconId;
            CartridgeData.Instance.Cartridge.Visible = uBaseAttributes1.Visible;
            CartridgeData.Instance.Cartridge.AltText = uBaseAttributes1.Alt;
			// Parses the chosen activity name case-insensitively back into the Activities enum.
			CartridgeData.Instance.Cartridge.Activity = (ZonesFramework.Enums.Activities)Enum.Parse(typeof(ZonesFramework.Enums.Activities), this.uEnumListActivities.SelectedValue, true);
			CartridgeData.Instance.Cartridge.StartingLocationDescription = txtStartingDescription.Text;
			CartridgeData.Instance.Cartridge.UpdateDate = DateTime.Now;
			CartridgeData.Instance.Cartridge.Version = txtVersion.Text;
			CartridgeData.Instance.Cartridge.Author = txtAuthor.Text;
			CartridgeData.Instance.Cartridge.Company = txtCompany.Text;
            CartridgeData.Instance.Cartridge.ShortDescription = txtShortDescription.Text;
            CartridgeData.Instance.Cartridge.UseLogging = chkUseLogging.Checked;
            // With no selection, the stored StateId and CountryId are left unchanged.
            if (this.cboStates.SelectedIndex != -1)
            {
                CartridgeData.Instance.Cartridge.StateId = ((State)(this.cboStates.SelectedItem)).id;
            }
            if (this.cboCountries.SelectedIndex != -1)
            {
                CartridgeData.Instance.Cartridge.CountryId = ((Country)(this.cboCountries.SelectedItem)).id;
            }
			// A working intro object is copied field by field into the cartridge's IntroData,
			// which is created first if absent; a null working object removes the intro.
			if(ceObjectIntro != null)
			{
				if(CartridgeData.Instance.Cartridge.IntroData == null)
				{
					CartridgeData.Instance.Cartridge.IntroData = new ZonesFramework.IntroCreditData();
				}
				CartridgeData.Instance.Cartridge.IntroData.objId = ceObjectIntro.Id;
				CartridgeData.Instance.Cartridge.IntroData.objContent = ceObjectIntro.Content;
				CartridgeData.Instance.Cartridge.IntroData.objDescription = ceObjectIntro.Description;
				CartridgeData.Instance.Cartridge.IntroData.objName = ceObjectIntro.Name;
				CartridgeData.Instance.Cartridge.IntroData.objMediaId = ceObjectIntro.MediaId;
			}
			else
			{
				CartridgeData.Instance.Cartridge.IntroData = null;
			}
			if(ceObjectCredit != null)
			{
				if(CartridgeData.Instance.Cartridge.CreditData == null)
				{
					CartridgeData.Instance.Cartridge.CreditData = new ZonesFramework.IntroCreditData();
				}
				CartridgeData.Instance.Cartridge.CreditData.objId = ceObjectCredit.Id;
				CartridgeData.Instance.Cartridge.CreditData.objContent = ceObjectCredit.Content;
				CartridgeData.Instance.Cartridge.CreditData.objDescription = ceObjectCredit.Description;
				CartridgeData.Instance.Cartridge.CreditData.objName = ceObjectCredit.Name;
				CartridgeData.Instance.Cartridge.CreditData.objMediaId = ceObjectCredit.MediaId;
			}
			else
			{
				CartridgeData.Instance.Cartridge.CreditData = null;
			}
            // After a rename, script references built from the Lua prefix plus the old name are
            // replaced with the same prefix plus the new name.
            if(this.oldname != zObject.Name)
            {
                string oldLuaName = LuaOutput.TranslateToLuaName(zObject) + LuaOutput.GetLuaName(oldname);  
                string newLuaName = LuaOutput.TranslateToLuaName(zObject) + LuaOutput.GetLuaName(zObject.Name);
                CartridgeData.Instance.WigCartEvents.RenameObjectInScript(oldLuaName, newLuaName);
            }
            this.DialogResult = DialogResult.OK;
        }

		/// <summary>
		/// Opens the point dialog, empty on a new cartridge that has no location yet and otherwise
		/// on the current StartingLocation with its altitude reset to 0.
		/// </summary>
		private void btnSetStartingLocation_Click(object sender, System.EventArgs e)
		{
			frmPointDialogEx dialog = null;
			if(adding && StartingSet == false)
			{
				dialog = new frmPointDialogEx();
			}
			else
			{
				//just to make sure that we make a copy
				((Cartridge)zObject).StartingLocation.Altitude = 0.0;
				dialog = new frmPointDialogEx(((Cartridge)zObject).StartingLocation);
			}
			if(dialog.ShowDialog(this) == DialogResult.OK)
			{
				// The result is copied into StartingLocation only for a new cartridge; in either
				// case the label is rebuilt from StartingLocation as it stands after the dialog.
				if(adding)
				{
					((Cartridge)zObject).StartingLocation.Latitude = dialog.zonePoint.Latitude;
					((Cartridge)zObject).StartingLocation.Longitude = dialog.zonePoint.Longitude;
					((Cartridge)zObject).StartingLocation.Altitude = dialog.zonePoint.Altitude;
					((Cartridge)zObject).StartingLocation.Name = dialog.zonePoint.Name;
					StartingSet = true;
				}
				lblStartingLocation.Text = "Starting Location: " + BindStartingLocation();
			}
		}

		/// <summary>
		/// With an existing intro, the builder is opened on that object and the label is refreshed
		/// from it after OK; otherwise a new builder's ceObject becomes the intro only when the
		/// user confirms with OK.
		/// </summary>
		private void btnIntro_Click(object sender, System.EventArgs e)
		{
			if(ceObjectIntro != null)
			{
				ZonesAuthor.CEObjects.frmCEObjectBuilder builder = new ZonesAuthor.CEObjects.frmCEObjectBuilder(ceObjectIntro, zObject);
				if(builder.ShowDialog(this) == DialogResult.OK)
				{
					lblIntro.Text = ceObjectIntro.Description.Length < 40 ? ceObjectIntro.Description : ceObjectIntro.Description.Substring(0,40) + "...";
				}
				return;
			}
			else
			{
				ZonesAuthor.CEObjects.frmCEObjectBuilder builder = new ZonesAuthor.CEObjects.frmCEObjectBuilder(zObject);
				if(builder.ShowDialog(this) == DialogResult.OK)
				{
					ceObjectIntro = builder.ceObject;
					lblIntro.Text = ceObjectIntro.Description.Length < 40 ? ceObjectIntro.Description : ceObjectIntro.Description.Substring(0,40) + "...";
				}
			}
		}

		/// <summary>
		/// Same flow as btnIntro_Click, applied to the credits object and label.
		/// </summary>
		private void btnCredits_Click(object sender, System.EventArgs e)
		{
			if(ceObjectCredit != null)
			{
				ZonesAuthor.CEObjects.frmCEObjectBuilder builder = new ZonesAuthor.CEObjects.frmCEObjectBuilder(ceObjectCredit, zObject);
				if(builder.ShowDialog(this) == DialogResult.OK)
				{
					lblCredits.Text = ceObjectCredit.Description.Length < 40 ? ceObjectCredit.Description : ceObjectCredit.Description.Substring(0,40) + "...";
				}
				return;
			}
			else
			{
				ZonesAuthor.CEObjects.frmCEObjectBuilder builder = new ZonesAuthor.CEObjects.frmCEObjectBuilder(zObject);
				if(builder.ShowDialog(this) == DialogResult.OK)
				{
					ceObjectCredit = builder.ceObject;
					lblCredits.Text = ceObjectCredit.Description.Length < 40 ? ceObjectCredit.Description : ceObjectCredit.Description.Substring(0,40) + "...";
				}
			}
		}

		/// <summary>
		/// Collects every missing required field into one message box and returns false if any is
		/// missing; only a missing name moves the focus, to the name box. The Lua check on the
		/// description runs only when no required field is missing.
		/// </summary>
		private bool ValidateFields()
		{
			string message = "";
			bool bOk = true;
			ArrayList setfocus = new ArrayList();
			if(uBaseAttributes1.ObjName == "" || uBaseAttributes1.ObjName.Length == 0)
			{
				message = "Name is required.\r\n";
				setfocus.Add("txtName");
				bOk = false;
			}
			// Unless Play Anywhere is checked, a latitude or a longitude equal to the
			// INVALID_ZONEPOINT value counts as no starting location.
			if(!chkPlayAnywhere.Checked)
			{
                if (((Cartridge)zObject).StartingLocation.Latitude == Jalletra.Wherigo.ZonesEngine.ZonesEngineDll.INVALID_ZONEPOINT.Latitude || ((Cartridge)zObject).StartingLocation.Longitude == Jalletra.Wherigo.ZonesEngine.ZonesEngineDll.INVALID_ZONEPOINT.Longitude)
				{
					message += "Starting Location or Play Anywhere is required.\r\n";
					bOk = false;
				}
			}
            if (this.cboCountries.SelectedIndex == -1)
            {
                message += "Country Required.\r\n";
                bOk = false;
            }
			if(uEnumListActivities.SelectedValue == "" || uEnumListActivities.SelectedValue == null)
			{
				message += "Cartridge Activity Type is required.\r\n";
				bOk = false;
			}
			if(message.Length > 0)
			{
				MessageBox.Show("Required Field(s)\r\n\r\n" + message, "Required Fields", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
				if(setfocus.Count > 0)
				{
					uBaseAttributes1.SetFocus((string)setfocus[0]);
				}
			}
            else
            {
                if (!LuaOutput.IsValidLuaString(uBaseAttributes1.Description))
                {
                    MessageBox.Show("Invalid text in the description field.", "Invalid Text", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    bOk = false;
                }
            }
			return bOk;
		}

		/// <summary>
		/// Cancelling while adding removes the cartridge that the parameterless constructor
		/// published to CartridgeData.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{//cancelled
			if(adding)
			{
				CartridgeData.Instance.Cartridge = null;
			}
		}

        /// <summary>
        /// Geocodes an address and, after a Yes confirmation, replaces the starting point with the
        /// chosen latitude and longitude, using altitude 0 and an empty name. The dialog result is
        /// ignored when bGeocodeLinkClicked is set.
        /// </summary>
        private void btnSetFromAddress_Click(object sender, System.EventArgs e)
        {
            frmZoneFromAddress ctz = new frmZoneFromAddress(true);
            if (ctz.ShowDialog(this) == DialogResult.OK)
            {
                if (ctz.bGeocodeLinkClicked)
                {
                    return;
                }
                if (MessageBox.Show("Do you want to replace your current lat/lon points with new ones?", "Replace Points", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    double lat = ctz.selectedLatLon.lat;
                    double lon = ctz.selectedLatLon.lon;
                    ((Cartridge)zObject).StartingLocation.Latitude = lat;
                    ((Cartridge)zObject).StartingLocation.Longitude = lon;
                    ((Cartridge)zObject).StartingLocation.Altitude = 0;
                    ((Cartridge)zObject).StartingLocation.Name = "";
                    StartingSet = true;
                    lblStartingLocation.Text = "Starting Location: " + BindStartingLocation();
                }
            }
        }

        /// <summary>
        /// Clears only the working intro object; the cartridge loses its IntroData when Ok is
        /// pressed.
        /// </summary>
        private void btnDeleteIntro_Click(object sender, EventArgs e)
        {
            if (GetDialogResult("Introduction"))
            {
                lblIntro.Text = "<None>";
                ceObjectIntro = null;
            }
        }

        /// <summary>
        /// Clears only the working credits object; the cartridge loses its CreditData when Ok is
        /// pressed.
        /// </summary>
        private void btnDeleteCredits_Click(object sender, EventArgs e)
        {
            if (GetDialogResult("Credits"))
            {
                lblCredits.Text = "<None>";
                ceObjectCredit = null;
            }
        }

        /// <summary>
        /// Asks "Delete &lt;introcredit&gt;?" and returns true only for Yes.
        /// </summary>
        private bool GetDialogResult(string introcredit)
        {
            if (MessageBox.Show("Delete " + introcredit + "?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Moves focus to the name box each time the form is activated.
        /// </summary>
        private void frmCartridge_Activated(object sender, EventArgs e)
        {
            uBaseAttributes1.SetFocus("txtName");
        }

        /// <summary>
        /// Checking stores INVALID_ZONEPOINT with the name "Anywhere" and disables Set...; because
        /// all three coordinates then match the invalid point, BindStartingLocation shows "Not Set"
        /// and does not touch the checkbox again.
        /// </summary>
        private void chkPlayAnywhere_CheckedChanged(object sender, EventArgs e)
        {
            if (chkPlayAnywhere.Checked)
            {
                ((Cartridge)zObject).StartingLocation.Latitude = Jalletra.Wherigo.ZonesEngine.ZonesEngineDll.INVALID_ZONEPOINT.Latitude;
                ((Cartridge)zObject).StartingLocation.Longitude = Jalletra.Wherigo.ZonesEngine.ZonesEngineDll.INVALID_ZONEPOINT.Longitude;
                ((Cartridge)zObject).StartingLocation.Altitude = Jalletra.Wherigo.ZonesEngine.ZonesEngineDll.INVALID_ZONEPOINT.Altitude;
                ((Cartridge)zObject).StartingLocation.Name = "Anywhere";
                StartingSet = true;
                lblStartingLocation.Text = "Starting Location: " + BindStartingLocation();
                this.btnSetStartingLocation.Enabled = false;
            }
            else
            {
                btnSetStartingLocation.Enabled = true;
            }
            
        }
    }
}
