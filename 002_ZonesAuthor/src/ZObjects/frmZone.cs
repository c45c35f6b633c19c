/*
 * Edits a zone in a dialog. A new zone starts from the "Zones" registry defaults. Both
 * constructors read the coordinate style, set up the attributes panel and copy the zone's points
 * into a working collection. The point buttons and the map change only that collection and redraw
 * the list. On Ok the fields are validated; a new zone gets its original point from the geographic
 * center of the points and is added to the cartridge. Every field is then written back, the
 * working collection replaces the zone's points, and a rename is applied to the event script.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ZonesAuthor.usercontrols;
using ZonesFramework;
using static ZonesFramework.Enums;

namespace ZonesAuthor.ZObjects
{
	/// <summary>
	/// Creates a zone (parameterless constructor) or edits one: its points, each entered in the
	/// coordinate style of the "General\Coordinates" setting, its shape, its distance and
	/// proximity ranges with their units, which contained objects show, and whether it is
	/// active. The points are edited on a copy that replaces the zone's on Ok.
	/// </summary>
	public class frmZone : System.Windows.Forms.Form
	{
		/// <summary>
		/// The zone being edited, held as ZObject and cast to Zone wherever zone fields are needed.
		/// </summary>
		private ZObject zObject;
		private bool adding;
		private string oldname = "";
		/// <summary>
		/// "dec" unless the General\Coordinates setting holds another value. BindPoints knows "dmm"
		/// and "solrifen" and shows any other value as decimal degrees.
		/// </summary>
		private string coord = "dec";
		/// <summary>
		/// Working points. BindData fills it with new ZonePoint copies, so adding or deleting does
		/// not alter the zone until Ok hands it over.
		/// </summary>
		private ZonePointCollection points = new ZonePointCollection();
		private uBaseAttributes uBaseAttributes1;
		private System.Windows.Forms.GroupBox grpPoints;
		private System.Windows.Forms.ListBox lstPoints;
		private System.Windows.Forms.Button btnAddPoint;
		private System.Windows.Forms.Button btnEditPoint;
		private System.Windows.Forms.Button btnDeletePoint;
		private System.Windows.Forms.Button btnMapPoints;
		private System.Windows.Forms.Button btnViewShape;
		private System.Windows.Forms.GroupBox grpInformation;
		private System.Windows.Forms.CheckBox chkActive;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtDistance;
		private uEnumList uEnumDistanceUom;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtProximity;
		private uEnumList uEnumProximityUom;
		private System.Windows.Forms.Label label3;
		private uEnumList uEnumShowObjects;
		private System.Windows.Forms.Button btnOk;

		/// <summary>
		/// A new zone starts active, with the ranges and units of the "Zones" settings.
		/// </summary>
		public frmZone()
		{
			InitializeComponent();
			InitRegValues();
			adding = true;
			Zone zone = new Zone();
			zone.Active = true;
			// Settings with other names are ignored, and a missing one leaves the Zone default. A
			// value that fails double.Parse or Enum.Parse throws out of the constructor.
			foreach (RegValue rg in ZIReg.GetRegValues("Zones"))
			{
				switch (rg.name)
				{
					case "DistanceRange":
						zone.DistanceRange = double.Parse(rg.data);
						break;
					case "DistanceRangeUom":
						zone.DistanceRangeUom = (DistanceUom)Enum.Parse(typeof(DistanceUom), rg.data, true);
						break;
					case "ProximityRange":
						zone.OnProximityRange = double.Parse(rg.data);
						break;
					case "ProximityRangeUom":
						zone.OnProximityRangeUom = (DistanceUom)Enum.Parse(typeof(DistanceUom), rg.data, true);
						break;
				}
			}
			zObject = zone;
			BindData();
		}

		public frmZone(ZObject zObject)
		{
			InitializeComponent();
			InitRegValues();
			this.zObject = zObject;
			oldname = zObject.Name;
			BindData();
		}

		private void InitRegValues()
		{
			foreach (RegValue r in ZIReg.GetRegValues("General"))
			{
				// Only the first "Coordinates" entry is used.
				if (r.name == "Coordinates")
				{
					coord = r.data;
					break;
				}
			}
			uBaseAttributes1.SetOverrides(new bool[] { false, false, false, false });
			uBaseAttributes1.SetTabOverrides(new bool[] { false, true });
		}

		private void BindData()
		{
			Zone zone = (Zone)zObject;
			uBaseAttributes1.SetZObject(zone);
			// Copying latitude, longitude and altitude into new points keeps the zone's own points
			// unchanged while the form edits.
			foreach (ZonePoint p in zone.ZonePointCollection)
				points.Add(new ZonePoint(p.Latitude, p.Longitude, p.Altitude));
			BindPoints();
			chkActive.Checked = zone.Active;
			// The ranges are shown with the current culture, which matches the double.TryParse and
			// double.Parse calls that read them back.
			txtDistance.Text = zone.DistanceRange.ToString();
			txtProximity.Text = zone.OnProximityRange.ToString();
			// Each list gets every enum value and the zone's current value as the selection.
			uEnumDistanceUom.SetList(Enum.GetValues(typeof(DistanceUom)), zone.DistanceRangeUom);
			uEnumProximityUom.SetList(Enum.GetValues(typeof(DistanceUom)), zone.OnProximityRangeUom);
			uEnumShowObjects.SetList(Enum.GetValues(typeof(ShowObjectTypes)), zone.ShowContainedObjects);
		}

		/// <summary>
		/// One line per point in the coordinate style, e.g. "47.6 -122.3" for dec.
		/// </summary>
		private void BindPoints()
		{
			lstPoints.Items.Clear();
			foreach (ZonePoint p in points)
			{
				switch (coord)
				{
					case "dmm":
						Utils.LatLonDmm dmm = Utils.GetLatLonDmm(p.Latitude, p.Longitude);
						lstPoints.Items.Add(dmm.GetLatitude() + " " + dmm.GetLongitude());
						break;
					case "solrifen":
						Utils.LatLonSolrifen solrifen = Utils.GetLatLonSolrifen(p.Latitude, p.Longitude);
						lstPoints.Items.Add(solrifen.GetLatitude() + " " + solrifen.GetLongitude());
						break;
					default:
						// Up to five decimals and no forced digits: 47.6 gives "47.6", -122.3
						// gives "-122.3", 0.5 gives ".5" and 47.1234567 rounds to "47.12346".
						lstPoints.Items.Add(p.Latitude.ToString("##.#####") + " " + p.Longitude.ToString("###.#####"));
						break;
				}
			}
			// A shape needs at least three points, which is also the minimum ValidateFields
			// requires.
			btnViewShape.Enabled = points.Count > 2;
		}

		/// <summary>
		/// Adds a point typed in; btnMapPoints adds the points marked on the map.
		/// </summary>
		private void btnAddPoint_Click(object sender, EventArgs e)
		{
			frmPointDialogEx dialog = new frmPointDialogEx();
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				// The new point goes to the end of the list.
				points.Add(dialog.zonePoint);
				BindPoints();
			}
		}

		/// <summary>
		/// The map in quick-zone mode hands out its marks (three or more) in quickZonePoints.
		/// </summary>
		private void btnMapPoints_Click(object sender, EventArgs e)
		{
			map.frmMap frm = new map.frmMap(true);
			if (frm.ShowDialog(this) == DialogResult.OK)
			{
				// Map marks carry no altitude, so each point gets 0.
				foreach (Utils.LatLonPoint p in frm.quickZonePoints)
					points.Add(new ZonePoint(p.lat, p.lon, 0));
				BindPoints();
			}
		}

		private void btnEditPoint_Click(object sender, EventArgs e)
		{
			if (lstPoints.SelectedIndex == -1)
				return;
			// A double-click on the list also lands here. The dialog gets the working point
			// itself, so on OK only a redraw is needed.
			frmPointDialogEx dialog = new frmPointDialogEx(points[lstPoints.SelectedIndex]);
			if (dialog.ShowDialog(this) == DialogResult.OK)
				BindPoints();
		}

		private void btnDeletePoint_Click(object sender, EventArgs e)
		{
			if (lstPoints.SelectedIndex == -1)
				return;
			// The list has one row per point in order, so the selected index addresses the same
			// point.
			points.RemoveAt(lstPoints.SelectedIndex);
			BindPoints();
		}

		private void btnViewShape_Click(object sender, EventArgs e)
		{
			// The preview is a throwaway zone with the current name and working points, drawn in
			// the selected distance unit; the edited zone is untouched.
			Zone shape = new Zone(uBaseAttributes1.ObjName);
			shape.ZonePointCollection = points;
			new frmViewShape(shape, (DistanceUom)uEnumDistanceUom.SelectedObject).ShowDialog(this);
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			if (!ValidateFields())
				return;
			Zone zone = (Zone)zObject;
			if (adding)
			{
				// The original point is computed only for a new zone; editing keeps the existing
				// one even when the points change.
				Utils.LatLonPoint center = Utils.GetGeographicCenter(CartridgeData.GetPtsFromZonePoints(points));
				zone.OriginalPoint = new ZonePoint(center.lat, center.lon, 0);
				CartridgeData.Instance.Cartridge.Zones.Add(zone);
				CartridgeData.Instance.Cartridge.LoadObjectTable(CartridgeData.Instance.Cartridge);
			}
			zone.Name = uBaseAttributes1.ObjName;
			zone.Description = uBaseAttributes1.Description;
			zone.MediaId = uBaseAttributes1.MediaId;
			zone.IconId = uBaseAttributes1.IconId;
			zone.Visible = uBaseAttributes1.Visible;
			zone.AltText = uBaseAttributes1.Alt;
			// The zone takes the working collection itself rather than a copy.
			zone.ZonePointCollection = points;
			zone.Active = chkActive.Checked;
			// Parse cannot fail here because ValidateFields already accepted this text with
			// TryParse.
			zone.DistanceRange = double.Parse(txtDistance.Text);
			zone.DistanceRangeUom = (DistanceUom)uEnumDistanceUom.SelectedObject;
			zone.OnProximityRange = double.Parse(txtProximity.Text);
			zone.OnProximityRangeUom = (DistanceUom)uEnumProximityUom.SelectedObject;
			zone.ShowContainedObjects = (ShowObjectTypes)uEnumShowObjects.SelectedObject;

			if (!adding && oldname != zone.Name)
			{
				// Both Lua names use the same type prefix, so only the name part differs.
				string oldLuaName = LuaOutput.TranslateToLuaName(zone) + LuaOutput.GetLuaName(oldname);
				string newLuaName = LuaOutput.TranslateToLuaName(zone) + LuaOutput.GetLuaName(zone.Name);
				CartridgeData.Instance.WigCartEvents.RenameObjectInScript(oldLuaName, newLuaName);
			}
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Missing-value and number errors are gathered into one message. A duplicate name is
		/// reported on its own and ends validation at once. The description is checked only after
		/// everything else passes.
		/// </summary>
		private bool ValidateFields()
		{
			string errors = "";
			double range;
			// An empty name skips the duplicate check, since an else-if ties the two.
			if (uBaseAttributes1.ObjName.Length == 0)
				errors += "Name is required.\r\n";
			else if ((adding || uBaseAttributes1.ObjName != oldname) && CartridgeData.IsDuplicate(uBaseAttributes1.ObjName, zObject.GetType().Name.ToLower(), CartridgeData.Instance.Cartridge))
			{
				MessageBox.Show("Duplicate name found for this object type.", "Duplicate Name", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
				uBaseAttributes1.SetFocus("txtName");
				return false;
			}
			if (points.Count < 3)
				errors += "A zone needs at least three points.\r\n";
			// range only receives the parse result; the values are parsed again on Ok.
			if (!double.TryParse(txtDistance.Text, out range))
				errors += "Distance Range must be a number.\r\n";
			if (!double.TryParse(txtProximity.Text, out range))
				errors += "Proximity Range must be a number.\r\n";
			if (errors.Length > 0)
			{
				MessageBox.Show("Required Field(s)\r\n\r\n" + errors, "Required Fields", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
				return false;
			}
			if (!LuaOutput.IsValidLuaString(uBaseAttributes1.Description))
			{
				MessageBox.Show("Invalid text in the description field.", "Invalid Text", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
				return false;
			}
			return true;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmZone));
			this.uBaseAttributes1 = new ZonesAuthor.usercontrols.uBaseAttributes();
			this.grpPoints = new System.Windows.Forms.GroupBox();
			this.lstPoints = new System.Windows.Forms.ListBox();
			this.btnAddPoint = new System.Windows.Forms.Button();
			this.btnEditPoint = new System.Windows.Forms.Button();
			this.btnDeletePoint = new System.Windows.Forms.Button();
			this.btnMapPoints = new System.Windows.Forms.Button();
			this.btnViewShape = new System.Windows.Forms.Button();
			this.grpInformation = new System.Windows.Forms.GroupBox();
			this.chkActive = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtDistance = new System.Windows.Forms.TextBox();
			this.uEnumDistanceUom = new ZonesAuthor.usercontrols.uEnumList();
			this.label2 = new System.Windows.Forms.Label();
			this.txtProximity = new System.Windows.Forms.TextBox();
			this.uEnumProximityUom = new ZonesAuthor.usercontrols.uEnumList();
			this.label3 = new System.Windows.Forms.Label();
			this.uEnumShowObjects = new ZonesAuthor.usercontrols.uEnumList();
			this.btnOk = new System.Windows.Forms.Button();
			this.grpPoints.SuspendLayout();
			this.grpInformation.SuspendLayout();
			this.SuspendLayout();
			this.uBaseAttributes1.Location = new System.Drawing.Point(16, 16);
			this.uBaseAttributes1.Name = "uBaseAttributes1";
			this.uBaseAttributes1.Size = new System.Drawing.Size(600, 262);
			this.uBaseAttributes1.TabIndex = 0;
			this.lstPoints.Location = new System.Drawing.Point(10, 20);
			this.lstPoints.Name = "lstPoints";
			this.lstPoints.Size = new System.Drawing.Size(190, 160);
			this.lstPoints.DoubleClick += new System.EventHandler(this.btnEditPoint_Click);
			this.btnAddPoint.Location = new System.Drawing.Point(208, 20);
			this.btnAddPoint.Size = new System.Drawing.Size(80, 23);
			this.btnAddPoint.Text = "Add...";
			this.btnAddPoint.Click += new System.EventHandler(this.btnAddPoint_Click);
			this.btnEditPoint.Location = new System.Drawing.Point(208, 49);
			this.btnEditPoint.Size = new System.Drawing.Size(80, 23);
			this.btnEditPoint.Text = "Edit...";
			this.btnEditPoint.Click += new System.EventHandler(this.btnEditPoint_Click);
			this.btnDeletePoint.Location = new System.Drawing.Point(208, 78);
			this.btnDeletePoint.Size = new System.Drawing.Size(80, 23);
			this.btnDeletePoint.Text = "Delete";
			this.btnDeletePoint.Click += new System.EventHandler(this.btnDeletePoint_Click);
			this.btnMapPoints.Location = new System.Drawing.Point(208, 107);
			this.btnMapPoints.Name = "btnMapPoints";
			this.btnMapPoints.Size = new System.Drawing.Size(80, 23);
			this.btnMapPoints.Text = "Map...";
			this.btnMapPoints.Click += new System.EventHandler(this.btnMapPoints_Click);
			this.btnViewShape.Location = new System.Drawing.Point(208, 157);
			this.btnViewShape.Size = new System.Drawing.Size(80, 23);
			this.btnViewShape.Text = "Shape...";
			this.btnViewShape.Click += new System.EventHandler(this.btnViewShape_Click);
			this.grpPoints.Controls.Add(this.lstPoints);
			this.grpPoints.Controls.Add(this.btnAddPoint);
			this.grpPoints.Controls.Add(this.btnEditPoint);
			this.grpPoints.Controls.Add(this.btnDeletePoint);
			this.grpPoints.Controls.Add(this.btnMapPoints);
			this.grpPoints.Controls.Add(this.btnViewShape);
			this.grpPoints.Location = new System.Drawing.Point(16, 284);
			this.grpPoints.Size = new System.Drawing.Size(298, 190);
			this.grpPoints.TabIndex = 1;
			this.grpPoints.Text = "Points";
			this.chkActive.Location = new System.Drawing.Point(12, 20);
			this.chkActive.Name = "chkActive";
			this.chkActive.Size = new System.Drawing.Size(120, 20);
			this.chkActive.Text = "Active";
			this.label1.Location = new System.Drawing.Point(12, 52);
			this.label1.Size = new System.Drawing.Size(100, 16);
			this.label1.Text = "Distance Range:";
			this.txtDistance.Location = new System.Drawing.Point(112, 49);
			this.txtDistance.Name = "txtDistance";
			this.txtDistance.Size = new System.Drawing.Size(60, 20);
			this.uEnumDistanceUom.Location = new System.Drawing.Point(178, 48);
			this.uEnumDistanceUom.Name = "uEnumDistanceUom";
			this.uEnumDistanceUom.Size = new System.Drawing.Size(110, 24);
			this.label2.Location = new System.Drawing.Point(12, 86);
			this.label2.Size = new System.Drawing.Size(100, 16);
			this.label2.Text = "Proximity Range:";
			this.txtProximity.Location = new System.Drawing.Point(112, 83);
			this.txtProximity.Name = "txtProximity";
			this.txtProximity.Size = new System.Drawing.Size(60, 20);
			this.uEnumProximityUom.Location = new System.Drawing.Point(178, 82);
			this.uEnumProximityUom.Name = "uEnumProximityUom";
			this.uEnumProximityUom.Size = new System.Drawing.Size(110, 24);
			this.label3.Location = new System.Drawing.Point(12, 120);
			this.label3.Size = new System.Drawing.Size(100, 16);
			this.label3.Text = "Show Objects:";
			this.uEnumShowObjects.Location = new System.Drawing.Point(112, 116);
			this.uEnumShowObjects.Name = "uEnumShowObjects";
			this.uEnumShowObjects.Size = new System.Drawing.Size(176, 24);
			this.grpInformation.Controls.Add(this.chkActive);
			this.grpInformation.Controls.Add(this.label1);
			this.grpInformation.Controls.Add(this.txtDistance);
			this.grpInformation.Controls.Add(this.uEnumDistanceUom);
			this.grpInformation.Controls.Add(this.label2);
			this.grpInformation.Controls.Add(this.txtProximity);
			this.grpInformation.Controls.Add(this.uEnumProximityUom);
			this.grpInformation.Controls.Add(this.label3);
			this.grpInformation.Controls.Add(this.uEnumShowObjects);
			this.grpInformation.Location = new System.Drawing.Point(318, 284);
			this.grpInformation.Size = new System.Drawing.Size(298, 190);
			this.grpInformation.TabIndex = 2;
			this.grpInformation.Text = "Information";
			this.btnOk.Location = new System.Drawing.Point(279, 486);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			this.AcceptButton = this.btnOk;
			this.ClientSize = new System.Drawing.Size(632, 520);
			this.Controls.Add(this.uBaseAttributes1);
			this.Controls.Add(this.grpPoints);
			this.Controls.Add(this.grpInformation);
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmZone";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Zone";
			this.grpPoints.ResumeLayout(false);
			this.grpInformation.ResumeLayout(false);
			this.grpInformation.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
