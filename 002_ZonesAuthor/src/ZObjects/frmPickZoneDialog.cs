/*
 * Lists the open cartridge's zones by name and returns the chosen one through SelectedZone; the OK
 * handler refuses to close while nothing is selected.
 */
using System;
using System.Windows.Forms;
using ZonesFramework;

namespace ZonesAuthor.ZObjects
{
	/// <summary>
	/// Picks one zone of the open cartridge; the caller reads SelectedZone after OK.
	/// </summary>
	public class frmPickZoneDialog : frmOkCancel
	{
		public Zone SelectedZone;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListBox lstZones;

		public frmPickZoneDialog()
		{
			InitializeComponent();
			lstZones.Items.AddRange(CartridgeData.Instance.Cartridge.Zones.ToArray());
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// SelectedZone is assigned before the check, so after a failed OK it remains null
			// until a zone is picked.
			SelectedZone = (Zone)lstZones.SelectedItem;
			if (SelectedZone == null)
			{
				MessageBox.Show("Pick a zone.", "Pick a Zone", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			this.DialogResult = DialogResult.OK;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.lstZones = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Size = new System.Drawing.Size(236, 16);
			this.label1.Text = "Pick the zone to place the object in:";
			this.lstZones.DisplayMember = "Name";
			this.lstZones.Location = new System.Drawing.Point(12, 28);
			this.lstZones.Name = "lstZones";
			this.lstZones.Size = new System.Drawing.Size(236, 160);
			this.lstZones.TabIndex = 0;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lstZones);
			this.Name = "frmPickZoneDialog";
			AddButtons("Pick a Zone", new System.EventHandler(this.btnOk_Click));
			this.ResumeLayout(false);
		}
		#endregion
	}
}
