/*
 * A user control for entering one latitude and one longitude, each as degree, minute and second
 * text boxes plus a hemisphere drop-down. The string properties pass the raw box text and the
 * selected direction straight through without conversion. A caller therefore fills or reads them
 * and calls Validate before treating them as numbers. Validate parses each box with ParseOrNaN and
 * collects every failure into a single dialog. It then focuses the first failing box and returns
 * whether all checks passed.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ZonesAuthor.Properties;

namespace ZonesAuthor.ZObjects
{
	public class uLatLonSolrifen : System.Windows.Forms.UserControl
	{
		#region Windows Controls

		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        /// <summary>
        /// Latitude boxes sit on the upper row and longitude boxes on the lower row. The tab order
        /// runs through latitude degrees, minutes, seconds and direction before moving to
        /// longitude.
        /// </summary>
        private TextBox txtLon;
        private TextBox txtLat;
        private TextBox txtLatMin;
        private TextBox txtLatSec;
        private TextBox txtLonMin;
        private TextBox txtLonSec;
        /// <summary>
        /// The drop-down-list style limits these to North/South and West/East, and the constructor
        /// preselects the first entry of each.
        /// </summary>
        private ComboBox cboLatitude;
        private ComboBox cboLongitude;
        private System.ComponentModel.Container components;
        #endregion

        #region Properties

        /// <summary>
        /// Returns the box text exactly as typed, so it may be empty or non-numeric until Validate
        /// has passed.
        /// </summary>
        public string Latitude
        {
            get{return this.txtLat.Text;}
            set{this.txtLat.Text = value;}
        }

        public string Longitude
        {
            get{return this.txtLon.Text;}
            set{this.txtLon.Text = value;}
        }

        public string LatMin
        {
            get{return this.txtLatMin.Text;}
            set{this.txtLatMin.Text = value;}
        }

        public string LonMin
        {
            get{return this.txtLonMin.Text;}
            set{this.txtLonMin.Text = value;}
        }

        public string LatSec
        {
            get{return this.txtLatSec.Text;}
            set{this.txtLatSec.Text = value;}
        }

        public string LonSec
        {
            get{return this.txtLonSec.Text;}
            set{this.txtLonSec.Text = value;}
        }

        /// <summary>
        /// Returns "North" or "South" from the selected item; because the constructor selects index
        /// 0, a new control returns "North".
        /// </summary>
        public string LatDir
        {
            get{return cboLatitude.SelectedItem.ToString();}
            set{cboLatitude.SelectedItem = value;}
        }

        public string LonDir
        {
            get{return cboLongitude.SelectedItem.ToString();}
            set{cboLongitude.SelectedItem = value;}
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs every check instead of stopping at the first failure, so the user sees all problems
        /// at once. A box can be listed more than once (a negative degree value, for example).
        /// Example: latitude degrees "95" with empty latitude minutes gives two message lines, and
        /// focus lands on txtLat because it was added first.
        /// </summary>
        public bool Validate()
        {
            string requiredfields	= "";
            bool valid				= true;

            // Holds failing controls in the order they were checked: degrees, then the minus-sign
            // tests, then minutes, then seconds. Index 0 is therefore the field that receives
            // focus.
            ArrayList controls = new ArrayList();

            if(this.txtLat.Text == "" || this.txtLat.Text.Length == 0)
            {
                requiredfields += "Latitude is required.\r\n";
                controls.Add(this.txtLat);
                valid = false;
            }
            else
            {
                // A parse failure becomes NaN and is caught by IsNaN. Only the upper bound is
                // tested here; values below zero are rejected by the minus-sign test further down.
                double lat = ParseOrNaN(this.txtLat.Text);
                if(double.IsNaN(lat) || lat > 90)
                {
                    requiredfields += "Please enter a value between 0-90.\r\n";
                    controls.Add(this.txtLat);
                    valid = false;
                }
            }
            if(this.txtLon.Text == "" || this.txtLon.Text.Length == 0)
            {
                requiredfields += "Longitude is required.\r\n";
                controls.Add(this.txtLon);
                valid = false;
            }
            else
            {
                double lon = ParseOrNaN(this.txtLon.Text);

                if(double.IsNaN(lon) || lon > 180)
                {
                    requiredfields += "Please enter a value between 0-180.\r\n";
                    controls.Add(this.txtLon);
                    valid = false;
                }
            }
            //Negative numbers aren't allowed, give an error regardless of whether the field is empty or not
            if(this.txtLat.Text.IndexOf("-", 0) > -1)
            {
                requiredfields += "Latitude cannot be negative.\r\n";
                controls.Add(this.txtLat);
                valid = false;
            }
            if(this.txtLon.Text.IndexOf("-", 0) > -1)
            {
                requiredfields += "Longitude cannot be negative\r\n";
                controls.Add(this.txtLon);
                valid = false;
            }

            if(this.txtLatMin.Text == "" || this.txtLatMin.Text.Length == 0)
            {
                requiredfields += "Latitude Minutes required.\r\n";
                controls.Add(this.txtLatMin);
                valid = false;
            }
            else
            {
                double latmin = ParseOrNaN(this.txtLatMin.Text);

                // Minutes allow 0 to 59 inclusive; since the value is a double, a fractional entry
                // such as 30.5 passes.
                if(double.IsNaN(latmin) || latmin < 0 || latmin > 59)
                {
                    requiredfields += "Please enter a value between 0-59.\r\n";
                    controls.Add(this.txtLatMin);
                    valid = false;
                }
            }
            if(this.txtLonMin.Text == "" || this.txtLonMin.Text.Length == 0)
            {
                requiredfields += "Longitude Minutes required.\r\n";
                controls.Add(this.txtLonMin);
                valid = false;
            }
            else
            {
                double lonmin = ParseOrNaN(this.txtLonMin.Text);

                if(double.IsNaN(lonmin) || lonmin < 0 || lonmin > 59)
                {
                    requiredfields += "Please enter a value between 0-59.\r\n";
                    controls.Add(this.txtLonMin);
                    valid = false;
                }
            }

            if(this.txtLatSec.Text == "" || this.txtLatSec.Text.Length == 0)
            {
                requiredfields += "Latitude Seconds required.\r\n";
                controls.Add(this.txtLatSec);
                valid = false;
            }
            else
            {
                double latsec = ParseOrNaN(this.txtLatSec.Text);

                // Seconds accept up to 60 inclusive, one more than minutes allow, and fractions
                // such as 59.9 also pass.
                if(double.IsNaN(latsec) || latsec < 0 || latsec > 60)
                {
                    requiredfields += "Please enter a value between 0-60.\r\n";
                    controls.Add(this.txtLatSec);
                    valid = false;
                }
            }
            if(this.txtLonSec.Text == "" || this.txtLonSec.Text.Length == 0)
            {
                requiredfields += "Longitude Seconds required.\r\n";
                controls.Add(this.txtLonSec);
                valid = false;
            }
            else
            {
                double lonsec = ParseOrNaN(this.txtLonSec.Text);

                if(double.IsNaN(lonsec) || lonsec < 0 || lonsec > 60)
                {
                    requiredfields += "Please enter a value between 0-60.\r\n";
                    controls.Add(this.txtLonSec);
                    valid = false;
                }
            }

            // The dialog and focus change happen only when something failed; each failure appears
            // on its own line under a single heading.
            if(requiredfields.Length > 0)
            {
                MessageBox.Show("Required Field(s)\r\n" + requiredfields, "Required Fields", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                if(controls.Count > 0)
                    ((System.Windows.Forms.Control )controls[0]).Focus();
            }

            return valid;
        }

        private static double ParseOrNaN(string text)
        {
            double value;
            // TryParse follows the current culture's number format. Mapping a failure to NaN
            // matters because every comparison with NaN is false, so without the IsNaN checks a
            // non-numeric entry would get past the range tests.
            return double.TryParse(text, out value) ? value : double.NaN;
        }

        #endregion

		#region Constructor/Destructor
		public uLatLonSolrifen()
		{
			InitializeComponent();
            // Must follow InitializeComponent, which creates and fills the combo boxes. Index 0
            // selects North and West so that LatDir and LonDir have an item to return.
            this.cboLatitude.SelectedIndex = 0;
            this.cboLongitude.SelectedIndex = 0;
		}

		/// <summary>
		/// Disposes the component container only on an explicit Dispose, not during finalization,
		/// then lets the base class release the child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion
		#region Windows Form Auto-Generated Code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtLonMin = new System.Windows.Forms.TextBox();
            this.txtLatMin = new System.Windows.Forms.TextBox();
            this.cboLongitude = new System.Windows.Forms.ComboBox();
            this.cboLatitude = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtLon = new System.Windows.Forms.TextBox();
            this.txtLat = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txtLonSec = new System.Windows.Forms.TextBox();
            this.txtLatSec = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(161, 38);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(8, 16);
            this.label4.TabIndex = 42;
            this.label4.Text = "\'";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(161, 6);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(8, 16);
            this.label3.TabIndex = 41;
            this.label3.Text = "\'";
            // 
            // txtLonMin
            // 
            this.txtLonMin.Location = new System.Drawing.Point(120, 38);
            this.txtLonMin.Name = "txtLonMin";
            this.txtLonMin.Size = new System.Drawing.Size(40, 20);
            this.txtLonMin.TabIndex = 5;
            // 
            // txtLatMin
            // 
            this.txtLatMin.Location = new System.Drawing.Point(120, 6);
            this.txtLatMin.Name = "txtLatMin";
            this.txtLatMin.Size = new System.Drawing.Size(40, 20);
            this.txtLatMin.TabIndex = 1;
            // 
            // cboLongitude
            // 
            this.cboLongitude.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLongitude.Items.AddRange(new object[] {
            "West",
            "East"});
            this.cboLongitude.Location = new System.Drawing.Point(240, 38);
            this.cboLongitude.Name = "cboLongitude";
            this.cboLongitude.Size = new System.Drawing.Size(80, 21);
            this.cboLongitude.TabIndex = 7;
            // 
            // cboLatitude
            // 
            this.cboLatitude.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLatitude.Items.AddRange(new object[] {
            "North",
            "South"});
            this.cboLatitude.Location = new System.Drawing.Point(240, 6);
            this.cboLatitude.Name = "cboLatitude";
            this.cboLatitude.Size = new System.Drawing.Size(80, 21);
            this.cboLatitude.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(100, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(16, 12);
            this.label2.TabIndex = 36;
            this.label2.Text = "°";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(100, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(16, 12);
            this.label1.TabIndex = 35;
            this.label1.Text = "°";
            // 
            // txtLon
            // 
            this.txtLon.Location = new System.Drawing.Point(64, 38);
            this.txtLon.Name = "txtLon";
            this.txtLon.Size = new System.Drawing.Size(35, 20);
            this.txtLon.TabIndex = 4;
            // 
            // txtLat
            // 
            this.txtLat.Location = new System.Drawing.Point(64, 6);
            this.txtLat.Name = "txtLat";
            this.txtLat.Size = new System.Drawing.Size(35, 20);
            this.txtLat.TabIndex = 0;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(224, 38);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(8, 16);
            this.label5.TabIndex = 46;
            this.label5.Text = "\"";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(224, 6);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(8, 16);
            this.label6.TabIndex = 45;
            this.label6.Text = "\"";
            // 
            // txtLonSec
            // 
            this.txtLonSec.Location = new System.Drawing.Point(176, 38);
            this.txtLonSec.Name = "txtLonSec";
            this.txtLonSec.Size = new System.Drawing.Size(48, 20);
            this.txtLonSec.TabIndex = 6;
            // 
            // txtLatSec
            // 
            this.txtLatSec.Location = new System.Drawing.Point(176, 6);
            this.txtLatSec.Name = "txtLatSec";
            this.txtLatSec.Size = new System.Drawing.Size(48, 20);
            this.txtLatSec.TabIndex = 2;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(0, 37);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(64, 23);
            this.label7.TabIndex = 48;
            this.label7.Text = "Longitude:";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(0, 5);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(64, 23);
            this.label8.TabIndex = 47;
            this.label8.Text = "Latitude:";
            // 
            // uLatLonSolrifen
            // 
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtLonSec);
            this.Controls.Add(this.txtLatSec);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtLonMin);
            this.Controls.Add(this.txtLatMin);
            this.Controls.Add(this.cboLongitude);
            this.Controls.Add(this.cboLatitude);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtLon);
            this.Controls.Add(this.txtLat);
            this.Name = "uLatLonSolrifen";
            this.Size = new System.Drawing.Size(328, 64);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
	}
}
