/*
 * A panel for entering one position in decimal degrees, with two text boxes and a hemisphere
 * drop-down for each axis. Its properties return the raw text and the chosen hemisphere word
 * without converting them. Callers apply the sign; frmZoneFromAddress, for example, negates for
 * "South" and "West". Validate must pass before the text is read as numbers.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace ZonesAuthor.ZObjects
{
    /// <summary>
    /// Entry panel for one position in decimal degrees, unsigned, plus a hemisphere choice for
    /// each axis: the decimal twin of uLatLonDmm. Callers read the raw strings after Validate.
    /// </summary>
    public class uLatLonDec : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.ComboBox cboLongitude;
        private System.Windows.Forms.ComboBox cboLatitude;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtLon;
        private System.Windows.Forms.TextBox txtLat;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;

        public string Latitude
        {
            get { return this.txtLat.Text; }
            set { this.txtLat.Text = value; }
        }

        public string Longitude
        {
            get { return this.txtLon.Text; }
            set { this.txtLon.Text = value; }
        }

        /// <summary>
        /// "North" or "South".
        /// </summary>
        public string LatDir
        {
            get { return this.cboLatitude.SelectedItem.ToString(); }
            set { this.cboLatitude.SelectedItem = value; }
        }

        /// <summary>
        /// "West" or "East".
        /// </summary>
        public string LonDir
        {
            get { return this.cboLongitude.SelectedItem.ToString(); }
            set { this.cboLongitude.SelectedItem = value; }
        }

        public uLatLonDec()
        {
            InitializeComponent();
            // This preselects "North" and "West". Without a selection, SelectedItem would be null
            // and LatDir or LonDir would throw.
            cboLatitude.SelectedIndex = 0;
            cboLongitude.SelectedIndex = 0;
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.cboLongitude = new System.Windows.Forms.ComboBox();
            this.cboLatitude = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtLon = new System.Windows.Forms.TextBox();
            this.txtLat = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.cboLongitude.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLongitude.Items.AddRange(new object[] { "West", "East" });
            this.cboLongitude.Location = new System.Drawing.Point(208, 38);
            this.cboLongitude.Name = "cboLongitude";
            this.cboLongitude.Size = new System.Drawing.Size(80, 21);
            this.cboLongitude.TabIndex = 3;
            this.cboLatitude.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLatitude.Items.AddRange(new object[] { "North", "South" });
            this.cboLatitude.Location = new System.Drawing.Point(208, 6);
            this.cboLatitude.Name = "cboLatitude";
            this.cboLatitude.Size = new System.Drawing.Size(80, 21);
            this.cboLatitude.TabIndex = 1;
            this.label1.Location = new System.Drawing.Point(187, 6);
            this.label1.Size = new System.Drawing.Size(16, 12);
            this.label1.Text = "°";
            this.label2.Location = new System.Drawing.Point(187, 38);
            this.label2.Size = new System.Drawing.Size(16, 12);
            this.label2.Text = "°";
            this.txtLat.Location = new System.Drawing.Point(64, 6);
            this.txtLat.Name = "txtLat";
            this.txtLat.Size = new System.Drawing.Size(120, 20);
            this.txtLat.TabIndex = 0;
            this.txtLon.Location = new System.Drawing.Point(64, 38);
            this.txtLon.Name = "txtLon";
            this.txtLon.Size = new System.Drawing.Size(120, 20);
            this.txtLon.TabIndex = 2;
            this.label5.Location = new System.Drawing.Point(0, 37);
            this.label5.Size = new System.Drawing.Size(64, 23);
            this.label5.Text = "Longitude:";
            this.label6.Location = new System.Drawing.Point(0, 5);
            this.label6.Size = new System.Drawing.Size(64, 23);
            this.label6.Text = "Latitude:";
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.cboLongitude);
            this.Controls.Add(this.cboLatitude);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtLon);
            this.Controls.Add(this.txtLat);
            this.Name = "uLatLonDec";
            this.Size = new System.Drawing.Size(296, 64);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Checks both fields as uLatLonDmm does (required, a number, 0-90 and 0-180, no minus
        /// sign), shows every failure in one message box and focuses the first failing field.
        /// </summary>
        public bool Validate()
        {
            string errMsg = "";
            ArrayList badFields = new ArrayList();
            double lat, lon;
            if (txtLat.Text.Length == 0)
            {
                errMsg += "Latitude is required.\r\n";
                badFields.Add(txtLat);
            }
            else if (!double.TryParse(txtLat.Text, out lat) || lat > 90.0)
            {
                errMsg += "Please enter a value between 0-90.\r\n";
                badFields.Add(txtLat);
            }
            if (txtLon.Text.Length == 0)
            {
                errMsg += "Longitude is required.\r\n";
                badFields.Add(txtLon);
            }
            else if (!double.TryParse(txtLon.Text, out lon) || lon > 180.0)
            {
                errMsg += "Please enter a value between 0-180.\r\n";
                badFields.Add(txtLon);
            }
            // Any "-" anywhere in the text counts. "-" alone fails both the parse and this check,
            // so it gives two messages and the field is listed twice.
            if (txtLat.Text.IndexOf("-", 0) > -1)
            {
                errMsg += "Latitude cannot be negative.\r\n";
                badFields.Add(txtLat);
            }
            if (txtLon.Text.IndexOf("-", 0) > -1)
            {
                errMsg += "Longitude cannot be negative\r\n";
                badFields.Add(txtLon);
            }
            // badFields[0] is the first failure in check order, latitude before longitude, and it
            // takes the focus.
            if (errMsg.Length > 0)
            {
                MessageBox.Show("Required Field(s)\r\n" + errMsg, "Required Fields", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                ((Control)badFields[0]).Focus();
            }
            // True only when no check added a message.
            return errMsg.Length == 0;
        }
    }
}
