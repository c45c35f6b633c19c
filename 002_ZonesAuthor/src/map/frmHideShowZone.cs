/*
 * Lists the cartridge zones whose hidden state differs from the chosen mode and returns the ones
 * the user checks. The constructor fills the list once, and OK copies the checked items into
 * CheckedZones, which stays empty otherwise.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ZonesFramework;

namespace ZonesAuthor.map
{
	/// <summary>
	/// Checks zones to hide (the cartridge's zones not in hiddenZones) or to show again (those in
	/// hiddenZones); the caller reads CheckedZones after OK.
	/// </summary>
	public class frmHideShowZone : frmOkCancel
	{
		public ArrayList CheckedZones = new ArrayList();
		private System.Windows.Forms.CheckedListBox lstZones;

		public frmHideShowZone(bool hide, ArrayList hiddenZones)
		{
			InitializeComponent();
			this.Text = hide ? "Hide Zones" : "Show Zones";
			foreach (Zone z in CartridgeData.Instance.Cartridge.Zones)
			{
				// Hiding offers zones not in hiddenZones (false != true), and showing offers those
				// in it (true != false).
				if (hiddenZones.Contains(z) != hide)
					lstZones.Items.Add(z);
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			CheckedZones.AddRange(lstZones.CheckedItems);
			this.DialogResult = DialogResult.OK;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lstZones = new System.Windows.Forms.CheckedListBox();
			this.SuspendLayout();
			this.lstZones.CheckOnClick = true;
			this.lstZones.DisplayMember = "Name";
			this.lstZones.Location = new System.Drawing.Point(12, 12);
			this.lstZones.Name = "lstZones";
			this.lstZones.Size = new System.Drawing.Size(236, 184);
			this.lstZones.TabIndex = 0;
			this.Controls.Add(this.lstZones);
			this.Name = "frmHideShowZone";
			AddButtons("Zones", new System.EventHandler(this.btnOk_Click));
			this.ResumeLayout(false);
		}
		#endregion
	}
}
