/*
 * Runs a wizard dialog that collects a cartridge name, a starting point, zones, characters and
 * items, and lets the user place characters and items into inventories by drag and drop. Zones,
 * characters and items are kept in three ArrayLists whose order matches the rows of lvZones,
 * lvCharacters and lvItems, so a row index is also a list index. Drag state (dragger,
 * selectedIndex, the press flags) is set by the source list's mouse handlers and read by the drop
 * handlers. The inventory pane works from currentType and displayedIndex. On a confirmed Build,
 * btnBuild_Click fills CartridgeData.Instance with the collected objects and their take/give/drop
 * conditions, saves through the main form, and copies image files next to the saved cartridge.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.IO;

namespace ZonesAuthor.wizards.Complex
{
	public class frmBuildCartridge_MoreComplex : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds one ZoneListItem per row of lvZones, in the same order; nothing in this form
		/// removes entries, so indices stored elsewhere stay valid.
		/// </summary>
		private ArrayList zoneList = new ArrayList();
		private ArrayList characterList = new ArrayList();
		private ArrayList itemList = new ArrayList();
		/// <summary>
		/// Stays unset until the starting-position dialog returns OK; Build assigns it to
		/// StartingLocation as it stands.
		/// </summary>
		ZonesFramework.ZonePoint cartridgeLatLon;
		/// <summary>
		/// True from a press on a row of lvCharacters until a drop or mouse-up clears it; while
		/// set, the SelectedIndexChanged handlers skip redisplaying inventory, so a selection moved
		/// by DragOver does not switch the inventory pane in the middle of a drag.
		/// </summary>
		private bool lvCharacters_mdown;
		private bool lvItems_mdown;
		// Set when a press has started its drag: on Mono a move during the running drag would
		// start a second one, and the drop would never arrive.
		private bool dragStarted;
		private System.Windows.Forms.Button btnCartridgeLatLon;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ListView lvZones;
		private System.Windows.Forms.Button btnAddZone;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnBuild;
		private System.Windows.Forms.ListView lvCharacters;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnAddCharacter;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ListView lvItems;
		private System.Windows.Forms.Button btnAddItem;
		private System.Windows.Forms.ListView lvInventory;
		
		/// <summary>
		/// Names the drag source as "character", "item" or "" and is read by every drop handler; it
		/// is reset to "" after each drop so a later drop without a new press adds nothing.
		/// </summary>
		private string dragger = "";
		/// <summary>
		/// Row index of the pressed character or item, and so also its index in characterList or
		/// itemList; it becomes InventoryObject.index on a drop.
		/// </summary>
		private int selectedIndex = -1;
		private System.Windows.Forms.ListBox lbMsg;
		private System.Windows.Forms.Label lblInventory;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.Label txtAction;
		private System.Windows.Forms.ContextMenu contextMenu;
		private System.Windows.Forms.Label lblCartridgeLocation;
		private System.Windows.Forms.MenuItem miDelete;
		private System.Windows.Forms.TextBox txtCartridgeName;
		/// <summary>
		/// Tells which kind of inventory lvInventory shows: "z" for a zone, "c" for a character, ""
		/// before any has been shown.
		/// </summary>
		private string currentType = "";
		/// <summary>
		/// Index into zoneList or characterList, depending on currentType, of the inventory now
		/// shown; it keeps its last value when the source list has no selection.
		/// </summary>
		private int displayedIndex = -1;
		frmMain mainFrame;

		public frmBuildCartridge_MoreComplex(frmMain mf)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Kept for SaveCartridge, which saves through the main form.
			mainFrame = mf;
		}


		/// <summary>
		/// The boxed struct is unboxed as a copy on every cast from zoneList, but the copy shares
		/// the same inventory ArrayList, so Add and RemoveAt on the copy change the stored entry.
		/// </summary>
		private struct ZoneListItem
		{
			public ZonesFramework.Zone zone;
			public double buffer;
			
			/// <summary>
			/// Holds InventoryObject values of type "c" or "i".
			/// </summary>
			public ArrayList inventory;
		}

		/// <summary>
		/// Like ZoneListItem, a cast copy shares its inventory list with the stored entry; that
		/// list only ever receives items ("i"), never characters.
		/// </summary>
		private struct CharListItem
		{
			public ZonesFramework.Character character;

			public string mediaPath;
			/// <summary>
			/// Set only when mediaPath is non-empty; Build checks mediaPath before reading it.
			/// </summary>
			public ZonesFramework.ZMedia media;
			
			public bool takeable;
			public bool giveable;
			public bool dropable;
			
			public ArrayList inventory;
		}

		private struct ItemListItem
		{
			public ZonesFramework.Item item;
			
			public string mediaPath;
			public ZonesFramework.ZMedia media;
			
			public bool takeable;
			public bool giveable;
			public bool dropable;
		}

		/// <summary>
		/// Links an inventory row to a character or item by list index, not by reference.
		/// </summary>
		private struct InventoryObject
		{
			/// <summary>
			/// "c" selects characterList and anything else selects itemList when Build resolves the
			/// entry.
			/// </summary>
			public string type;
			public int index;
			public string display;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBuildCartridge_MoreComplex));
			this.btnCartridgeLatLon = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.lvZones = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.btnAddZone = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnBuild = new System.Windows.Forms.Button();
			this.lvCharacters = new System.Windows.Forms.ListView();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.label3 = new System.Windows.Forms.Label();
			this.btnAddCharacter = new System.Windows.Forms.Button();
			this.btnAddItem = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.lvItems = new System.Windows.Forms.ListView();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.lvInventory = new System.Windows.Forms.ListView();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.miDelete = new System.Windows.Forms.MenuItem();
			this.lblInventory = new System.Windows.Forms.Label();
			this.lbMsg = new System.Windows.Forms.ListBox();
			this.txtAction = new System.Windows.Forms.Label();
			this.txtCartridgeName = new System.Windows.Forms.TextBox();
			this.lblCartridgeLocation = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnCartridgeLatLon
			// 
			this.btnCartridgeLatLon.Location = new System.Drawing.Point(8, 72);
			this.btnCartridgeLatLon.Name = "btnCartridgeLatLon";
			this.btnCartridgeLatLon.Size = new System.Drawing.Size(152, 23);
			this.btnCartridgeLatLon.TabIndex = 2;
			this.btnCartridgeLatLon.Text = "Set Starting Position...";
			this.btnCartridgeLatLon.Click += new System.EventHandler(this.btnCartridgeLatLon_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(152, 23);
			this.label2.TabIndex = 3;
			this.label2.Text = "1. Name your Cartridge:";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 104);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 16);
			this.label1.TabIndex = 5;
			this.label1.Text = "2. Create Zones";
			// 
			// lvZones
			// 
			this.lvZones.AllowDrop = true;
			this.lvZones.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.columnHeader1,
																					   this.columnHeader2,
																					   this.columnHeader3});
			this.lvZones.FullRowSelect = true;
			this.lvZones.GridLines = true;
			this.lvZones.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvZones.HideSelection = false;
			this.lvZones.Location = new System.Drawing.Point(8, 128);
			this.lvZones.MultiSelect = false;
			this.lvZones.Name = "lvZones";
			this.lvZones.Size = new System.Drawing.Size(432, 96);
			this.lvZones.TabIndex = 13;
			this.lvZones.UseCompatibleStateImageBehavior = false;
			this.lvZones.View = System.Windows.Forms.View.Details;
			this.lvZones.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvZones_DragEnter);
			this.lvZones.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvZones_DragDrop);
			this.lvZones.DragOver += new System.Windows.Forms.DragEventHandler(this.lvZones_DragOver);
			this.lvZones.SelectedIndexChanged += new System.EventHandler(this.lvZones_SelectedIndexChanged);
			this.lvZones.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvZones_MouseUp);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Zone Description";
			this.columnHeader1.Width = 220;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Location";
			this.columnHeader2.Width = 150;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Buffer";
			// 
			// btnAddZone
			// 
			this.btnAddZone.Location = new System.Drawing.Point(16, 240);
			this.btnAddZone.Name = "btnAddZone";
			this.btnAddZone.Size = new System.Drawing.Size(88, 23);
			this.btnAddZone.TabIndex = 14;
			this.btnAddZone.Text = "Add Zone";
			this.btnAddZone.Click += new System.EventHandler(this.btnAddZone_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(408, 512);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 26;
			this.btnCancel.Text = "Cancel";
			// 
			// btnBuild
			// 
			this.btnBuild.Location = new System.Drawing.Point(312, 512);
			this.btnBuild.Name = "btnBuild";
			this.btnBuild.Size = new System.Drawing.Size(75, 23);
			this.btnBuild.TabIndex = 25;
			this.btnBuild.Text = "Build";
			this.btnBuild.Click += new System.EventHandler(this.btnBuild_Click);
			// 
			// lvCharacters
			// 
			this.lvCharacters.AllowDrop = true;
			this.lvCharacters.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						   this.columnHeader4,
																						   this.columnHeader5});
			this.lvCharacters.FullRowSelect = true;
			this.lvCharacters.GridLines = true;
			this.lvCharacters.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvCharacters.Location = new System.Drawing.Point(16, 304);
			this.lvCharacters.MultiSelect = false;
			this.lvCharacters.Name = "lvCharacters";
			this.lvCharacters.Size = new System.Drawing.Size(328, 97);
			this.lvCharacters.TabIndex = 27;
			this.lvCharacters.UseCompatibleStateImageBehavior = false;
			this.lvCharacters.View = System.Windows.Forms.View.Details;
			this.lvCharacters.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvCharacters_DragEnter);
			this.lvCharacters.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvCharacters_DragDrop);
			this.lvCharacters.DragOver += new System.Windows.Forms.DragEventHandler(this.lvCharacters_DragOver);
			this.lvCharacters.SelectedIndexChanged += new System.EventHandler(this.lvCharacters_SelectedIndexChanged);
			this.lvCharacters.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvCharacters_MouseUp);
			this.lvCharacters.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvCharacters_MouseMove);
			this.lvCharacters.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvCharacters_MouseDown);
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Name";
			this.columnHeader4.Width = 81;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Path to Image";
			this.columnHeader5.Width = 243;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 280);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(136, 23);
			this.label3.TabIndex = 28;
			this.label3.Text = "3. Create Characters";
			// 
			// btnAddCharacter
			// 
			this.btnAddCharacter.Location = new System.Drawing.Point(24, 416);
			this.btnAddCharacter.Name = "btnAddCharacter";
			this.btnAddCharacter.Size = new System.Drawing.Size(112, 23);
			this.btnAddCharacter.TabIndex = 29;
			this.btnAddCharacter.Text = "Add Character";
			this.btnAddCharacter.Click += new System.EventHandler(this.btnAddCharacter_Click);
			// 
			// btnAddItem
			// 
			this.btnAddItem.Location = new System.Drawing.Point(392, 416);
			this.btnAddItem.Name = "btnAddItem";
			this.btnAddItem.Size = new System.Drawing.Size(112, 23);
			this.btnAddItem.TabIndex = 32;
			this.btnAddItem.Text = "Add Item";
			this.btnAddItem.Click += new System.EventHandler(this.btnAddItem_Click);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(384, 280);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(136, 23);
			this.label4.TabIndex = 31;
			this.label4.Text = "4. Create Items";
			// 
			// lvItems
			// 
			this.lvItems.AllowDrop = true;
			this.lvItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.columnHeader6,
																					   this.columnHeader7});
			this.lvItems.FullRowSelect = true;
			this.lvItems.GridLines = true;
			this.lvItems.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvItems.Location = new System.Drawing.Point(384, 304);
			this.lvItems.MultiSelect = false;
			this.lvItems.Name = "lvItems";
			this.lvItems.Size = new System.Drawing.Size(328, 97);
			this.lvItems.TabIndex = 30;
			this.lvItems.UseCompatibleStateImageBehavior = false;
			this.lvItems.View = System.Windows.Forms.View.Details;
			this.lvItems.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvItems_MouseUp);
			this.lvItems.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvItems_MouseMove);
			this.lvItems.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvItems_MouseDown);
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Name";
			this.columnHeader6.Width = 81;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "Path to Image";
			this.columnHeader7.Width = 243;
			// 
			// lvInventory
			// 
			this.lvInventory.AllowDrop = true;
			this.lvInventory.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						   this.columnHeader8});
			this.lvInventory.ContextMenu = this.contextMenu;
			this.lvInventory.FullRowSelect = true;
			this.lvInventory.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvInventory.Location = new System.Drawing.Point(528, 56);
			this.lvInventory.MultiSelect = false;
			this.lvInventory.Name = "lvInventory";
			this.lvInventory.Size = new System.Drawing.Size(176, 200);
			this.lvInventory.TabIndex = 33;
			this.lvInventory.UseCompatibleStateImageBehavior = false;
			this.lvInventory.View = System.Windows.Forms.View.Details;
			this.lvInventory.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvInventory_DragEnter);
			this.lvInventory.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvInventory_DragDrop);
			this.lvInventory.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvInventory_MouseUp);
			this.lvInventory.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvInventory_MouseDown);
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "Inventory";
			this.columnHeader8.Width = 172;
			// 
			// contextMenu
			// 
			this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.miDelete});
			this.contextMenu.Popup += new System.EventHandler(this.contextMenu_Popup);
			// 
			// miDelete
			// 
			this.miDelete.Index = 0;
			this.miDelete.Text = "Delete";
			this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
			// 
			// lblInventory
			// 
			this.lblInventory.Location = new System.Drawing.Point(528, 32);
			this.lblInventory.Name = "lblInventory";
			this.lblInventory.Size = new System.Drawing.Size(208, 23);
			this.lblInventory.TabIndex = 34;
			this.lblInventory.Text = "Inventory";
			// 
			// lbMsg
			// 
			this.lbMsg.Location = new System.Drawing.Point(496, 448);
			this.lbMsg.Name = "lbMsg";
			this.lbMsg.Size = new System.Drawing.Size(264, 82);
			this.lbMsg.TabIndex = 35;
			this.lbMsg.Visible = false;
			// 
			// txtAction
			// 
			this.txtAction.Location = new System.Drawing.Point(24, 456);
			this.txtAction.Name = "txtAction";
			this.txtAction.Size = new System.Drawing.Size(432, 23);
			this.txtAction.TabIndex = 36;
			// 
			// txtCartridgeName
			// 
			this.txtCartridgeName.Location = new System.Drawing.Point(8, 40);
			this.txtCartridgeName.Name = "txtCartridgeName";
			this.txtCartridgeName.Size = new System.Drawing.Size(336, 20);
			this.txtCartridgeName.TabIndex = 0;
			// 
			// lblCartridgeLocation
			// 
			this.lblCartridgeLocation.Location = new System.Drawing.Point(184, 80);
			this.lblCartridgeLocation.Name = "lblCartridgeLocation";
			this.lblCartridgeLocation.Size = new System.Drawing.Size(296, 23);
			this.lblCartridgeLocation.TabIndex = 37;
			// 
			// frmBuildCartridge_MoreComplex
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(776, 541);
			this.Controls.Add(this.lblCartridgeLocation);
			this.Controls.Add(this.txtAction);
			this.Controls.Add(this.lbMsg);
			this.Controls.Add(this.lblInventory);
			this.Controls.Add(this.lvInventory);
			this.Controls.Add(this.btnAddItem);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.lvItems);
			this.Controls.Add(this.btnAddCharacter);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.lvCharacters);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnBuild);
			this.Controls.Add(this.btnAddZone);
			this.Controls.Add(this.lvZones);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtCartridgeName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.btnCartridgeLatLon);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBuildCartridge_MoreComplex";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Build a More Complex Cartridge";
			this.Load += new System.EventHandler(this.frmBuildCartridge_MoreComplex_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void frmBuildCartridge_MoreComplex_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Builds a square vector zone around the chosen point, with the buffer as the square's
		/// size, and appends it to zoneList and lvZones in step so their indices match.
		/// </summary>
		private void btnAddZone_Click(object sender, System.EventArgs e)
		{
			frmZoneDialog dlgZone = new frmZoneDialog();

			if ( dlgZone.ShowDialog(this) == DialogResult.OK)
			{
				ZoneListItem zli = new ZoneListItem();
				ZonesFramework.ZonePoint zp = new ZonesFramework.ZonePoint(
					dlgZone.zonePoint.Latitude, 
					dlgZone.zonePoint.Longitude,
					dlgZone.zonePoint.Altitude);

				// The buffer is both the distance handed to GeneratePoints and the text of the
				// Buffer column.
				zli.buffer = dlgZone.buffer;
				zli.inventory = new ArrayList();				

				// Create the zone
				//
				ZonesFramework.Zone zone = new ZonesFramework.Zone(
					dlgZone.zonePoint.Name,
					@"[Wizard Created Zone]",
					new ZonesFramework.ZoneShape(ZonesFramework.Enums.ZoneTypes.Vector, 
					ZonesFramework.Enums.DimensionTypes.TwoD, 
					ZonesFramework.Enums.DistanceUom.Feet)
					);

				zone.ShowContainedObjects = ZonesFramework.Enums.ShowObjectTypes.Always;
				zone.OriginalPoint = zp;
				// The corner points are computed once here; Build adds the zone as it is, without
				// recalculating them.
				zone.ZonePointCollection = GeneratePoints(zp, zli.buffer, dlgZone.zonePoint.Altitude);				

				zli.zone = zone;

				zoneList.Add(zli);

				// Now create an entry for it in the listview
				//
				string[] subItems = {zone.Name, 
										getLocationAsString(zp),
										Convert.ToString(dlgZone.buffer)};
				ListViewItem lvItem = new ListViewItem(subItems);
				lvZones.Items.Add(lvItem);				
			}
		}

		/// <summary>
		/// Adds a character to characterList and a row to lvCharacters in the same order; the
		/// take/give/drop flags take effect only when Build turns them into conditions.
		/// </summary>
		private void btnAddCharacter_Click(object sender, System.EventArgs e)
		{
			frmCharacterDialog dlgCharacter = new frmCharacterDialog();

			if ( dlgCharacter.ShowDialog(this) == DialogResult.OK)
			{
				CharListItem cli = new CharListItem();

				// Create a zone character
				//
				cli.character = new ZonesFramework.Character(dlgCharacter.character.Name);
				cli.inventory = new ArrayList();
				
				// "Path to Image" column
				cli.mediaPath = dlgCharacter.mediaPath;

				cli.takeable = dlgCharacter.takeable;
				cli.giveable = dlgCharacter.giveable;
				cli.dropable = dlgCharacter.dropable;

				// An image is attached only for a non-empty path; only its file name is stored in
				// the media object, and the file itself is copied after the cartridge is saved.
				if (cli.mediaPath != null && cli.mediaPath != "")
				{
					ZonesFramework.ZMedia media = new ZonesFramework.ZMedia(
						cli.character + " image",
						@"[Wizard Created Media]");

					ZonesFramework.ZMediaObject mediaObj = new ZonesFramework.ZMediaObject();
					mediaObj.Name = cli.character.Name + " image";
					mediaObj.Filename = Path.GetFileName(cli.mediaPath);
					media.ZMediaObjects.Add(mediaObj);					
					cli.media = media;
				}

				characterList.Add(cli);			
	
				// Now create an entry for it in the listview
				//
				string[] subItems = {cli.character.Name, cli.mediaPath};
				ListViewItem lvItem = new ListViewItem(subItems);
				lvCharacters.Items.Add(lvItem);				
			}
		}

		/// <summary>
		/// Same flow as btnAddCharacter_Click, for items, which carry no inventory of their own.
		/// </summary>
		private void btnAddItem_Click(object sender, System.EventArgs e)
		{
			frmItemDialog dlgItem = new frmItemDialog();

			if ( dlgItem.ShowDialog(this) == DialogResult.OK)
			{
				ItemListItem ili = new ItemListItem();

				// Create a zone item
				//
				ili.item = new ZonesFramework.Item(dlgItem.item.Name);
				ili.mediaPath = dlgItem.mediaPath;

				ili.takeable = dlgItem.takeable;
				ili.giveable = dlgItem.giveable;
				ili.dropable = dlgItem.dropable;

				if (ili.mediaPath != null && ili.mediaPath != "")
				{
					ZonesFramework.ZMedia media = new ZonesFramework.ZMedia(
						ili.item.Name + " image",
						@"[Wizard Created Media]");

					ZonesFramework.ZMediaObject mediaObj = new ZonesFramework.ZMediaObject();
					mediaObj.Name = ili.item.Name + " image";
					mediaObj.Filename = Path.GetFileName(ili.mediaPath);
					media.ZMediaObjects.Add(mediaObj);					
					ili.media = media;
				}

				itemList.Add(ili);			
	
				// Now create an entry for it in the listview
				//
				string[] subItems = {ili.item.Name, ili.mediaPath};
				ListViewItem lvItem = new ListViewItem(subItems);
				lvItems.Items.Add(lvItem);
			}
		}

		/// <summary>
		/// Replaces the starting point only when the dialog returns OK; cancelling keeps the
		/// previous value and label.
		/// </summary>
		private void btnCartridgeLatLon_Click(object sender, System.EventArgs e)
		{
			ZonesAuthor.ZObjects.frmPointDialogEx dlgPoint = new ZonesAuthor.ZObjects.frmPointDialogEx();
			DialogResult result;

			result = dlgPoint.ShowDialog(this);
			if (result == DialogResult.OK)
			{
				cartridgeLatLon = new ZonesFramework.ZonePoint(
											dlgPoint.zonePoint.Latitude, 
											dlgPoint.zonePoint.Longitude, 
											dlgPoint.zonePoint.Altitude);
				lblCartridgeLocation.Text = getLocationAsString(cartridgeLatLon);						
			}
		}

		/// <summary>
		/// Formats a point by the "Coordinates" value under the registry's "General" key: "dec"
		/// gives raw latitude and longitude joined by a space, "dmm" and "solrifen" use the
		/// matching Utils converters, and any other value gives "".
		/// </summary>
		private string getLocationAsString(ZonesFramework.ZonePoint zp)
		{
			// Used when the registry has no Coordinates value. Any value other than dec, dmm or
			// solrifen gives an empty string.
			string displayStr = "dec";			
			// The first value named "Coordinates" wins; later duplicates are ignored.
			RegValue[] values = ZIReg.GetRegValues("General");
			
			foreach (RegValue value in values)
			{
				if (value.name == "Coordinates")
				{
					displayStr = value.data;
					break;
				}
			}

			string point = "";
			switch (displayStr) 
			{
				// Display as decimal coord
				case "dec":
					point = zp.Latitude.ToString();
					point += " " + zp.Longitude.ToString();
					break;
				// display as dmm coords
				case "dmm":
					Utils.LatLonDmm pDmm = Utils.GetLatLonDmm(zp.Latitude, zp.Longitude);
					point = pDmm.GetLatitude();
					point += " " + pDmm.GetLongitude();
					break;
				// display as solrifen coords
				case "solrifen":
					Utils.LatLonSolrifen point1 = Utils.GetLatLonSolrifen(zp.Latitude, zp.Longitude);
					point = point1.GetLatitude();
					point += " " + point1.GetLongitude();
					break;
				default:
					break;
			}
			return point;
		}

		/// <summary>
		/// Only a Yes answer builds. It clears the shared CartridgeData, creates the cartridge,
		/// adds zones with their inventories, then characters with theirs, then items, refreshes
		/// the object table, saves, and only then copies media. The copy reads the cartridge's
		/// FileName, so it has to follow the save.
		/// </summary>
		private void btnBuild_Click(object sender, System.EventArgs e)
		{
			DialogResult dr = MessageBox.Show("Build new Cartridge?\r\n\r\nThis will replace the current cartridge if one is open.", 
									"Confirm Build", 
									MessageBoxButtons.YesNo,
									MessageBoxIcon.Question,
									MessageBoxDefaultButton.Button1);
			if (dr == DialogResult.Yes)
			{				
				// Create new cartridge
				CartridgeData.Instance.Clear();
				CartridgeData.Instance.Cartridge = new ZonesFramework.Cartridge(
								txtCartridgeName.Text, 
								@"[Wizard Created Cartridge]");

				// Set basic properties
				CartridgeData.Instance.Cartridge.Activity = default(ZonesFramework.Enums.Activities);
				CartridgeData.Instance.Cartridge.StartingLocation = cartridgeLatLon;
				CartridgeData.Instance.Cartridge.Company = "My Company";
				CartridgeData.Instance.Cartridge.Author = "Author Name";
				CartridgeData.Instance.Cartridge.Version = "1.0";

				// Declared outside the loops so the zone, character and item passes can reuse them
				// when they cast entries out of the lists.
				ZoneListItem zli;
				CharListItem cli;
				ItemListItem ili;
				
				// Add zone objects to the cartridge
				foreach (ZoneListItem item in zoneList)
				{
					zli = item;
					CartridgeData.Instance.Cartridge.Zones.Add(zli.zone);	

					// Go through the zone's inventory 
					foreach(InventoryObject inv in zli.inventory)
					{	
						// A character placed in a zone can be taken there, so its OnTake condition
						// also removes it from this zone; OnGive gets no zone.
						if (inv.type == "c")		// character
						{
							cli = (CharListItem)characterList[inv.index];							
							zli.zone.Inventory.Add(cli.character.Id);
							if (cli.takeable)
								addEvent("OnTake", zli.zone, cli.character);
							if (cli.giveable)
								addEvent("OnGive", null, cli.character);
							if (cli.dropable)
								addEvent("OnDrop", zli.zone, cli.character);
						}
						else		// item
						{
							ili = (ItemListItem)itemList[inv.index];
							zli.zone.Inventory.Add(ili.item.Id);
							if (ili.takeable)
								addEvent("OnTake", zli.zone, ili.item);
							if (ili.giveable)
								addEvent("OnGive", null, ili.item);
							if (ili.dropable)
								addEvent("OnDrop", zli.zone, ili.item);
						}
					}		
				}

				// Add characters to the cartridge
				ZonesFramework.Character zChar;
				foreach (CharListItem item in characterList) 
				{
					cli = item;

					zChar = cli.character;
					zChar.Visible = true;
					zChar.Gender = ZonesFramework.Enums.Gender.It;

					// Add character media to cartridge
					if (cli.mediaPath != null && cli.mediaPath != "")
					{
						CartridgeData.Instance.Cartridge.Media.Add(cli.media);
						zChar.MediaId = cli.media.Id;
					}

					// Go through the character's inventory 
					foreach(InventoryObject inv in cli.inventory)
					{							
						// Character inventories hold only items, so the index is always resolved
						// against itemList; with a null zone, OnTake only adds the item to the
						// player.
						ili = (ItemListItem)itemList[inv.index];
						zChar.Inventory.Add(ili.item.Id);
						if (ili.takeable)
							addEvent("OnTake", null, ili.item);
						if (ili.giveable)
							addEvent("OnGive", null, ili.item);
						if (ili.dropable)
							addEvent("OnDrop", null, ili.item);
					}

					CartridgeData.Instance.Cartridge.Characters.Add(zChar);
				}

				// Add items to the cartridge
				ZonesFramework.Item zItem;
				foreach (ItemListItem item in itemList)
				{
					ili = item;
					zItem = ili.item;
					zItem.Visible = true;

					// Add item media to cartridge
					if (ili.mediaPath != null && ili.mediaPath != "")
					{
						CartridgeData.Instance.Cartridge.Media.Add(ili.media);
						zItem.MediaId = ili.media.Id;
					}

					CartridgeData.Instance.Cartridge.Items.Add(zItem);
				}				

				// Refresh the object table
				CartridgeData.Instance.Cartridge.LoadObjectTable(CartridgeData.Instance.Cartridge);
					
				// Save cartridge
				SaveCartridge();

				// Media are copied by list order, using the first media object made when the
				// character or item was added.
				foreach (CharListItem item in characterList)
				{
					if (item.mediaPath != null && item.mediaPath != "")
					{
						// Copy media over as well
						CopyFileToCartridgeDirectory(item.mediaPath,
													item.media.ZMediaObjects[0]);
					}
				}
				foreach (ItemListItem item in itemList)
				{
					if (item.mediaPath != null && item.mediaPath != "")
					{
						// Copy media over as well
						CopyFileToCartridgeDirectory(item.mediaPath,
													item.media.ZMediaObjects[0]);
					}
				}
				
				// Setting DialogResult on a modal form closes it and returns OK to the caller.
				this.DialogResult = DialogResult.OK;
			}
			else
			{
				// Build closes the form only once the build is confirmed; declined, it stays open.
				this.DialogResult = DialogResult.None;
			}			
		}

		/// <summary>
		/// Attaches to obj one condition named by eventType, whose actions act on the player.
		/// OnTake adds obj to the player's inventory and, when a zone is given, also removes it
		/// from that zone. OnGive and OnDrop both only remove it from the player. Any other event
		/// name gives a condition with no actions.
		/// </summary>
		private void addEvent(string eventType, ZonesFramework.Zone zone, ZonesFramework.ZObject obj)
		{
			ZonesFramework.Condition cond = new ZonesFramework.Condition(eventType);
			cond.Target = obj;
			ZonesFramework.ActionItem playerAction = null;
			ZonesFramework.ActionItem removeObjFromCurrentZone = null;

			switch (eventType)
			{
				case "OnTake":
					playerAction = new ZonesFramework.ActionItem(obj, "AddInventory", null);
					playerAction.Parameter = "Player";
					cond.ActionList.Add(playerAction);
					// A null zone means the object sits in a character's inventory, where no zone
					// removal applies.
					if (zone != null)
					{
						removeObjFromCurrentZone = new ZonesFramework.ActionItem(obj, "RemoveInventory", zone);	
						cond.ActionList.Add(removeObjFromCurrentZone);
					}
					break;
				case "OnGive":
					playerAction = new ZonesFramework.ActionItem(obj, "RemoveInventory", null);		
					playerAction.Parameter = "Player";
					cond.ActionList.Add(playerAction);
					break;
				case "OnDrop":
					playerAction = new ZonesFramework.ActionItem(obj, "RemoveInventory", null);		
					playerAction.Parameter = "Player";
					cond.ActionList.Add(playerAction);
					break;
			}

			obj.Conditions.Add(cond);
		}		

		/// <summary>
		/// Saving goes through the main form, which owns the save-as flow.
		/// </summary>
		private void SaveCartridge()
		{
			mainFrame.SaveAs();
		}

		/// <summary>
		/// Copies one image into the folder of the saved cartridge under the file name recorded in
		/// the media object. Nothing is copied when the source folder is already that folder. An
		/// existing target is overwritten only after the user agrees.
		/// </summary>
		private void CopyFileToCartridgeDirectory(string selectedFile, ZonesFramework.ZMediaObject zmo)
		{
			string directory = Path.GetDirectoryName(CartridgeData.Instance.Cartridge.FileName);			

			string fromDir = Path.GetDirectoryName(selectedFile);
			// Compares directory strings as written, so the same folder spelled another way still
			// counts as different.
			if (directory == fromDir)
			{
				// Media is already in proper directory, we don't want to overwrite it with itself
				return;
			}
			
			lbMsg.Items.Insert(0, "Copying media to " + directory);

			// The recorded Filename was set with Path.GetFileName, so the target is simply the
			// cartridge folder plus that name.
			if (File.Exists(Path.Combine(directory, Path.GetFileName(zmo.Filename))))
			{
				DialogResult dr = MessageBox.Show("The file exists, do you want to overwrite it?", 
					"File Exists", 
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button1);
				if (dr == DialogResult.Yes)
				{
					File.Copy(selectedFile, Path.Combine(directory, Path.GetFileName(zmo.Filename)), true);
				}
			}
			else
			{
				File.Copy(selectedFile, Path.Combine(directory, Path.GetFileName(zmo.Filename)), true);
			}
		}
		/// <summary>
		/// Returns four corners of a square centred on originalPoint, each dist/2 from the centre
		/// along a diagonal. Bearings run 315, 45, 135, 225, so the corners come in clockwise order
		/// starting at the north-west. Every corner gets the given altitude.
		/// </summary>
		private ZonesFramework.ZonePointCollection GeneratePoints(ZonesFramework.ZonePoint originalPoint, double dist, double altitude)
		{
			// Calculate corner points of box zone
			ZonesFramework.ZonePointCollection pointCollection = new ZonesFramework.ZonePointCollection();		
			// Must be one of the four diagonals; any other start would match no case below and
			// repeat the same bearing four times.
			int bearing = 315;
			double origLat = originalPoint.Latitude;    //latitude of the center of the zone
			double origLon = originalPoint.Longitude;  //longitude of the center of the zone
			
			Utils.OffsetPoint cornerPoint = new Utils.OffsetPoint();
			ArrayList corners = new ArrayList();
			for(int i=0; i<4; i++)
			{
				// cornerPoint is reused and overwritten on each pass, so its values are copied
				// into a new LatLonPoint before the next call.
				Utils.CalculateOffset(dist/2, bearing, origLon, origLat, ref cornerPoint);

				switch(bearing)
				{
					case 45:
						bearing = 135;
						break; 
					case 135:
						bearing = 225;
						break;
					case 225:
						bearing = 315;
						break;
					case 315:
						bearing = 45;
						break;
				}

				Utils.LatLonPoint p = new Utils.LatLonPoint();
				// Rounds to five decimals by formatting and parsing back; for example 47.6062095
				// formats as "47.60621". Both steps use the current culture, so the round trip
				// parses.
				p.lat = Convert.ToDouble(cornerPoint.lat.ToString("##.#####"));
				p.lon = Convert.ToDouble(cornerPoint.lon.ToString("###.#####"));
				corners.Add(p);
			}

			foreach(Utils.LatLonPoint p in corners)
			{
				ZonesFramework.ZonePoint point = new ZonesFramework.ZonePoint(p.lat, p.lon, altitude);
				pointCollection.Add(point);
			}
			
			return pointCollection;
		}

		/// <summary>
		/// A right press selects the row under the cursor, so the context menu and Delete act on
		/// the row clicked, not on an earlier selection.
		/// </summary>
		private void lvInventory_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				if (lvInventory.Items.Count >= 1)
				{
					lvInventory.Focus();

					ListViewItem itm = lvInventory.GetItemAt(e.X, e.Y);

					if (itm != null)
					{			
						lvInventory.SelectedItems.Clear();
						itm.Selected = true;
						itm.Focused = true;
					}
				}
			}
		}

		/// <summary>
		/// Removes the selected inventory row from the zone or character shown and reselects a
		/// neighbour. With three rows and the last deleted, selIndex goes from 2 to 1 and row 1 is
		/// selected; deleting the only row leaves nothing selected. It needs a selected inventory
		/// row, plus a selected lvZones row for zones or a selected lvCharacters row for
		/// characters.
		/// </summary>
		private void miDelete_Click(object sender, System.EventArgs e)
		{
			int selIndex = lvInventory.SelectedIndices[0];
			// Adjusts only when the last row goes; otherwise the next row moves up into the same
			// index.
			if (lvInventory.SelectedIndices[0] == (lvInventory.Items.Count - 1))
			{
				// the item is the last one, move index up one
				selIndex--;
			}

			int itemCount = 0;

			if (currentType == "z")
			{
				ZoneListItem zli = (ZoneListItem)zoneList[lvZones.SelectedIndices[0]];
				txtAction.Text = "Removed inventory item " 
								+ lvInventory.Items[lvInventory.SelectedIndices[0]].Text
								+ " from zone "
								+ zli.zone.Name;
				// Inventory rows are listed in the same order as the inventory list, so the row
				// index is the list index.
				zli.inventory.RemoveAt(lvInventory.SelectedIndices[0]);
				itemCount = zli.inventory.Count;
				displayZoneInv();
			}
			else
			{
				CharListItem cli = (CharListItem)characterList[lvCharacters.SelectedIndices[0]];
				txtAction.Text = "Removed inventory item " 
					+ lvInventory.Items[lvInventory.SelectedIndices[0]].Text
					+ " from character "
					+ cli.character.Name;
				cli.inventory.RemoveAt(lvInventory.SelectedIndices[0]);
				itemCount = cli.inventory.Count;
				displayCharInv();
			}
			if (itemCount>0)
			{
				lvInventory.SelectedItems.Clear();
				lvInventory.Items[selIndex].Selected = true;
			}
			else
				lvInventory.SelectedItems.Clear();
		}

		/// <summary>
		/// Shows the selected zone's inventory unless a press on characters or items is underway,
		/// when DragOver is moving the zone selection as a drop target.
		/// </summary>
		private void lvZones_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (lvCharacters_mdown || lvItems_mdown)
				return;

			if (lvZones.SelectedIndices.Count > 0)
			{
				displayZoneInv();
			}

			lvCharacters_mdown = false;
			lvItems_mdown = false;
			dragger = "";
		}

		/// <summary>
		/// Reads the zone at displayedIndex, which must already be valid; with no zone selected it
		/// reuses the previous index.
		/// </summary>
		private void displayZoneInv()
		{
			if (lvZones.SelectedItems.Count > 0)
				displayedIndex = lvZones.SelectedIndices[0];

			lvInventory.Items.Clear();
			currentType = "z";

			// If displayedIndex was last set from lvCharacters and no zone is selected, this reads
			// zoneList at a character's index.
			ZoneListItem zli = (ZoneListItem)zoneList[displayedIndex];				
			lbMsg.Items.Insert(0, "Display zone inv " + displayedIndex);

			lblInventory.Text = zli.zone.Name + " Inventory";
							
			foreach(InventoryObject io in zli.inventory)
			{
				lvInventory.Items.Add(io.display);			
			}
		}

		/// <summary>
		/// Mirror of displayZoneInv for characters; it leaves currentType at "c", which the
		/// inventory drop and delete handlers rely on.
		/// </summary>
		private void displayCharInv()
		{			
			if (lvCharacters.SelectedItems.Count > 0)
				displayedIndex = lvCharacters.SelectedIndices[0];

			lvInventory.Items.Clear();
			currentType = "c";

			CharListItem cli = (CharListItem)characterList[displayedIndex];				
			lbMsg.Items.Insert(0, "Display character inv " + displayedIndex);

			lblInventory.Text = cli.character.Name + " Inventory";
							
			foreach(InventoryObject io in cli.inventory)
			{
				lvInventory.Items.Add(io.display);			
			}
		}

		/// <summary>
		/// Clicking a zone always shows its inventory and ends any pending press on the other
		/// lists.
		/// </summary>
		private void lvZones_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (lvZones.SelectedIndices.Count > 0)
			{
				displayZoneInv();
			}

			lvCharacters_mdown = false;
			lvItems_mdown = false;
			dragger = "";
		}

		/// <summary>
		/// Accepts only text data, which is what both drag sources send.
		/// </summary>
		private void lvZones_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.Text))
			{
				e.Effect = DragDropEffects.Copy;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// Selects the row under the pointer so the drop handler can find its target zone through
		/// SelectedIndices; the point is converted from screen to list coordinates first.
		/// </summary>
		private void lvZones_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			Point pt = lvZones.PointToClient(new Point(e.X , e.Y));
			
			// where are we? 
			ListViewItem itm = lvZones.GetItemAt(pt.X , pt.Y);
			
			// Clearing first keeps at most one row selected, and none when the pointer is between
			// rows.
			lvZones.SelectedItems.Clear();

			if (itm != null)
				itm.Selected = true;
		}

		/// <summary>
		/// Adds the dragged character or item to the zone under the pointer, identifying the
		/// dragged object by dragger and selectedIndex rather than by the drag data.
		/// </summary>
		private void lvZones_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			lvCharacters_mdown = false;
			lvItems_mdown = false;

			// A drop over empty space has no target zone and is discarded.
			if (lvZones.SelectedIndices.Count == 0)
			{
				dragger = "";
				return;
			}
			ZoneListItem zli = (ZoneListItem)zoneList[lvZones.SelectedIndices[0]];

			if (dragger == "character")
			{
				InventoryObject io = new InventoryObject();
				io.type = "c";
				io.index = selectedIndex;

				io.display = (lvCharacters.Items[selectedIndex].Text + " (character)");

				zli.inventory.Add(io);

				txtAction.Text = "Character " 
								+ lvCharacters.Items[selectedIndex].Text 
								+ " added to zone " 
								+ zli.zone.Name;
			}
			else
				if (dragger == "item")
			{
				InventoryObject io = new InventoryObject();
				io.type = "i";
				io.index = selectedIndex;

				io.display = (lvItems.Items[selectedIndex].Text + " (item)");

				zli.inventory.Add(io);

				txtAction.Text = "Item " 
								+ lvItems.Items[selectedIndex].Text 
								+ " added to inventory of zone "
								+ zli.zone.Name;
			}
			displayZoneInv();
			
			lbMsg.Items.Insert(0, "Want to add " 
				+ dragger + " "
				+ selectedIndex + " to zone " 
				+ lvZones.SelectedIndices[0]);			
			dragger = "";
		}

		/// <summary>
		/// Records the pressed row as the drag source; a press on empty space leaves the previous
		/// selectedIndex and dragger in place.
		/// </summary>
		private void lvCharacters_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			dragStarted = false;
			if (lvCharacters.GetItemAt(e.X, e.Y) != null)
			{
				selectedIndex = lvCharacters.GetItemAt(e.X, e.Y).Index;
				dragger = "character";
				lvCharacters_mdown = true;
			}
		}

		/// <summary>
		/// Starts at most one drag per press, and only for a left or other non-right button, so a
		/// right click is not taken for a drag.
		/// </summary>
		private void lvCharacters_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{				
			if (!lvCharacters_mdown || dragStarted)
				return;
			
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
				return;
				
			dragger = "character";
			dragStarted = true;
			// The empty string only gives the drop targets text data to accept; the real payload
			// is dragger and selectedIndex. DoDragDrop returns only when the drag ends.
			lvCharacters.DoDragDrop("", DragDropEffects.Copy|DragDropEffects.Move);					
		}

		/// <summary>
		/// While a press on lvCharacters is underway this skips the display; otherwise a selection
		/// change shows that character's inventory.
		/// </summary>
		private void lvCharacters_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (lvCharacters_mdown)
				return;

			if (lvCharacters.SelectedIndices.Count > 0)
			{
				displayCharInv();
			}

			lvCharacters_mdown = false;
			lvItems_mdown = false;
		}

		/// <summary>
		/// Shows the clicked character's inventory once the press ends, since SelectedIndexChanged
		/// skipped it during the press.
		/// </summary>
		private void lvCharacters_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			lbMsg.Items.Insert(0, "lvCharacters_MouseUp... ");
			if (!lvCharacters_mdown)
				return;

			if (lvCharacters.SelectedIndices.Count > 0)
			{
				displayCharInv();
			}

			lvCharacters_mdown = false;
			lvItems_mdown = false;
		}

		private void lvCharacters_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
				if (e.Data.GetDataPresent(DataFormats.Text))
				{
					e.Effect = DragDropEffects.Copy;
				}
				else
				{
					e.Effect = DragDropEffects.None;
				}
		}

		private void lvCharacters_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			Point pt = lvCharacters.PointToClient(new Point(e.X , e.Y));
			
			// where are we? 
			ListViewItem itm = lvCharacters.GetItemAt(pt.X , pt.Y);
			
			lvCharacters.SelectedItems.Clear();

			if (itm != null)
				itm.Selected = true;
		}

		/// <summary>
		/// Only items can go into a character; a character dropped on lvCharacters is ignored,
		/// though the drag state is still cleared.
		/// </summary>
		private void lvCharacters_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			lvCharacters_mdown = false;
			lvItems_mdown = false;
			if (dragger == "item" && lvCharacters.SelectedIndices.Count > 0)
			{
				lbMsg.Items.Insert(0, "Want to add " 
					+ dragger + " "
					+ selectedIndex + " to character " 
					+ lvCharacters.SelectedIndices[0]);
		
				CharListItem cli = (CharListItem)characterList[lvCharacters.SelectedIndices[0]];

				InventoryObject io = new InventoryObject();
				io.type = "i";
				io.index = selectedIndex;

				io.display = (lvItems.Items[selectedIndex].Text + " (item)");

				cli.inventory.Add(io);

				txtAction.Text = "Item " 
								+ lvItems.Items[selectedIndex].Text 
								+ " added to inventory of character "
								+ cli.character.Name;
				displayCharInv();
			}
			dragger = "";
		}

		/// <summary>
		/// Unlike lvCharacters, this leaves dragger to be set in lvItems_MouseMove, when the drag
		/// starts.
		/// </summary>
		private void lvItems_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			dragStarted = false;
			if (lvItems.GetItemAt(e.X, e.Y) != null)
			{
				lvItems_mdown = true;
				selectedIndex = lvItems.GetItemAt(e.X, e.Y).Index;
			}
		}

		/// <summary>
		/// Same rule as lvCharacters_MouseMove: one drag per press, none for the right button.
		/// </summary>
		private void lvItems_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (!lvItems_mdown || dragStarted)
				return;
			
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
				return;

			dragger = "item";
			dragStarted = true;
			lvItems.DoDragDrop("", DragDropEffects.Copy|DragDropEffects.Move);			
		}

		/// <summary>
		/// Ends a press on lvItems that did not turn into a drop.
		/// </summary>
		private void lvItems_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (!lvItems_mdown)
				return;

			lvCharacters_mdown = false;
			lvItems_mdown = false;
		}

		private void lvInventory_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			lbMsg.Items.Insert(0, "lvInventory_MouseUp... ");
		}

		/// <summary>
		/// Allows drops from either list onto the inventory pane, except a character onto a
		/// character's inventory.
		/// </summary>
		private void lvInventory_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Returns before Effect is set to Copy, so this case does not get the Copy effect the
			// other drops get.
			if (dragger == "character")			// Can't put characters in a character's inventory
				if (currentType == "c")
					return;

			if (e.Data.GetDataPresent(DataFormats.Text))
			{
				e.Effect = DragDropEffects.Copy;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// Adds the dragged object to whichever zone or character the inventory pane shows
		/// (displayedIndex), not to the row selected in a list.
		/// </summary>
		private void lvInventory_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			lvCharacters_mdown = false;
			lvItems_mdown = false;
			if (currentType == "z")									// Add to zone
			{
				// Requires that a zone inventory was shown before, so displayedIndex points into
				// zoneList.
				ZoneListItem zli = (ZoneListItem)zoneList[displayedIndex];	
				if (dragger == "character")
				{
					InventoryObject io = new InventoryObject();
					io.type = "c";
					io.index = selectedIndex;
					io.display = (lvCharacters.Items[selectedIndex].Text + " (character)");

					zli.inventory.Add(io);

					txtAction.Text = "Character " 
						+ lvCharacters.Items[selectedIndex].Text 
						+ " added to inventory of zone "
						+ zli.zone.Name;

				}
				else if (dragger == "item")
				{
					InventoryObject io = new InventoryObject();
					io.type = "i";
					io.index = selectedIndex;

					io.display = (lvItems.Items[selectedIndex].Text + " (item)");
					
					zli.inventory.Add(io);

					txtAction.Text = "Item " 
						+ lvItems.Items[selectedIndex].Text 
						+ " added to inventory of zone "
						+ zli.zone.Name;
				}

				displayZoneInv();

				lbMsg.Items.Insert(0, "Want to add " 
					+ dragger + " "
					+ selectedIndex + " to zone " 
					+ displayedIndex);	
			}
			else if ( currentType == "c")			// Add to character
			{
				lbMsg.Items.Insert(0, "Want to add " 
					+ dragger + " "
					+ selectedIndex + " to character " 
					+ displayedIndex);

				CharListItem cli = (CharListItem)characterList[displayedIndex];	

				InventoryObject io = new InventoryObject();
				io.type = "i";
				io.index = selectedIndex;

				io.display = (lvItems.Items[selectedIndex].Text + " (item)");

				cli.inventory.Add(io);

				txtAction.Text = "Item " 
								+ lvItems.Items[selectedIndex].Text 
								+ " added to inventory of character "
								+ cli.character.Name;	
				displayCharInv();
			}
			else
			{
				lbMsg.Items.Insert(0,"Something unrecognizable was dragged into inventory");
			}
			dragger = "";
		}

		/// <summary>
		/// Rebuilds the menu on each popup, so Delete appears only when exactly one inventory row
		/// is selected, and miDelete_Click never runs with no selection.
		/// </summary>
		private void contextMenu_Popup(object sender, System.EventArgs e)
		{
			contextMenu.MenuItems.Clear();
			if (lvInventory.SelectedItems.Count == 1)
				contextMenu.MenuItems.Add(new MenuItem("Delete",new EventHandler(miDelete_Click)));
		}
	}
}
