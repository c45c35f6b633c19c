/*
 * A modal wizard that collects a cartridge name, a description, two coordinate points, an item, a
 * character and optional picture paths, then replaces the contents of the shared
 * CartridgeData.Instance with a one-zone cartridge built from them. The two coordinate buttons
 * open a point dialog, keep the chosen point in a field and show it in a label, formatted by the
 * "Coordinates" registry value read in the constructor. The picture buttons store only a file
 * path, and they store it in a label, which btnBuild_Click reads back later. Build requires the
 * zone point to be set first; the cartridge point is not checked.
 */
namespace ZonesAuthor.wizards
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.IO;

	using StormSource.Gps;
	using Microsoft.VisualBasic;

	using ZonesAuthor.ZObjects;
	using ZonesFramework;
	using static ZonesFramework.Enums;

	public class frmBuildCartridge_Simple : System.Windows.Forms.Form
	{
		/// <summary>
		/// Each extension is a separate filter entry, so the dialog lists one image type at a time.
		/// </summary>
		private string m_filefilter = "Images (*.bmp)|*.bmp|(*.gif)|*.gif|(*.jpg)|*.jpg|(*.png)|*.png";

		/// <summary>
		/// Stays null until the cartridge Set... dialog returns OK; Build passes it to
		/// StartingLocation as is.
		/// </summary>
		private ZonePoint cartridgeLatLon;
		/// <summary>
		/// Stays null until the zone Set... dialog returns OK; btnBuild_Click refuses to build
		/// while it is null.
		/// </summary>
		private ZonePoint zoneLatLon;
		/// <summary>
		/// Display format key: "dec", "dmm" or "solrifen"; it keeps "dec" when the registry has no
		/// Coordinates value.
		/// </summary>
		private string coord = "dec";

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblToDo;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtCartridgeName;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtCartridgeDesc;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label lblCartridgeLatLon;
		private System.Windows.Forms.Button btnCartridgeLatLon;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txtZoneName;
		private System.Windows.Forms.Button btnZoneLatLon;
		private System.Windows.Forms.Label lblZoneLatLon;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtItemName;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox txtCharacterName;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label lblItemPicture;
		private System.Windows.Forms.Button btnItemPicture;
		private System.Windows.Forms.Button btnCharacterPicture;
		private System.Windows.Forms.Label lblCharacterPicture;
		private System.Windows.Forms.Button btnBuild;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmBuildCartridge_Simple()
		{
 
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			lblToDo.Text = "1. Answer the series of Questions below." +
				"\r\n" + "2. Click the Build Button to Generate the Cartridge and close this window." +
				"\r\n" + "3. Click Cancel to Close the Window without building a cartridge.";

			RegValue [] KeyVals = ZIReg.GetRegValues("General");

			// Only the first value named Coordinates is used; the break skips any later ones.
			foreach (RegValue KeyVal in KeyVals ) 
			{
				if (KeyVal.name == "Coordinates") 
				{
					this.coord = KeyVal.data;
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
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmBuildCartridge_Simple));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.lblToDo = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.txtCartridgeName = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtCartridgeDesc = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.lblCartridgeLatLon = new System.Windows.Forms.Label();
			this.btnCartridgeLatLon = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.txtZoneName = new System.Windows.Forms.TextBox();
			this.btnZoneLatLon = new System.Windows.Forms.Button();
			this.lblZoneLatLon = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.txtItemName = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.txtCharacterName = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.lblItemPicture = new System.Windows.Forms.Label();
			this.btnItemPicture = new System.Windows.Forms.Button();
			this.btnCharacterPicture = new System.Windows.Forms.Button();
			this.lblCharacterPicture = new System.Windows.Forms.Label();
			this.btnBuild = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lblToDo);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(272, 192);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Instructions";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(256, 32);
			this.label1.TabIndex = 0;
			this.label1.Text = "This process will allow you to build a Simple Cartridge";
			// 
			// lblToDo
			// 
			this.lblToDo.Location = new System.Drawing.Point(8, 56);
			this.lblToDo.Name = "lblToDo";
			this.lblToDo.Size = new System.Drawing.Size(256, 128);
			this.lblToDo.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(296, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(152, 23);
			this.label2.TabIndex = 1;
			this.label2.Text = "1. Name your Cartridge:";
			// 
			// txtCartridgeName
			// 
			this.txtCartridgeName.Location = new System.Drawing.Point(296, 40);
			this.txtCartridgeName.Name = "txtCartridgeName";
			this.txtCartridgeName.Size = new System.Drawing.Size(336, 20);
			this.txtCartridgeName.TabIndex = 2;
			this.txtCartridgeName.Text = "";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(296, 72);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(248, 23);
			this.label3.TabIndex = 3;
			this.label3.Text = "2. Give your Cartridge a Description:";
			// 
			// txtCartridgeDesc
			// 
			this.txtCartridgeDesc.Location = new System.Drawing.Point(296, 96);
			this.txtCartridgeDesc.Multiline = true;
			this.txtCartridgeDesc.Name = "txtCartridgeDesc";
			this.txtCartridgeDesc.Size = new System.Drawing.Size(336, 104);
			this.txtCartridgeDesc.TabIndex = 4;
			this.txtCartridgeDesc.Text = "";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 216);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(296, 23);
			this.label4.TabIndex = 5;
			this.label4.Text = "3. Give your Cartridge Starting Coordinates (Lat/Lon):";
			// 
			// lblCartridgeLatLon
			// 
			this.lblCartridgeLatLon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblCartridgeLatLon.Location = new System.Drawing.Point(16, 240);
			this.lblCartridgeLatLon.Name = "lblCartridgeLatLon";
			this.lblCartridgeLatLon.Size = new System.Drawing.Size(216, 24);
			this.lblCartridgeLatLon.TabIndex = 6;
			// 
			// btnCartridgeLatLon
			// 
			this.btnCartridgeLatLon.Location = new System.Drawing.Point(240, 240);
			this.btnCartridgeLatLon.Name = "btnCartridgeLatLon";
			this.btnCartridgeLatLon.Size = new System.Drawing.Size(40, 23);
			this.btnCartridgeLatLon.TabIndex = 7;
			this.btnCartridgeLatLon.Text = "Set...";
			this.btnCartridgeLatLon.Click += new System.EventHandler(this.btnCartridgeLatLon_Click);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 280);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(176, 23);
			this.label5.TabIndex = 8;
			this.label5.Text = "4. Name a Zone:";
			// 
			// txtZoneName
			// 
			this.txtZoneName.Location = new System.Drawing.Point(8, 296);
			this.txtZoneName.Name = "txtZoneName";
			this.txtZoneName.Size = new System.Drawing.Size(272, 20);
			this.txtZoneName.TabIndex = 9;
			this.txtZoneName.Text = "";
			// 
			// btnZoneLatLon
			// 
			this.btnZoneLatLon.Location = new System.Drawing.Point(234, 352);
			this.btnZoneLatLon.Name = "btnZoneLatLon";
			this.btnZoneLatLon.Size = new System.Drawing.Size(40, 23);
			this.btnZoneLatLon.TabIndex = 12;
			this.btnZoneLatLon.Text = "Set...";
			this.btnZoneLatLon.Click += new System.EventHandler(this.btnZoneLatLon_Click);
			// 
			// lblZoneLatLon
			// 
			this.lblZoneLatLon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblZoneLatLon.Location = new System.Drawing.Point(10, 352);
			this.lblZoneLatLon.Name = "lblZoneLatLon";
			this.lblZoneLatLon.Size = new System.Drawing.Size(216, 24);
			this.lblZoneLatLon.TabIndex = 11;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 328);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(296, 23);
			this.label7.TabIndex = 10;
			this.label7.Text = "5. Give your Zone Starting Coordinates (Lat/Lon):";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 392);
			this.label6.Name = "label6";
			this.label6.TabIndex = 13;
			this.label6.Text = "6a. Name an Item:";
			// 
			// txtItemName
			// 
			this.txtItemName.Location = new System.Drawing.Point(8, 416);
			this.txtItemName.Name = "txtItemName";
			this.txtItemName.Size = new System.Drawing.Size(272, 20);
			this.txtItemName.TabIndex = 14;
			this.txtItemName.Text = "";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 480);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(176, 23);
			this.label8.TabIndex = 15;
			this.label8.Text = "7a. Name a Character:";
			// 
			// txtCharacterName
			// 
			this.txtCharacterName.Location = new System.Drawing.Point(8, 504);
			this.txtCharacterName.Name = "txtCharacterName";
			this.txtCharacterName.Size = new System.Drawing.Size(272, 20);
			this.txtCharacterName.TabIndex = 16;
			this.txtCharacterName.Text = "";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(296, 392);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(192, 23);
			this.label9.TabIndex = 17;
			this.label9.Text = "6b. Select an Item Picture:";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(296, 480);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(192, 23);
			this.label10.TabIndex = 18;
			this.label10.Text = "7b. Select a Character Picture:";
			// 
			// lblItemPicture
			// 
			this.lblItemPicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblItemPicture.Location = new System.Drawing.Point(296, 416);
			this.lblItemPicture.Name = "lblItemPicture";
			this.lblItemPicture.Size = new System.Drawing.Size(408, 48);
			this.lblItemPicture.TabIndex = 19;
			// 
			// btnItemPicture
			// 
			this.btnItemPicture.Location = new System.Drawing.Point(712, 416);
			this.btnItemPicture.Name = "btnItemPicture";
			this.btnItemPicture.Size = new System.Drawing.Size(40, 23);
			this.btnItemPicture.TabIndex = 20;
			this.btnItemPicture.Text = "Set...";
			this.btnItemPicture.Click += new System.EventHandler(this.btnItemPicture_Click);
			// 
			// btnCharacterPicture
			// 
			this.btnCharacterPicture.Location = new System.Drawing.Point(712, 504);
			this.btnCharacterPicture.Name = "btnCharacterPicture";
			this.btnCharacterPicture.Size = new System.Drawing.Size(40, 23);
			this.btnCharacterPicture.TabIndex = 22;
			this.btnCharacterPicture.Text = "Set...";
			this.btnCharacterPicture.Click += new System.EventHandler(this.btnCharacterPicture_Click);
			// 
			// lblCharacterPicture
			// 
			this.lblCharacterPicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblCharacterPicture.Location = new System.Drawing.Point(296, 504);
			this.lblCharacterPicture.Name = "lblCharacterPicture";
			this.lblCharacterPicture.Size = new System.Drawing.Size(408, 56);
			this.lblCharacterPicture.TabIndex = 21;
			// 
			// btnBuild
			// 
			this.btnBuild.Location = new System.Drawing.Point(272, 608);
			this.btnBuild.Name = "btnBuild";
			this.btnBuild.TabIndex = 23;
			this.btnBuild.Text = "Build";
			this.btnBuild.Click += new System.EventHandler(this.btnBuild_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(368, 608);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 24;
			this.btnCancel.Text = "Cancel";
			// 
			// frmBuildCartridge_Simple
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(768, 640);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnBuild);
			this.Controls.Add(this.btnCharacterPicture);
			this.Controls.Add(this.lblCharacterPicture);
			this.Controls.Add(this.btnItemPicture);
			this.Controls.Add(this.lblItemPicture);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.txtCharacterName);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.txtItemName);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.btnZoneLatLon);
			this.Controls.Add(this.lblZoneLatLon);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.txtZoneName);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.btnCartridgeLatLon);
			this.Controls.Add(this.lblCartridgeLatLon);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.txtCartridgeDesc);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.txtCartridgeName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBuildCartridge_Simple";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Build a Simple Cartridge";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Opens the point dialog; on OK, shows the point in the chosen format and stores it as the
		/// cartridge start. On cancel, the earlier point and label stay.
		/// </summary>
		private void btnCartridgeLatLon_Click(object sender, System.EventArgs e)
		{
			frmPointDialogEx frmPD = new frmPointDialogEx();
			string temp = "";
			if (frmPD.ShowDialog(this) == System.Windows.Forms.DialogResult.OK) 
			{
				// Any format other than dec, dmm or solrifen leaves the label blank, but the point is
				// still stored.
				if (coord == "dec")
				{
					// Decimal display is the latitude, a space, then the longitude, each with
					// default double formatting.
					temp = "" + frmPD.zonePoint.Latitude;
					temp = temp  + " " + frmPD.zonePoint.Longitude;
				}
				else if (coord == "dmm")
				{
					Utils.LatLonDmm dec2dmm = Utils.GetLatLonDmm(frmPD.zonePoint.Latitude, frmPD.zonePoint.Longitude);
					temp = dec2dmm.GetLatitude();
					temp = temp + " " + dec2dmm.GetLongitude();
				}
				else if (coord == "solrifen")
				{
					Utils.LatLonSolrifen dec2dms = Utils.GetLatLonSolrifen(frmPD.zonePoint.Latitude, frmPD.zonePoint.Longitude);
					temp = dec2dms.GetLatitude();
					temp = temp + " " + dec2dms.GetLongitude();
				}
				this.lblCartridgeLatLon.Text = temp;
		
				// A new ZonePoint is built from the dialog's latitude, longitude and altitude.
				this.cartridgeLatLon = new ZonePoint(frmPD.zonePoint.Latitude, frmPD.zonePoint.Longitude, frmPD.zonePoint.Altitude);
			}
		}

		/// <summary>
		/// Same flow as the cartridge handler, but it fills lblZoneLatLon and zoneLatLon, which
		/// Build uses for the zone shape.
		/// </summary>
		private void btnZoneLatLon_Click(object sender, System.EventArgs e)
		{
			frmPointDialogEx frmPD = new frmPointDialogEx();
			string temp = "";
			if (frmPD.ShowDialog(this) == System.Windows.Forms.DialogResult.OK) 
			{
				if (coord == "dec")
				{
					temp = "" + frmPD.zonePoint.Latitude;
					temp = temp  + " " + frmPD.zonePoint.Longitude;
				}
				else if (coord == "dmm")
				{
					Utils.LatLonDmm dec2dmm = Utils.GetLatLonDmm(frmPD.zonePoint.Latitude, frmPD.zonePoint.Longitude);
					temp = dec2dmm.GetLatitude();
					temp = temp + " " + dec2dmm.GetLongitude();
				}
				else if (coord == "solrifen")
				{
					Utils.LatLonSolrifen dec2dms = Utils.GetLatLonSolrifen(frmPD.zonePoint.Latitude, frmPD.zonePoint.Longitude);
					temp = dec2dms.GetLatitude();
					temp = temp + " " + dec2dms.GetLongitude();
				}
				this.lblZoneLatLon.Text = temp;
			
				this.zoneLatLon = new ZonePoint(frmPD.zonePoint.Latitude, frmPD.zonePoint.Longitude, frmPD.zonePoint.Altitude);
			}
		}

		private void btnItemPicture_Click(object sender, System.EventArgs e)
		{
			lblItemPicture.Text = GetPicture(lblItemPicture.Text);
		}

		private void btnCharacterPicture_Click(object sender, System.EventArgs e)
		{ 
			lblCharacterPicture.Text = GetPicture(lblCharacterPicture.Text); 
		}

		/// <summary>
		/// Returns the chosen path, or the incoming path unchanged on cancel, so an earlier choice
		/// survives; an empty string means no picture.
		/// </summary>
		private string GetPicture(string file)
		{
			OpenFileDialog  openFileDialog1 = new OpenFileDialog();
			openFileDialog1.Filter = m_filefilter;
			openFileDialog1.FilterIndex = 0;
			// Starts in the folder of the previous pick only when there is one; RestoreDirectory
			// puts the working directory back afterwards.
			if (file != "") openFileDialog1.InitialDirectory = Path.GetDirectoryName(file);
			openFileDialog1.RestoreDirectory = true ;

			if (openFileDialog1.ShowDialog() == DialogResult.OK) 
			{
				return openFileDialog1.FileName;
			}
			return file;
		}

		

		private void btnBuild_Click(object sender, System.EventArgs e)
		{

			// Build closes the dialog only when the build is confirmed; on No it stays open.
			if (MessageBox.Show("Build new Cartridge?\r\n\r\nThis will replace the current cartridge if one is open.", "Confirm Build", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
			{
				// Setting DialogResult to None before returning keeps the form open so the zone
				// point can still be set.
				if (this.zoneLatLon == null)
				{
					MessageBox.Show("Please set the Zone Starting Coordinates before building.", "Confirm Build", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					DialogResult = System.Windows.Forms.DialogResult.None;
					return;
				}
				// Clears the open cartridge before the new one is assigned, which is why the
				// prompt warns about replacing it.
				CartridgeData.Instance.Clear();
				CartridgeData.Instance.Cartridge = new Cartridge(this.txtCartridgeName.Text, this.txtCartridgeDesc.Text);
				CartridgeData.Instance.Cartridge.Activity = Activities.TourGuide;
				CartridgeData.Instance.Cartridge.StartingLocation = this.cartridgeLatLon;
				CartridgeData.Instance.Cartridge.Company = "My Company";
				CartridgeData.Instance.Cartridge.Author = "Author Name";
				CartridgeData.Instance.Cartridge.Version = "1.0";

				// A radial, two-dimensional zone measured in meters; its corner points come from
				// GeneratePoints.
				Zone z1 = new Zone(this.txtZoneName.Text, "[Wizard Created Zone]", new ZoneShape(ZoneTypes.Radial, DimensionTypes.TwoD, DistanceUom.Meters));
				z1.ShowContainedObjects = ShowObjectTypes.Always;
				z1.OriginalPoint = this.zoneLatLon;
				z1.ZonePointCollection = GeneratePoints(this.zoneLatLon);
				// The zone gets a 500 m distance range and a 200 m proximity range.
				z1.DistanceRange = 500;
				z1.OnProximityRange = 200;
				z1.DistanceRangeUom = DistanceUom.Meters;
				z1.OnProximityRangeUom = DistanceUom.Meters;
				CartridgeData.Instance.Cartridge.Zones.Add(z1);

				Item i1 = new Item(this.txtItemName.Text, "[Wizard Created Item]");
				i1.Visible = true;
				ZMedia temp = null;
			
				if (this.lblItemPicture.Text != "")
				{ 
					temp = new ZMedia(i1.Name, "[Wizard Created Media]");
					ZMediaObject zmo1 = new ZMediaObject();
					// Only the file name is stored; the folder part of the chosen path is dropped.
					zmo1.Filename = Path.GetFileName(this.lblItemPicture.Text);
					
					temp.ZMediaObjects.Add(zmo1);
					CartridgeData.Instance.Cartridge.Media.Add(temp);
					i1.MediaId = temp.Id;
				}

				CartridgeData.Instance.Cartridge.Items.Add(i1);

				Character c1 = new Character(this.txtCharacterName.Text, "[Wizard Created Character]");
				c1.Visible = true;
				c1.Gender = Gender.It;
				c1.StartingZoneId = z1.Id;
		
				// Both the character and the item start in the zone's inventory.
				z1.Inventory.Add(c1.Id);
				z1.Inventory.Add(i1.Id);

				// If this branch runs, temp is reassigned to the character media, and the OnEnter
				// message below uses it.
				if (this.lblCharacterPicture.Text != "")
				{ 
					temp = new ZMedia(c1.Name, "[Wizard Created Media]");
					ZMediaObject zmo1 = new ZMediaObject();
					zmo1.Filename = Path.GetFileName(this.lblCharacterPicture.Text);
					
					temp.ZMediaObjects.Add(zmo1);
					CartridgeData.Instance.Cartridge.Media.Add(temp);
					c1.MediaId = temp.Id;
				}
				CartridgeData.Instance.Cartridge.Characters.Add(c1);

				Task t1 = new Task("Go To " + z1.Name, "[Wizard Created Task]");
				t1.Active = true;
				t1.Visible = true;
				CartridgeData.Instance.Cartridge.Tasks.Add(t1);

				// The object table is loaded after every zone, item, character and task has been
				// added, and before the condition that targets them is built.
				CartridgeData.Instance.Cartridge.LoadObjectTable(CartridgeData.Instance.Cartridge);
				
				Condition condE = new Condition("OnEnter");
				condE.Target = z1;

				ActionItem amE = null;
				// With a character picture, the message shows the character media; with only an
				// item picture, temp holds the item media, but null is passed.
				if (this.lblCharacterPicture.Text != "")
				{ 
					amE= new ActionItem(temp, "MessageBox", Choices.Ok, false);
				}
				else
				{
					amE= new ActionItem(null, "MessageBox", Choices.Ok, false);
				}
				amE.Parameter = "You've entered the " + z1.Name + " zone!";
				condE.ActionList.Add(amE);

				// On entering, the actions run in list order: the message, then the item is added
				// to the Player, then it is removed from the zone.
				ActionItem aiE = new ActionItem(i1, "AddInventory", null);
				aiE.Parameter = "Player";			
				condE.ActionList.Add(aiE);

				ActionItem aiE2 = new ActionItem(i1, "RemoveInventory", z1);
				condE.ActionList.Add(aiE2);

				z1.Conditions.Add(condE);
				DialogResult = System.Windows.Forms.DialogResult.OK;
			}
			else
			{
				// Choosing No keeps the form open with its entries intact.
				DialogResult = System.Windows.Forms.DialogResult.None;
			}
		}

		/// <summary>
		/// Returns four corners at distance 125 from the origin, in the order 315, 45, 135, 225
		/// degrees, giving a square around the point.
		/// </summary>
		private ZonePointCollection GeneratePoints(ZonePoint originalPoint)
		{
			ZonePointCollection zzpc = new ZonePointCollection();
			int brng = 315;
			
			double lat = originalPoint.Latitude;
			double lon =  originalPoint.Longitude;
			Utils.OffsetPoint op = new Utils.OffsetPoint();
			ArrayList al = new ArrayList();	

			for(int i = 0; i < 4; i++)
			{
				// The bearing for this step is read before the switch moves it on. Trace: i=0 uses
				// 315 then sets 45, i=1 uses 45 then sets 135, i=2 uses 135 then sets 225, and i=3
				// uses 225.
				Utils.CalculateOffset(125, brng, lon, lat, ref op);
				switch (brng)
				{
					case 45:
						brng = 135;
						break;
					case 135:
						brng = 225;
						break;
					case 315:
						brng = 45;
						break;
					// 225 is the last bearing, so it is left unchanged and the loop ends after
					// this pass.
					case 225:
						break;
				}

				Utils.LatLonPoint llp = new Utils.LatLonPoint();
				// Formatting and parsing back rounds to five decimals, for example 47.1234567
				// becomes 47.12346.
				llp.lat = Convert.ToDouble(op.lat.ToString("##.#####"));
				llp.lon = Convert.ToDouble(op.lon.ToString("###.#####"));
				
				al.Add(llp);
			}

			Utils.LatLonPoint llptemp;
			
			foreach (Object o in al)
			{
				llptemp = (Utils.LatLonPoint)o;
				// Each corner gets altitude 0, whatever the original point's altitude was.
				ZonePoint zztemp = new ZonePoint(llptemp.lat, llptemp.lon, 0);
				zzpc.Add(zztemp);
			}

			return zzpc;
		}
	}
}
