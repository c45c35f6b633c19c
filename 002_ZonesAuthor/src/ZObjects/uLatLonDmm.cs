/*
 * A Windows Forms control for entering a latitude and a longitude as degrees plus minutes, each
 * with a North/South or West/East direction. The owning form reads and writes the four text boxes
 * and two direction lists through string properties that do no parsing or conversion. Validate
 * checks the degree and minute boxes only when it is called. It gathers every failed rule into one
 * message box, moves focus to the first failing box, and never looks at the direction lists.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZonesAuthor.ZObjects
{
    public class uLatLonDmm : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.ComboBox cboLongitude;
        private System.Windows.Forms.ComboBox cboLatitude;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtLon;
        private System.Windows.Forms.TextBox txtLat;
        private System.Windows.Forms.TextBox txtLatMm;
        private System.Windows.Forms.TextBox txtLonMm;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Returns the latitude degree text exactly as typed, so a caller gets unchecked text
        /// unless Validate has returned true first.
        /// </summary>
        public string Latitude
        {
            get
            {
                return this.txtLat.Text;
            }
            set
            {
                this.txtLat.Text = value;
            }
        }

        public string Longitude
        {
            get
            {
                return this.txtLon.Text;
            }
            set
            {
                this.txtLon.Text = value;
            }
        }

        /// <summary>
        /// Latitude minutes text; Validate accepts any number from 0 to 60 inclusive, with decimals
        /// allowed.
        /// </summary>
        public string LatMinM
        {
            get
            {
                return this.txtLatMm.Text;
            }
            set
            {
                this.txtLatMm.Text = value;
            }
        }

        public string LonMinM
        {
            get
            {
                return this.txtLonMm.Text;
            }
            set
            {
                this.txtLonMm.Text = value;
            }
        }

        /// <summary>
        /// Reads the text of the selected item, and the constructor's selection makes it North at
        /// the start. Setting it looks the value up among the items North and South.
        /// </summary>
        public string LatDir
        {
            get
            {
                return this.cboLatitude.SelectedItem.ToString();
            }
            set
            {
                this.cboLatitude.SelectedItem = value;
            }
        }

        /// <summary>
        /// Works like LatDir but against the items West and East, and starts as West.
        /// </summary>
        public string LonDir
        {
            get
            {
                return this.cboLongitude.SelectedItem.ToString();
            }
            set
            {
                this.cboLongitude.SelectedItem = value;
            }
        }

        public uLatLonDmm()
        {
            InitializeComponent();
            // Selecting the first items gives LatDir and LonDir a default of North and West, so
            // their getters have a SelectedItem to call ToString on.
            cboLatitude.SelectedIndex = 0;
            this.cboLongitude.SelectedIndex = 0;

        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cboLongitude = new System.Windows.Forms.ComboBox();
            this.cboLatitude = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtLon = new System.Windows.Forms.TextBox();
            this.txtLat = new System.Windows.Forms.TextBox();
            this.txtLatMm = new System.Windows.Forms.TextBox();
            this.txtLonMm = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cboLongitude
            // 
            this.cboLongitude.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLongitude.Items.AddRange(new object[] {
                                                              "West",
                                                              "East"});
            this.cboLongitude.Location = new System.Drawing.Point(208, 38);
            this.cboLongitude.Name = "cboLongitude";
            this.cboLongitude.Size = new System.Drawing.Size(80, 21);
            this.cboLongitude.TabIndex = 5;
            // 
            // cboLatitude
            // 
            this.cboLatitude.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLatitude.Items.AddRange(new object[] {
                                                             "North",
                                                             "South"});
            this.cboLatitude.Location = new System.Drawing.Point(208, 6);
            this.cboLatitude.Name = "cboLatitude";
            this.cboLatitude.Size = new System.Drawing.Size(80, 21);
            this.cboLatitude.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(100, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(16, 12);
            this.label2.TabIndex = 26;
            this.label2.Text = "°";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(100, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(16, 12);
            this.label1.TabIndex = 25;
            this.label1.Text = "°";
            // 
            // txtLon
            // 
            this.txtLon.Location = new System.Drawing.Point(64, 38);
            this.txtLon.Name = "txtLon";
            this.txtLon.Size = new System.Drawing.Size(35, 20);
            this.txtLon.TabIndex = 3;
            // 
            // txtLat
            // 
            this.txtLat.Location = new System.Drawing.Point(64, 6);
            this.txtLat.Name = "txtLat";
            this.txtLat.Size = new System.Drawing.Size(35, 20);
            this.txtLat.TabIndex = 0;
            // 
            // txtLatMm
            // 
            this.txtLatMm.Location = new System.Drawing.Point(112, 6);
            this.txtLatMm.Name = "txtLatMm";
            this.txtLatMm.Size = new System.Drawing.Size(72, 20);
            this.txtLatMm.TabIndex = 1;
            // 
            // txtLonMm
            // 
            this.txtLonMm.Location = new System.Drawing.Point(112, 38);
            this.txtLonMm.Name = "txtLonMm";
            this.txtLonMm.Size = new System.Drawing.Size(72, 20);
            this.txtLonMm.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(187, 6);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(8, 16);
            this.label3.TabIndex = 31;
            this.label3.Text = "'";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(187, 38);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(8, 16);
            this.label4.TabIndex = 32;
            this.label4.Text = "'";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(0, 37);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(64, 23);
            this.label5.TabIndex = 34;
            this.label5.Text = "Longitude:";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(0, 5);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(64, 23);
            this.label6.TabIndex = 33;
            this.label6.Text = "Latitude:";
            // 
            // uLatLonDmm
            // 
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtLonMm);
            this.Controls.Add(this.txtLatMm);
            this.Controls.Add(this.cboLongitude);
            this.Controls.Add(this.cboLatitude);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtLon);
            this.Controls.Add(this.txtLat);
            this.Name = "uLatLonDmm";
            this.Size = new System.Drawing.Size(296, 64);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Overrides
        /// <summary>
        /// Returns false and shows a single message box when any rule fails. Every check runs even
        /// after an earlier one fails, so all problems are reported together.
        /// </summary>
        public bool Validate()
        {
            //verify the following:
            //required fields are not blank
            //double is represented
            //value is within limits
            //negative sign is not present

            string errMsg = "";
            bool isValid = true;
            System.Collections.ArrayList badFields = new ArrayList();

            // Blank degrees get only the required message, while non-blank text goes on to the
            // parse and upper-limit check.
            if (txtLat.Text == "" || txtLat.Text.Length == 0)
            {
                errMsg += "Latitude is required.\r\n";
                badFields.Add(txtLat);
                isValid = false;
            }
            else
            {
                double lat;
                // Only an upper bound is tested here, so "-5" parses and passes and is caught by
                // the minus-sign check below. Text that does not parse as a double in the current
                // culture, such as "abc", fails here.
                if (!double.TryParse(txtLat.Text, out lat) || lat > 90.0)
                {
                    errMsg += "Please enter a value between 0-90.\r\n";
                    badFields.Add(txtLat);
                    isValid = false;
                }
            }
            if (txtLon.Text == "" || txtLon.Text.Length == 0)
            {
                errMsg += "Longitude is required.\r\n";
                badFields.Add(txtLon);
                isValid = false;
            }
            else
            {
                double lon;
                if (!double.TryParse(txtLon.Text, out lon) || lon > 180.0)
                {
                    errMsg += "Please enter a value between 0-180.\r\n";
                    badFields.Add(txtLon);
                    isValid = false;
                }
            }
            //check for negative sign
            if (txtLat.Text.IndexOf("-", 0) > -1)
            {
                errMsg += "Latitude cannot be negative.\r\n";
                badFields.Add(txtLat);
                isValid = false;
            }
            if (txtLon.Text.IndexOf("-", 0) > -1) 
            {
                errMsg += "Longitude cannot be negative\r\n";
                badFields.Add(txtLon);
                isValid = false;
            }
            if (txtLatMm.Text == "" || txtLatMm.Text.Length == 0) 
            {
                errMsg += "Latitude Minutes required.\r\n";
                badFields.Add(txtLatMm);
                isValid = false;
            }
            else
            {
                double latmm;
                // Minutes must parse and fall within 0 to 60 inclusive, so 60 passes and 60.5
                // fails.
                if (!double.TryParse(txtLatMm.Text, out latmm) || (latmm < 0.0) || (latmm > 60.0))
                {
                    errMsg += "Please enter a value between 0-60.\r\n";
                    badFields.Add(txtLatMm);
                    isValid = false;
                }
            }
            if (txtLonMm.Text == "" || txtLonMm.Text.Length == 0) 
            {
                errMsg += "Longitude Minutes required.\r\n";
                badFields.Add(txtLonMm);
                isValid = false;
            }
            else
            {
                double lonmm;
                if (!double.TryParse(txtLonMm.Text, out lonmm) || (lonmm < 0.0) || (lonmm > 60.0))
                {
                    errMsg += "Please enter a value between 0-60.\r\n";
                    badFields.Add(txtLonMm);
                    isValid = false;
                }
            }

            // badFields holds boxes in the order the checks ran, so focus goes to whichever failed
            // first: latitude degrees, longitude degrees, then the minute boxes.
            if (errMsg.Length > 0)
            {
                MessageBox.Show("Required Field(s)\r\n" + errMsg, "Required Fields", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                if (badFields.Count > 0)
                    ((Control)badFields[0]).Focus();
            }

            return isValid;
        }
        #endregion

    }
}
