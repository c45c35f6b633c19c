/*
 * Shows a cartridge's zones, items, characters and user marks over map tiles fetched from
 * TerraServer. The user can pan, recenter, hide zones, mark points and turn marks into zones, or
 * cut the map into 240-pixel device tiles saved as JPEG files. All pixel-to-coordinate conversions
 * use the northwest and southeast corner coordinates and the pixels-per-degree values SetPixels
 * derives from them; DrawTerraMap replaces those corners with the tile box TerraServer returns.
 * Init runs once from the first timer tick and must come before any drawing, since it creates the
 * bitmaps, pens and lists. Each Draw gets tiles from a weak in-memory table, then an
 * isolated-storage JPEG cache, then the web service, and paints the overlays over them.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Windows.Forms;
using StormSource.Gps;
using ZonesAuthor.TerraServer;
using ZonesFramework;
using static ZonesFramework.Enums;

namespace ZonesAuthor.map
{
	/// <summary>
	/// Summary description for frmMap.
	/// </summary>
	public class frmMap : Form
	{
		/// <summary>
		/// Pixel size of one device grid cell; CreateDeviceGrid tiles the map with cells of this
		/// size, and btnSavePicture_Click crops the same 240 by 240 area with literal values.
		/// </summary>
		private const int deviceGridWidth = 240;
		private const int deviceGridHeight = 240;
		
		/// <summary>
		/// Set only by the bool constructor; in this mode Ok hands the marks back through
		/// quickZonePoints instead of offering to build a zone here.
		/// </summary>
		private bool bQuickZoneMode;
		
		/// <summary>
		/// A point the user marked on the map; ToString is what lstMarks displays for each entry.
		/// Being a struct, two marks with the same position compare equal, which
		/// btnDeleteMark_Click relies on.
		/// </summary>
		public struct ZoneMark 
		{
			public Utils.LatLonPosition point;
			
			public override string ToString() 
			{
				return point.ToString();
			}
		}

		/// <summary>
		/// Filled by btnOk_Click in quick zone mode, one entry per mark in marking order, for the
		/// caller to read after the dialog closes; left null by the parameterless constructor.
		/// </summary>
		public System.Collections.Generic.List<Utils.LatLonPoint> quickZonePoints;
		
		/// <summary>
		/// Scale between degrees and map pixels, recomputed by SetPixels whenever the corners
		/// change; every CalcXYFromLatLon and CalculateLatLonFromXY call in the form passes these
		/// with nwlon and nwlat.
		/// </summary>
		private decimal pixelsPerLat;
		private decimal pixelsPerLon;
		/// <summary>
		/// Northwest corner of the view; with the pixel scale it anchors pixel 0,0 for all
		/// conversions. Panning moves only this corner.
		/// </summary>
		private double nwlat;
		private double nwlon;
		/// <summary>
		/// Southeast corner; it only matters through SetPixels, where the span between it and the
		/// northwest corner sets the scale.
		/// </summary>
		private double selat;
		private double selon;
		private double swlat;
		private double swlon;
		private double nelat;
		private double nelon;
		private Position position;
		
		private System.Threading.Thread tileFetchThread;

		private static TerraServer.TerraService ts;
		private string coord = "dec";
		
		private double distFt;
		
		/// <summary>
		/// Off-screen frame that receives tiles plus all overlays and becomes picMap.Image.
		/// </summary>
		private Bitmap bmpOff;
		private Graphics gxOff;
		
		/// <summary>
		/// Second off-screen frame that only receives map tiles, never overlays, so saved device
		/// tiles contain the bare map.
		/// </summary>
		private Bitmap bmpOffBack;
		private Graphics gxOffBack;
		
		private Pen bluePen;
		private Pen yellowPen;
		private Brush blueBrush;
		private Brush transBlueBrush;
		private Brush transRedBrush;
		private Brush transYellowBrush;
		private Font fontReg;
		private Brush yellowBrush;
		private Brush redBrush;
		/// <summary>
		/// Width of "W" in fontReg, used by DrawZoneShape to roughly center zone names.
		/// </summary>
		private int textWidth;
		/// <summary>
		/// Screen polygons of the zones drawn last, rebuilt on every draw and used for hit testing
		/// clicks; it stays null until Init, which the Resize handler checks.
		/// </summary>
		private ArrayList zoneShapes;
		private Zone selectedZone;
		/// <summary>
		/// Zones left out of drawing and therefore also out of hit testing.
		/// </summary>
		private ArrayList hideZones;
		/// <summary>
		/// Zone under the last right click, the one the Hide menu item adds to hideZones.
		/// </summary>
		private Zone hideZone;
		/// <summary>
		/// True while Init fills cboZones so its SelectedIndexChanged handler does nothing.
		/// </summary>
		private bool loading;
		
		/// <summary>
		/// Pixel of the last click or menu popup; MarkPoint and menuCenter_Click convert it to
		/// coordinates.
		/// </summary>
		private Point mousePoint;
		private ArrayList zoneMarks;
		private bool markMode;

		/// <summary>
		/// A device grid cell with its pixel rectangle and the coordinates of its top-left corner.
		/// Being a struct, the copy read from deviceRects must be written back to change selected.
		/// </summary>
		public struct deviceRect
		{
			public Rectangle rect;
			public Utils.LatLonPosition latlon;
			public bool selected;
		}
		public struct zoneShape 
		{
			public Zone zone;
			public Point[] pts;
		}
		private bool deviceGrid;
		private ArrayList deviceRects;
		private Bitmap bmpSignalHead;
		
		private Button btnOk;
		private Panel pnlTools;
		private PictureBox picMap;
		private ComboBox cboTerraScale;
		private Label label1;
		private ProgressBar progTerra;
		private Button btnDisplay;
		private Panel pnlMap;
		private Button btnUp;
		private Button btnDown;
		private Button btnLeft;
		private Button btnRight;
		private Button btnClear;
		private Panel pnlZoneInfo;
		private Label lblZoneName;
		private ListView lvCharacters;
		private ListView lvItems;
		private ImageList imgListCharacters;
		private ImageList imgListItems;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private Label label2;
		private ComboBox cboZones;
		private TextBox txtZoneInfo;
		private Label lblLocationData;
		private ContextMenu contextMenu1;
		private Button btnShowHidden;
		private ListBox lstMarks;
		private Button btnDeleteMark;
		private Button btnClearMarks;
		private MenuItem menuHideZone;
		private Button btnMakeZone;
		private Panel pnlBottom;
		private MenuItem menuCenter;
		private Button btnMarkMode;
		private Button btnSavePicture;
		private SaveFileDialog saveMapDialog;
		private CheckBox chkDeviceGrid;
		private Button btnHideAll;
		private FolderBrowserDialog folderBrowserDialog1;
		private Label lblMarking;
		private Label label3;
		private ComboBox cboTheme;
		private Button btnHideZone;
		private Button btnShow;
		private Label label4;
		private Label label5;
		private Timer timer1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;
			/// <summary>
			/// Leaves bQuickZoneMode false and quickZonePoints null; all setup beyond the designer
			/// controls waits for the first timer tick.
			/// </summary>
			public frmMap()
			{

				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();
				 
			}

			
		/// <summary>
		/// Quick zone mode hides Make Zone, its label and the mark mode button, because timer1_Tick
		/// turns marking on itself and the marks are returned to the caller rather than turned into
		/// a zone here.
		/// </summary>
		public frmMap(bool quickZone)
			{

				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();
				bQuickZoneMode = quickZone;
				btnMakeZone.Hide();
				label4.Hide();
				btnMarkMode.Hide();
				quickZonePoints = new System.Collections.Generic.List<Utils.LatLonPoint>();
			}

		/// <summary>
		/// Runs once from timer1_Tick after the form is shown, so picMap already has its docked
		/// size when the off-screen bitmaps are sized from it.
		/// </summary>
		private void Init()
			{
				bmpOff = new Bitmap(picMap.Width, picMap.Height);
				gxOff = Graphics.FromImage(bmpOff);
				bmpOffBack = new Bitmap(picMap.Width, picMap.Height);
				gxOffBack = Graphics.FromImage(bmpOffBack);
				bluePen = new Pen(Color.Blue);
				blueBrush = new SolidBrush(Color.Blue);
				transBlueBrush = new SolidBrush(Color.FromArgb(128,0,0,255));
				transRedBrush = new SolidBrush(Color.FromArgb(99,255,0,0));
				transYellowBrush = new SolidBrush(Color.FromArgb(99,255,255,0));
				fontReg = new Font("Arial", 8);
				yellowBrush = new SolidBrush(Color.Yellow);
				redBrush = new SolidBrush(Color.Red);
				yellowPen = new Pen(Color.Yellow);

				// MeasureString needs a Graphics, so this must follow the creation of gxOff.
				textWidth = gxOff.MeasureString("W",fontReg).ToSize().Width;

				ts = new TerraServer.TerraService();
				// Timeout is in milliseconds on the web service proxy, so each TerraServer call
				// may wait up to 30 seconds.
				ts.Timeout = 30000;

				// Only the seven scales from 1 m to 64 m are offered; other enum values hit the
				// default case and are skipped, and the list keeps the enum's declaration order.
				foreach(Enum s in Enum.GetValues(typeof(TerraServer.Scale))) 
				{
					switch((TerraServer.Scale)s) 
					{
						case TerraServer.Scale.Scale1m:
							cboTerraScale.Items.Add(s);
							break;
						case TerraServer.Scale.Scale2m:
							cboTerraScale.Items.Add(s);
							break;
						case TerraServer.Scale.Scale4m:
							cboTerraScale.Items.Add(s);
							break;
						case TerraServer.Scale.Scale8m:
							cboTerraScale.Items.Add(s);
							break;
						case TerraServer.Scale.Scale16m:
							cboTerraScale.Items.Add(s);
							break;
						case TerraServer.Scale.Scale32m:
							cboTerraScale.Items.Add(s);
							break;
						case TerraServer.Scale.Scale64m:
							cboTerraScale.Items.Add(s);
							break;
						default:
							break;
					}
				}

				// Both indices are set before the handlers below are attached, so these
				// assignments trigger no map fetch; the single Draw at the end of Init does that.
				cboTerraScale.SelectedIndex = 0;
				cboTheme.SelectedIndex = 0;

				cboTerraScale.SelectedIndexChanged += new EventHandler(cboTerraScale_SelectedIndexChanged);
				cboTheme.SelectedIndexChanged += new EventHandler(cboTheme_SelectedIndexChanged);

				// Per-user, per-assembly isolated storage holds the tile JPEG cache in
				// ZonesAuthor/cache, created here before any tile is written.
				isolatedStoreFile = IsolatedStorageFile.GetUserStoreForAssembly();
				isolatedStoreFile.CreateDirectory(Path.Combine("ZonesAuthor", "cache"));

				// Sets the corners and pixel scale around the cartridge's starting location; the
				// first Draw needs them.
				position = GetCenterPositionCartridge();
				
				zoneShapes = new ArrayList();
				deviceRects = new ArrayList(); //Rect for every device
				loading = true;
				cboZones.DisplayMember = "Name";
				cboZones.Items.Add("<none>");

				foreach(Zone z in CartridgeData.Instance.Cartridge.Zones) 
				{
					cboZones.Items.Add(z);
				}

				cboZones.SelectedIndex = 0;
				loading = false;
				hideZones = new ArrayList();
				zoneMarks = new ArrayList();

				//Bitmap for map when tilemap server can't be reached
				bmpSignalHead = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ZonesAuthor.resources.signal_head.bmp"));
				// The "Coordinates" registry value picks the format picMap_MouseMove uses; without
				// it the default "dec" stays.
				RegValue[] values = ZIReg.GetRegValues("General");
				foreach(RegValue val in values) 
				{
					if(val.name == "Coordinates") 
					{
						coord = val.data;
					}
				}
				
				// hideZones and zoneMarks are created above because the drawing steps read both.
				Draw();
				Application.DoEvents();

			}


			/// <summary>
			/// Clean up any resources being used.
			/// </summary>
			protected override void Dispose( bool disposing )
			{
				if( disposing )
				{
					if(components != null)
					{
						components.Dispose();
					}
					bluePen.Dispose();
					blueBrush.Dispose();
					transBlueBrush.Dispose();
					transRedBrush.Dispose();
					fontReg.Dispose();
					yellowBrush.Dispose();
					redBrush.Dispose();
					yellowPen.Dispose();
					transYellowBrush.Dispose();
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
				this.components = new System.ComponentModel.Container();
				System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMap));
				this.pnlBottom = new System.Windows.Forms.Panel();
				this.label5 = new System.Windows.Forms.Label();
				this.label4 = new System.Windows.Forms.Label();
				this.btnShow = new System.Windows.Forms.Button();
				this.btnHideZone = new System.Windows.Forms.Button();
				this.btnHideAll = new System.Windows.Forms.Button();
				this.chkDeviceGrid = new System.Windows.Forms.CheckBox();
				this.btnSavePicture = new System.Windows.Forms.Button();
				this.btnMarkMode = new System.Windows.Forms.Button();
				this.btnShowHidden = new System.Windows.Forms.Button();
				this.btnOk = new System.Windows.Forms.Button();
				this.lblLocationData = new System.Windows.Forms.Label();
				this.pnlTools = new System.Windows.Forms.Panel();
				this.cboTheme = new System.Windows.Forms.ComboBox();
				this.label3 = new System.Windows.Forms.Label();
				this.btnMakeZone = new System.Windows.Forms.Button();
				this.btnClearMarks = new System.Windows.Forms.Button();
				this.btnDeleteMark = new System.Windows.Forms.Button();
				this.lstMarks = new System.Windows.Forms.ListBox();
				this.cboZones = new System.Windows.Forms.ComboBox();
				this.label2 = new System.Windows.Forms.Label();
				this.btnClear = new System.Windows.Forms.Button();
				this.btnRight = new System.Windows.Forms.Button();
				this.btnLeft = new System.Windows.Forms.Button();
				this.btnDown = new System.Windows.Forms.Button();
				this.btnUp = new System.Windows.Forms.Button();
				this.btnDisplay = new System.Windows.Forms.Button();
				this.progTerra = new System.Windows.Forms.ProgressBar();
				this.label1 = new System.Windows.Forms.Label();
				this.cboTerraScale = new System.Windows.Forms.ComboBox();
				this.pnlZoneInfo = new System.Windows.Forms.Panel();
				this.txtZoneInfo = new System.Windows.Forms.TextBox();
				this.lvItems = new System.Windows.Forms.ListView();
				this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
				this.imgListItems = new System.Windows.Forms.ImageList(this.components);
				this.lvCharacters = new System.Windows.Forms.ListView();
				this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
				this.imgListCharacters = new System.Windows.Forms.ImageList(this.components);
				this.lblZoneName = new System.Windows.Forms.Label();
				this.pnlMap = new System.Windows.Forms.Panel();
				this.lblMarking = new System.Windows.Forms.Label();
				this.picMap = new System.Windows.Forms.PictureBox();
				this.contextMenu1 = new System.Windows.Forms.ContextMenu();
				this.menuHideZone = new System.Windows.Forms.MenuItem();
				this.menuCenter = new System.Windows.Forms.MenuItem();
				this.saveMapDialog = new System.Windows.Forms.SaveFileDialog();
				this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
				this.timer1 = new System.Windows.Forms.Timer(this.components);
				this.pnlBottom.SuspendLayout();
				this.pnlTools.SuspendLayout();
				this.pnlZoneInfo.SuspendLayout();
				this.pnlMap.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.picMap)).BeginInit();
				this.SuspendLayout();
				// 
				// pnlBottom
				// 
				this.pnlBottom.Controls.Add(this.label5);
				this.pnlBottom.Controls.Add(this.label4);
				this.pnlBottom.Controls.Add(this.btnShow);
				this.pnlBottom.Controls.Add(this.btnHideZone);
				this.pnlBottom.Controls.Add(this.btnHideAll);
				this.pnlBottom.Controls.Add(this.chkDeviceGrid);
				this.pnlBottom.Controls.Add(this.btnSavePicture);
				this.pnlBottom.Controls.Add(this.btnMarkMode);
				this.pnlBottom.Controls.Add(this.btnShowHidden);
				this.pnlBottom.Controls.Add(this.btnOk);
				this.pnlBottom.Controls.Add(this.lblLocationData);
				this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
				this.pnlBottom.Location = new System.Drawing.Point(0, 590);
				this.pnlBottom.Name = "pnlBottom";
				this.pnlBottom.Size = new System.Drawing.Size(902, 48);
				this.pnlBottom.TabIndex = 1;
				// 
				// label5
				// 
				this.label5.AutoSize = true;
				this.label5.Location = new System.Drawing.Point(561, 21);
				this.label5.Name = "label5";
				this.label5.Size = new System.Drawing.Size(40, 13);
				this.label5.TabIndex = 51;
				this.label5.Text = "Zones:";
				// 
				// label4
				// 
				this.label4.AutoSize = true;
				this.label4.Location = new System.Drawing.Point(234, 18);
				this.label4.Name = "label4";
				this.label4.Size = new System.Drawing.Size(73, 13);
				this.label4.TabIndex = 50;
				this.label4.Text = "Zone Marking";
				// 
				// btnShow
				// 
				this.btnShow.Location = new System.Drawing.Point(671, 16);
				this.btnShow.Name = "btnShow";
				this.btnShow.Size = new System.Drawing.Size(56, 23);
				this.btnShow.TabIndex = 49;
				this.btnShow.Text = "Show...";
				this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
				// 
				// btnHideZone
				// 
				this.btnHideZone.Location = new System.Drawing.Point(607, 16);
				this.btnHideZone.Name = "btnHideZone";
				this.btnHideZone.Size = new System.Drawing.Size(56, 23);
				this.btnHideZone.TabIndex = 48;
				this.btnHideZone.Text = "Hide...";
				this.btnHideZone.Click += new System.EventHandler(this.btnHideZone_Click);
				// 
				// btnHideAll
				// 
				this.btnHideAll.Location = new System.Drawing.Point(760, 16);
				this.btnHideAll.Name = "btnHideAll";
				this.btnHideAll.Size = new System.Drawing.Size(56, 23);
				this.btnHideAll.TabIndex = 47;
				this.btnHideAll.Text = "Hide All";
				this.btnHideAll.Click += new System.EventHandler(this.btnHideAll_Click);
				// 
				// chkDeviceGrid
				// 
				this.chkDeviceGrid.Location = new System.Drawing.Point(381, 16);
				this.chkDeviceGrid.Name = "chkDeviceGrid";
				this.chkDeviceGrid.Size = new System.Drawing.Size(88, 24);
				this.chkDeviceGrid.TabIndex = 46;
				this.chkDeviceGrid.Text = "Device Grid";
				this.chkDeviceGrid.CheckedChanged += new System.EventHandler(this.chkDeviceGrid_CheckedChanged);
				// 
				// btnSavePicture
				// 
				this.btnSavePicture.Enabled = false;
				this.btnSavePicture.Location = new System.Drawing.Point(469, 16);
				this.btnSavePicture.Name = "btnSavePicture";
				this.btnSavePicture.Size = new System.Drawing.Size(75, 23);
				this.btnSavePicture.TabIndex = 45;
				this.btnSavePicture.Text = "Save Map...";
				this.btnSavePicture.Click += new System.EventHandler(this.btnSavePicture_Click);
				// 
				// btnMarkMode
				// 
				this.btnMarkMode.Image = ((System.Drawing.Image)(resources.GetObject("btnMarkMode.Image")));
				this.btnMarkMode.Location = new System.Drawing.Point(313, 9);
				this.btnMarkMode.Name = "btnMarkMode";
				this.btnMarkMode.Size = new System.Drawing.Size(32, 32);
				this.btnMarkMode.TabIndex = 44;
				this.btnMarkMode.Click += new System.EventHandler(this.btnMarkMode_Click);
				// 
				// btnShowHidden
				// 
				this.btnShowHidden.Location = new System.Drawing.Point(824, 15);
				this.btnShowHidden.Name = "btnShowHidden";
				this.btnShowHidden.Size = new System.Drawing.Size(64, 23);
				this.btnShowHidden.TabIndex = 43;
				this.btnShowHidden.Text = "Show All";
				this.btnShowHidden.Click += new System.EventHandler(this.btnShowHidden_Click);
				// 
				// btnOk
				// 
				this.btnOk.Location = new System.Drawing.Point(133, 13);
				this.btnOk.Name = "btnOk";
				this.btnOk.Size = new System.Drawing.Size(75, 23);
				this.btnOk.TabIndex = 0;
				this.btnOk.Text = "Ok";
				this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
				// 
				// lblLocationData
				// 
				this.lblLocationData.Location = new System.Drawing.Point(11, 5);
				this.lblLocationData.Name = "lblLocationData";
				this.lblLocationData.Size = new System.Drawing.Size(116, 35);
				this.lblLocationData.TabIndex = 42;
				// 
				// pnlTools
				// 
				this.pnlTools.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
				this.pnlTools.Controls.Add(this.cboTheme);
				this.pnlTools.Controls.Add(this.label3);
				this.pnlTools.Controls.Add(this.btnMakeZone);
				this.pnlTools.Controls.Add(this.btnClearMarks);
				this.pnlTools.Controls.Add(this.btnDeleteMark);
				this.pnlTools.Controls.Add(this.lstMarks);
				this.pnlTools.Controls.Add(this.cboZones);
				this.pnlTools.Controls.Add(this.label2);
				this.pnlTools.Controls.Add(this.btnClear);
				this.pnlTools.Controls.Add(this.btnRight);
				this.pnlTools.Controls.Add(this.btnLeft);
				this.pnlTools.Controls.Add(this.btnDown);
				this.pnlTools.Controls.Add(this.btnUp);
				this.pnlTools.Controls.Add(this.btnDisplay);
				this.pnlTools.Controls.Add(this.progTerra);
				this.pnlTools.Controls.Add(this.label1);
				this.pnlTools.Controls.Add(this.cboTerraScale);
				this.pnlTools.Controls.Add(this.pnlZoneInfo);
				this.pnlTools.Dock = System.Windows.Forms.DockStyle.Right;
				this.pnlTools.Location = new System.Drawing.Point(686, 0);
				this.pnlTools.Name = "pnlTools";
				this.pnlTools.Size = new System.Drawing.Size(216, 590);
				this.pnlTools.TabIndex = 2;
				// 
				// cboTheme
				// 
				this.cboTheme.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.cboTheme.Items.AddRange(new object[] {
															  "Aerial Photograph",
															  "Topographic Map",
															  "Urban Area"});
				this.cboTheme.Location = new System.Drawing.Point(32, 72);
				this.cboTheme.Name = "cboTheme";
				this.cboTheme.Size = new System.Drawing.Size(160, 21);
				this.cboTheme.TabIndex = 47;
				// 
				// label3
				// 
				this.label3.Location = new System.Drawing.Point(32, 51);
				this.label3.Name = "label3";
				this.label3.Size = new System.Drawing.Size(100, 16);
				this.label3.TabIndex = 46;
				this.label3.Text = "Theme";
				// 
				// btnMakeZone
				// 
				this.btnMakeZone.Enabled = false;
				this.btnMakeZone.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this.btnMakeZone.Location = new System.Drawing.Point(127, 352);
				this.btnMakeZone.Name = "btnMakeZone";
				this.btnMakeZone.Size = new System.Drawing.Size(75, 23);
				this.btnMakeZone.TabIndex = 45;
				this.btnMakeZone.Text = "Make Zone";
				this.btnMakeZone.Click += new System.EventHandler(this.btnMakeZone_Click);
				// 
				// btnClearMarks
				// 
				this.btnClearMarks.Enabled = false;
				this.btnClearMarks.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this.btnClearMarks.Location = new System.Drawing.Point(72, 352);
				this.btnClearMarks.Name = "btnClearMarks";
				this.btnClearMarks.Size = new System.Drawing.Size(48, 23);
				this.btnClearMarks.TabIndex = 44;
				this.btnClearMarks.Text = "Clear";
				this.btnClearMarks.Click += new System.EventHandler(this.btnClearMarks_Click);
				// 
				// btnDeleteMark
				// 
				this.btnDeleteMark.Enabled = false;
				this.btnDeleteMark.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this.btnDeleteMark.Location = new System.Drawing.Point(16, 352);
				this.btnDeleteMark.Name = "btnDeleteMark";
				this.btnDeleteMark.Size = new System.Drawing.Size(48, 24);
				this.btnDeleteMark.TabIndex = 43;
				this.btnDeleteMark.Text = "Delete";
				this.btnDeleteMark.Click += new System.EventHandler(this.btnDeleteMark_Click);
				// 
				// lstMarks
				// 
				this.lstMarks.Location = new System.Drawing.Point(16, 248);
				this.lstMarks.Name = "lstMarks";
				this.lstMarks.Size = new System.Drawing.Size(184, 95);
				this.lstMarks.TabIndex = 42;
				this.lstMarks.SelectedIndexChanged += new System.EventHandler(this.lstMarks_SelectedIndexChanged);
				// 
				// cboZones
				// 
				this.cboZones.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.cboZones.Location = new System.Drawing.Point(48, 219);
				this.cboZones.Name = "cboZones";
				this.cboZones.Size = new System.Drawing.Size(160, 21);
				this.cboZones.TabIndex = 41;
				this.cboZones.SelectedIndexChanged += new System.EventHandler(this.cboZones_SelectedIndexChanged);
				// 
				// label2
				// 
				this.label2.Location = new System.Drawing.Point(8, 219);
				this.label2.Name = "label2";
				this.label2.Size = new System.Drawing.Size(40, 16);
				this.label2.TabIndex = 40;
				this.label2.Text = "Go To:";
				// 
				// btnClear
				// 
				this.btnClear.Location = new System.Drawing.Point(160, 171);
				this.btnClear.Name = "btnClear";
				this.btnClear.Size = new System.Drawing.Size(48, 32);
				this.btnClear.TabIndex = 38;
				this.btnClear.Text = "Clear Cache";
				this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
				// 
				// btnRight
				// 
				this.btnRight.Image = ((System.Drawing.Image)(resources.GetObject("btnRight.Image")));
				this.btnRight.Location = new System.Drawing.Point(108, 163);
				this.btnRight.Name = "btnRight";
				this.btnRight.Size = new System.Drawing.Size(32, 23);
				this.btnRight.TabIndex = 36;
				this.btnRight.Click += new System.EventHandler(this.mapBtn_Click);
				// 
				// btnLeft
				// 
				this.btnLeft.Image = ((System.Drawing.Image)(resources.GetObject("btnLeft.Image")));
				this.btnLeft.Location = new System.Drawing.Point(76, 163);
				this.btnLeft.Name = "btnLeft";
				this.btnLeft.Size = new System.Drawing.Size(32, 23);
				this.btnLeft.TabIndex = 35;
				this.btnLeft.Click += new System.EventHandler(this.mapBtn_Click);
				// 
				// btnDown
				// 
				this.btnDown.Image = ((System.Drawing.Image)(resources.GetObject("btnDown.Image")));
				this.btnDown.Location = new System.Drawing.Point(96, 187);
				this.btnDown.Name = "btnDown";
				this.btnDown.Size = new System.Drawing.Size(23, 28);
				this.btnDown.TabIndex = 34;
				this.btnDown.Click += new System.EventHandler(this.mapBtn_Click);
				// 
				// btnUp
				// 
				this.btnUp.Image = ((System.Drawing.Image)(resources.GetObject("btnUp.Image")));
				this.btnUp.Location = new System.Drawing.Point(96, 134);
				this.btnUp.Name = "btnUp";
				this.btnUp.Size = new System.Drawing.Size(23, 28);
				this.btnUp.TabIndex = 33;
				this.btnUp.Click += new System.EventHandler(this.mapBtn_Click);
				// 
				// btnDisplay
				// 
				this.btnDisplay.Location = new System.Drawing.Point(16, 107);
				this.btnDisplay.Name = "btnDisplay";
				this.btnDisplay.Size = new System.Drawing.Size(56, 23);
				this.btnDisplay.TabIndex = 32;
				this.btnDisplay.Text = "Display";
				this.btnDisplay.Click += new System.EventHandler(this.btnDisplay_Click);
				// 
				// progTerra
				// 
				this.progTerra.Location = new System.Drawing.Point(80, 115);
				this.progTerra.Name = "progTerra";
				this.progTerra.Size = new System.Drawing.Size(105, 13);
				this.progTerra.Step = 1;
				this.progTerra.TabIndex = 31;
				// 
				// label1
				// 
				this.label1.Location = new System.Drawing.Point(48, 7);
				this.label1.Name = "label1";
				this.label1.Size = new System.Drawing.Size(100, 16);
				this.label1.TabIndex = 28;
				this.label1.Text = "Scale";
				// 
				// cboTerraScale
				// 
				this.cboTerraScale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.cboTerraScale.Location = new System.Drawing.Point(48, 23);
				this.cboTerraScale.Name = "cboTerraScale";
				this.cboTerraScale.Size = new System.Drawing.Size(121, 21);
				this.cboTerraScale.TabIndex = 27;
				// 
				// pnlZoneInfo
				// 
				this.pnlZoneInfo.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(255)));
				this.pnlZoneInfo.Controls.Add(this.txtZoneInfo);
				this.pnlZoneInfo.Controls.Add(this.lvItems);
				this.pnlZoneInfo.Controls.Add(this.lvCharacters);
				this.pnlZoneInfo.Controls.Add(this.lblZoneName);
				this.pnlZoneInfo.Location = new System.Drawing.Point(8, 384);
				this.pnlZoneInfo.Name = "pnlZoneInfo";
				this.pnlZoneInfo.Size = new System.Drawing.Size(200, 200);
				this.pnlZoneInfo.TabIndex = 39;
				// 
				// txtZoneInfo
				// 
				this.txtZoneInfo.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
				this.txtZoneInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
				this.txtZoneInfo.Location = new System.Drawing.Point(7, 133);
				this.txtZoneInfo.Multiline = true;
				this.txtZoneInfo.Name = "txtZoneInfo";
				this.txtZoneInfo.ReadOnly = true;
				this.txtZoneInfo.ScrollBars = System.Windows.Forms.ScrollBars.Both;
				this.txtZoneInfo.Size = new System.Drawing.Size(185, 59);
				this.txtZoneInfo.TabIndex = 3;
				// 
				// lvItems
				// 
				this.lvItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.columnHeader1});
				this.lvItems.Location = new System.Drawing.Point(101, 28);
				this.lvItems.Name = "lvItems";
				this.lvItems.Size = new System.Drawing.Size(94, 97);
				this.lvItems.SmallImageList = this.imgListItems;
				this.lvItems.TabIndex = 2;
				this.lvItems.UseCompatibleStateImageBehavior = false;
				this.lvItems.View = System.Windows.Forms.View.SmallIcon;
				// 
				// imgListItems
				// 
				this.imgListItems.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
				this.imgListItems.ImageSize = new System.Drawing.Size(16, 16);
				this.imgListItems.TransparentColor = System.Drawing.Color.Transparent;
				// 
				// lvCharacters
				// 
				this.lvCharacters.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							   this.columnHeader2});
				this.lvCharacters.Location = new System.Drawing.Point(5, 28);
				this.lvCharacters.Name = "lvCharacters";
				this.lvCharacters.Size = new System.Drawing.Size(94, 97);
				this.lvCharacters.SmallImageList = this.imgListCharacters;
				this.lvCharacters.TabIndex = 1;
				this.lvCharacters.UseCompatibleStateImageBehavior = false;
				this.lvCharacters.View = System.Windows.Forms.View.SmallIcon;
				// 
				// imgListCharacters
				// 
				this.imgListCharacters.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
				this.imgListCharacters.ImageSize = new System.Drawing.Size(16, 16);
				this.imgListCharacters.TransparentColor = System.Drawing.Color.Transparent;
				// 
				// lblZoneName
				// 
				this.lblZoneName.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(192)), ((System.Byte)(128)));
				this.lblZoneName.Dock = System.Windows.Forms.DockStyle.Top;
				this.lblZoneName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.lblZoneName.Location = new System.Drawing.Point(0, 0);
				this.lblZoneName.Name = "lblZoneName";
				this.lblZoneName.Size = new System.Drawing.Size(200, 23);
				this.lblZoneName.TabIndex = 0;
				this.lblZoneName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				// 
				// pnlMap
				// 
				this.pnlMap.Controls.Add(this.lblMarking);
				this.pnlMap.Controls.Add(this.picMap);
				this.pnlMap.Dock = System.Windows.Forms.DockStyle.Fill;
				this.pnlMap.Location = new System.Drawing.Point(0, 0);
				this.pnlMap.Name = "pnlMap";
				this.pnlMap.Size = new System.Drawing.Size(686, 590);
				this.pnlMap.TabIndex = 3;
				// 
				// lblMarking
				// 
				this.lblMarking.BackColor = System.Drawing.Color.Red;
				this.lblMarking.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
				this.lblMarking.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this.lblMarking.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.lblMarking.ForeColor = System.Drawing.Color.White;
				this.lblMarking.Location = new System.Drawing.Point(8, 8);
				this.lblMarking.Name = "lblMarking";
				this.lblMarking.Size = new System.Drawing.Size(69, 25);
				this.lblMarking.TabIndex = 1;
				this.lblMarking.Text = "Marking";
				this.lblMarking.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				this.lblMarking.Visible = false;
				// 
				// picMap
				// 
				this.picMap.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
				this.picMap.ContextMenu = this.contextMenu1;
				this.picMap.Dock = System.Windows.Forms.DockStyle.Fill;
				this.picMap.Location = new System.Drawing.Point(0, 0);
				this.picMap.Name = "picMap";
				this.picMap.Size = new System.Drawing.Size(686, 590);
				this.picMap.TabIndex = 0;
				this.picMap.TabStop = false;
				this.picMap.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picMap_MouseMove);
				this.picMap.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picMap_MouseUp);
				// 
				// contextMenu1
				// 
				this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							 this.menuHideZone,
																							 this.menuCenter});
				this.contextMenu1.Popup += new System.EventHandler(this.contextMenu1_Popup);
				// 
				// menuHideZone
				// 
				this.menuHideZone.Index = 0;
				this.menuHideZone.Text = "Hide";
				this.menuHideZone.Click += new System.EventHandler(this.menuHideZone_Click);
				// 
				// menuCenter
				// 
				this.menuCenter.Index = 1;
				this.menuCenter.Text = "Center";
				this.menuCenter.Click += new System.EventHandler(this.menuCenter_Click);
				// 
				// saveMapDialog
				// 
				this.saveMapDialog.Filter = "Bitmap files (*.bmp)|*.bmp|Jpeg files (*.jpg)|*.jpg|Gif files(*.gif)|*.gif";
				this.saveMapDialog.Title = "Save Map to a File";
				// 
				// folderBrowserDialog1
				// 
				this.folderBrowserDialog1.Description = "Choose a folder for the Images";
				// 
				// timer1
				// 
				this.timer1.Enabled = true;
				this.timer1.Interval = 300;
				this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
				// 
				// frmMap
				// 
				this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
				this.ClientSize = new System.Drawing.Size(902, 638);
				this.Controls.Add(this.pnlMap);
				this.Controls.Add(this.pnlTools);
				this.Controls.Add(this.pnlBottom);
				this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
				this.MinimizeBox = false;
				this.Name = "frmMap";
				this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
				this.Text = "Map";
				this.Resize += new System.EventHandler(this.frmMap_Resize);
				this.Activated += new System.EventHandler(this.frmMap_Activated);
				this.Load += new System.EventHandler(this.frmMap_Load);
				this.pnlBottom.ResumeLayout(false);
				this.pnlBottom.PerformLayout();
				this.pnlTools.ResumeLayout(false);
				this.pnlZoneInfo.ResumeLayout(false);
				this.pnlZoneInfo.PerformLayout();
				this.pnlMap.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(this.picMap)).EndInit();
				this.ResumeLayout(false);

			}
			#endregion

			#region Control Events
			private void frmMap_Resize(object sender, System.EventArgs e)
			{
				// Keeps the cache button at the bottom center of the tool panel, the zone info
				// panel just above it, and the two Show/Hide All buttons at the right end of the
				// bottom panel.
				btnClear.Location = new Point(pnlTools.Width / 2 - btnClear.Width / 2, pnlTools.Bottom - btnClear.Height - 4);
				pnlZoneInfo.Location = new Point(pnlTools.Width / 2 - pnlZoneInfo.Width/2, btnClear.Top - pnlZoneInfo.Height - 4);
				btnShowHidden.Location = new Point(pnlBottom.Width - btnShowHidden.Width - 4, pnlBottom.Height / 2 - btnShowHidden.Height / 2);
				btnHideAll.Location = new Point(btnShowHidden.Left - btnHideAll.Width - 2, btnShowHidden.Top);
				// Mono scales the form as it first shows, which raises Resize before the timer's
				// Init has set the map up.
				if(zoneShapes == null) 
				{
					return;
				}
				// The map's size changed, so both off-screen frames are recreated at the new
				// picMap size and refilled by Draw; the old contents are not carried over.
				bmpOff = new Bitmap(picMap.Width, picMap.Height);
				gxOff = Graphics.FromImage(bmpOff);
				bmpOffBack = new Bitmap(picMap.Width, picMap.Height);
				gxOffBack = Graphics.FromImage(bmpOffBack);
				Draw();
			}
		#endregion
		/// <summary>
		/// Derives pixels per degree from the picMap size and the corner span. Example: height 590
		/// and nwlat - selat = 0.01 give 59000 pixels per degree; the longitude sign follows nwlon
		/// - selon. Equal corners divide by zero, and converting the infinite result to decimal
		/// throws an OverflowException.
		/// </summary>
		private void SetPixels() 
			{
				pixelsPerLat =  System.Convert.ToDecimal(picMap.Height  / (nwlat - selat));
				pixelsPerLon = System.Convert.ToDecimal(picMap.Width  / (nwlon - selon));
			
				// The southwest and northeast corners are then read back from the pixel corners of
				// pnlMap with the new scale.
				Utils.LatLonPosition pos = Utils.CalculateLatLonFromXY(
					new Point(pnlMap.Location.X, pnlMap.Location.Y + pnlMap.Height),
					nwlon, nwlat, pixelsPerLon, pixelsPerLat);

				swlon = pos.Longitude;
				swlat = pos.Latitude;
				pos = Utils.CalculateLatLonFromXY(new Point(pnlMap.Location.X + pnlMap.Width, pnlMap.Location.Y),
					nwlon, nwlat, pixelsPerLon, pixelsPerLat);

				nelon = pos.Longitude;
				nelat = pos.Latitude;
			}

			private delegate void SetTerraMapCallback(Bitmap bmp);

			/// <summary>
			/// Tile fetches could come from another thread, so a call off the UI thread is re-sent
			/// through Invoke to set the picture on the thread that owns picMap.
			/// </summary>
			private void SetTerraMap(Bitmap bmp) 
			{
				// InvokeRequired required compares the thread ID of the
				// calling thread to the thread ID of the creating thread. 
				// If these threads are different, it returns true. 
				if(this.picMap.InvokeRequired) 
				{
					SetTerraMapCallback d = new SetTerraMapCallback(SetTerraMap);
					this.Invoke(d, new object[] { bmp });
				}
				else 
				{
					this.picMap.Image = bmp;
				}
			}

			private void Draw() 
			{
				DrawTerraMap();
			}

		/// <summary>
		/// Builds the view around the cartridge's starting location alone: with one position, First
		/// and Last are the same, so the center is that point. The northwest corner is offset 1000
		/// at bearing 315 and the southeast corner 1000 at bearing 135, matching the 0 = up, 90 =
		/// right bearings used for panning.
		/// </summary>
		private Position GetCenterPositionCartridge()
			{
				PositionCollection pc = new PositionCollection();
				Utils.OffsetPoint off = new Utils.OffsetPoint();
				
				pc.Add(new Position(CartridgeData.Instance.Cartridge.StartingLocation.Latitude.ToString(), CartridgeData.Instance.Cartridge.StartingLocation.Longitude.ToString()));
				pc.Sort(new ZonePointComparer(true));
				double lat = (pc.First.Latitude.DecimalDegrees + pc.Last.Latitude.DecimalDegrees)/2;
				double lon = (pc.First.Longitude.DecimalDegrees + pc.Last.Longitude.DecimalDegrees)/2;
				// With a single position the total distance is 0, so distFt becomes 2000.
				distFt = pc.TotalDistance.ToFeet().Value + 2000;
				nwlat = pc.First.Latitude.DecimalDegrees;
				nwlon = pc.Last.Longitude.DecimalDegrees;
				Utils.CalculateOffset(1000, 315, nwlon, nwlat, ref off);
				nwlat = off.lat;
				nwlon = off.lon;
				selat = pc.Last.Latitude.DecimalDegrees;
				selon = pc.First.Longitude.DecimalDegrees;
				Utils.CalculateOffset(1000, 135, selon, selat, ref off);
				selat = off.lat;
				selon = off.lon;
				SetPixels();
				return new Position(lat.ToString(), lon.ToString());
			}

			/// <summary>
			/// Same corner and center logic as GetCenterPositionCartridge, but spanning every point
			/// of every zone: the northwest corner takes its latitude from First and its longitude
			/// from Last after sorting, and each corner is then pushed out 1000 along its diagonal.
			/// </summary>
			private Position GetCenterPosition() 
			{
				PositionCollection pc = new PositionCollection();
				Utils.OffsetPoint off = new Utils.OffsetPoint();
				
				foreach(Zone z in CartridgeData.Instance.Cartridge.Zones) 
				{
					foreach(ZonePoint zp in z.ZonePointCollection) 
					{
						pc.Add(new Position(zp.Latitude.ToString(), zp.Longitude.ToString()));
					}
				}
				
				pc.Sort(new ZonePointComparer(true));
				double lat = (pc.First.Latitude.DecimalDegrees + pc.Last.Latitude.DecimalDegrees)/2;
				double lon = (pc.First.Longitude.DecimalDegrees + pc.Last.Longitude.DecimalDegrees)/2;
				distFt = pc.TotalDistance.ToFeet().Value + 2000;
				nwlat = pc.First.Latitude.DecimalDegrees;
				nwlon = pc.Last.Longitude.DecimalDegrees;
				Utils.CalculateOffset(1000, 315, nwlon, nwlat, ref off);
				nwlat = off.lat;
				nwlon = off.lon;
				selat = pc.Last.Latitude.DecimalDegrees;
				selon = pc.First.Longitude.DecimalDegrees;
				Utils.CalculateOffset(1000, 135, selon, selat, ref off);
				selat = off.lat;
				selon = off.lon;
				SetPixels();
				return new Position(lat.ToString(), lon.ToString());
			}
			
			/// <summary>
			/// Draws an icon or, failing that, the name for every placed item and character into
			/// bmpOff, at the pixel that matches its location.
			/// </summary>
			private void DrawObjects() 
			{
				Point pt = new Point();
				ZMediaObject zm = new ZMediaObject();
				Image  img = new Bitmap(16,16);
				foreach(Item item in CartridgeData.Instance.Cartridge.Items) 
				{
					// A latitude or longitude of exactly 0 is taken as unplaced, so such objects
					// are skipped rather than drawn at the 0 coordinate.
					if(item.ObjectLocation.Latitude == 0 || item.ObjectLocation.Longitude == 0) 
					{
						continue;
					}

					pt = Utils.CalcXYFromLatLon(item.ObjectLocation.Latitude,item.ObjectLocation.Longitude, nwlon, nwlat,
						pixelsPerLon, pixelsPerLat);

					zm = ZonesFramework.ZObject.GetDefaultMediaObject(CartridgeData.Instance.Cartridge, item);
					
					img = null;
					// Any failure loading the default media file (no media, missing file, not an
					// image) leaves img null, and the object's name is drawn instead.
					try 
					{
						img = new Bitmap(zm.Filename);
					}
					catch 
					{}
					if(img != null) 
					{
						// The 16 by 16 icon is drawn with its top-left corner on the object's
						// location, not centered on it.
						gxOff.DrawImage(img,new Rectangle(pt.X, pt.Y,16,16));
					}
					else 
					{
						gxOff.DrawString(item.Name, fontReg, blueBrush, new PointF(pt.X, pt.Y));
					}
				}

				foreach(Character character in CartridgeData.Instance.Cartridge.Characters) 
				{
					if(character.ObjectLocation.Latitude == 0 || character.ObjectLocation.Longitude == 0) 
					{
						continue;
					}

					pt = Utils.CalcXYFromLatLon(character.ObjectLocation.Latitude,character.ObjectLocation.Longitude, nwlon, nwlat,
						pixelsPerLon, pixelsPerLat);

					zm = ZonesFramework.ZObject.GetDefaultMediaObject(CartridgeData.Instance.Cartridge, character);
					
					img = null;
					try 
					{
						img = new Bitmap(zm.Filename);
					}
					catch 
					{}
					if(img != null) 
					{
						gxOff.DrawImage(img,new Rectangle(pt.X, pt.Y,16,16));
					}
					else 
					{
						gxOff.DrawString(character.Name, fontReg, blueBrush, new PointF(pt.X, pt.Y));
					}
				}
			}

			/// <summary>
			/// Rebuilds zoneShapes from scratch on every draw, so only zones drawn this time can be
			/// clicked.
			/// </summary>
			private void DrawZones() 
			{
				zoneShapes.Clear();

				foreach(Zone zone in CartridgeData.Instance.Cartridge.Zones) 
				{
					if(!hideZones.Contains(zone)) 
					{
						DrawZoneShape(zone);
					}
				}
			}

			/// <summary>
			/// With no marks the three mark buttons are turned off; this is what disables them
			/// again after BindMarks enables them on an empty list.
			/// </summary>
			private void DrawMarks() 
			{
				if(zoneMarks.Count == 0) 
				{
					btnClearMarks.Enabled = false;
					btnDeleteMark.Enabled = false;
					btnMakeZone.Enabled = false;
					return;
				}

				foreach(ZoneMark zm in zoneMarks) 
				{
					Point pt = Utils.CalcXYFromLatLon(zm.point.Latitude, zm.point.Longitude, nwlon, nwlat, pixelsPerLon, pixelsPerLat);
					// Each mark is a 6 by 6 red dot whose top-left corner sits on the mark's
					// pixel.
					gxOff.FillEllipse(redBrush, pt.X, pt.Y, 6,6);
				}
			}

			/// <summary>
			/// Selected cells get a translucent yellow fill with a blue outline; the rest only a
			/// yellow outline.
			/// </summary>
			private void DrawDeviceGrid() 
			{
				if(!deviceGrid) 
				{
					return;
				}

				foreach(deviceRect dr in deviceRects) 
				{
					if(dr.selected) 
					{
						gxOff.FillRectangle(transYellowBrush, dr.rect);
						gxOff.DrawRectangle(bluePen, dr.rect);
					}
					else 
					{
						gxOff.DrawRectangle(yellowPen, dr.rect);
					}	
				}
			}

			/// <summary>
			/// Covers the current picMap with 240-pixel cells, rounding up by one in each direction
			/// so the edges are covered. Example: 686 by 590 gives 686/240 + 1 = 3 columns and
			/// 590/240 + 1 = 3 rows. Each cell stores the coordinates of its top-left pixel, which
			/// GetUtmFromLatLon later names the saved file after. New cells start unselected.
			/// </summary>
			private void CreateDeviceGrid() 
		{
			deviceRects.Clear();
			int x = picMap.Width / deviceGridWidth + 1;
			int y = picMap.Height / deviceGridHeight + 1;

			int xlast = 0;
			int ylast =0;
			deviceRect dr = new deviceRect();
			for(int i = 0; i < x; i++) 
			{
				dr = new deviceRect();
				dr.rect = new Rectangle(xlast, ylast, deviceGridWidth, deviceGridHeight);
				dr.latlon = Utils.CalculateLatLonFromXY(new Point(xlast, ylast), nwlon, nwlat, pixelsPerLon, pixelsPerLat);
				deviceRects.Add(dr);
				ylast = 0;
				for(int j = 0; j < y; j++) 
				{
					dr = new deviceRect();
					dr.rect = new Rectangle(xlast, ylast, deviceGridWidth, deviceGridHeight);
					dr.latlon = Utils.CalculateLatLonFromXY(new Point(xlast, ylast), nwlon, nwlat, pixelsPerLon, pixelsPerLat);
					deviceRects.Add(dr);
					ylast += deviceGridHeight;
				}
				xlast += deviceGridWidth;
			}
		}

			/// <summary>
			/// Converts each zone point to a pixel in collection order, so the polygon's vertex
			/// order is the order the points were stored.
			/// </summary>
			private Point[] CreatePoints(Zone zone) 
			{
				Point[] points = new Point[zone.ZonePointCollection.Count];
				int i = 0;
				foreach(ZonePoint zp in zone.ZonePointCollection) 
				{
					Point pt = Utils.CalcXYFromLatLon(zp.Latitude, zp.Longitude, nwlon, nwlat, pixelsPerLon, pixelsPerLat);
					points[i] = pt;
					i++;
				}

				return points;
			}

			/// <summary>
			/// Plain average of the vertex pixels. Example: (0,0), (10,0), (10,10), (0,10) gives
			/// (5,5).
			/// </summary>
			private Point GetZoneCenterPt(Point[] pts) 
			{
				double x = 0;
				double y = 0;
				foreach(Point pt in pts) 
				{
					x += pt.X;
					y += pt.Y;
				}
				
				return new Point((int)(x/pts.Length), (int)(y/pts.Length));
			}

			/// <summary>
			/// Average of the zone's vertex latitudes and longitudes, used as the point cboZones
			/// centers the view on.
			/// </summary>
			private Utils.LatLonPoint GetZoneCenterPtLatLon(Zone zone) 
			{
				double lat = 0;
				double lon = 0;
				foreach(ZonePoint zp in zone.ZonePointCollection)
				{
					lat += zp.Latitude;
					lon += zp.Longitude;
				}

				return new Utils.LatLonPoint(){lat = lat/zone.ZonePointCollection.Count, lon = lon/zone.ZonePointCollection.Count};
			}
			
			/// <summary>
			/// Records the zone's pixel polygon for hit testing before drawing it, so even zones
			/// too small to fill can be clicked.
			/// </summary>
			private void DrawZoneShape (Zone zone) 
			{
				Point[] pts = CreatePoints(zone);
				zoneShape zs = new zoneShape();
				zs.zone = zone;
				zs.pts = pts;
				zoneShapes.Add(zs);
				// Only shapes with more than three points are filled red when selected; a
				// three-point zone always fills blue and fewer points show as 5-pixel dots.
				if(pts.Length > 3) 
				{                              
					if(selectedZone != null) 
					{
						if(selectedZone == zone) 
						{
							gxOff.FillPolygon(transRedBrush, pts);
						}
						else 
						{
							gxOff.FillPolygon(transBlueBrush, pts);
						}
					}
					else 
					{
						gxOff.FillPolygon(transBlueBrush, pts);
					}
				}
				else if(pts.Length == 3) 
				{
					System.Drawing.Drawing2D.GraphicsPath p = new System.Drawing.Drawing2D.GraphicsPath();
					p.AddLines(pts);
					gxOff.FillPath(transBlueBrush, p);
				}
				else 
				{
					foreach(Point pt in pts) 
					{
						gxOff.FillEllipse(blueBrush, pt.X, pt.Y,5,5);
					}
				}
				
				Point ctr = GetZoneCenterPt(pts);
				// Shifts the name left by a quarter of its estimated width. Example: textWidth 8
				// and a 10-character name move it 8 * 10 / 4 = 20 pixels left of the center.
				gxOff.DrawString(zone.Name, fontReg, yellowBrush, ctr.X - textWidth * zone.Name.Length / 4, ctr.Y);
			}

			/// <summary>
			/// Clears bmpOff, asks TerraServer which tiles cover the current center at the chosen
			/// scale and theme, and draws them. It then adopts the tile box's corners as the new
			/// view so overlays line up, draws zones, marks, objects and the grid, and shows the
			/// result. A wait cursor shows while it runs and is reset in finally.
			/// </summary>
			private void DrawTerraMap()
			{
				try 
				{
					this.Cursor = Cursors.WaitCursor;
					Application.DoEvents();
					gxOff.Clear(Color.White);

					LonLatPt ptCenter = new LonLatPt();
					LonLatPt ptNw = new LonLatPt();
					LonLatPt ptSe = new LonLatPt();
					TerraServer.Scale scale = TerraServer.Scale.Scale1mm;							 //Scale: [1m|2m|4m|8m|16m|32m|64m]

					int x = picMap.Width / 2;
					int y = picMap.Height / 2;

					// The center pixel is converted with the current corner and scale, so panning
					// the northwest corner moves this center.
					Utils.LatLonPosition pos = Utils.CalculateLatLonFromXY(new Point(x,y), nwlon, nwlat, pixelsPerLon, pixelsPerLat);

					ptCenter.Lon = pos.Longitude;
					ptCenter.Lat = pos.Latitude;
					pos = Utils.CalculateLatLonFromXY(new Point(picMap.Location.X, picMap.Location.Y), nwlon, nwlat, pixelsPerLon, pixelsPerLat);
					ptNw.Lon = pos.Longitude;
					ptNw.Lat = pos.Latitude;
					pos = Utils.CalculateLatLonFromXY(new Point(picMap.Location.X + picMap.Width, picMap.Location.Y + picMap.Height), nwlon, nwlat, pixelsPerLon, pixelsPerLat);
					ptSe.Lon = pos.Longitude;
					ptSe.Lat = pos.Latitude;
					// Only the 1 m to 64 m scale values Init added can be selected here.
					scale = (TerraServer.Scale)cboTerraScale.SelectedItem;

					// Maps the theme list position to the numeric theme passed to TerraServer:
					// Aerial Photograph 1, Topographic Map 2, Urban Area 4.
					int theme = 1;
					switch(cboTheme.SelectedIndex) 
					{
						case 0:
							theme = 1;		//Aerial Photograph
							break;
						case 1:
							theme = 2;		//Topographic Map
							break;
						case 2:
							theme = 4;		// Urban Area imagery
							break;
					}

					AreaBoundingBox box = ts.GetAreaFromPt(ptCenter, theme, scale, picMap.Width, picMap.Height);
					int minX = box.NorthWest.TileMeta.Id.X;
					int maxY = box.NorthWest.TileMeta.Id.Y;
					// Tile X grows eastward and tile Y shrinks southward, so the loops below run X
					// from the northwest column to the northeast one and Y from the northwest row
					// down to the southwest one.
					int dx = box.NorthEast.TileMeta.Id.X - minX;
					int ext_dx = picMap.Width /200 - dx;
					int dy = maxY - box.SouthWest.TileMeta.Id.Y;
					int ext_dy = picMap.Height/200 - dy;

					// Since dx + ext_dx equals Width/200, this is (Width/200) * (Height/200 + 1).
					// Example: 686 by 590 gives 3 * 3 = 9, and Maximum becomes 10. The guard in
					// the loop keeps Value from exceeding Maximum when more tiles come back.
					int max =((dx + ext_dx) * (dy + ext_dy + 1));
					int count = 0;
					
					progTerra.Maximum = (max + 1);

					// When the northeast tile has no data for this theme, the signal-head pattern
					// is shown instead and the corners are left unchanged; finally still resets
					// the cursor.
					if(!box.NorthEast.TileMeta.TileExists) 
					{
						MessageBox.Show("No Data Exists for the chosen Theme, try another theme.", "No Data", MessageBoxButtons.OK, MessageBoxIcon.Stop);
						DrawEmptyMap();
						return;
					}

					for(int tileX = minX; tileX <= box.NorthEast.TileMeta.Id.X; tileX++) 
					{
						for(int tileY = maxY; tileY >= box.SouthWest.TileMeta.Id.Y; tileY--) 
						{
							TerraServer.TileId tid = box.NorthWest.TileMeta.Id;
							tid.X = tileX;
							tid.Y = tileY;
							Image image = getTileFromCache(tid);
							// Tiles are laid edge to edge from the northwest tile and shifted by
							// its offset so the requested area's corner lands on pixel 0,0.
							// Example: 200-pixel tiles and XOffset 50 put the first column at x =
							// -50 and the second at 150.
							gxOff.DrawImage(image,  (tileX - minX) * image.Width - box.NorthWest.Offset.XOffset, (maxY - tileY) * image.Height - box.NorthWest.Offset.YOffset, image.Width, image.Height);
							// The same tile goes into the overlay-free frame that device tiles are
							// saved from.
							gxOffBack.DrawImage(image,  (tileX - minX) * image.Width - box.NorthWest.Offset.XOffset, (maxY - tileY) * image.Height - box.NorthWest.Offset.YOffset, image.Width, image.Height);
							cache.Add(image);
							if(count <= progTerra.Maximum)
								progTerra.Value = count;
							progTerra.Refresh();
							count++;
						}
					}
					// The corners now come from the tile box actually drawn, so SetPixels makes
					// overlays and mouse coordinates match the tiles rather than the requested
					// view.
					nwlat = box.NorthWest.Offset.Point.Lat;
					nwlon = box.NorthWest.Offset.Point.Lon;
					selat = box.SouthEast.Offset.Point.Lat;
					selon = box.SouthEast.Offset.Point.Lon;
					
					SetPixels();

					progTerra.Value = 0;

					// Overlay order sets stacking: zones at the bottom, then marks, objects and
					// the device grid on top.
					DrawZones();
					DrawMarks();
					DrawObjects();
					DrawDeviceGrid();
					SetTerraMap(bmpOff);
				}
				catch(Exception ex) 
				{
					// On any failure the zones and objects are still drawn over whatever part of
					// bmpOff was filled, using the corners and scale from before the call.
					MessageBox.Show("There was an error using TerraServer " + ex.Message, "TerraServer DrawTerraMap Error");
					DrawZones();
					DrawObjects();
					SetTerraMap(bmpOff);
				}
				finally 
				{
					this.Cursor = Cursors.Arrow;
				}
			}

			/// <summary>
			/// Tiles the embedded signal-head bitmap over the whole map, one extra row and column
			/// so the edges are covered, and shows it directly.
			/// </summary>
			private void DrawEmptyMap() 
			{
				int xvalues = picMap.Width / bmpSignalHead.Width + 1;
				int yvalues = picMap.Height / bmpSignalHead.Height + 1;

				int x = 0;
				int y = 0;
				gxOff.Clear(Color.White);
				for(int i = 0; i < yvalues; i++) 
				{
					for(int j = 0; j < xvalues; j++) 
					{
						gxOff.DrawImage(bmpSignalHead, x,y, bmpSignalHead.Width, bmpSignalHead.Height);
						x += bmpSignalHead.Width;
					}
					x = 0;
					y += bmpSignalHead.Height;
				}
				picMap.Image = bmpOff;
				picMap.Refresh();
			}

		#region Caching and TileService Underlying Functions
		/// <summary>
		/// Tile key to WeakReference of the tile image; entries whose image was collected are
		/// dropped on lookup.
		/// </summary>
		private static Hashtable weakImageHash = new Hashtable();
		private static LRUCache cache = new LRUCache(40);
		private static IsolatedStorageFile isolatedStoreFile = null;
		private static IsolatedStorageFileStream cacheStream = null;

		/// <summary>
		/// Looks a tile up in the weak table, then the isolated-storage file, and only then
		/// downloads it; a download is added to the weak table and written as JPEG to the cache
		/// file. Example key: theme 1, scene 13, X 512, Y 4096 gives "T1-S" plus the scale as an
		/// integer plus "-Z13-X512-Y4096".
		/// </summary>
		protected static Image getTileFromCache(TerraServer.TileId tid) 
		{
			string key = "T" + tid.Theme + "-S" + (int) tid.Scale + "-Z" + tid.Scene + "-X" + tid.X + "-Y" + tid.Y;
			Image image = null;
			if ((image = getTileFromHashtable(key)) == null) 
			{
				image = getImageFromTerraServer(tid);
				if(image != null) 
				{
					try 
					{
						saveKey( key, image);
					}
					catch(ArgumentException e) 
					{
						MessageBox.Show(e.ToString(), "TerraService Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					}
					
					string keyFile = Path.Combine("ZonesAuthor", "cache", key + ".jpg");
					try 
					{
						// OpenOrCreate reuses a file of the same key name, so a freshly downloaded
						// tile overwrites its cached copy.
						cacheStream = new IsolatedStorageFileStream(keyFile, FileMode.OpenOrCreate, isolatedStoreFile);
						image.Save(cacheStream, ImageFormat.Jpeg);
						cacheStream.Close();
						
					}
					catch (IOException ex)
					{
						MessageBox.Show(keyFile + " not saved\n" + ex.ToString(), "TerraService Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					}

				}
			}
			return image;
		}

		private static Image getImageFromTerraServer(TerraServer.TileId tid) 
		{
			Image image = Image.FromStream(new MemoryStream(ts.GetTile(tid)));
			return image;
		}

		/// <summary>
		/// Adding a key already present throws in Hashtable.Add; the empty catch leaves the
		/// existing entry in place.
		/// </summary>
		protected static void saveKey ( string key, Image image )
			{
				WeakReference weakImage = new WeakReference (image);
				try 
				{
					weakImageHash.Add( key, weakImage );
				}
				catch 
				{}
			}

		/// <summary>
		/// A live weak entry is returned directly; a collected one is removed, and a missing or
		/// collected one falls through to the disk cache.
		/// </summary>
		protected static Image getTileFromHashtable(string key) 
		{
			WeakReference weakImage = (WeakReference) weakImageHash[key];
			if (weakImage != null) 
			{
				Image image = (Image) weakImage.Target;
				if ( image != null ) 
				{
					return image;
				} 
				{
					weakImageHash.Remove( key );
				}
			}
			return getImageFromFile(key);
		}

		/// <summary>
		/// Returns null when the cache file can't be opened, which makes getTileFromCache download
		/// the tile.
		/// </summary>
		private static Image getImageFromFile(string key) 
		{
			if (weakImageHash.ContainsKey((object)key))
			{
				weakImageHash.Remove((object)key);
			}

			string keyFile = Path.Combine("ZonesAuthor", "cache", key + ".jpg");
			try 
			{
				cacheStream = new IsolatedStorageFileStream(keyFile, FileMode.Open, isolatedStoreFile);
			}
			catch (IOException) 
			{
				return null;
			}

			Image image = null;
			if (cacheStream != null) 
			{
				try 
				{
					// Image.FromStream needs its stream kept open for the image's lifetime, so it
					// is copied into a new Bitmap before the stream is closed.
					image = new Bitmap(Image.FromStream(cacheStream));
					saveKey(key, image);
					cacheStream.Close();
				}
				catch (IOException e) 
				{
					MessageBox.Show("getImageFromFile: " + e.ToString());
					return null;
				}
			}
			return image;
		}

		/// <summary>
		/// Collects garbage so weak entries lose their images, empties the weak table and deletes
		/// every cached tile file. "Cache cleared." is shown from finally, even after an error
		/// message.
		/// </summary>
		protected void clearCache() 
		{
			try 
			{
				System.GC.Collect();
				weakImageHash.Clear();
				string []cachedFiles = isolatedStoreFile.GetFileNames(@"ZonesAuthor/cache/*.*");
				foreach(string s in cachedFiles) 
				{
					isolatedStoreFile.DeleteFile(@"ZonesAuthor/cache/" + s);
				}
			}
			catch (IOException e ) 
			{
				MessageBox.Show(this, e.ToString(), "TerraService Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
			finally 
			{
				MessageBox.Show("Cache cleared.");
			}
		}
		#endregion

		#region Miscellaneous
		/// <summary>
		/// Aborts the fetch thread and waits until it is no longer alive before clearing the field,
		/// so a later start sees null.
		/// </summary>
		protected void stopTileFetchThread()
		{
			if (tileFetchThread != null)
			{
				tileFetchThread.Abort();
				tileFetchThread.Join();
				while (tileFetchThread.IsAlive)
				{
					tileFetchThread.Join(100);				
				}
				tileFetchThread = null;
			}
		}
		#endregion
		private void btnDisplay_Click(object sender, System.EventArgs e)
		{
			Draw();
		}

		/// <summary>
		/// Pans by moving only the northwest corner 500 along the bearing of the pressed button (0
		/// up, 180 down, 90 right, 270 left). The pixel scale stays, so DrawTerraMap's center moves
		/// by the same distance. The button is recognized by its Name, so renaming a button stops
		/// it panning.
		/// </summary>
		private void mapBtn_Click(object sender, System.EventArgs e)
		{
			double dist = 500;
			Utils.OffsetPoint off = new Utils.OffsetPoint();
			switch(((Button)sender).Name.ToLower()) 
			{
				case "btnup":
					Utils.CalculateOffset(dist, 0, nwlon, nwlat, ref off);
					nwlat = off.lat;
					break;
				case "btndown":
					Utils.CalculateOffset(dist, 180, nwlon, nwlat, ref off);
					nwlat = off.lat;
					break;
				case "btnright":
					Utils.CalculateOffset(dist, 90, nwlon, nwlat, ref off);
					nwlon = off.lon;
					break;
				case "btnleft":
					Utils.CalculateOffset(dist, 270, nwlon, nwlat, ref off);
					nwlon = off.lon;
					break;
			}
			Draw();
		}

		/// <summary>
		/// Normal mode hit-tests zones: a left click toggles selection of the first zone containing
		/// the point, and a right click records a zone to hide. Device grid mode selects cells, and
		/// takes precedence over mark mode when both are on; mark mode adds a mark.
		/// </summary>
		private void picMap_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Point pt = new Point(e.X, e.Y);
			mousePoint = pt;
			hideZone = null;
			if(!markMode && !deviceGrid) 
			{
				foreach(zoneShape zs  in zoneShapes) 
				{
					if(Utils.Contains(pt, zs.pts)) 
					{
						if(e.Button == MouseButtons.Left) 
						{
							if(selectedZone == zs.zone) 
							{
								selectedZone = null;
								lvItems.Items.Clear();
								lvCharacters.Items.Clear();
								lblZoneName.Text = "";
								txtZoneInfo.Text = "";
								Draw();
								break;
							}
							else 
							{
								selectedZone = zs.zone;
								Draw();
								ShowZoneInfo(zs);
							}
							break;
						}
						else 
						{
							// The loop goes on after a right-click hit, so where zones overlap the
							// last one containing the point becomes hideZone.
							hideZone = zs.zone;
						}
					}
				}
			}
			else 
			{
				if(deviceGrid) 
				{
					for(int i = 0; i < deviceRects.Count; i++) 
					{
						deviceRect dr = (deviceRect)deviceRects[i];
						// A 1 by 1 rectangle at the click tests which cells contain the point;
						// cells are only selected here, and rebuilding the grid clears them.
						if((new System.Drawing.Rectangle(pt.X, pt.Y, 1,1)).IntersectsWith(dr.rect)) 
						{
							dr.selected = true;
							// deviceRect is a struct, so the modified copy replaces the stored one
							// at the same index to keep the order.
							deviceRects.RemoveAt(i);
							deviceRects.Insert(i, dr);
						}
					}
					Draw();
				}
				else 
				{
					MarkPoint();
				}
			}
		}

		/// <summary>
		/// Fills the info panel for one zone: name, description and its inventory, split into items
		/// and characters. Each gets its icon's index in the matching image list, or -1 with no
		/// icon when the image can't be loaded.
		/// </summary>
		private void ShowZoneInfo(zoneShape zs) 
		{
			lvCharacters.Items.Clear();
			lvItems.Items.Clear();
			imgListCharacters.Images.Clear();
			imgListItems.Images.Clear();
			Application.DoEvents();
			lblZoneName.Text = zs.zone.Name;
			txtZoneInfo.Text = zs.zone.Description;
			Image image = null;
			ListViewItem lvi = new ListViewItem();

			foreach(Guid id in zs.zone.Inventory) 
			{
				ZObject obj = CartridgeData.Instance.Cartridge.LookupZObject(id);
				if(obj is Item) 
				{
					Item item = CartridgeData.Instance.Cartridge.Items[obj.Id];
					ZMediaObject zm = ZObject.GetDefaultMediaObject(CartridgeData.Instance.Cartridge, item);
					image = null;
					try 
					{
						image = new Bitmap(zm.Filename);
					}
					catch 
					{}
					if(image != null) 
					{
						imgListItems.Images.Add(image);
						// The image just added is the last in the list, so its index is Count - 1.
						lvi = new ListViewItem(item.Name, imgListItems.Images.Count-1);
					}
					else 
					{
						lvi = new ListViewItem(item.Name, -1);
					}
					lvItems.Items.Add(lvi);
				}
				else if(obj is Character) 
				{
					Character character = CartridgeData.Instance.Cartridge.Characters[obj.Id];
					ZMediaObject zm = ZObject.GetDefaultMediaObject(CartridgeData.Instance.Cartridge, character);
					image = null;
					try 
					{
						image = new Bitmap(zm.Filename);
					}
					catch 
					{}
					if(image != null) 
					{
						imgListCharacters.Images.Add(image);
						lvi = new ListViewItem(character.Name, imgListCharacters.Images.Count-1);
					}
					else 
					{
						lvi = new ListViewItem(character.Name, -1);
					}

					lvCharacters.Items.Add(lvi);
				}
			}

			lvItems.Refresh();
			lvCharacters.Refresh();
		}
		private void btnClear_Click(object sender, System.EventArgs e)
		{
			clearCache();
		}

		private void cboZones_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(loading) 
			{
				return;
			}

			if(cboZones.SelectedItem is Zone) 
			{
				Utils.OffsetPoint off = new Utils.OffsetPoint();
				Zone zone = (Zone)cboZones.SelectedItem;

				Utils.LatLonPoint pt  = GetZoneCenterPtLatLon(zone);
				
				Utils.CalculateOffset(1000, 315, pt.lon, pt.lat, ref off);
				nwlat = off.lat;
				nwlon = off.lon;
				Utils.CalculateOffset(1000, 135, pt.lon, pt.lat, ref off);
				selat = off.lat;
				selon = off.lon;
				SetPixels();
				Draw();
			}
		}

		/// <summary>
		/// Shows the coordinates under the cursor in the format chosen in the registry. Example for
		/// "dec": 47.1234567 shows as 47.12346. A format other than the three cases leaves the
		/// label unchanged.
		/// </summary>
		private void picMap_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Utils.LatLonPosition llp = Utils.CalculateLatLonFromXY(new Point(e.X, e.Y), nwlon, nwlat, pixelsPerLon, pixelsPerLat);
			switch(coord) 
			{
				case "dec":
					lblLocationData.Text = llp.Latitude.ToString("#0.#####") + "\r\n" + llp.Longitude.ToString("##0.#####");
					break;
				case "dmm":
					Utils.LatLonDmm llDmm = Utils.GetLatLonDmm(llp.Latitude, llp.Longitude);
					lblLocationData.Text = llDmm.GetLatitude() + "\r\n";
					lblLocationData.Text += llDmm.GetLongitude();
					break;
				case "solrifen":
					Utils.LatLonSolrifen llSolrifen = Utils.GetLatLonSolrifen(llp.Latitude, llp.Longitude);
					lblLocationData.Text = llSolrifen.GetLatitude() + "\r\n";
					lblLocationData.Text += llSolrifen.GetLongitude();
					break;
			}
		}

		/// <summary>
		/// Mono opens the menu before the right button's release reaches picMap_MouseUp, so the
		/// point and zone that Hide and Center act on are taken here, where the menu opens.
		/// </summary>
		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			Point pt = picMap.PointToClient(Control.MousePosition);
			if(markMode || deviceGrid)
				mousePoint = pt;
			else
				picMap_MouseUp(picMap, new MouseEventArgs(MouseButtons.Right, 1, pt.X, pt.Y, 0));
		}

		/// <summary>
		/// hideZone is set where the menu opens and is null when the click was not on a zone.
		/// </summary>
		private void menuHideZone_Click(object sender, System.EventArgs e)
		{
			hideZones.Add(hideZone);
			Draw();
		}

		/// <summary>
		/// Rounds the clicked position to at most five decimals by formatting and reparsing in the
		/// current culture. Example: 47.1234567 becomes 47.12346.
		/// </summary>
		private void MarkPoint() 
		{
			Utils.LatLonPosition pos = Utils.CalculateLatLonFromXY(mousePoint, nwlon, nwlat, pixelsPerLon, pixelsPerLat);
			pos.Latitude = System.Convert.ToDouble(pos.Latitude.ToString("##.#####"));
			pos.Longitude = System.Convert.ToDouble(pos.Longitude.ToString("###.#####"));
			ZoneMark point = new ZoneMark();
			point.point = pos;
			zoneMarks.Add(point);
			BindMarks();
		}

		private void btnShowHidden_Click(object sender, System.EventArgs e)
		{
			hideZones.Clear();
			hideZone = null;
			Draw();
		}

		/// <summary>
		/// Relists every mark and enables Clear and Make Zone; the Draw at the end runs DrawMarks,
		/// which disables them again when the list is empty.
		/// </summary>
		private void BindMarks() 
		{
			lstMarks.Items.Clear();
			foreach(ZoneMark zm in zoneMarks) 
			{
				lstMarks.Items.Add(zm);
			}

			btnClearMarks.Enabled = true;
			btnMakeZone.Enabled = true;		
			Draw();
		}

		private void btnClearMarks_Click(object sender, System.EventArgs e)
		{
			if(MessageBox.Show("Clear all of the marked points?", "Clear Marks", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes) 
			{
				zoneMarks.Clear();
				lstMarks.Items.Clear();
				BindMarks();
			}
		}

		/// <summary>
		/// ArrayList.Remove compares the struct by value, so it removes the first mark at the same
		/// position as the selected entry.
		/// </summary>
		private void btnDeleteMark_Click(object sender, System.EventArgs e)
		{
			try 
			{
				if(lstMarks.SelectedIndices.Count > 0) 
				{
					ZoneMark z = (ZoneMark)lstMarks.SelectedItem;
					zoneMarks.Remove(z);
					BindMarks();
				}
			}
			catch(Exception ex ) 
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void btnMakeZone_Click(object sender, System.EventArgs e)
		{
			if(MessageBox.Show("Make a Zone from the Points List?", "Make Zone", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes) 
			{
				MakeZone();
			}
		}

		/// <summary>
		/// Asks for a name and builds a radial two-dimensional zone whose points are the marks in
		/// order and whose original point is the first mark. Distance and proximity ranges and
		/// their units come from the "Zones" registry values, with 0 and the default unit when
		/// absent. The zone is added to the cartridge and the marks are cleared. Cancelling the
		/// name dialog changes nothing.
		/// </summary>
		private void MakeZone() 
		{
			frmGetNameDialog frm = new frmGetNameDialog("Name your new zone.");		
			if(frm.ShowDialog(this) != DialogResult.OK) 
			{
				return;
			}
			
			this.Cursor = Cursors.WaitCursor;
			RegValue[] values = ZIReg.GetRegValues("General");
			foreach(RegValue rg in values) 
			{
				if(rg.name == "ZoneDistanceToCorner")
				{
					double.Parse(rg.data);    
				}
				if(rg.name == "ZoneProximity") 
				{
					decimal.Parse(rg.data);
				}
				if(rg.name == "DefaultUOM") 
				{
					string au = rg.data;
					au.StartsWith("Standard");
					au.StartsWith("Nautical");
					au.StartsWith("Metric");
				}
			}

			double distanceRange = 0;
			double proximityRange = 0;
			DistanceUom distanceUom = new DistanceUom();
			DistanceUom proximityRangeUom = new DistanceUom();

			values = ZIReg.GetRegValues("Zones");

			foreach(RegValue rg in values) 
			{
				switch(rg.name) 
				{
					case("DistanceRange"):
					{
						distanceRange = double.Parse(rg.data);
						break;
					}
					case("DistanceRangeUom"):
					{
						// The unit name is matched without regard to case.
						distanceUom = (DistanceUom)Enum.Parse(typeof(DistanceUom), rg.data, true);
						break;
					}
					case("ProximityRange"):
					{
						proximityRange = double.Parse(rg.data);
						break;
					}
					case("ProximityRangeUom"):
					{
						proximityRangeUom = (DistanceUom)Enum.Parse(typeof(DistanceUom), rg.data, true);
						break;
					}
				}
			}

			string zonesName = null;
			
			zonesName = frm.NameVar;
			
			// zoneMarks[0] needs at least one mark; Make Zone is only enabled while marks exist,
			// and Ok asks for three.
			Zone zone = new Zone(zonesName, "<Auto Created>", new ZoneShape(ZoneTypes.Radial, DimensionTypes.TwoD));
			zone.OriginalPoint = new ZonePoint(((ZoneMark)zoneMarks[0]).point.Latitude, ((ZoneMark)zoneMarks[0]).point.Longitude, 0);
			
			PositionCollection posColl = new PositionCollection();
						
			foreach(ZoneMark pt in zoneMarks) 
			{
				zone.ZonePointCollection.Add(new ZonePoint(pt.point.Latitude, pt.point.Longitude,0));
				posColl.Add(new Position(pt.point.Latitude.ToString(), pt.point.Longitude.ToString()));
			}
			
			zone.DistanceRangeUom = distanceUom;
			zone.OnProximityRangeUom = proximityRangeUom;
			zone.DistanceRange = distanceRange;
			zone.OnProximityRange = proximityRange;
			CartridgeData.Instance.Cartridge.Zones.Add(zone);
			zoneMarks.Clear();
			// DataSource is cleared first because ListBox refuses Items.Clear while a data source
			// is bound.
			lstMarks.DataSource = null;
			lstMarks.Items.Clear();
			this.Cursor = Cursors.Arrow;
			MessageBox.Show("Your new Zone[" + zonesName + "] has been created.", "New Zone Created");
			Draw();
		}

		/// <summary>
		/// Recenters on the point where the context menu opened, with corners 1000 along the 315
		/// and 135 bearings from it.
		/// </summary>
		private void menuCenter_Click(object sender, System.EventArgs e)
		{
			Utils.LatLonPosition llpos = Utils.CalculateLatLonFromXY(mousePoint, nwlon, nwlat, pixelsPerLon, pixelsPerLat);

			Utils.OffsetPoint off = new Utils.OffsetPoint();
			Utils.CalculateOffset(1000, 315, llpos.Longitude, llpos.Latitude, ref off);
			nwlat = off.lat;
			nwlon = off.lon;
			Utils.CalculateOffset(1000, 135, llpos.Longitude, llpos.Latitude, ref off);
			selat = off.lat;
			selon = off.lon;
			SetPixels();
			Draw();
		}

		/// <summary>
		/// The flat button style and the red "Marking" label show that clicks on the map now add
		/// marks.
		/// </summary>
		private void btnMarkMode_Click(object sender, System.EventArgs e)
		{
			markMode = !markMode;
			if(markMode) 
			{
				btnMarkMode.FlatStyle = FlatStyle.Flat;
				picMap.Cursor = Cursors.UpArrow;
				lblMarking.Show();
			}
			else 
			{
				btnMarkMode.FlatStyle = FlatStyle.Standard;
				picMap.Cursor = Cursors.Arrow;
				lblMarking.Hide();
			}
		}

		/// <summary>
		/// Saves each selected grid cell as a 240 by 240 JPEG cropped from the tile-only frame, so
		/// zones and marks are not in the file. The name is "tile~" plus the scale as an integer,
		/// then the UTM position of the cell's top-left corner, then "~.jpg". Nothing happens when
		/// the grid is empty or the folder dialog is cancelled.
		/// </summary>
		private void btnSavePicture_Click(object sender, System.EventArgs e)
		{
			if(deviceRects.Count == 0) 
			{
				return;
			}
			if (folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
			{
				int i = 0;
				string path = folderBrowserDialog1.SelectedPath;
				foreach(deviceRect dr in deviceRects) 
				{
					if(dr.selected) 
					{
						Bitmap bmp = new Bitmap(240,240);
						Graphics g = Graphics.FromImage(bmp);
						g.DrawImage(bmpOffBack, new Rectangle(0,0,240,240), dr.rect.X, dr.rect.Y, 240, 240, GraphicsUnit.Pixel);
						string utmSuffix = GetUtmFromLatLon(dr);
						string scaleSuffix = System.Convert.ToString((int)(TerraServer.Scale)cboTerraScale.SelectedItem);
						string filename = Path.Combine(path, "tile~" + scaleSuffix + "~" + utmSuffix + "~.jpg");
						bmp.Save(filename, ImageFormat.Jpeg);
						i++;
					}
				}
				MessageBox.Show("Map Tiles saved to: " + path, "Save Map");
			}
		}

		/// <summary>
		/// Converts the cell's top-left coordinates to a UTM position on the WGS-84 ellipsoid and
		/// returns its text form.
		/// </summary>
		private string GetUtmFromLatLon(deviceRect dr) 
		{
			Position pos = new Position(dr.latlon.Latitude.ToString(), dr.latlon.Longitude.ToString());
			UtmPosition utm = pos.ToUtmPosition(EllipsoidType.WGS_84);
			return utm.ToString();
		}

		/// <summary>
		/// Turning the grid on rebuilds it for the current map size, clearing any selection, and
		/// enables saving; turning it off keeps the cells but hides them and disables saving.
		/// </summary>
		private void chkDeviceGrid_CheckedChanged(object sender, System.EventArgs e)
		{
			deviceGrid = chkDeviceGrid.Checked;
			if(deviceGrid) 
			{
				CreateDeviceGrid();
				btnSavePicture.Enabled = true;
			}
			else 
			{
				btnSavePicture.Enabled = false;
			}
			Draw();
		}

		private void btnHideAll_Click(object sender, System.EventArgs e)
		{
			// Clearing first keeps zones already hidden from being added a second time.
			hideZones.Clear();
			hideZone = null;
			foreach(Zone z in CartridgeData.Instance.Cartridge.Zones) 
			{
				hideZones.Add(z);
			}
			Draw();
		}

		/// <summary>
		/// Ok closes the map only when it ends by setting OK. The form stays open when fewer than
		/// three marks exist, or while a zone is being made.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if(bQuickZoneMode) 
			{
				if(zoneMarks.Count < 3) 
				{
					MessageBox.Show("At least three points are required to create a zone.", "Zone Points", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					this.DialogResult = DialogResult.None;
					return;
				}
				// Marks are copied in marking order for the caller; the form then closes with OK
				// below.
				foreach(ZoneMark zm in zoneMarks) {
					Utils.LatLonPoint llp = new Utils.LatLonPoint();
					llp.lat = zm.point.Latitude;
					llp.lon = zm.point.Longitude;
					quickZonePoints.Add(llp);
				}
			}
			else 
			{
				if(lstMarks.Items.Count > 0) 
				{
					if(lstMarks.Items.Count < 3) 
					{
						MessageBox.Show("At least three points are required to create a zone.", "Zone Points", MessageBoxButtons.OK, MessageBoxIcon.Stop);
						this.DialogResult = DialogResult.None;
						return;
					}
					// Answering Yes keeps the form open and runs the Make Zone confirmation;
					// answering No closes it and discards the marks.
					if(MessageBox.Show("You have marks that haven't been created as a zone. Do you want to create a zone before closing?", "Unfinished Zone Marks", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes) 
					{
						this.DialogResult = DialogResult.None;
						btnMakeZone_Click(this, System.EventArgs.Empty);
						return;
					}
				}
			}
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// The first listed scale is not allowed with the Topographic Map theme (index 1): the
		/// scale moves to the second entry, which raises this event again and draws once from
		/// there. Example: theme 1 and scale 0 become scale 1, then one Draw.
		/// </summary>
		private void cboTerraScale_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(cboTerraScale.SelectedIndex == -1) 
			{
				return;
			}
			
			chkDeviceGrid.Enabled = true;
			btnMarkMode.Enabled = true;
			btnHideAll.Enabled = true;
			btnShowHidden.Enabled = true;
			
			if(((cboTerraScale.SelectedIndex == 0) & (cboTheme.SelectedIndex == 1))) 
			{
				cboTerraScale.SelectedIndex = 1;
			}
			else 
			{
				Draw();
			}
		}

		private void lstMarks_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try 
			{
				if(lstMarks.SelectedIndices.Count > 0) 
				{
					btnDeleteMark.Enabled = true;
				}
				else 
				{
					btnDeleteMark.Enabled = false;
				}
			}
			catch(Exception ex ) 
			{
				MessageBox.Show(ex.Message);
			}
			
		}

		/// <summary>
		/// Applies the same rule as the scale handler: picking Topographic Map at the first scale
		/// moves the scale to the second one, whose handler then draws, so Draw runs only once.
		/// </summary>
		private void cboTheme_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(cboTerraScale.SelectedIndex == -1) 
			{
				return;
			}
			if(cboTheme.SelectedIndex == 1 && cboTerraScale.SelectedIndex == 0) 
			{
				cboTerraScale.SelectedIndex = 1;
			}
			else 
			{
				Draw();
			}
		}

		/// <summary>
		/// Zones checked in the dialog are appended to hideZones, and the map is redrawn even when
		/// the dialog is cancelled.
		/// </summary>
		private void btnHideZone_Click(object sender, System.EventArgs e)
		{
			frmHideShowZone hideForm = new frmHideShowZone(true, hideZones);
			if(hideForm.ShowDialog(this) == DialogResult.OK) 
			{
				foreach(Zone z in hideForm.CheckedZones) 
				{
					hideZones.Add(z);
				}
			}

			Draw();
		}

		/// <summary>
		/// Zones checked in the dialog become visible again; the redraw happens only when at least
		/// one was checked.
		/// </summary>
		private void btnShow_Click(object sender, System.EventArgs e)
		{
			frmHideShowZone showForm = new frmHideShowZone(false, hideZones);
			if(showForm.ShowDialog(this) == DialogResult.OK) 
			{
				foreach(Zone z in showForm.CheckedZones) 
				{
					hideZones.Remove(z);
				}

				if(showForm.CheckedZones.Count > 0) 
				{
					Draw();
				}
			}
		}
		#region UnusedEvents
		private void frmMap_Load(object sender, System.EventArgs e)
		{
		}

		private void frmMap_Activated(object sender, System.EventArgs e)
		{
		}
#endregion

		/// <summary>
		/// The timer fires once and disables itself first, so Init runs a single time after the
		/// form is visible. In quick zone mode the scale is put at the first entry and marking is
		/// switched on so clicks add points immediately.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			timer1.Enabled = false;
			Cursor.Current = Cursors.WaitCursor;
			Application.DoEvents();
			Init();
			if(bQuickZoneMode) 
			{
				cboTerraScale.SelectedIndex = 0;
				btnMarkMode_Click(null, EventArgs.Empty);
			}
			Cursor.Current = Cursors.Default;
			Application.DoEvents();
		}

	}
}
