/*
 * A modal dialog for entering a zone point's name, position, altitude and buffer. The constructor
 * reads the "Coordinates" setting into coord, which picks one of three overlapping lat/lon
 * controls to show (decimal degrees, degrees with decimal minutes, or degrees, minutes and
 * seconds). Every later step switches on coord in the same way. BindPoint fills the controls from
 * zonePoint. On Ok, the visible control validates its input, then SetPoint creates zonePoint if
 * needed, fills it through the matching SetPoint* method and parses the buffer. Any failure shows
 * a message box and sets DialogResult to None, so the dialog stays open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZonesFramework;
using ZonesAuthor;
using ZonesAuthor.ZObjects;
using StormSource.Gps;
namespace ZonesAuthor.wizards.Complex
{
	/// <summary>
	/// Summary description for frmZoneDialog.
	/// </summary>
	public class frmZoneDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Both input and result: BindPoint reads it, so it must be non-null before that call.
		/// SetPoint creates it if it is null.
		/// </summary>
		public ZonePoint zonePoint;
		/// <summary>
		/// Parsed from txtBuffer on Ok and rejected when negative; the label gives the unit as
		/// feet.
		/// </summary>
		public double buffer;
		/// <summary>
		/// Holds "dec", "dmm" or "solrifen", or null if the setting is absent. With any other
		/// value, no coordinate control is shown and only the buffer is parsed on Ok.
		/// </summary>
		private string coord;
		private string latitude;
		private string longitude;

		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox txtBuffer;
		private System.Windows.Forms.TextBox txtZoneName;
		private ZonesAuthor.ZObjects.uLatLonSolrifen uLatLonSolrifen1;
		private ZonesAuthor.ZObjects.uLatLonDmm uLatLonDmm1;
		private ZonesAuthor.ZObjects.uLatLonDec uLatLonDec1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtAltitude;

		private System.ComponentModel.Container components = null;

		public frmZoneDialog()
		{
			InitializeComponent();
			// Must run after InitializeComponent, because it shows a control created there and
			// replaces the caption set there.
			SetRegValues();
			this.txtAltitude.Text = "0";
			this.txtBuffer.Text = "0";
		}

		private void SetRegValues()
		{
			RegValue[] items = ZIReg.GetRegValues("General");
			// Only the first "Coordinates" entry is used; the break ignores any later duplicates.
			foreach(RegValue item in items)
			{
				if(item.name == "Coordinates")
				{
					coord = item.data;
					break;
				}
			}
			// All three controls start hidden at the same spot, so showing one is enough.
			// (char)176 is the degree sign shown in the caption.
			switch(coord)
			{
				case "dec":
					this.uLatLonDec1.Show();
					this.Text = "Quick Zone Entry(DDD.DDDDD"+(char)176+")";
					break;

				case "dmm":
					this.uLatLonDmm1.Show();
					this.Text = "Quick Zone Entry(DDD"+(char)176+" MM.MMM')";
					break;

				case "solrifen":
					this.uLatLonSolrifen1.Show();
					this.Text = "Quick Zone Entry(DDD"+(char)176+" MM' SS.S\")";
					break;
			}
		}

		private void BindPoint()
		{
			txtZoneName.Text = zonePoint.Name;
            this.txtAltitude.Text = zonePoint.Altitude.ToString();
			switch(coord)
			{
				case "dec":
					// The sign moves into the direction field. For example, -122.5 gives "-122.5",
					// Remove(0,1) leaves "122.5", and LonDir becomes "West".
					latitude = zonePoint.Latitude.ToString();
					longitude = zonePoint.Longitude.ToString();
					if (zonePoint.Longitude < 0)
						{
						uLatLonDec1.Longitude = longitude.Remove(0,1);
						uLatLonDec1.LonDir = "West";
						}
					else
						{
						uLatLonDec1.Longitude = longitude;
						uLatLonDec1.LonDir = "East";
						}
					if (zonePoint.Latitude < 0 ) 
						{
						uLatLonDec1.Latitude = latitude.Remove(0,1);
						uLatLonDec1.LatDir = "South";
						}
					else
						{
						uLatLonDec1.Latitude = latitude;
						uLatLonDec1.LatDir = "North";
						}
					break;

				case "dmm":
					// Utils splits the signed values into the text fields and direction names that
					// the dmm control expects.
					Utils.LatLonDmm items = Utils.GetLatLonDmm(zonePoint.Latitude, zonePoint.Longitude);
					uLatLonDmm1.Latitude = items.latitude;
					uLatLonDmm1.Longitude = items.longitude;
					uLatLonDmm1.LatMinM = items.latitudeMinM;
					uLatLonDmm1.LonMinM = items.longitudeMinM;
					uLatLonDmm1.LatDir = items.latDir;
					uLatLonDmm1.LonDir = items.lonDir;
					break;

				case "solrifen":
					Utils.LatLonSolrifen items2 = Utils.GetLatLonSolrifen(zonePoint.Latitude, zonePoint.Longitude);
					uLatLonSolrifen1.Latitude = items2.latitude;
					uLatLonSolrifen1.Longitude = items2.longitude;
					uLatLonSolrifen1.LatMin = items2.latitudeMin;
					uLatLonSolrifen1.LonMin = items2.longitudeMin;
					uLatLonSolrifen1.LatSec = items2.latitudeSec;
					uLatLonSolrifen1.LonSec = items2.longitudeSec;
					uLatLonSolrifen1.LatDir = items2.latDir;
					uLatLonSolrifen1.LonDir = items2.lonDir;
					break;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmZoneDialog));
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.label11 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.txtBuffer = new System.Windows.Forms.TextBox();
			this.txtZoneName = new System.Windows.Forms.TextBox();
			this.uLatLonSolrifen1 = new ZonesAuthor.ZObjects.uLatLonSolrifen();
			this.uLatLonDmm1 = new ZonesAuthor.ZObjects.uLatLonDmm();
			this.uLatLonDec1 = new ZonesAuthor.ZObjects.uLatLonDec();
			this.label1 = new System.Windows.Forms.Label();
			this.txtAltitude = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(192, 192);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(104, 192);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 4;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(16, 160);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(72, 23);
			this.label11.TabIndex = 18;
			this.label11.Text = "Buffer (feet):";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(16, 16);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(72, 23);
			this.label8.TabIndex = 15;
			this.label8.Text = "Zone Name:";
			// 
			// txtBuffer
			// 
			this.txtBuffer.Location = new System.Drawing.Point(88, 160);
			this.txtBuffer.Name = "txtBuffer";
			this.txtBuffer.Size = new System.Drawing.Size(152, 20);
			this.txtBuffer.TabIndex = 3;
			this.txtBuffer.Text = "";
			// 
			// txtZoneName
			// 
			this.txtZoneName.Location = new System.Drawing.Point(88, 16);
			this.txtZoneName.Name = "txtZoneName";
			this.txtZoneName.Size = new System.Drawing.Size(272, 20);
			this.txtZoneName.TabIndex = 0;
			this.txtZoneName.Text = "";
			// 
			// uLatLonSolrifen1
			// 
			this.uLatLonSolrifen1.LatDir = "North";
			this.uLatLonSolrifen1.Latitude = "";
			this.uLatLonSolrifen1.LatMin = "";
			this.uLatLonSolrifen1.LatSec = "";
			this.uLatLonSolrifen1.Location = new System.Drawing.Point(24, 56);
			this.uLatLonSolrifen1.LonDir = "West";
			this.uLatLonSolrifen1.Longitude = "";
			this.uLatLonSolrifen1.LonMin = "";
			this.uLatLonSolrifen1.LonSec = "";
			this.uLatLonSolrifen1.Name = "uLatLonSolrifen1";
			this.uLatLonSolrifen1.Size = new System.Drawing.Size(320, 64);
			this.uLatLonSolrifen1.TabIndex = 1;
			this.uLatLonSolrifen1.Visible = false;
			// 
			// uLatLonDmm1
			// 
			this.uLatLonDmm1.LatDir = "North";
			this.uLatLonDmm1.Latitude = "";
			this.uLatLonDmm1.LatMinM = "";
			this.uLatLonDmm1.Location = new System.Drawing.Point(24, 56);
			this.uLatLonDmm1.LonDir = "West";
			this.uLatLonDmm1.Longitude = "";
			this.uLatLonDmm1.LonMinM = "";
			this.uLatLonDmm1.Name = "uLatLonDmm1";
			this.uLatLonDmm1.Size = new System.Drawing.Size(288, 64);
			this.uLatLonDmm1.TabIndex = 1;
			this.uLatLonDmm1.Visible = false;
			// 
			// uLatLonDec1
			// 
			this.uLatLonDec1.LatDir = "North";
			this.uLatLonDec1.Latitude = "";
			this.uLatLonDec1.Location = new System.Drawing.Point(16, 56);
			this.uLatLonDec1.LonDir = "West";
			this.uLatLonDec1.Longitude = "";
			this.uLatLonDec1.Name = "uLatLonDec1";
			this.uLatLonDec1.Size = new System.Drawing.Size(296, 64);
			this.uLatLonDec1.TabIndex = 1;
			this.uLatLonDec1.Visible = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 128);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 23);
			this.label1.TabIndex = 23;
			this.label1.Text = "Altitude:";
			// 
			// txtAltitude
			// 
			this.txtAltitude.Location = new System.Drawing.Point(88, 128);
			this.txtAltitude.Name = "txtAltitude";
			this.txtAltitude.Size = new System.Drawing.Size(152, 20);
			this.txtAltitude.TabIndex = 2;
			this.txtAltitude.Text = "";
			// 
			// frmZoneDialog
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(370, 223);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtAltitude);
			this.Controls.Add(this.txtBuffer);
			this.Controls.Add(this.txtZoneName);
			this.Controls.Add(this.uLatLonDec1);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.uLatLonSolrifen1);
			this.Controls.Add(this.uLatLonDmm1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmZoneDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Quick Zone Entry";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if(!ValidateFields())
			{
				// btnOk has no DialogResult of its own; setting None keeps the dialog open, and OK
				// closes it.
				this.DialogResult = DialogResult.None;
				return;
			}
			
			if(SetPoint())
			{
				this.DialogResult = DialogResult.OK;
			}
			else
			{
				this.DialogResult = DialogResult.None;
			}
		}

		private bool ValidateFields()
		{
			bool ok = true;

			// Only the visible control is checked; with no matching coord, ok stays true.
			switch(coord)
			{
				case "dec":
					ok = uLatLonDec1.Validate();
					break;

				case "dmm":
					ok = uLatLonDmm1.Validate();
					break;

				case "solrifen":
					ok = uLatLonSolrifen1.Validate();
					break;
			}

			return ok;
		}

		private bool SetPoint()
		{
			bool ok = true;
			if (zonePoint == null)
			{
				zonePoint = new ZonesFramework.ZonePoint();
			}

			switch(coord)
			{
				case "dec":
					ok = SetPointDec();
					break;

				case "dmm":
					ok = SetPointDmm();
					break;

				case "solrifen":
					ok = SetPointSolrifen();
					break;
			}
			// Coordinates are handled before the buffer, so only the first problem found is
			// reported.
			if(!ok)
			{
				return ok;
			}

			try
			{
				// Bad or empty text throws and lands in the catch. A negative number parses but is
				// then refused, although buffer keeps that value.
				buffer = Convert.ToDouble(txtBuffer.Text);
				if(buffer < 0)
				{
					ok = false;
					MessageBox.Show("Buffer must be >= 0");
					return ok;
				}

			}
			catch
			{
				ok = false;
				MessageBox.Show("Invalid Buffer");
				return ok;
			}

			return ok;
		}

		private bool SetPointDec()
		{
			bool ok = true;
			
			try
			{
				// The box holds an unsigned value and the direction supplies the sign, so "45.5"
				// with South becomes -45.5.
				zonePoint.Latitude = Convert.ToDouble(uLatLonDec1.Latitude);
				if(uLatLonDec1.LatDir == "South")
				{
					zonePoint.Latitude *= -1;
				}
			}
			catch
			{
				ok = false;
				MessageBox.Show("Invalid Latitude");
				return ok;
			}
			
			// If this fails, the latitude already written to zonePoint is not rolled back.
			try
			{
				zonePoint.Longitude = Convert.ToDouble(uLatLonDec1.Longitude);
				if(uLatLonDec1.LonDir == "West")
				{
					zonePoint.Longitude *= -1;
				}
			}
			catch
			{
				ok = false;
				MessageBox.Show("Invalid Longitude");
				return ok;
			}

			try
			{
                zonePoint.Altitude = Convert.ToDouble(this.txtAltitude.Text);

            }
			catch
			{
				ok = false;
				MessageBox.Show("Invalid Altitude");
				return ok;
			}

			// The name is set only after every number has parsed.
			zonePoint.Name = this.txtZoneName.Text;

			return ok;
		}

		private bool SetPointDmm()
		{
			bool ok = true;
			try
			{
				// Builds text such as "45°30.5 N" (degrees, the degree sign, decimal minutes, a
				// space and the first letter of the direction) and stores the parsed
				// DecimalDegrees.
				Latitude latitude = Latitude.Parse(uLatLonDmm1.Latitude+(char)176
					+ uLatLonDmm1.LatMinM + " "+uLatLonDmm1.LatDir.Substring(0,1));
				Longitude longitude = Longitude.Parse(uLatLonDmm1.Longitude+(char)176
					+ uLatLonDmm1.LonMinM + " "+uLatLonDmm1.LonDir.Substring(0,1));
				zonePoint.Latitude = latitude.DecimalDegrees;
				zonePoint.Longitude = longitude.DecimalDegrees;
			}
			catch (Exception e)
			{
				// The parser's exception message is shown on a new line after the general text.
				MessageBox.Show("Invalid Latitude/Longitude\r\n" + e.Message);
				ok = false; 
				return ok;
			}
			
			try
			{
                // Altitude is parsed separately, so a bad altitude reports its own message even
                // after the coordinates succeed.
                zonePoint.Altitude = Convert.ToDouble(this.txtAltitude.Text);

            }
			catch
			{
				ok = false;
				MessageBox.Show("Invalid Altitude");
				return ok;
			}
			zonePoint.Name = this.txtZoneName.Text;

			return ok;
		}

		private bool SetPointSolrifen()
		{
			bool ok = true;
			try
			{
				// Same pattern with seconds, for example "45°30'15.2\" N", with a quote after the
				// minutes and a double quote after the seconds.
				Latitude latitude = Latitude.Parse(uLatLonSolrifen1.Latitude + (char)176
					+ uLatLonSolrifen1.LatMin +"'"  +uLatLonSolrifen1.LatSec +"\" "
					+ uLatLonSolrifen1.LatDir.Substring(0,1));
				Longitude longitude = Longitude.Parse(uLatLonSolrifen1.Longitude + (char)176
					+ uLatLonSolrifen1.LonMin +"'"  +uLatLonSolrifen1.LonSec +"\" "
					+ uLatLonSolrifen1.LonDir.Substring(0,1));
				zonePoint.Latitude = latitude.DecimalDegrees;
				zonePoint.Longitude = longitude.DecimalDegrees;
			}
			catch(Exception e)
			{
				MessageBox.Show("Invalid Latitude/Longitude\r\n" + e.Message);
				ok = false; 
				return ok;
			}
			
			try
			{
                zonePoint.Altitude = Convert.ToDouble(this.txtAltitude.Text);

            }
			catch
			{
				ok = false;
				MessageBox.Show("Invalid Altitude");
				return ok;
			}
			// As in the other two formats, the name is written last, once altitude has parsed.
			zonePoint.Name = this.txtZoneName.Text;

			return ok;
		}


	}
}
