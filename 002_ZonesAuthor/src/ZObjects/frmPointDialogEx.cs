/*
 * A modal WinForms dialog for entering or editing one ZonePoint's coordinates in the format chosen
 * by the "Coordinates" setting under "General": decimal degrees, degrees with decimal minutes, or
 * degrees, minutes and seconds. The constructors read that setting first, show the matching entry
 * control, and, when a point is given, copy its values into that control. On Ok the same setting
 * picks the validator and the parser that write latitude, longitude, altitude and name back into
 * the public zonePoint field.
 */
using System;
using System.Windows.Forms;
using ZonesFramework;
using StormSource.Gps;

namespace ZonesAuthor.ZObjects
  {
  /// <summary>
  /// Dialog for entering the coordinates of a zone point.
  /// </summary>
  public class frmPointDialogEx : Form
    {
    /// <summary>
    /// Holds the result: it is either the point passed in or a new ZonePoint created by SetPoint,
    /// and it is filled in only when Ok succeeds.
    /// </summary>
    public ZonePoint zonePoint;
    /// <summary>
    /// Stays "" when no "Coordinates" value is found; then no entry control is shown, and
    /// ValidateFields and SetPoint return true without touching latitude or longitude.
    /// </summary>
    string coord = "";
    /// <summary>
    /// Scratch strings used only by the decimal branch of BindPoint.
    /// </summary>
    string latitude;
    string longitude;
    private Button btnCancel;
    private Button btnOk;
    private Label label8;
    private TextBox txtPointName;
    private Label label11;
    private TextBox txtAltitude;
    private uLatLonDec uLatLonDec1;
    private uLatLonDmm uLatLonDmm1;
    private uLatLonSolrifen uLatLonSolrifen1;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    /// <summary>
    /// Used for a new point: zonePoint stays null until SetPoint creates it.
    /// </summary>
    public frmPointDialogEx()
      {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      SetRegValues();

      txtAltitude.Text = "0";
      }
    /// <summary>
    /// InitializeComponent must run first because SetRegValues shows controls it creates.
    /// SetRegValues must run before BindPoint, which switches on coord.
    /// </summary>
    public frmPointDialogEx(ZonePoint zonePoint)
      {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      SetRegValues();
      this.zonePoint = zonePoint;
      BindPoint();
      }
    /// <summary>
    /// Takes the first registry value named "Coordinates" and shows only the entry control for that
    /// format. The other two controls keep Visible = false from the designer.
    /// </summary>
    private void SetRegValues()
      {
      RegValue[] reg = ZIReg.GetRegValues("General");

      foreach (RegValue r in reg)
        {
        if (r.name == "Coordinates")
          {
          coord = r.data;
          break;
          }
        }
      switch(coord)
        {
        case "dec":
          uLatLonDec1.Show();
          this.Text = "Coordinate Entry(DDD.DDDDD°)";
          break;
        case "dmm":
          uLatLonDmm1.Show();
          this.Text = "Coordinate Entry(DDD° MM.MMM')";
          break;
        case "solrifen":
          uLatLonSolrifen1.Show();
          this.Text = "Coordinate Entry(DDD° MM' SS.S\")";
          break;
        }
      }
    /// <summary>
    /// Copies name and altitude, then splits the signed degrees into the fields of the visible
    /// control.
    /// </summary>
    private void BindPoint()
      {
      txtPointName.Text = zonePoint.Name;
      txtAltitude.Text = zonePoint.Altitude.ToString();
      // A point marked invalid gets no coordinates copied in. Only the decimal control has its
      // directions reset to West and North.
      if (zonePoint.InvalidZonePoint)
        {
        if (coord == "dec")
          {
          uLatLonDec1.LonDir = "West";
          uLatLonDec1.LatDir = "North";
          }
        return;
        }
      switch(coord)
        {
        case "dec":
          latitude = zonePoint.Latitude.ToString();
          longitude = zonePoint.Longitude.ToString();
          if (zonePoint.Longitude < 0)
            {
            // Removes the leading minus sign, so the sign moves into the direction. For example,
            // -122.25 becomes "122.25" with West.
            uLatLonDec1.Longitude = longitude.Remove(0,1);
            uLatLonDec1.LonDir = "West";
            }
          else
            {
            uLatLonDec1.Longitude = longitude;
            uLatLonDec1.LonDir = "East";
            }
          if (zonePoint.Latitude < 0)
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
          // Utils does the splitting into degrees, decimal minutes and direction for this format.
          Utils.LatLonDmm latLonDmm = Utils.GetLatLonDmm(zonePoint.Latitude, zonePoint.Longitude);
          uLatLonDmm1.Latitude = latLonDmm.latitude;
          uLatLonDmm1.Longitude = latLonDmm.longitude;
          uLatLonDmm1.LatMinM = latLonDmm.latitudeMinM;
          uLatLonDmm1.LonMinM = latLonDmm.longitudeMinM;
          uLatLonDmm1.LatDir = latLonDmm.latDir;
          uLatLonDmm1.LonDir = latLonDmm.lonDir;
          break;
        case "solrifen":
          Utils.LatLonSolrifen latLonSolrifen = Utils.GetLatLonSolrifen(zonePoint.Latitude, zonePoint.Longitude);
          uLatLonSolrifen1.Latitude = latLonSolrifen.latitude;
          uLatLonSolrifen1.Longitude = latLonSolrifen.longitude;
          uLatLonSolrifen1.LatMin = latLonSolrifen.latitudeMin;
          uLatLonSolrifen1.LonMin = latLonSolrifen.longitudeMin;
          uLatLonSolrifen1.LatSec = latLonSolrifen.latitudeSec;
          uLatLonSolrifen1.LonSec = latLonSolrifen.longitudeSec;
          uLatLonSolrifen1.LatDir = latLonSolrifen.latDir;
          uLatLonSolrifen1.LonDir = latLonSolrifen.lonDir;
          break;
        }
      }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
      {
      // components is only disposed on an explicit Dispose, not when called from a finalizer.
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPointDialogEx));
      this.btnCancel = new System.Windows.Forms.Button();
      this.btnOk = new System.Windows.Forms.Button();
      this.label8 = new System.Windows.Forms.Label();
      this.txtPointName = new System.Windows.Forms.TextBox();
      this.label11 = new System.Windows.Forms.Label();
      this.txtAltitude = new System.Windows.Forms.TextBox();
      this.uLatLonDec1 = new ZonesAuthor.ZObjects.uLatLonDec();
      this.uLatLonDmm1 = new ZonesAuthor.ZObjects.uLatLonDmm();
      this.uLatLonSolrifen1 = new ZonesAuthor.ZObjects.uLatLonSolrifen();
      this.SuspendLayout();
      // 
      // btnCancel
      // 
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(184, 160);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 6;
      this.btnCancel.Text = "Cancel";
      // 
      // btnOk
      // 
      this.btnOk.Location = new System.Drawing.Point(96, 160);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(75, 23);
      this.btnOk.TabIndex = 5;
      this.btnOk.Text = "Ok";
      this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
      // 
      // label8
      // 
      this.label8.Location = new System.Drawing.Point(17, 19);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(56, 23);
      this.label8.TabIndex = 17;
      this.label8.Text = "Name:";
      this.label8.Visible = false;
      // 
      // txtPointName
      // 
      this.txtPointName.Location = new System.Drawing.Point(80, 16);
      this.txtPointName.Name = "txtPointName";
      this.txtPointName.Size = new System.Drawing.Size(272, 20);
      this.txtPointName.TabIndex = 0;
      this.txtPointName.Visible = false;
      // 
      // label11
      // 
      this.label11.Location = new System.Drawing.Point(16, 131);
      this.label11.Name = "label11";
      this.label11.Size = new System.Drawing.Size(56, 23);
      this.label11.TabIndex = 20;
      this.label11.Text = "Altitude:";
      this.label11.Visible = false;
      // 
      // txtAltitude
      // 
      this.txtAltitude.Location = new System.Drawing.Point(80, 128);
      this.txtAltitude.Name = "txtAltitude";
      this.txtAltitude.Size = new System.Drawing.Size(152, 20);
      this.txtAltitude.TabIndex = 4;
      this.txtAltitude.Visible = false;
      // 
      // uLatLonDec1
      // 
      this.uLatLonDec1.LatDir = "North";
      this.uLatLonDec1.Latitude = "";
      this.uLatLonDec1.Location = new System.Drawing.Point(8, 56);
      this.uLatLonDec1.LonDir = "West";
      this.uLatLonDec1.Longitude = "";
      this.uLatLonDec1.Name = "uLatLonDec1";
      this.uLatLonDec1.Size = new System.Drawing.Size(296, 64);
      this.uLatLonDec1.TabIndex = 1;
      this.uLatLonDec1.Visible = false;
      // 
      // uLatLonDmm1
      // 
      this.uLatLonDmm1.LatDir = "North";
      this.uLatLonDmm1.Latitude = "";
      this.uLatLonDmm1.LatMinM = "";
      this.uLatLonDmm1.Location = new System.Drawing.Point(216, 88);
      this.uLatLonDmm1.LonDir = "West";
      this.uLatLonDmm1.Longitude = "";
      this.uLatLonDmm1.LonMinM = "";
      this.uLatLonDmm1.Name = "uLatLonDmm1";
      this.uLatLonDmm1.Size = new System.Drawing.Size(288, 64);
      this.uLatLonDmm1.TabIndex = 3;
      this.uLatLonDmm1.Visible = false;
      // 
      // uLatLonSolrifen1
      // 
      this.uLatLonSolrifen1.LatDir = "North";
      this.uLatLonSolrifen1.Latitude = "";
      this.uLatLonSolrifen1.LatMin = "";
      this.uLatLonSolrifen1.LatSec = "";
      this.uLatLonSolrifen1.Location = new System.Drawing.Point(248, 48);
      this.uLatLonSolrifen1.LonDir = "West";
      this.uLatLonSolrifen1.Longitude = "";
      this.uLatLonSolrifen1.LonMin = "";
      this.uLatLonSolrifen1.LonSec = "";
      this.uLatLonSolrifen1.Name = "uLatLonSolrifen1";
      this.uLatLonSolrifen1.Size = new System.Drawing.Size(320, 64);
      this.uLatLonSolrifen1.TabIndex = 2;
      this.uLatLonSolrifen1.Visible = false;
      // 
      // frmPointDialogEx
      // 
      this.AcceptButton = this.btnOk;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(362, 192);
      this.Controls.Add(this.uLatLonSolrifen1);
      this.Controls.Add(this.uLatLonDmm1);
      this.Controls.Add(this.uLatLonDec1);
      this.Controls.Add(this.label11);
      this.Controls.Add(this.txtAltitude);
      this.Controls.Add(this.txtPointName);
      this.Controls.Add(this.label8);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOk);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmPointDialogEx";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Coordinates Entry";
      this.Load += new System.EventHandler(this.frmPointDialogEx_Load);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion

    /// <summary>
    /// The three entry controls have different designer positions. Moving two of them onto the
    /// decimal control's spot makes whichever one is visible appear in the same place.
    /// </summary>
    private void frmPointDialogEx_Load(object sender, EventArgs e)
      {
      uLatLonDmm1.Left = uLatLonDec1.Location.X;
      uLatLonDmm1.Top = uLatLonDec1.Location.Y;
      uLatLonSolrifen1.Left = uLatLonDec1.Location.X;
      uLatLonSolrifen1.Top = uLatLonDec1.Location.Y;
      }

    /// <summary>
    /// Ok closes the dialog only once the point is set; each failure path keeps it open for
    /// correction.
    /// </summary>
    private void btnOk_Click(object sender, EventArgs e)
      {
      if (!ValidateFields())
        {
        this.DialogResult = DialogResult.None;
        return;
        }
      if (SetPoint())
        this.DialogResult = DialogResult.OK;
      else
        this.DialogResult = DialogResult.None;
      }
    /// <summary>
    /// Runs the visible control's own Validate. With an unrecognised coord it returns true.
    /// </summary>
    private bool ValidateFields()
      {
      bool b = true;
      switch(coord)
        {
        case "dec":
          b = uLatLonDec1.Validate();
          break;
        case "dmm":
          b = uLatLonDmm1.Validate();
          break;
        case "solrifen":
          b = uLatLonSolrifen1.Validate();
          break;
        }
      return b;
      }
    /// <summary>
    /// Creates the point only here, so a dialog opened without one still has a result after Ok.
    /// </summary>
    private bool SetPoint()
      {
      bool b = true;
      if (zonePoint == null)
        zonePoint = new ZonePoint();
      switch(coord)
        {
        case "dec":
          b = SetPointDec();
          break;
        case "dmm":
          b = SetPointDmm();
          break;
        case "solrifen":
          b = SetPointSolrifen();
          break;
        }
      return b;
      }
    /// <summary>
    /// Each field is parsed in turn, and the first failure shows a message and returns false.
    /// Fields already parsed stay written to zonePoint, for example latitude when longitude fails.
    /// </summary>
    private bool SetPointDec()
      {
      bool b = true;
      try
        {
        zonePoint.Latitude = Convert.ToDouble(uLatLonDec1.Latitude);
        // The control holds an unsigned value, so direction gives the sign: "45.5" with South
        // stores -45.5.
        if (uLatLonDec1.LatDir == "South")
          zonePoint.Latitude *= -1;
        }
        catch
        {
        b = false;
        MessageBox.Show("Invalid Latitude");
        return b;
        }
      try
        {
        zonePoint.Longitude = Convert.ToDouble(uLatLonDec1.Longitude);
        if (uLatLonDec1.LonDir == "West")
          zonePoint.Longitude *= -1;
        }
        catch
        {
        b = false;
        MessageBox.Show("Invalid Longitude");
        return b;
        }
      try
        {
        zonePoint.Altitude = Convert.ToDouble(txtAltitude.Text);
        }
      catch
        {
        b = false;
        MessageBox.Show("Invalid Altitude");
        return b;
        }
      zonePoint.Name = txtPointName.Text;
      return b;
      }
    /// <summary>
    /// Unlike the decimal path, latitude and longitude share one try. A failure shows the parser's
    /// own message, and latitude may already be stored when longitude fails.
    /// </summary>
    private bool SetPointDmm()
      {
      bool b = true;
      try
        {
        // The parser text joins the fields and the direction's first letter: degrees "47", minutes
        // "30.5" and "North" give "47°30.5 N".
        Latitude latitude = Latitude.Parse(uLatLonDmm1.Latitude + "°" + uLatLonDmm1.LatMinM + " " + uLatLonDmm1.LatDir.Substring(0,1));
        Longitude longitude = Longitude.Parse(uLatLonDmm1.Longitude + "°" + uLatLonDmm1.LonMinM + " " + uLatLonDmm1.LonDir.Substring(0,1));
        zonePoint.Latitude = latitude.DecimalDegrees;
        zonePoint.Longitude = longitude.DecimalDegrees;
        }
      catch ( Exception e)
        {
        MessageBox.Show("Invalid Latitude/Longitude\r\n" + e.Message);
        b = false;
        return b;
        }
      try
        {
        zonePoint.Altitude = Convert.ToDouble(txtAltitude.Text);
        }
      catch
        {
        b = false;
        MessageBox.Show("Invalid Altitude");
        return b;
        }
      // The hidden name box is copied as is, so an empty name is stored as empty.
      zonePoint.Name = txtPointName.Text;
      return b;
      }

    /// <summary>
    /// Works like SetPointDmm but adds seconds to the text.
    /// </summary>
    private bool SetPointSolrifen()
      {
      bool b = true;
      try
        {
        // Degrees "47", minutes "30", seconds "15.2" and "South" give "47°30'15.2\" S" for
        // Latitude.Parse.
        Latitude latitude = Latitude.Parse(uLatLonSolrifen1.Latitude + "°" + uLatLonSolrifen1.LatMin + "'" + uLatLonSolrifen1.LatSec + "\" " + uLatLonSolrifen1.LatDir.Substring(0,1));
        Longitude longitude = Longitude.Parse(uLatLonSolrifen1.Longitude + "°" + uLatLonSolrifen1.LonMin + "'"  + uLatLonSolrifen1.LonSec + "\" " + uLatLonSolrifen1.LonDir.Substring(0,1));
        zonePoint.Latitude = latitude.DecimalDegrees;
        zonePoint.Longitude = longitude.DecimalDegrees;
        }
      catch ( Exception e)
        {
        MessageBox.Show("Invalid Latitude/Longitude\r\n" + e.Message);
        b = false;
        return b;
        }
      try
        {
        // Altitude is parsed only after both coordinates have been stored.
        zonePoint.Altitude = Convert.ToDouble(txtAltitude.Text);
        }
      catch
        {
        b = false;
        MessageBox.Show("Invalid Altitude");
        return b;
        }
      zonePoint.Name = txtPointName.Text;
      return b;
      }
    }
  }
