/*
 * Shows an object's shared editable fields and lists its events with their condition counts.
 * SetZObject loads the object's values and remembers it; the media and icon lists are filled only
 * in OnLoad, so their ids are held in fields and applied again there. A double click on an event
 * opens it in the event designer or the script view, adds it to or removes it from the cartridge's
 * events, and rebuilds the list.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ZonesFramework;
using ZonesAuthor.template20;

namespace ZonesAuthor.usercontrols
{
	/// <summary>
	/// The panel every object editor shares: name, description, alternate text, media and icon
	/// from the cartridge's media, the object's Visible flag, and the list of its events. The
	/// editors copy the values back to their object on Ok.
	/// </summary>
	public class uBaseAttributes : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Set by SetZObject; while null, BuildEventList shows nothing.
		/// </summary>
		private ZObject zObject;
		/// <summary>
		/// Holds the chosen media id on its own, because the combo may not be filled yet when the
		/// id is set.
		/// </summary>
		private Guid mediaId;
		private Guid iconId;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.TextBox txtDescription;
		private System.Windows.Forms.Label lblAlt;
		private System.Windows.Forms.TextBox txtAlt;
		private System.Windows.Forms.Label lblMedia;
		private System.Windows.Forms.ComboBox cboMedia;
		private System.Windows.Forms.Label lblIcon;
		private System.Windows.Forms.ComboBox cboIcon;
		private System.Windows.Forms.CheckBox chkVisible;
		private System.Windows.Forms.CheckBox chkGiveable;
		private System.Windows.Forms.CheckBox chkMoveable;
		private System.Windows.Forms.CheckBox chkTakeable;
		private System.Windows.Forms.CheckBox chkUseable;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabEvents;
		private System.Windows.Forms.ListView lvEvents;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;

		public string Alias;
		public string Prefix;
		public Guid Id;
		public ConditionCollection Conditions;
		public ArrayList Inventory;

		public uBaseAttributes()
		{
			InitializeComponent();
		}

		#region Properties
		public string ObjName
		{
			get { return txtName.Text; }
			set { txtName.Text = value; }
		}

		/// <summary>
		/// Puts a name into the name field, e.g. back to the old one after a rejected name.
		/// </summary>
		public string SetTextName
		{
			set { txtName.Text = value; }
		}

		public string Description
		{
			get { return txtDescription.Text; }
			set { txtDescription.Text = value; }
		}

		public string Alt
		{
			get { return txtAlt.Text; }
			set { txtAlt.Text = value; }
		}

		public Guid MediaId
		{
			get { return mediaId; }
			// Before OnLoad the combo is empty and nothing is selected; OnLoad assigns the stored
			// id again. While SelectMedia moves the selection, the change handler may rewrite
			// mediaId to the matched media's Id, or to Guid.Empty on "<None>".
			set { mediaId = value; SelectMedia(cboMedia, value); }
		}

		public Guid IconId
		{
			get { return iconId; }
			set { iconId = value; SelectMedia(cboIcon, value); }
		}

		/// <summary>
		/// The object's Visible flag, not the panel's: the designers set it false and the editors
		/// copy it to the object.
		/// </summary>
		public new bool Visible
		{
			get { return chkVisible.Checked; }
			set { chkVisible.Checked = value; }
		}

		public bool Giveable
		{
			get { return chkGiveable.Checked; }
			set { chkGiveable.Checked = value; }
		}

		public bool Moveable
		{
			get { return chkMoveable.Checked; }
			set { chkMoveable.Checked = value; }
		}

		public bool Takeable
		{
			get { return chkTakeable.Checked; }
			set { chkTakeable.Checked = value; }
		}

		public bool Useable
		{
			get { return chkUseable.Checked; }
			set { chkUseable.Checked = value; }
		}
		#endregion

		#region Public Methods
		public void SetZObject(ZObject zObject)
		{
			this.zObject = zObject;
			ObjName = zObject.Name;
			Description = zObject.Description;
			Alt = zObject.AltText;
			Id = zObject.Id;
			MediaId = zObject.MediaId;
			IconId = zObject.IconId;
			// This is the object's Visible flag, so it sets chkVisible.
			Visible = zObject.Visible;
			Inventory = zObject.Inventory;
			Conditions = zObject.Conditions;
			// The event list shows the commands as they are now; OnLoad lists them again.
			BuildEventList();
		}

		/// <summary>
		/// Shows the Giveable, Moveable, Takeable and Useable boxes, in that order.
		/// </summary>
		public void SetOverrides(bool[] overrides)
		{
			// Needs at least four entries.
			chkGiveable.Visible = overrides[0];
			chkMoveable.Visible = overrides[1];
			chkTakeable.Visible = overrides[2];
			chkUseable.Visible = overrides[3];
		}

		/// <summary>
		/// Shows the tabs: [0] a tab none of the editors shows, [1] the object's events.
		/// </summary>
		public void SetTabOverrides(bool[] tabs)
		{
			// Only tabs[1] is read, but the array needs at least two entries.
			tabControl1.Visible = tabs[1];
		}

		public void SetVisibleOverride(bool visible)
		{
			chkVisible.Visible = visible;
		}

		public void SetMediaOverride(bool visible)
		{
			lblMedia.Visible = cboMedia.Visible = lblIcon.Visible = cboIcon.Visible = visible;
		}

		/// <summary>
		/// Focuses the child control of that name; an unknown name does nothing.
		/// </summary>
		public void SetFocus(string ctl)
		{
			Control[] found = Controls.Find(ctl, true);
			if (found.Length > 0)
				found[0].Focus();
		}

		/// <summary>
		/// Lists the events an object of this type has (the template's events of its type, then
		/// "On" and the Lua name of each of its commands) with the number of condition groups
		/// its script holds. A double click opens the event designer on the event of the row.
		/// </summary>
		public void BuildEventList()
		{
			lvEvents.Items.Clear();
			if (zObject == null)
				return;
			// A type named "Zone" would lose its leading Z and become "one" under TrimStart('Z'),
			// so zones are named directly; the result is compared with the template event types.
			string typeName = zObject is Zone ? "Zone" : zObject.GetType().Name.TrimStart('Z');
			foreach (wigTEvent te in wigTemplates.WigTEvents)
			{
				if (te.EventType.ToString() == typeName)
					AddEvent(te.Name, te.Statement);
			}
			// Only Items and Characters have commands; any other object lists template events
			// only.
			ArrayList commands = zObject is Item ? ((Item)zObject).ZCommands : zObject is Character ? ((Character)zObject).ZCommands : new ArrayList();
			foreach (ZCommand zCommand in commands)
				AddEvent("On" + LuaOutput.GetLuaName(zCommand.Text), "When the " + zCommand.Text + " command is used");
		}
		#endregion

		private void AddEvent(string name, string statement)
		{
			ListViewItem item = new ListViewItem(new string[] { name, statement,
				CartridgeData.Instance.WigCartEvents.ObjectScriptConditionsCount(zObject, name).ToString() });
			wigTEvent te = new wigTEvent();
			te.Name = name;
			te.Statement = statement;
			// The Tag keeps only the name and statement; the double click uses it to find or
			// create the real event.
			item.Tag = te;
			lvEvents.Items.Add(item);
		}

		/// <summary>
		/// The event designer on the object's event of the row: a new event joins the cartridge's
		/// events once it has a condition group and leaves them when it has none. An event whose
		/// Lua did not parse opens in the script view.
		/// </summary>
		private void lvEvents_DoubleClick(object sender, EventArgs e)
		{
			if (lvEvents.SelectedItems.Count == 0)
				return;
			wigTEvent te = (wigTEvent)lvEvents.SelectedItems[0].Tag;
			wigCartEvents cartEvents = CartridgeData.Instance.WigCartEvents;
			// Null when the cartridge has no event of this name for the object yet.
			wigEvent ev = cartEvents.GetEventForZObjectEventName(zObject, te.Name);
			if (ev != null && ev.LuaScript != null)
			{
				new frmLuaScriptView(zObject, te, ev).ShowDialog(FindForm());
				return;
			}
			if (ev == null)
			{
				ev = new wigEvent();
				ev.Name = te.Name;
				// Same form of Lua name as the media names in the message box wizard.
				ev.ObjectName = LuaOutput.TranslateToLuaName(zObject) + LuaOutput.GetLuaName(zObject.Name);
			}
			// On Cancel the cartridge's event list is not touched.
			if (new frmEventView(zObject, te, ev).ShowDialog(FindForm()) != DialogResult.OK)
				return;
			if (ev.WigConditions.Count == 0)
				cartEvents.WigEvents.Remove(ev);
			else if (!cartEvents.WigEvents.Contains(ev))
				cartEvents.WigEvents.Add(ev);
			// Rebuilding refreshes the condition counts.
			BuildEventList();
		}

		/// <summary>
		/// The cartridge's media are listed once the panel shows, when the editor has made its
		/// cartridge the open one ("&lt;None&gt;" is Guid.Empty); the events then include the
		/// commands the editor has added since SetZObject.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			foreach (ComboBox cbo in new ComboBox[] { cboMedia, cboIcon })
			{
				cbo.Items.Add("<None>");
				// With no open cartridge, only "<None>" is listed.
				if (CartridgeData.Instance.Cartridge != null)
					cbo.Items.AddRange(CartridgeData.Instance.Cartridge.Media.ToArray());
			}
			// The ids were stored earlier but could not be selected then; the list now exists.
			MediaId = mediaId;
			IconId = iconId;
			BuildEventList();
		}

		private static void SelectMedia(ComboBox cbo, Guid id)
		{
			// "<None>" at index 0 is the default; the loop starts at 1 because item 0 is a string
			// and the ZMedia cast would fail on it.
			cbo.SelectedIndex = cbo.Items.Count == 0 ? -1 : 0;
			for (int i = 1; i < cbo.Items.Count; i++)
			{
				if (((ZMedia)cbo.Items[i]).Id == id)
					cbo.SelectedIndex = i;
			}
		}

		private void cboMedia_SelectedIndexChanged(object sender, EventArgs e)
		{
			ComboBox cbo = (ComboBox)sender;
			// Both combos share this handler: "<None>" gives Guid.Empty, and sender decides which
			// field is set.
			Guid id = cbo.SelectedItem is ZMedia ? ((ZMedia)cbo.SelectedItem).Id : Guid.Empty;
			if (cbo == cboMedia)
				mediaId = id;
			else
				iconId = id;
		}

		#region Component Designer generated code
		/// <summary>
		/// SetFocus finds controls by Name, so only the controls given a Name here can be focused
		/// that way.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblName = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.lblDescription = new System.Windows.Forms.Label();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.lblAlt = new System.Windows.Forms.Label();
			this.txtAlt = new System.Windows.Forms.TextBox();
			this.lblMedia = new System.Windows.Forms.Label();
			this.cboMedia = new System.Windows.Forms.ComboBox();
			this.lblIcon = new System.Windows.Forms.Label();
			this.cboIcon = new System.Windows.Forms.ComboBox();
			this.chkVisible = new System.Windows.Forms.CheckBox();
			this.chkGiveable = new System.Windows.Forms.CheckBox();
			this.chkMoveable = new System.Windows.Forms.CheckBox();
			this.chkTakeable = new System.Windows.Forms.CheckBox();
			this.chkUseable = new System.Windows.Forms.CheckBox();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabEvents = new System.Windows.Forms.TabPage();
			this.lvEvents = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.tabControl1.SuspendLayout();
			this.tabEvents.SuspendLayout();
			this.SuspendLayout();
			this.lblName.Location = new System.Drawing.Point(0, 4);
			this.lblName.Size = new System.Drawing.Size(72, 16);
			this.lblName.Text = "Name:";
			this.txtName.Location = new System.Drawing.Point(76, 0);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(220, 20);
			this.txtName.TabIndex = 0;
			this.lblDescription.Location = new System.Drawing.Point(0, 28);
			this.lblDescription.Size = new System.Drawing.Size(72, 16);
			this.lblDescription.Text = "Description:";
			this.txtDescription.Location = new System.Drawing.Point(76, 26);
			this.txtDescription.Multiline = true;
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtDescription.Size = new System.Drawing.Size(220, 110);
			this.txtDescription.TabIndex = 1;
			this.lblAlt.Location = new System.Drawing.Point(0, 146);
			this.lblAlt.Size = new System.Drawing.Size(72, 16);
			this.lblAlt.Text = "Alt Text:";
			this.txtAlt.Location = new System.Drawing.Point(76, 142);
			this.txtAlt.Name = "txtAlt";
			this.txtAlt.Size = new System.Drawing.Size(220, 20);
			this.txtAlt.TabIndex = 2;
			this.lblMedia.Location = new System.Drawing.Point(0, 172);
			this.lblMedia.Size = new System.Drawing.Size(72, 16);
			this.lblMedia.Text = "Media:";
			this.cboMedia.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboMedia.Location = new System.Drawing.Point(76, 168);
			this.cboMedia.Name = "cboMedia";
			this.cboMedia.Size = new System.Drawing.Size(220, 21);
			this.cboMedia.TabIndex = 3;
			this.cboMedia.SelectedIndexChanged += new System.EventHandler(this.cboMedia_SelectedIndexChanged);
			this.lblIcon.Location = new System.Drawing.Point(0, 199);
			this.lblIcon.Size = new System.Drawing.Size(72, 16);
			this.lblIcon.Text = "Icon:";
			this.cboIcon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboIcon.Location = new System.Drawing.Point(76, 195);
			this.cboIcon.Name = "cboIcon";
			this.cboIcon.Size = new System.Drawing.Size(220, 21);
			this.cboIcon.TabIndex = 4;
			this.cboIcon.SelectedIndexChanged += new System.EventHandler(this.cboMedia_SelectedIndexChanged);
			this.chkVisible.Location = new System.Drawing.Point(76, 222);
			this.chkVisible.Name = "chkVisible";
			this.chkVisible.Size = new System.Drawing.Size(80, 20);
			this.chkVisible.TabIndex = 5;
			this.chkVisible.Text = "Visible";
			this.chkGiveable.Location = new System.Drawing.Point(76, 246);
			this.chkGiveable.Size = new System.Drawing.Size(80, 20);
			this.chkGiveable.Text = "Giveable";
			this.chkMoveable.Location = new System.Drawing.Point(156, 246);
			this.chkMoveable.Size = new System.Drawing.Size(80, 20);
			this.chkMoveable.Text = "Moveable";
			this.chkTakeable.Location = new System.Drawing.Point(76, 268);
			this.chkTakeable.Size = new System.Drawing.Size(80, 20);
			this.chkTakeable.Text = "Takeable";
			this.chkUseable.Location = new System.Drawing.Point(156, 268);
			this.chkUseable.Size = new System.Drawing.Size(80, 20);
			this.chkUseable.Text = "Useable";
			this.columnHeader1.Text = "Event";
			this.columnHeader1.Width = 90;
			this.columnHeader2.Text = "When";
			this.columnHeader2.Width = 150;
			this.columnHeader3.Text = "Conditions";
			this.columnHeader3.Width = 40;
			this.lvEvents.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeader1, this.columnHeader2, this.columnHeader3 });
			this.lvEvents.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvEvents.FullRowSelect = true;
			this.lvEvents.MultiSelect = false;
			this.lvEvents.Name = "lvEvents";
			this.lvEvents.View = System.Windows.Forms.View.Details;
			this.lvEvents.DoubleClick += new System.EventHandler(this.lvEvents_DoubleClick);
			this.tabEvents.Controls.Add(this.lvEvents);
			this.tabEvents.Text = "Events";
			this.tabControl1.Controls.Add(this.tabEvents);
			this.tabControl1.Location = new System.Drawing.Point(306, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.Size = new System.Drawing.Size(290, 262);
			this.tabControl1.TabIndex = 6;
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.txtDescription);
			this.Controls.Add(this.lblAlt);
			this.Controls.Add(this.txtAlt);
			this.Controls.Add(this.lblMedia);
			this.Controls.Add(this.cboMedia);
			this.Controls.Add(this.lblIcon);
			this.Controls.Add(this.cboIcon);
			this.Controls.Add(this.chkVisible);
			this.Controls.Add(this.chkGiveable);
			this.Controls.Add(this.chkMoveable);
			this.Controls.Add(this.chkTakeable);
			this.Controls.Add(this.chkUseable);
			this.Controls.Add(this.tabControl1);
			this.Name = "uBaseAttributes";
			this.Size = new System.Drawing.Size(600, 290);
			this.tabEvents.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
