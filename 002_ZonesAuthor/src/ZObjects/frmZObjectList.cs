/*
 * Shows the objects of the current cartridge, read from CartridgeData.Instance, as a tree with a
 * "Cartridge" root and one category node per collection, and lets the user open, add or delete
 * objects. BindData rebuilds the whole tree, and each object node keeps its ZObject in Tag.
 * Double-click and the context menu choose an editor form or a collection by matching a node's
 * Text against the category captions, so the captions used in BindData must match the case labels
 * in all three switches. The tree is rebuilt after an add dialog returns OK or a delete is
 * confirmed.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using ZonesFramework;
using ZonesAuthor.conditionbuilder;


namespace ZonesAuthor.ZObjects {

	public class frmZObjectList : System.Windows.Forms.Form {
		private System.Windows.Forms.TreeView tvList;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuAdd;
		private System.Windows.Forms.MenuItem menuDelete;
		private System.ComponentModel.Container components = null;

		public frmZObjectList() {
			InitializeComponent();
			// The designer location is replaced here with a 10-pixel inset, and the tree is sized
			// from the form's outer size; for a 400-wide form the tree is 360 wide. The resize
			// handler repeats the same values.
			tvList.Location = new Point(10,10);
			tvList.Width = this.Width - 40;
			tvList.Height = this.Height - 60;
			BindData();
		}
		protected override void Dispose( bool disposing ) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		
		//Required method for Designer support 
		private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmZObjectList));
            this.tvList = new System.Windows.Forms.TreeView();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.menuAdd = new System.Windows.Forms.MenuItem();
            this.menuDelete = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // tvList
            // 
            this.tvList.ContextMenu = this.contextMenu1;
            this.tvList.ImageIndex = -1;
            this.tvList.Location = new System.Drawing.Point(8, 24);
            this.tvList.Name = "tvList";
            this.tvList.SelectedImageIndex = -1;
            this.tvList.Size = new System.Drawing.Size(248, 288);
            this.tvList.TabIndex = 0;
            this.tvList.DoubleClick += new System.EventHandler(this.tvList_DoubleClick);
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuAdd,
            this.menuDelete});
            // 
            // menuAdd
            // 
            this.menuAdd.Index = 0;
            this.menuAdd.Text = "Add";
            this.menuAdd.Click += new System.EventHandler(this.menuAdd_Click);
            // 
            // menuDelete
            // 
            this.menuDelete.Index = 1;
            this.menuDelete.Text = "Delete";
            this.menuDelete.Click += new System.EventHandler(this.menuDelete_Click);
            // 
            // frmZObjectList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(376, 374);
            this.Controls.Add(this.tvList);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmZObjectList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Object List";
            this.Resize += new System.EventHandler(this.frmZObjectList_Resize);
            this.ResumeLayout(false);

		}

		/// <summary>
		/// Clears and refills the tree from the cartridge each time it is called, so node selection
		/// and collapsed state are not kept across a rebuild.
		/// </summary>
		public void BindData() {
			tvList.BeginUpdate();
			tvList.Nodes.Clear();

			TreeNode cartridgeNode = new TreeNode("Cartridge");
			tvList.Nodes.Add(cartridgeNode);

			TreeNode zoneNode = AddZNode("Zones",cartridgeNode);
			AddZObjects(CartridgeData.Instance.Cartridge.Zones,zoneNode);
			
			zoneNode = AddZNode("Items",cartridgeNode);
			AddZObjects(CartridgeData.Instance.Cartridge.Items,zoneNode);

			zoneNode = AddZNode("Tasks",cartridgeNode);
			AddZObjects(CartridgeData.Instance.Cartridge.Tasks,zoneNode);

			zoneNode = AddZNode("Characters",cartridgeNode);
			AddZObjects(CartridgeData.Instance.Cartridge.Characters,zoneNode);

			zoneNode = AddZNode("Timers",cartridgeNode);
			AddZObjects(CartridgeData.Instance.Cartridge.Timers,zoneNode);

			zoneNode = AddZNode("Variables",cartridgeNode);
			AddZObjects(CartridgeData.Instance.Cartridge.Variables,zoneNode);

			zoneNode = AddZNode("Media",cartridgeNode);
			AddZObjects(CartridgeData.Instance.Cartridge.Media,zoneNode);

			// The "Gps" category gets no children, and no switch below has a case for it, so add
			// and double-click on it do nothing.
			zoneNode = AddZNode("Gps",cartridgeNode);

			zoneNode = AddZNode("Inputs",cartridgeNode);
			AddZObjects(CartridgeData.Instance.Cartridge.ZInputs,zoneNode);

			tvList.ExpandAll();
			tvList.EndUpdate();
		}

		private TreeNode AddZNode(string name,TreeNode mainNode) {
			TreeNode zoneNode = new TreeNode(name);
			mainNode.Nodes.Add(zoneNode);
			return zoneNode;
		}
		/// <summary>
		/// The foreach casts each element to ZObject, so an element of any other type throws
		/// InvalidCastException. Tag is what the double-click and delete handlers read back.
		/// </summary>
		private void AddZObjects(ArrayList zObjectList,TreeNode zNode) {
			TreeNode zoneNode;
			foreach(ZObject zObj in zObjectList) {
				zoneNode = new TreeNode(zObj.Name);
                zoneNode.Tag = zObj;
				zNode.Nodes.Add(zoneNode);
			}
		}

		private void tvList_DoubleClick(object sender, System.EventArgs e) {
			Form frm = GetFormFromNode();

			if (frm != null)
				frm.ShowDialog(this);
		}

		/// <summary>
		/// Returns null when nothing is selected or the root is selected. A category node's parent
		/// text is "Cartridge", which matches no case, so it also gives null. Only an object node
		/// opens an editor, built around its tagged object.
		/// </summary>
		private Form GetFormFromNode() {
			TreeNode node = tvList.SelectedNode;
			if (node == null)
				return null;

			if (node.Parent == null)
				return null;

			Form frm = null;
			switch(node.Parent.Text) {
				case "Zones":
					frm = new frmZone((ZObject)node.Tag);
					break;
                case "Items":
                    frm = new frmItem((ZObject)node.Tag);
					break;
				case "Tasks":
					frm = new frmTask((ZObject)node.Tag);
					break;
				case "Characters":
                    frm = new frmCharacter((ZObject)node.Tag);
					break;
				case "Timers":
                    frm = new frmTimer((ZObject)node.Tag);
					break;
				case "Variables":
                    frm = new frmVariable((ZObject)node.Tag);
					break;
				case "Media":
                    frm = new frmMedia((ZObject)node.Tag);
					break;
				case "Inputs":
                    frm = new ZonesAuthor.conditionbuilder.frmGetInputBuilder((ZObject)node.Tag);
					break;
			}

			return frm;
		}

		private void menuAdd_Click(object sender, System.EventArgs e) {
			TreeNode node = tvList.SelectedNode;
			if (node == null)
				return;

			Form frm = null;
			// Switches on the selected node's own text, so Add only works when a category node is
			// selected. For an object node the text is the object's name.
			switch (node.Text) {
				case "Zones":
					frm = new frmZone();
					break;
                case "Items":
                    frm = new frmItem();
					break;
				case "Tasks":
					frm = new frmTask();
					break;
				case "Characters":
                    frm = new frmCharacter();
					break;
				case "Timers":
                    frm = new frmTimer();
					break;
				case "Variables":
                    frm = new frmVariable();
					break;
				case "Media":
                    frm = new frmMedia();
					break;
				case "Inputs":
                    frm = new ZonesAuthor.conditionbuilder.frmGetInputBuilder();
					break;
			}

			if (frm == null)
				return;

			DialogResult results = frm.ShowDialog(this);
			// Any result other than OK leaves the tree as it is.
			if (results == DialogResult.OK)
				BindData();
		}

		private void menuDelete_Click(object sender, System.EventArgs e) {
			TreeNode node = tvList.SelectedNode;
			if (node == null)
				return;

			ZObject zObj = null;
			string msg = "";

            zObj = (ZObject)node.Tag;
			// Root and category nodes have no Tag, so a delete on them returns here without a
			// prompt.
			if (zObj == null || node.Parent == null)
				return;
			msg = "Delete " + zObj.Name + "?"; 

			if (MessageBox.Show(this,msg,"",MessageBoxButtons.OKCancel) == DialogResult.OK) {
				// Each cast must match the collection's element type. A tagged object of another
				// type throws InvalidCastException before anything is removed from the table.
				switch(node.Parent.Text) {
					case "Zones":
						CartridgeData.Instance.Cartridge.Zones.Remove((Zone)zObj);
						break;
					case "Items":
						CartridgeData.Instance.Cartridge.Items.Remove((Item)zObj);
						break;
					case "Tasks":
						CartridgeData.Instance.Cartridge.Tasks.Remove((Task)zObj);
						break;
					case "Characters":
						CartridgeData.Instance.Cartridge.Characters.Remove((Character)zObj);
						break;
					case "Timers":
						CartridgeData.Instance.Cartridge.Timers.Remove((ZTimer)zObj);
						break;
					case "Variables":
						CartridgeData.Instance.Cartridge.Variables.Remove((ZVariable)zObj);
						break;
					case "Media":
						CartridgeData.Instance.Cartridge.Media.Remove((ZMedia)zObj);
						break;
					case "Inputs":
						CartridgeData.Instance.Cartridge.ZInputs.Remove((ZInput)zObj);
						break;
				}
				// The object table keeps what it is given, so a deleted object is taken out of it here;
				// its name is free again and it no longer shows as using others.
				CartridgeData.Instance.Cartridge.ZObjectTable.Remove(zObj.Id);

				// Rebuilds the tree so the removed node disappears.
				BindData();
			}
		}

		private void frmZObjectList_Resize(object sender, System.EventArgs e) {
			tvList.Location = new Point(10,10);
			tvList.Width = this.Width - 40;
			tvList.Height = this.Height - 60;
		}
	}
}
