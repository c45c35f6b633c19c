using System;
using System.Windows.Forms;

namespace ZonesAuthor.ZObjects
{
	/// <summary>
	/// The latitude and longitude of an address. No address lookup service can be reached from
	/// here, so the user gives the address's point (decimal degrees); selectedLatLon holds it
	/// after OK. bGeocodeLinkClicked (OK without a point) stays false: no lookup link exists.
	/// </summary>
	public class frmZoneFromAddress : frmOkCancel
	{
		public bool bGeocodeLinkClicked;
		public Utils.LatLonPoint selectedLatLon;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtAddress;
		private System.Windows.Forms.Label label2;
		private uLatLonDec uLatLonDec1;

		/// <param name="bSinglePoint">One point is wanted (the cartridge's start), not a zone
		/// around it; the form only ever gives the point.</param>
		public frmZoneFromAddress(bool bSinglePoint)
		{
			InitializeComponent();
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			if (!uLatLonDec1.Validate())
				return;
			selectedLatLon.name = txtAddress.Text;
			selectedLatLon.lat = Convert.ToDouble(uLatLonDec1.Latitude) * (uLatLonDec1.LatDir == "South" ? -1 : 1);
			selectedLatLon.lon = Convert.ToDouble(uLatLonDec1.Longitude) * (uLatLonDec1.LonDir == "West" ? -1 : 1);
			this.DialogResult = DialogResult.OK;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.txtAddress = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.uLatLonDec1 = new ZonesAuthor.ZObjects.uLatLonDec();
			this.SuspendLayout();
			this.label1.Location = new System.Drawing.Point(12, 12);
			this.label1.Size = new System.Drawing.Size(64, 16);
			this.label1.Text = "Address:";
			this.txtAddress.Location = new System.Drawing.Point(76, 9);
			this.txtAddress.Name = "txtAddress";
			this.txtAddress.Size = new System.Drawing.Size(232, 20);
			this.txtAddress.TabIndex = 0;
			this.label2.Location = new System.Drawing.Point(12, 38);
			this.label2.Size = new System.Drawing.Size(296, 30);
			this.label2.Text = "No address lookup is available here: enter the address's latitude and longitude.";
			this.uLatLonDec1.Location = new System.Drawing.Point(12, 72);
			this.uLatLonDec1.Name = "uLatLonDec1";
			this.uLatLonDec1.TabIndex = 1;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtAddress);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.uLatLonDec1);
			this.Name = "frmZoneFromAddress";
			AddButtons("Point of an Address", new System.EventHandler(this.btnOk_Click));
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
