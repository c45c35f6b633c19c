/*
 * Runs a desktop emulator that plays a cartridge through ZonesEngineDll. The constructor
 * initializes the engine, Load registers twelve engine callbacks, and FormClosed deregisters them
 * and finalizes the engine. Map position changes are passed to ProcessLocation, and a 500 ms timer
 * calls ProcessTime while a cartridge is open. Engine callbacks for zones, inventory, attributes,
 * message boxes and input refresh the list views, the map zones and a set of phone-style panels
 * drawn over a screen image. Player choices from those panels, the Messages tab menus and modal
 * dialogs go back to the engine as commands, and most events are added to a numbered log that can
 * be replayed or exported.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Resources;
using Jalletra;
using Jalletra.Wherigo.ZonesEngine;
using System.Collections;
using System.Xml;
using System.Net;
using System.Threading;
using System.Linq;
using Player;


namespace ZonesAuthor.emulator
{
    /// <summary>
    /// Form state is shared between UI handlers and engine callbacks: _bCartOpen, _restore and
    /// EngineTimer track the running cartridge, and the phone panels are switched by hiding one and
    /// showing another.
    /// </summary>
    public class frmEmulator : Form
    {
        private System.ComponentModel.IContainer components = null;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem miGotoHere;
        private ToolStripMenuItem miZoomIn;
        private ToolStripMenuItem miZoomOut;
        private GoogleMaps googleMaps1;
        private PictureBox pbScreen;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private ListView lvMessages;
        private ColumnHeader columnHeader1;
        private ListView lvYouSee;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader8;
        private ColumnHeader columnHeader9;
        private TabControl tabControl2;
        private TabPage tabPage3;
        private ListView lvInventory;
        private ColumnHeader columnHeader2;
        private TabPage tabPage4;
        private ListView lvTasks;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        /// <summary>
        /// Cartridge name from the loaded header; used in the close prompt, the sync file
        /// description and the export heading.
        /// </summary>
        private string cartName;
        /// <summary>
        /// File dialog used by LoadCart, filtered to .gwc files.
        /// </summary>
        private OpenFileDialog _openFileDlg;
        /// <summary>
        /// True while the engine has a cartridge file open or a restore succeeded. It gates
        /// ProcessTime on each timer tick and ProcessLocation on each map position, and it decides
        /// whether a cartridge must be closed before another is opened.
        /// </summary>
        private bool _bCartOpen;
        /// <summary>
        /// Set false in the constructor; when true, each received map position is written as a
        /// "lat, lon" line to _swPointsFile.
        /// </summary>
        private bool _bRecording;
        private StreamWriter _swPointsFile;
        /// <summary>
        /// Last map position; googleMaps1_PositionReceived overwrites its latitude and longitude in
        /// place before passing them to the engine.
        /// </summary>
        private Coordinate _curPosition;
        private ContextMenuStrip contextMenuStrip2;
        private ToolStripMenuItem viewDetailsToolStripMenuItem;
        /// <summary>
        /// Tag of the selected row in lvYouSee, lvInventory and lvTasks, or -1 once the selection
        /// is cleared; read by the View Details and Actions menu items.
        /// </summary>
        private short selectedYouSeeId;
        private short selectedInventoryId;
        private short selectedTaskId;
        /// <summary>
        /// Copy of the EngineMessage behind the selected lvMessages row. IsSelectedEm says whether
        /// it is current, and contextMenuStrip2_Opening reads its message-box labels.
        /// </summary>
        private EngineMessage selectedEm;
        private bool IsSelectedEm;
        /// <summary>
        /// Hit rectangles for the up, down and enter buttons, in pbScreen client pixels; set in the
        /// constructor and tested by pbScreen_MouseUp against a 1x1 click rectangle.
        /// </summary>
        private Rectangle UpButton;
        private Rectangle DnButton;
        private Rectangle EnButton;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader10;
        private ToolStripMenuItem actionsToolStripMenuItem;
        /// <summary>
        /// Floating message box for engine message boxes that arrive while the Emulator tab is not
        /// selected. It is created hidden in the constructor and recreated in frmEmulator_DoMsgBox
        /// if it is null.
        /// </summary>
        private frmMessageBox frmMsgBox;
        private controls.uCartridgeDetails uCartridgeDetails1;
        private controls.uWigGame uWigGame1;
        private controls.uObjectList uObjectList1;
        private controls.uGetInput uGetInput1;
        private controls.uNavigation uNavigation1;
        private controls.uObjectDetails uObjectDetails1;
        private Player.Controls.uCartridgeList uCartridgeList1;
        private ToolStripMenuItem exportMesssagesToolStripMenuItem;
        private ColumnHeader columnHeader11;
        private ToolStripMenuItem menuSendCallbackResult;
        private ToolStripMenuItem callbackButton1;
        private ToolStripMenuItem callbackButton2;
        private ToolStripMenuItem callbackCancel;
        /// <summary>
        /// You See entries: visible zones first, then visible objects, with duplicates by idx
        /// skipped through IsYouSeeContains. Rebuilt by ReloadYouSeeList and OnZoneStateChanged,
        /// and sorted for display by BindYouSeeList.
        /// </summary>
        private ArrayList arrYouSeeList;
        /// <summary>
        /// Tasks from the last GetTasks call; lvTasks_ColumnClick sorts it in place and BindTasks
        /// redraws lvTasks from it. It is null until GetTasks first runs.
        /// </summary>
        private List<WigUtils.ZTask> arrTasks;
        /// <summary>
        /// Log of EngineMessage values; each new entry gets id = Count + 1, so ids are 1-based and
        /// follow the order of insertion.
        /// </summary>
        private ArrayList messages;
        /// <summary>
        /// Base query address for address lookups; GetLatLonFromAddress appends street, city, state
        /// and zip parameters to it.
        /// </summary>
        const string url = "http://api.local.yahoo.com/MapsService/V1/geocode?appid=YOUR_APP_ID";
        /// <summary>
        /// Set by RestoreCart after a saved game is loaded, so LoadCartridge and the play button
        /// log "restored" and skip the Start command. It is reset to false before each check for a
        /// save file.
        /// </summary>
        private bool _restore;
        /// <summary>
        /// Re-entrancy flag for googleMaps1_PositionReceived: a position that arrives while the
        /// previous one is still being handed to the engine is dropped.
        /// </summary>
        bool _bProcessingLocation;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem menuToolStripMenuItem;
        private ToolStripMenuItem menuSyncCartridge;
        private ToolStripMenuItem menuLoadCart;
        private ToolStripSeparator toolStripMenuItem1;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private CheckBox cbShowZones;
        private Button btnLoadCart;
        private controls.uMessageBox uMessageBox1;
        private controls.uCommands uCommands1;
        /// <summary>
        /// Created in the constructor with a 500 ms interval; enabled when play starts and disabled
        /// before a cartridge is closed or the form closes.
        /// </summary>
        private System.Windows.Forms.Timer EngineTimer;
        private TabPage tabPage5;
        private Button btnExecuteLua;
        private Label label3;
        TextBox txtLuaCommands;
        private Label label2;
        private Button btnClear;
        TextBox txtResults;
        /// <summary>
        /// Direction for the next click on the Task column header; it starts ascending and flips on
        /// each click.
        /// </summary>
        private bool nameAsc = true;
        private Panel panel2;
        private SplitContainer splitContainer2;
        private Button btnComment;
        private Button btnUnComment;

        /// <summary>
        /// Raised through Invoke by ShowMessageBox and handled by frmEmulator_DoMsgBox, so the box
        /// is built on the form's thread.
        /// </summary>
        private event MessageBoxHandler DoMsgBox;
        /// <summary>
        /// Raised with a null sender and null args after the engine is finalized in
        /// frmEmulator_FormClosed.
        /// </summary>
        public event EventHandler EmulateClosed;

        /// <summary>
        /// Engine message-box request holding the media index, both button labels and the text. It
        /// is kept in EngineMessage.m so that a logged box can be shown again.
        /// </summary>
        public struct MessageBox
        {
            public short mediaIdx;
            public string button1;
            public string button2;
            public string msg;
        }

        /// <summary>
        /// Disposes designer components only when called through Dispose(); the engine is finalized
        /// separately in frmEmulator_FormClosed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout, a split container with googleMaps1 on the left and three tabs on the
        /// right. The Emulator tab stacks the hidden phone panels over the pbScreen image. The
        /// Messages tab holds the message, You See, Inventory and Tasks lists, which share
        /// contextMenuStrip2. The Lua Debug tab holds the statement and result boxes, and
        /// btnExecuteLua starts disabled. cbShowZones is wired to its Click event.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEmulator));
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.miGotoHere = new ToolStripMenuItem();
            this.miZoomIn = new ToolStripMenuItem();
            this.miZoomOut = new ToolStripMenuItem();
            this.contextMenuStrip2 = new ContextMenuStrip(this.components);
            this.viewDetailsToolStripMenuItem = new ToolStripMenuItem();
            this.actionsToolStripMenuItem = new ToolStripMenuItem();
            this.menuSendCallbackResult = new ToolStripMenuItem();
            this.callbackButton1 = new ToolStripMenuItem();
            this.callbackButton2 = new ToolStripMenuItem();
            this.callbackCancel = new ToolStripMenuItem();
            this.exportMesssagesToolStripMenuItem = new ToolStripMenuItem();
            this.menuStrip1 = new MenuStrip();
            this.menuToolStripMenuItem = new ToolStripMenuItem();
            this.menuLoadCart = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripSeparator();
            this.menuSyncCartridge = new ToolStripMenuItem();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.uCartridgeList1 = new Player.Controls.uCartridgeList();
            this.uObjectDetails1 = new controls.uObjectDetails();
            this.uNavigation1 = new controls.uNavigation();
            this.uGetInput1 = new controls.uGetInput();
            this.uCommands1 = new controls.uCommands();
            this.uMessageBox1 = new controls.uMessageBox();
            this.uObjectList1 = new controls.uObjectList();
            this.uWigGame1 = new controls.uWigGame();
            this.uCartridgeDetails1 = new controls.uCartridgeDetails();
            this.pbScreen = new PictureBox();
            this.tabPage2 = new TabPage();
            this.tabControl2 = new TabControl();
            this.tabPage3 = new TabPage();
            this.lvInventory = new ListView();
            this.columnHeader2 = new ColumnHeader();
            this.tabPage4 = new TabPage();
            this.lvTasks = new ListView();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.columnHeader5 = new ColumnHeader();
            this.columnHeader10 = new ColumnHeader();
            this.lvYouSee = new ListView();
            this.columnHeader6 = new ColumnHeader();
            this.columnHeader7 = new ColumnHeader();
            this.columnHeader8 = new ColumnHeader();
            this.columnHeader9 = new ColumnHeader();
            this.columnHeader11 = new ColumnHeader();
            this.lvMessages = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.tabPage5 = new TabPage();
            this.btnClear = new Button();
            this.txtResults = new TextBox();
            this.btnExecuteLua = new Button();
            this.label3 = new Label();
            this.txtLuaCommands = new TextBox();
            this.label2 = new Label();
            this.statusStrip1 = new StatusStrip();
            this.toolStripStatusLabel1 = new ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new ToolStripStatusLabel();
            this.cbShowZones = new CheckBox();
            this.btnLoadCart = new Button();
            this.panel2 = new Panel();
            this.splitContainer2 = new SplitContainer();
            this.googleMaps1 = new GoogleMaps();
            this.btnComment = new Button();
            this.btnUnComment = new Button();
            this.contextMenuStrip2.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbScreen)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(61, 4);
            this.contextMenuStrip1.Opening += new CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // miGotoHere
            // 
            this.miGotoHere.Name = "miGotoHere";
            this.miGotoHere.Size = new Size(32, 19);
            // 
            // miZoomIn
            // 
            this.miZoomIn.Name = "miZoomIn";
            this.miZoomIn.Size = new Size(32, 19);
            // 
            // miZoomOut
            // 
            this.miZoomOut.Name = "miZoomOut";
            this.miZoomOut.Size = new Size(32, 19);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new ToolStripItem[] {
                this.viewDetailsToolStripMenuItem,
                this.actionsToolStripMenuItem,
                this.menuSendCallbackResult,
                this.exportMesssagesToolStripMenuItem});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new Size(185, 92);
            this.contextMenuStrip2.Opening += new CancelEventHandler(this.contextMenuStrip2_Opening);
            // 
            // viewDetailsToolStripMenuItem
            // 
            this.viewDetailsToolStripMenuItem.Image = ((Image)(resources.GetObject("viewDetailsToolStripMenuItem.Image")));
            this.viewDetailsToolStripMenuItem.Name = "viewDetailsToolStripMenuItem";
            this.viewDetailsToolStripMenuItem.Size = new Size(184, 22);
            this.viewDetailsToolStripMenuItem.Text = "View Details";
            this.viewDetailsToolStripMenuItem.Click += new EventHandler(this.viewDetailsToolStripMenuItem_Click);
            // 
            // actionsToolStripMenuItem
            // 
            this.actionsToolStripMenuItem.Name = "actionsToolStripMenuItem";
            this.actionsToolStripMenuItem.Size = new Size(184, 22);
            this.actionsToolStripMenuItem.Text = "Actions...";
            this.actionsToolStripMenuItem.Click += new EventHandler(this.actionsToolStripMenuItem_Click);
            // 
            // menuSendCallbackResult
            // 
            this.menuSendCallbackResult.DropDownItems.AddRange(new ToolStripItem[] {
                this.callbackButton1,
                this.callbackButton2,
                this.callbackCancel});
            this.menuSendCallbackResult.Name = "menuSendCallbackResult";
            this.menuSendCallbackResult.Size = new Size(184, 22);
            this.menuSendCallbackResult.Text = "Send Callback Result";
            this.menuSendCallbackResult.Visible = false;
            // 
            // callbackButton1
            // 
            this.callbackButton1.Name = "callbackButton1";
            this.callbackButton1.Size = new Size(126, 22);
            this.callbackButton1.Text = "Button 1";
            this.callbackButton1.Click += new EventHandler(this.callbackButton1_Click);
            // 
            // callbackButton2
            // 
            this.callbackButton2.Name = "callbackButton2";
            this.callbackButton2.Size = new Size(126, 22);
            this.callbackButton2.Text = "Button 2";
            this.callbackButton2.Click += new EventHandler(this.callbackButton2_Click);
            // 
            // callbackCancel
            // 
            this.callbackCancel.Name = "callbackCancel";
            this.callbackCancel.Size = new Size(126, 22);
            this.callbackCancel.Text = "Cancel";
            this.callbackCancel.Click += new EventHandler(this.callbackCancel_Click);
            // 
            // exportMesssagesToolStripMenuItem
            // 
            this.exportMesssagesToolStripMenuItem.Name = "exportMesssagesToolStripMenuItem";
            this.exportMesssagesToolStripMenuItem.Size = new Size(184, 22);
            this.exportMesssagesToolStripMenuItem.Text = "Export Messsages...";
            this.exportMesssagesToolStripMenuItem.Visible = false;
            this.exportMesssagesToolStripMenuItem.Click += new EventHandler(this.exportMesssagesToolStripMenuItem_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
                this.menuToolStripMenuItem});
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(1009, 24);
            this.menuStrip1.TabIndex = 5;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // menuToolStripMenuItem
            // 
            this.menuToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.menuLoadCart,
                this.toolStripMenuItem1,
                this.menuSyncCartridge});
            this.menuToolStripMenuItem.Name = "menuToolStripMenuItem";
            this.menuToolStripMenuItem.Size = new Size(45, 20);
            this.menuToolStripMenuItem.Text = "Menu";
            // 
            // menuLoadCart
            // 
            this.menuLoadCart.Name = "menuLoadCart";
            this.menuLoadCart.Size = new Size(168, 22);
            this.menuLoadCart.Text = "Load Cartridge...";
            this.menuLoadCart.Click += new EventHandler(this.menuLoadCart_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(165, 6);
            // 
            // menuSyncCartridge
            // 
            this.menuSyncCartridge.Enabled = false;
            this.menuSyncCartridge.Name = "menuSyncCartridge";
            this.menuSyncCartridge.Size = new Size(168, 22);
            this.menuSyncCartridge.Text = "Sync Cartridge";
            this.menuSyncCartridge.Click += new EventHandler(this.menuSyncCartridge_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(488, 573);
            this.tabControl1.TabIndex = 8;
            this.tabControl1.SelectedIndexChanged += new EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.uCartridgeList1);
            this.tabPage1.Controls.Add(this.uObjectDetails1);
            this.tabPage1.Controls.Add(this.uNavigation1);
            this.tabPage1.Controls.Add(this.uGetInput1);
            this.tabPage1.Controls.Add(this.uCommands1);
            this.tabPage1.Controls.Add(this.uMessageBox1);
            this.tabPage1.Controls.Add(this.uObjectList1);
            this.tabPage1.Controls.Add(this.uWigGame1);
            this.tabPage1.Controls.Add(this.uCartridgeDetails1);
            this.tabPage1.Controls.Add(this.pbScreen);
            this.tabPage1.Location = new Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(480, 547);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Emulator";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // uCartridgeList1
            // 
            this.uCartridgeList1.BackColor = Color.White;
            this.uCartridgeList1.BorderStyle = BorderStyle.FixedSingle;
            this.uCartridgeList1.idx = 0;
            this.uCartridgeList1.Location = new Point(253, 121);
            this.uCartridgeList1.Name = "uCartridgeList1";
            this.uCartridgeList1.SelectedCart = null;
            this.uCartridgeList1.Size = new Size(240, 291);
            this.uCartridgeList1.TabIndex = 16;
            this.uCartridgeList1.Visible = false;
            // 
            // uObjectDetails1
            // 
            this.uObjectDetails1.BackColor = Color.White;
            this.uObjectDetails1.BorderStyle = BorderStyle.FixedSingle;
            this.uObjectDetails1.Location = new Point(236, 306);
            this.uObjectDetails1.Name = "uObjectDetails1";
            this.uObjectDetails1.Size = new Size(240, 291);
            this.uObjectDetails1.TabIndex = 15;
            this.uObjectDetails1.Visible = false;
            // 
            // uNavigation1
            // 
            this.uNavigation1.BackColor = Color.White;
            this.uNavigation1.BorderStyle = BorderStyle.FixedSingle;
            this.uNavigation1.Location = new Point(211, 270);
            this.uNavigation1.Name = "uNavigation1";
            this.uNavigation1.Size = new Size(240, 291);
            this.uNavigation1.TabIndex = 14;
            this.uNavigation1.Visible = false;
            // 
            // uGetInput1
            // 
            this.uGetInput1.BackColor = Color.White;
            this.uGetInput1.BorderStyle = BorderStyle.FixedSingle;
            this.uGetInput1.Location = new Point(185, 243);
            this.uGetInput1.Name = "uGetInput1";
            this.uGetInput1.Size = new Size(240, 291);
            this.uGetInput1.TabIndex = 13;
            this.uGetInput1.Visible = false;
            // 
            // uCommands1
            // 
            this.uCommands1.BackColor = Color.White;
            this.uCommands1.Location = new Point(171, 206);
            this.uCommands1.Name = "uCommands1";
            this.uCommands1.Size = new Size(240, 291);
            this.uCommands1.TabIndex = 12;
            this.uCommands1.Visible = false;
            // 
            // uMessageBox1
            // 
            this.uMessageBox1.BackColor = Color.White;
            this.uMessageBox1.BorderStyle = BorderStyle.FixedSingle;
            this.uMessageBox1.Location = new Point(139, 155);
            this.uMessageBox1.Name = "uMessageBox1";
            this.uMessageBox1.Size = new Size(240, 291);
            this.uMessageBox1.TabIndex = 11;
            this.uMessageBox1.Visible = false;
            // 
            // uObjectList1
            // 
            this.uObjectList1.BackColor = Color.White;
            this.uObjectList1.BorderStyle = BorderStyle.FixedSingle;
            this.uObjectList1.idx = 0;
            this.uObjectList1.listType = controls.uObjectList.ListType.YouSee;
            this.uObjectList1.Location = new Point(58, 63);
            this.uObjectList1.Name = "uObjectList1";
            this.uObjectList1.Size = new Size(240, 291);
            this.uObjectList1.TabIndex = 10;
            this.uObjectList1.Visible = false;
            // 
            // uWigGame1
            // 
            this.uWigGame1.BackColor = Color.White;
            this.uWigGame1.BorderStyle = BorderStyle.FixedSingle;
            this.uWigGame1.idx = 0;
            this.uWigGame1.Location = new Point(58, 63);
            this.uWigGame1.Name = "uWigGame1";
            this.uWigGame1.Size = new Size(240, 291);
            this.uWigGame1.TabIndex = 9;
            this.uWigGame1.Visible = false;
            // 
            // uCartridgeDetails1
            // 
            this.uCartridgeDetails1.BackColor = Color.White;
            this.uCartridgeDetails1.Location = new Point(58, 63);
            this.uCartridgeDetails1.Name = "uCartridgeDetails1";
            this.uCartridgeDetails1.Size = new Size(240, 293);
            this.uCartridgeDetails1.TabIndex = 8;
            this.uCartridgeDetails1.Visible = false;
            // 
            // pbScreen
            // 
            this.pbScreen.Image = ((Image)(resources.GetObject("pbScreen.Image")));
            this.pbScreen.Location = new Point(13, -3);
            this.pbScreen.Name = "pbScreen";
            this.pbScreen.Size = new Size(336, 523);
            this.pbScreen.TabIndex = 7;
            this.pbScreen.TabStop = false;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.tabControl2);
            this.tabPage2.Controls.Add(this.lvYouSee);
            this.tabPage2.Controls.Add(this.lvMessages);
            this.tabPage2.Location = new Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(480, 547);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Messages";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tabPage3);
            this.tabControl2.Controls.Add(this.tabPage4);
            this.tabControl2.Dock = DockStyle.Top;
            this.tabControl2.Location = new Point(3, 416);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new Size(474, 180);
            this.tabControl2.TabIndex = 2;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.lvInventory);
            this.tabPage3.Location = new Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new Padding(3);
            this.tabPage3.Size = new Size(466, 154);
            this.tabPage3.TabIndex = 0;
            this.tabPage3.Text = "Inventory";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // lvInventory
            // 
            this.lvInventory.Columns.AddRange(new ColumnHeader[] {
                this.columnHeader2});
            this.lvInventory.ContextMenuStrip = this.contextMenuStrip2;
            this.lvInventory.Dock = DockStyle.Fill;
            this.lvInventory.FullRowSelect = true;
            this.lvInventory.HeaderStyle = ColumnHeaderStyle.None;
            this.lvInventory.HideSelection = false;
            this.lvInventory.Location = new Point(3, 3);
            this.lvInventory.Name = "lvInventory";
            this.lvInventory.Size = new Size(460, 148);
            this.lvInventory.TabIndex = 0;
            this.lvInventory.UseCompatibleStateImageBehavior = false;
            this.lvInventory.View = View.Details;
            this.lvInventory.SelectedIndexChanged += new EventHandler(this.lvInventory_SelectedIndexChanged);
            this.lvInventory.MouseUp += new MouseEventHandler(this.lvInventory_MouseUp);
            // 
            // columnHeader2
            // 
            this.columnHeader2.Width = 407;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.lvTasks);
            this.tabPage4.Location = new Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new Padding(3);
            this.tabPage4.Size = new Size(466, 154);
            this.tabPage4.TabIndex = 1;
            this.tabPage4.Text = "Tasks";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // lvTasks
            // 
            this.lvTasks.Columns.AddRange(new ColumnHeader[] {
                this.columnHeader3,
                this.columnHeader4,
                this.columnHeader5,
                this.columnHeader10});
            this.lvTasks.ContextMenuStrip = this.contextMenuStrip2;
            this.lvTasks.Dock = DockStyle.Fill;
            this.lvTasks.HideSelection = false;
            this.lvTasks.Location = new Point(3, 3);
            this.lvTasks.Name = "lvTasks";
            this.lvTasks.Size = new Size(460, 148);
            this.lvTasks.TabIndex = 0;
            this.lvTasks.UseCompatibleStateImageBehavior = false;
            this.lvTasks.View = View.Details;
            this.lvTasks.SelectedIndexChanged += new EventHandler(this.lvTasks_SelectedIndexChanged);
            this.lvTasks.MouseUp += new MouseEventHandler(this.lvTasks_MouseUp);
            this.lvTasks.ColumnClick += new ColumnClickEventHandler(this.lvTasks_ColumnClick);
            // 
            // columnHeader3
            // 
            this.columnHeader3.Tag = "name";
            this.columnHeader3.Text = "Task";
            this.columnHeader3.Width = 221;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Tag = "iscomplete";
            this.columnHeader4.Text = "Complete";
            this.columnHeader4.Width = 64;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Tag = "isactive";
            this.columnHeader5.Text = "Active";
            this.columnHeader5.Width = 56;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Tag = "isvisible";
            this.columnHeader10.Text = "Visible";
            // 
            // lvYouSee
            // 
            this.lvYouSee.Columns.AddRange(new ColumnHeader[] {
                this.columnHeader6,
                this.columnHeader7,
                this.columnHeader8,
                this.columnHeader9,
                this.columnHeader11});
            this.lvYouSee.ContextMenuStrip = this.contextMenuStrip2;
            this.lvYouSee.Dock = DockStyle.Top;
            this.lvYouSee.FullRowSelect = true;
            this.lvYouSee.Location = new Point(3, 224);
            this.lvYouSee.Name = "lvYouSee";
            this.lvYouSee.Size = new Size(474, 192);
            this.lvYouSee.TabIndex = 1;
            this.lvYouSee.UseCompatibleStateImageBehavior = false;
            this.lvYouSee.View = View.Details;
            this.lvYouSee.SelectedIndexChanged += new EventHandler(this.lvYouSee_SelectedIndexChanged);
            this.lvYouSee.MouseUp += new MouseEventHandler(this.lvYouSee_MouseUp);
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Object";
            this.columnHeader6.Width = 190;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Distance";
            this.columnHeader7.Width = 67;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Bearing";
            this.columnHeader8.Width = 65;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Event or Container";
            this.columnHeader9.Width = 88;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Type";
            // 
            // lvMessages
            // 
            this.lvMessages.Columns.AddRange(new ColumnHeader[] {
                this.columnHeader1});
            this.lvMessages.ContextMenuStrip = this.contextMenuStrip2;
            this.lvMessages.Dock = DockStyle.Top;
            this.lvMessages.FullRowSelect = true;
            this.lvMessages.HideSelection = false;
            this.lvMessages.Location = new Point(3, 3);
            this.lvMessages.MultiSelect = false;
            this.lvMessages.Name = "lvMessages";
            this.lvMessages.Size = new Size(474, 221);
            this.lvMessages.TabIndex = 0;
            this.lvMessages.UseCompatibleStateImageBehavior = false;
            this.lvMessages.View = View.Details;
            this.lvMessages.SelectedIndexChanged += new EventHandler(this.lvMessages_SelectedIndexChanged);
            this.lvMessages.MouseUp += new MouseEventHandler(this.lvMessages_MouseUp);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Engine Message";
            this.columnHeader1.Width = 800;
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.btnUnComment);
            this.tabPage5.Controls.Add(this.btnComment);
            this.tabPage5.Controls.Add(this.btnClear);
            this.tabPage5.Controls.Add(this.txtResults);
            this.tabPage5.Controls.Add(this.btnExecuteLua);
            this.tabPage5.Controls.Add(this.label3);
            this.tabPage5.Controls.Add(this.txtLuaCommands);
            this.tabPage5.Controls.Add(this.label2);
            this.tabPage5.Location = new Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Size = new Size(480, 547);
            this.tabPage5.TabIndex = 2;
            this.tabPage5.Text = "Lua Debug";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // btnClear
            // 
            this.btnClear.Location = new Point(377, 282);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new Size(47, 21);
            this.btnClear.TabIndex = 5;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new EventHandler(this.btnClear_Click);
            // 
            // txtResults
            // 
            this.txtResults.Location = new Point(7, 309);
            this.txtResults.Multiline = true;
            this.txtResults.Name = "txtResults";
            this.txtResults.ScrollBars = ScrollBars.Both;
            this.txtResults.Size = new Size(416, 224);
            this.txtResults.TabIndex = 4;
            this.txtResults.WordWrap = false;
            // 
            // btnExecuteLua
            // 
            this.btnExecuteLua.Enabled = false;
            this.btnExecuteLua.Location = new Point(154, 259);
            this.btnExecuteLua.Name = "btnExecuteLua";
            this.btnExecuteLua.Size = new Size(204, 23);
            this.btnExecuteLua.TabIndex = 3;
            this.btnExecuteLua.Text = "Execute Lua Command...";
            this.btnExecuteLua.UseVisualStyleBackColor = true;
            this.btnExecuteLua.Click += new EventHandler(this.btnExecuteLua_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new Point(7, 292);
            this.label3.Name = "label3";
            this.label3.Size = new Size(47, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Result:";
            // 
            // txtLuaCommands
            // 
            this.txtLuaCommands.HideSelection = false;
            this.txtLuaCommands.Location = new Point(7, 29);
            this.txtLuaCommands.Multiline = true;
            this.txtLuaCommands.Name = "txtLuaCommands";
            this.txtLuaCommands.ScrollBars = ScrollBars.Vertical;
            this.txtLuaCommands.Size = new Size(416, 224);
            this.txtLuaCommands.TabIndex = 1;
            this.txtLuaCommands.TextChanged += new EventHandler(this.txtLuaCommands_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(3, 9);
            this.label2.Name = "label2";
            this.label2.Size = new Size(178, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Type in Lua Statements below";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
                this.toolStripStatusLabel1,
                this.toolStripStatusLabel2});
            this.statusStrip1.Location = new Point(0, 652);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new Size(1009, 22);
            this.statusStrip1.TabIndex = 6;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new Size(109, 17);
            this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new Size(109, 17);
            this.toolStripStatusLabel2.Text = "toolStripStatusLabel2";
            // 
            // cbShowZones
            // 
            this.cbShowZones.AutoSize = true;
            this.cbShowZones.Checked = true;
            this.cbShowZones.CheckState = CheckState.Checked;
            this.cbShowZones.Location = new Point(10, 9);
            this.cbShowZones.Name = "cbShowZones";
            this.cbShowZones.Size = new Size(86, 17);
            this.cbShowZones.TabIndex = 11;
            this.cbShowZones.Text = "Show Zones";
            this.cbShowZones.UseVisualStyleBackColor = true;
            this.cbShowZones.Click += new EventHandler(this.cbShowZones_CheckedChanged);
            // 
            // btnLoadCart
            // 
            this.btnLoadCart.Location = new Point(102, 6);
            this.btnLoadCart.Name = "btnLoadCart";
            this.btnLoadCart.Size = new Size(115, 23);
            this.btnLoadCart.TabIndex = 13;
            this.btnLoadCart.Text = "Load Cartridge...";
            this.btnLoadCart.UseVisualStyleBackColor = true;
            this.btnLoadCart.Click += new EventHandler(this.btnLoadCart_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.cbShowZones);
            this.panel2.Controls.Add(this.btnLoadCart);
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Location = new Point(0, 617);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(1009, 35);
            this.panel2.TabIndex = 14;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = DockStyle.Top;
            this.splitContainer2.Location = new Point(0, 24);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this.googleMaps1);
            this.splitContainer2.Panel2.Controls.Add(this.tabControl1);
            this.splitContainer2.Size = new Size(1009, 573);
            this.splitContainer2.SplitterDistance = 517;
            this.splitContainer2.TabIndex = 15;
            // 
            // googleMaps1
            // 
            this.googleMaps1.BorderStyle = BorderStyle.FixedSingle;
            this.googleMaps1.Dock = DockStyle.Fill;
            this.googleMaps1.Location = new Point(0, 0);
            this.googleMaps1.MapType = MapTypes.Streets;
            this.googleMaps1.Name = "googleMaps1";
            this.googleMaps1.Size = new Size(517, 573);
            this.googleMaps1.TabIndex = 0;
            this.googleMaps1.ZonesVisible = false;
            this.googleMaps1.ZoomLevel = 0;
            this.googleMaps1.PositionReceived += new GoogleMaps.PositionReceivedHandler(this.googleMaps1_PositionReceived);
            this.googleMaps1.ZoomChanged += new GoogleMaps.ZoomChangedHandler(this.googleMaps1_ZoomChanged);
            // 
            // btnComment
            // 
            this.btnComment.Image = ((Image)(resources.GetObject("btnComment.Image")));
            this.btnComment.Location = new Point(10, 259);
            this.btnComment.Name = "btnComment";
            this.btnComment.Size = new Size(26, 26);
            this.btnComment.TabIndex = 6;
            this.btnComment.UseVisualStyleBackColor = true;
            this.btnComment.Click += new EventHandler(this.btnComment_Click);
            // 
            // btnUnComment
            // 
            this.btnUnComment.Image = ((Image)(resources.GetObject("btnUnComment.Image")));
            this.btnUnComment.Location = new Point(36, 259);
            this.btnUnComment.Name = "btnUnComment";
            this.btnUnComment.Size = new Size(26, 26);
            this.btnUnComment.TabIndex = 7;
            this.btnUnComment.UseVisualStyleBackColor = true;
            this.btnUnComment.Click += new EventHandler(this.btnUnComment_Click);
            // 
            // frmEmulator
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1009, 674);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.splitContainer2);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(554, 436);
            this.Name = "frmEmulator";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Cartridge Emulator";
            this.FormClosed += new FormClosedEventHandler(this.frmEmulator_FormClosed);
            this.Resize += new EventHandler(this.frmEmulator_Resize);
            this.Load += new EventHandler(this.frmEmulator_Load);
            this.contextMenuStrip2.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbScreen)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabControl2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Order matters: InitializeComponent must run before frmEmulator_Resize sizes
        /// splitContainer2 and before the panels are moved and wired. The engine is initialized
        /// here, but its callbacks are registered only in frmEmulator_Load.
        /// </summary>
        public frmEmulator()
        {
            InitializeComponent();

            // Called with null arguments only to apply the initial split-container height.
            frmEmulator_Resize(null, null);

            _openFileDlg = new OpenFileDialog();
            _openFileDlg.Filter = "Playable Cartridges|*.gwc";
            _bRecording = false;
            toolStripStatusLabel1.Text = "";
            toolStripStatusLabel2.Text = "No cartridge loaded";
            _bCartOpen = false;

            _curPosition = new Coordinate(0, 0);

            messages = new ArrayList();

            arrYouSeeList = new ArrayList();

            // Map zone visibility starts from the checkbox, which the designer sets to checked.
            googleMaps1.ZonesVisible = cbShowZones.Checked;

            // Example: a click at (160, 430) hits UpButton, which covers x 146..188 and y
            // 419..439. EnButton covers y 437..468, so it overlaps both other buttons. Because
            // pbScreen_MouseUp tests Up and Down first, shared pixels count as those buttons.
            UpButton = new Rectangle(146, 419, 43, 21);
            DnButton = new Rectangle(146, 468, 43, 21);
            EnButton = new Rectangle(151, 437, 32, 32);

            // Clicks on the screen image drive the phone panels; see pbScreen_MouseUp.
            pbScreen.MouseUp += new MouseEventHandler(pbScreen_MouseUp);

            // The floating box is hooked up once here, and frmEmulator_DoMsgBox re-hooks it only
            // when it has to recreate the box.
            frmMsgBox = new frmMessageBox();
            frmMsgBox.Visible = false;
            frmMsgBox.OnButtonEvent += new frmMessageBox.ButtonEventHandler(frmMsgBox_OnButtonEvent);
            DoMsgBox += new MessageBoxHandler(frmEmulator_DoMsgBox);

            // Every phone panel is moved onto uWigGame1's position so that each one covers the
            // same area of the screen image.
            uMessageBox1.Left = uWigGame1.Left;
            uMessageBox1.Top = uWigGame1.Top;

            uCommands1.Left = uWigGame1.Left;
            uCommands1.Top = uWigGame1.Top;

            uGetInput1.Left = uWigGame1.Left;
            uGetInput1.Top = uWigGame1.Top;

            uNavigation1.Top = uWigGame1.Top;
            uNavigation1.Left = uWigGame1.Left;

            uObjectDetails1.Top = uWigGame1.Top;
            uObjectDetails1.Left = uWigGame1.Left;

            uCartridgeList1.Top = uWigGame1.Top;
            uCartridgeList1.Left = uWigGame1.Left;

            // Each panel reports its buttons as strings such as "back", "action" or "play"; the
            // handlers below switch on these and ignore any other value.
            uMessageBox1.OnButtonEvent += new ZonesAuthor.emulator.controls.uMessageBox.ButtonEventHandler(uMessageBox1_OnButtonEvent);
            uCommands1.OnButtonEvent += new ZonesAuthor.emulator.controls.uCommands.ButtonEventHandler(uCommands1_OnButtonEvent);
            uCommands1.OnButtonBack += new EventHandler(uCommands1_OnButtonBack);
            uGetInput1.OnButton +=new ZonesAuthor.emulator.controls.uGetInput.OnButtonHandler(uGetInput1_OnButton);
            uNavigation1.OnButtonEvent += new ZonesAuthor.emulator.controls.uNavigation.ButtonEventHandler(uNavigation1_OnButtonEvent);
            uObjectDetails1.OnButtonEvent += new ZonesAuthor.emulator.controls.uObjectDetails.ButtonEventHandler(uObjectDetails1_OnButtonEvent);
            uWigGame1.OnButtonEvent +=new ZonesAuthor.emulator.controls.uWigGame.ButtonEventHandler(uWigGame1_OnButtonEvent);

            // ProcessTime is called only while a cartridge is open; see EngineTimer_Tick.
            EngineTimer = new System.Windows.Forms.Timer();
            EngineTimer.Interval = 500;
            EngineTimer.Tick+=new EventHandler(EngineTimer_Tick);

            // The engine is initialized once per form and finalized in frmEmulator_FormClosed.
            ZonesEngineDll.InitializeEngine("Builder", "c:\\");
            ZonesEngineDll.SetLoggingLevel( ZonesEngineDll.LogMessageLevel.Debug);
            // The phone starts on the cartridge list, pointed at the folder of the cartridge held
            // by CartridgeData. With no cartridge, Path.GetDirectoryName receives null and returns
            // null.
            uCartridgeList1.Visible = true;
            uCartridgeList1.Folder = Path.GetDirectoryName(CartridgeData.Instance.Cartridge?.FileName);
            uCartridgeList1.Bind();
            tabPage1.Select();
        }

        /// <summary>
        /// Lets the engine advance its timers on every tick while a cartridge is open; with none
        /// open, the tick does nothing.
        /// </summary>
        private void EngineTimer_Tick(object sender, EventArgs e)
        {
            if (_bCartOpen)
            {
                ZonesEngineDll.ProcessTime();
            }
        }

        /// <summary>
        /// Only the "menu" button is handled, and only when CartridgeData holds a cartridge. After
        /// the player confirms, the phone goes back to the cartridge list. If a cartridge is open,
        /// the timer is stopped before CloseCartridgeFile so that no ProcessTime call reaches a
        /// closed cartridge.
        /// </summary>
        private void uWigGame1_OnButtonEvent(string button)
        {
            if (button == "menu")
            {
                if (CartridgeData.Instance.Cartridge != null)
                {
                    DialogResult dlgRes = System.Windows.Forms.MessageBox.Show("Closing " + cartName + " cartridge.\r\nAre you sure you want to stop playing this cartridge?", "Closing Cartridge",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (dlgRes == DialogResult.Yes)
                    {
                        uWigGame1.Visible = false;
                        uCartridgeList1.Visible = true;

                        if (_bCartOpen)
                        {
                            EngineTimer.Enabled = false;
                            ZonesEngineDll.CloseCartridgeFile();
                            _bCartOpen = false;
                        }
                        uCartridgeList1.Bind();
                    }
                }
            }
        }

        /// <summary>
        /// "back" returns to the object list; "action" opens the command panel for the object the
        /// details panel is bound to.
        /// </summary>
        private void uObjectDetails1_OnButtonEvent(string button)
        {
            switch (button)
            {
                case "back":
                    uObjectList1.Show();
                    uObjectDetails1.Hide();
                    break;
                case "action":
                    uObjectDetails1.Hide();
                    uCommands1.BindObject(uObjectDetails1.ObjectIdx);
                    uCommands1.Show();
                    break;
            }
        }

        /// <summary>
        /// Answers a request raised by OnGetInput on the Emulator tab, and the panel is hidden
        /// first in every case. "cancel" in any letter case sends null. Number, text and
        /// multiple-choice inputs send the typed or chosen string, and any other input type sends
        /// nothing.
        /// </summary>
        private void uGetInput1_OnButton(string button, string data, WigUtils.GetInputData inputData)
        {
            uGetInput1.Visible = false;
            if (button.ToLower() == "cancel")
            {
                LogMessage("GetInput: Cancelled");
                ZonesEngineDll.UserInputCommand(inputData.objIdx, null);
            }
            else
            {

                if (inputData.inputType == ZonesEngineDll.InputType.Number || inputData.inputType == ZonesEngineDll.InputType.Text)
                {
                    LogMessage("GetInput-" + (inputData.inputType).ToString() + ": " + data);
                    ZonesEngineDll.UserInputCommand(inputData.objIdx, data);
                }
                else if (inputData.inputType == ZonesEngineDll.InputType.MultipleChoice)
                {
                    LogMessage("GetInput-" + (inputData.inputType).ToString() + ": " + data);
                    ZonesEngineDll.UserInputCommand(inputData.objIdx, data);
                }
            }
        }

        /// <summary>
        /// "back" returns to the object list; "yousee" switches the list to You See without showing
        /// it.
        /// </summary>
        private void uNavigation1_OnButtonEvent(string button)
        {
            switch (button)
            {
                case "back":
                    uNavigation1.Hide();
                    uObjectList1.Show();
                    break;
                case "yousee":
                    uObjectList1.heading = "You See";
                    uObjectList1.listType = controls.uObjectList.ListType.YouSee;
                    break;
            }
        }

        private void uCommands1_OnButtonBack(object sender, EventArgs e)
        {
            uCommands1.Hide();
            uObjectList1.Show();
        }

        /// <summary>
        /// ObjectIdx -1 means no object is bound, so nothing is sent. The log line names the
        /// command and the object, plus the target for commands used with another object, for
        /// example "Player Command: Use ==&gt; Key on==&gt; Door". The panel returns to the object
        /// list before ObjectCommand runs, and a false result shows the last engine error.
        /// </summary>
        private void uCommands1_OnButtonEvent(controls.uCommands.CommandDetail cmdDetail)
        {
            if (uCommands1.ObjectIdx == -1) return;
            string msg = "Player Command: " + cmdDetail.text + " ==> " + ZonesEngineDll.GetZObjectName(uCommands1.ObjectIdx);

            if (cmdDetail.IsCommandWith)
            {
                msg += " on==> " + ZonesEngineDll.GetZObjectName(cmdDetail.targetIdx);
            }

            LogMessage(msg);
            uCommands1.Hide();
            uObjectList1.Show();
            bool res = ZonesEngineDll.ObjectCommand(uCommands1.ObjectIdx, cmdDetail.idx, cmdDetail.targetIdx);
            if (!res)
            {
                ProcessErrorMessage();
            }

        }
        /// <summary>
        /// Maps the panel's button to the engine's MessageBoxInputType. An unknown button sends
        /// nothing and leaves res true, so no error is shown.
        /// </summary>
        private void uMessageBox1_OnButtonEvent(string button)
        {
            uMessageBox1.Visible = false;
            bool res = true;
            switch (button)
            {
                case "cancel":
                    res = ZonesEngineDll.MessageBoxCommand(ZonesEngineDll.MessageBoxInputType.Cancelled);
                    break;
                case "button2":
                    res = ZonesEngineDll.MessageBoxCommand(ZonesEngineDll.MessageBoxInputType.Button2);
                    break;
                case "button1":
                    res = ZonesEngineDll.MessageBoxCommand(ZonesEngineDll.MessageBoxInputType.Button1);
                    break;
            }
            if (!res)
            {
                ProcessErrorMessage();
            }
        }

        /// <summary>
        /// The index comes from the first visible panel in the order game menu, object list,
        /// cartridge list, and is 0 if none is visible. For the game menu and the object list, up
        /// and down wrap within 0..3: 0 going up becomes 3, and 3 going down becomes 0.
        /// </summary>
        private void pbScreen_MouseUp(object sender, MouseEventArgs e)
        {
            Rectangle mouseClick = new Rectangle(e.X, e.Y, 1, 1);
            int idx = 0;
            if (uWigGame1.Visible)
                idx = uWigGame1.idx;
            else if (uObjectList1.Visible)
                idx = uObjectList1.idx;
            else if (uCartridgeList1.Visible)
                idx = uCartridgeList1.idx;

            if (mouseClick.IntersectsWith(UpButton))
            {
                idx--;
                // The cartridge list receives the stepped value before the wrap, so from 0 it gets
                // -1.
                if (uCartridgeList1.Visible)
                    uCartridgeList1.idx = idx;
                if (idx < 0)
                    idx = 3;
                if (uWigGame1.Visible)
                    uWigGame1.idx = idx;
                else if (uObjectList1.Visible)
                    uObjectList1.idx = idx;
            }
            else if (mouseClick.IntersectsWith(DnButton))
            {
                idx++;
                if (uCartridgeList1.Visible)
                    uCartridgeList1.idx = idx;
                if (idx > 3)
                    idx = 0;
                if (uWigGame1.Visible)
                    uWigGame1.idx = idx;
                else if (uObjectList1.Visible)
                    uObjectList1.idx = idx;
            }
            else if (mouseClick.IntersectsWith(EnButton))
            {
                // On the game menu the row selects the list, in the same 0..3 order that
                // SetCatInfo uses: You See, Tasks, Inventory, Locations.
                if (uWigGame1.Visible)
                {
                    switch (uWigGame1.idx)
                    {
                        case 0:
                            uObjectList1.heading = "You See";
                            uObjectList1.listType = controls.uObjectList.ListType.YouSee;
                            break;
                        case 1:
                            uObjectList1.heading = "Tasks";
                            uObjectList1.listType = controls.uObjectList.ListType.Tasks;
                            break;
                        case 2:
                            uObjectList1.heading = "Inventory";
                            uObjectList1.listType = controls.uObjectList.ListType.Inventory;
                            break;
                        case 3:
                            uObjectList1.heading = "Locations";
                            uObjectList1.listType = controls.uObjectList.ListType.Locations;
                            break;
                    }

                    uWigGame1.Hide();
                    uObjectList1.SetItems();
                    uObjectList1.idx = 0;
                    uObjectList1.Show();
                }
                else if (uObjectList1.Visible)
                {
                    // Enter on the object list opens the details for that row's object.
                    uObjectDetails1.BindObject(uObjectList1.objIdx);
                    uObjectList1.Hide();
                    uObjectDetails1.Show();
                }
                else if (uCartridgeList1.Visible)
                {
                    // Enter on the cartridge list opens the selected cartridge. Any open cartridge
                    // is closed first, with the timer stopped, and the new file is then opened
                    // from its own folder.
                    uCartridgeList1.Visible = false;

                    string strCartridgeFileName = uCartridgeList1.SelectedCart;
                    if (_bCartOpen)
                    {
                        EngineTimer.Enabled = false;
                        ZonesEngineDll.CloseCartridgeFile();
                    }
                    string cartFilePath = Path.GetDirectoryName(strCartridgeFileName);
                    _bCartOpen = ZonesEngineDll.OpenCartridgeFile(strCartridgeFileName, cartFilePath, true);
                    if (_bCartOpen)
                    {
                        // The save is looked for beside the cartridge under the same base name, so
                        // games\tour.gwc pairs with games\tour.gws. _restore is reset first, so a
                        // missing or declined save starts a new game.
                        string strRestoreFileName = Path.Combine(Path.GetDirectoryName(strCartridgeFileName),
                                Path.GetFileNameWithoutExtension(strCartridgeFileName) + ".gws");
                        _restore = false;
                        if (File.Exists(strRestoreFileName))
                        {
                            if (RestoreDialog(strRestoreFileName) == DialogResult.Yes)
                            {
                                RestoreCart(strRestoreFileName);
                            }
                        }
                        // The status bar shows the cartridge object's name and Sync becomes
                        // available before LoadCartridge resets the lists.
                        short cartIdx = ZonesEngineDll.GetCartridgeIndex();
                        toolStripStatusLabel2.Text = ZonesEngineDll.GetZObjectName(cartIdx);
                        menuSyncCartridge.Enabled = true;
                        LoadCartridge();

                    }
                    else
                    {
                        // A failed open shows the last engine error and leaves the cartridge list
                        // hidden.
                        ProcessErrorMessage();
                    }

                }
            }
        }

        /// <summary>
        /// Target of the Invoke in googleMaps1_PositionReceived, so the engine receives positions
        /// on the form's thread.
        /// </summary>
        private void frmEmulator_ProcessLocation(double lat, double lon, double alt, double accuracy)
        {
            ZonesEngineDll.ProcessLocation(lat, lon, alt, accuracy);
        }

        /// <summary>
        /// Engine callback for an item that moves. A NewContainerIdx of -1 is logged as
        /// "&lt;nothing&gt;". The inventory and the You See list are both rebuilt, because a move
        /// can take an item out of one and into the other.
        /// </summary>
        private int OnInventoryChanged(ZonesEngineDll.CallbackEvent eEvent, IntPtr ptr)
        {
            ZonesEngineDll.InventoryParam invParam = ZonesEngineDll.Utility.PtrToParamStruct<ZonesEngineDll.InventoryParam>(ptr);
            string objName = ZonesEngineDll.GetZObjectName(invParam.ItemIdx);
            string containerName = "<nothing>";

            if (invParam.NewContainerIdx != -1)
            {
                containerName = ZonesEngineDll.GetZObjectName(invParam.NewContainerIdx);
            }
            LogMessage("InventoryChanged:" + objName + "==>" + containerName);
            GetPlayerInventory();

            ReloadYouSeeList();
            return ZonesEngineDll.TRUE;
        }

        /// <summary>
        /// Asks the engine whether the object is currently visible.
        /// </summary>
        private bool IsObjectVisible(short objIdx)
        {
            bool isVisible = false;
            isVisible = ZonesEngineDll.CheckZObjectVisible(objIdx);
            return isVisible;
        }

        /// <summary>
        /// Engine request to switch the phone to a screen; any open message-box panel is closed
        /// first. A details screen is shown only for a visible object, and the main screen returns
        /// to the game menu. The list screens set the list's heading and type, then fall through to
        /// the shared code after the switch.
        /// </summary>
        private int OnShowScreenEvent(ZonesEngineDll.CallbackEvent eEvent, IntPtr ptr)
        {
            ZonesEngineDll.ShowScreenParam ssParam = ZonesEngineDll.Utility.PtrToParamStruct<ZonesEngineDll.ShowScreenParam>(ptr);

            if (uMessageBox1.Visible)
            {
                uMessageBox1.Visible = false;
            }

            switch (ssParam.Screen)
            {
                case ZonesEngineDll.ShowScreenType.DetailsScreen:
                    if (IsObjectVisible(ssParam.ObjectIdx))
                    {
                        uObjectDetails1.BindObject(ssParam.ObjectIdx);
                        uObjectList1.Hide();
                        uWigGame1.Hide();
                        uObjectDetails1.Show();
                        return ZonesEngineDll.TRUE;
                    }
                    break;
                case ZonesEngineDll.ShowScreenType.InventoryScreen:
                    uObjectList1.heading = "Inventory";
                    uObjectList1.listType = ZonesAuthor.emulator.controls.uObjectList.ListType.Inventory;

                    break;
                case ZonesEngineDll.ShowScreenType.ItemsScreen:
                    uObjectList1.heading = "You See";
                    uObjectList1.listType = controls.uObjectList.ListType.YouSee;
                    break;
                case ZonesEngineDll.ShowScreenType.LocationsScreen:
                    uObjectList1.heading = "Locations";
                    uObjectList1.listType = controls.uObjectList.ListType.Locations;
                    break;
                case ZonesEngineDll.ShowScreenType.MainScreen:
                    uObjectList1.Hide();
                    uWigGame1.Visible = true;
                    uWigGame1.Focus();
                    return ZonesEngineDll.TRUE;
                case ZonesEngineDll.ShowScreenType.TasksScreen:
                    uObjectList1.heading = "Tasks";
                    uObjectList1.listType = controls.uObjectList.ListType.Tasks;
                    break;
            }
            // After the switch the object list is shown for the list screens, and for a details
            // screen of an object that is not visible, refilled and set back to its first row.
            uWigGame1.Hide();
            uObjectList1.SetItems();
            uObjectList1.idx = 0;
            uObjectList1.Show();
            return ZonesEngineDll.TRUE;
        }

        /// <summary>
        /// Shows the engine error in a modal box: a header, a type line chosen from the error
        /// source (blank for an unlisted source) and the engine's message.
        /// </summary>
        private int OnEngineErrorEvent(ZonesEngineDll.CallbackEvent eEvent, IntPtr ptr)
        {
            ZonesEngineDll.EngineErrorParam errParam = ZonesEngineDll.Utility.PtrToParamStruct<ZonesEngineDll.EngineErrorParam>(ptr);
            StringBuilder sbErr = new StringBuilder();
            sbErr.Append("Error Message:\r\n");
            string errType = "";
            switch (errParam.Source)
            {
                case ZonesEngineDll.EngineErrorType.eeetEngine:
                    errType = "Engine Error";
                    break;
                case ZonesEngineDll.EngineErrorType.eeetLua:
                    errType = "Lua Error";
                    break;
                case ZonesEngineDll.EngineErrorType.eeetOther:
                    errType = "Other Error";
                    break;
            }
            sbErr.Append(errType + "\r\n");
            sbErr.Append(errParam.Message);

            System.Windows.Forms.MessageBox.Show(sbErr.ToString(), "Engine Error Occurred", MessageBoxButtons.OK);
            return ZonesEngineDll.TRUE;
        }

        /// <summary>
        /// Refreshes what depends on the changed attribute. Task completion or correctness rebuilds
        /// the tasks; name, description, visibility or activity rebuilds both tasks and You See;
        /// media rebinds the details panel. Every change, handled or not, is then logged with the
        /// object's type, name, attribute and index.
        /// </summary>
        private int OnAttributeChanged(ZonesEngineDll.CallbackEvent eEvent, IntPtr ptr)
        {
            ZonesEngineDll.AttributeChangedParam attrParam = ZonesEngineDll.Utility.PtrToParamStruct<ZonesEngineDll.AttributeChangedParam>(ptr);
            string objName = ZonesEngineDll.GetZObjectName(attrParam.ObjectIdx);
            ZonesEngineDll.ZObjectDetails zObject = ZonesEngineDll.GetZObjectDetails(attrParam.ObjectIdx);
            ZonesEngineDll.BZCObjectType objType = ZonesEngineDll.GetZonesObjectType(attrParam.ObjectIdx);
            var attribute = attrParam.Attribute;
            switch (attribute)
            {
                case ZonesEngineDll.AttributeChangedType.TaskComplete:
                case ZonesEngineDll.AttributeChangedType.TaskCorrect:
                    GetTasks();
                    break;
                case ZonesEngineDll.AttributeChangedType.Name:
                case ZonesEngineDll.AttributeChangedType.Description:
                case ZonesEngineDll.AttributeChangedType.Visible:
                case ZonesEngineDll.AttributeChangedType.Active:
                    GetTasks();
                    ReloadYouSeeList();
                    break;
                case ZonesEngineDll.AttributeChangedType.Media:
                    ChangeMedia(attrParam.ObjectIdx);
                    break;
            }

            LogMessage("AttributeChanged: (" + objType.ToString() + ")" + objName + " : " +
                attrParam.Attribute.ToString() + " : " + attrParam.ObjectIdx);

            return ZonesEngineDll.TRUE;
        }

        /// <summary>
        /// Rebinds the details panel to the object without changing which panel is visible.
        /// </summary>
        private void ChangeMedia(short p)
        {
            uObjectDetails1.BindObject(p);
        }

        /// <summary>
        /// Rebuilds You See from engine queries rather than from a zone event. Active visible zones
        /// come first: they feed category 3 and the Locations list, and the first zone the player
        /// is inside becomes the location. Visible objects follow for category 0. Indices already
        /// present are skipped, and zones are redrawn because BindYouSeeList gets true.
        /// </summary>
        private void ReloadYouSeeList()
        {
            arrYouSeeList.Clear();
            bool bFirstLocation = false;
            ArrayList youSee = new ArrayList();
            List<WigUtils.YouSeeItem> locationData = new List<WigUtils.YouSeeItem>();
            int zoneCnt = 0;

            short[] activeZones = ZonesEngineDll.GetActiveVisibleZones();
            for (int i = 0; i < activeZones.Length; i++)
            {
                ZonesEngineDll.ZoneDetails zd = ZonesEngineDll.GetZoneDetails(activeZones[i]);
                string name = ZonesEngineDll.GetZObjectName(activeZones[i]);
                if (bFirstLocation == false)
                {
                    if (zd.ZoneState == ZonesEngineDll.ZoneStateType.Inside)
                    {
                        bFirstLocation = true;
                        uWigGame1.SetMyLocation(name);
                    }
                }
                youSee.Add(name);
                zoneCnt++;

                WigUtils.YouSeeItem ysi = new WigUtils.YouSeeItem();
                ysi.idx = activeZones[i];
                ysi.name = name;
                ysi.distmeters = zd.CurrentDistanceInMeters;
                ysi.bearingdegrees = zd.CurrentBearingInDegrees;
                ysi.zonestate = zd.ZoneState.ToString();
                ysi.type = "Zone";
                ysi.desc = ZonesEngineDll.GetZObjectDescription(activeZones[i]);

                if (!IsYouSeeContains(ysi.idx))
                {
                    arrYouSeeList.Add(ysi);
                    locationData.Add(ysi);
                }

            }
            uWigGame1.SetCatInfo(3, zoneCnt, youSee);

            // If the player is inside no zone, the location text is cleared.
            if (bFirstLocation == false)
            {
                uWigGame1.SetMyLocation("");
            }

            uObjectList1.LocationItems = locationData;

            ArrayList ysObjs = new ArrayList();
            List<short> YouSeeIds = new List<short>();

            short[] visibleObjects = ZonesEngineDll.GetVisibleObjects();
            for (int i = 0; i < visibleObjects.Length; i++)
            {
                ZonesEngineDll.ZObjectDetails zod = ZonesEngineDll.GetZObjectDetails(visibleObjects[i]);
                WigUtils.YouSeeItem ysi;
                ysi = new WigUtils.YouSeeItem();
                ysi.name = ZonesEngineDll.GetZObjectName(visibleObjects[i]);
                ysObjs.Add(ysi.name);
                ysi.idx = visibleObjects[i];
                ysi.bearingdegrees = zod.CurrentBearingInDegrees;
                ysi.distmeters = zod.CurrentDistanceInMeters;
                ysi.type = ZonesEngineDll.GetZonesObjectType(visibleObjects[i]).ToString();
                if(!IsYouSeeContains(ysi.idx))
                {
                    arrYouSeeList.Add(ysi);
                    YouSeeIds.Add(ysi.idx);
                }
            }
            uWigGame1.SetCatInfo(0, visibleObjects.Length, ysObjs);

            uObjectList1.YouSeeItems = YouSeeIds;
            // An open object list is refilled and its current index reassigned, which runs the idx
            // setter again.
            if (uObjectList1.Visible)
            {
                uObjectList1.SetItems();
                uObjectList1.idx = uObjectList1.idx;
            }
            BindYouSeeList(true);
        }

        /// <summary>
        /// Redraws every zone the engine knows, visible or not, skipping zones with no points.
        /// Colour is chosen in order: visible zones blue, hidden inactive zones grey, hidden active
        /// zones red. Application.DoEvents after ClearZones lets pending window messages run before
        /// zones are added. The method ends with zones shown whatever the Show Zones box says.
        /// </summary>
        private void DrawZones()
        {
            googleMaps1.ClearZones();
            Application.DoEvents();

            short[] idxArr = ZonesEngineDll.GetZonesIdxArray();
            foreach (short zIdx in idxArr)
            {
                ZonesEngineDll.ZonePoint[] zpArr = ZonesEngineDll.GetZonePointsArray(zIdx);
                Coordinate[] coords = new Coordinate[zpArr.Length];
                int zpCount = zpArr.Length;
                int idx = 0;
                foreach (ZonesEngineDll.ZonePoint zp in zpArr)
                {
                    coords[idx++] = new Coordinate(zp.Latitude, zp.Longitude);
                }

                ZonesEngineDll.ZoneDetails z = ZonesEngineDll.GetZoneDetails(zIdx);
                string zname = ZonesEngineDll.GetZObjectName(zIdx);
                if (coords.Length > 0)
                {
                    if (z.IsVisible)
                    {
                        googleMaps1.AddZone(coords, Color.Blue);
                    }
                    else if (z.IsActive == false)
                    {
                        googleMaps1.AddZone(coords, Color.Gray);
                    }
                    else
                    {
                        googleMaps1.AddZone(coords, Color.Red);
                    }
                }
            }
            googleMaps1.ZonesVisible = true;
        }

        /// <summary>
        /// Sorts arrYouSeeList with YouSeeComparer and rebuilds lvYouSee. Distances are converted
        /// from metres to feet before formatting, so 100 m becomes 328.08 ft and shows as "328
        /// ft.", and a bearing of 100 shows as "100 E". Each row's Tag is the object index. Zones
        /// are redrawn only when draw is true.
        /// </summary>
        private void BindYouSeeList(bool draw)
        {
            lvYouSee.BeginUpdate();

                lvYouSee.Items.Clear();
            arrYouSeeList.Sort(new YouSeeComparer());
                foreach (WigUtils.YouSeeItem ysi in arrYouSeeList)
                {
                    ListViewItem lv = new ListViewItem(ysi.name);
                    lv.SubItems.Add(GetFormattedDistance(ysi.distmeters * 3.2808399));
                    lv.SubItems.Add(ysi.bearingdegrees.ToString() + " " + GetFormattedBearingName(ysi.bearingdegrees));
                    lv.SubItems.Add(ysi.zonestate);
                    lv.SubItems.Add(ysi.type);
                    lv.Tag = ysi.idx;
                    lvYouSee.Items.Add(lv);
                }
            
            lvYouSee.EndUpdate();

            if (draw)
                DrawZones();
        }

        /// <summary>
        /// Engine request for player input. On the Emulator tab the input panel is filled and
        /// brought to the front, and uGetInput1_OnButton sends the answer later. On any other tab a
        /// modal frmGetInput answers at once: typed text for text and number inputs, the chosen
        /// entry for multiple choice, and null if the dialog is not confirmed.
        /// </summary>
        private int OnGetInput(ZonesEngineDll.CallbackEvent eEvent, IntPtr ptr)
        {
            ZonesEngineDll.GetInputParam giParam = ZonesEngineDll.Utility.PtrToParamStruct<ZonesEngineDll.GetInputParam>(ptr);
            LogMessage("GetInput: " + giParam.Type.ToString() + " : " + giParam.Text);

            if (tabControl1.SelectedTab == tabPage1)
            {
                WigUtils.GetInputData inputdata = new WigUtils.GetInputData();
                inputdata.objIdx = giParam.InputObjectIdx;
                inputdata.mediaIdx = giParam.MediaObjectIdx;
                inputdata.inputType = giParam.Type;
                inputdata.text = giParam.Text;

                uGetInput1.BindInput(inputdata);
                uGetInput1.Tag = inputdata;
                uGetInput1.Visible = true;
                uGetInput1.BringToFront();
                }
            else
            {
                frmGetInput frmInput = new frmGetInput(giParam);
                if (frmInput.ShowDialog(this) == DialogResult.OK)
                {
                    if (giParam.Type == ZonesEngineDll.InputType.Text || giParam.Type == ZonesEngineDll.InputType.Number)
                    {
                        LogMessage("GetInput-" + (giParam.Type).ToString() + ": " + frmInput.InputData);
                        ZonesEngineDll.UserInputCommand(giParam.InputObjectIdx, frmInput.InputData);
                }
                else if (giParam.Type == ZonesEngineDll.InputType.MultipleChoice)
                {
                        LogMessage("GetInput-" + (giParam.Type).ToString() + ": " + frmInput.MultiChoiceSelection);
                        ZonesEngineDll.UserInputCommand(giParam.InputObjectIdx, frmInput.MultiChoiceSelection);
                }
            }
            else    
            {
                ZonesEngineDll.UserInputCommand(giParam.InputObjectIdx, null);
                }
            }
            return ZonesEngineDll.TRUE;
        }

        /// <summary>
        /// Only the Sync command does work: it writes a sync file described with the cartridge
        /// name, and any error is shown before the command is logged. Other commands are only
        /// logged.
        /// </summary>
        private int OnCartridgeEvent(ZonesEngineDll.CallbackEvent eEvent, IntPtr ptr)
        {
            ZonesEngineDll.CartridgeParam cgParam = ZonesEngineDll.Utility.PtrToParamStruct<ZonesEngineDll.CartridgeParam>(ptr);
            bool res = true;
            switch (cgParam.Command)
            {
                case ZonesEngineDll.CartridgeCommandType.Sync:
                    res = ZonesEngineDll.CreateSyncFile("Cartridge Sync File: " + cartName);
                    break;
            }

            if (!res)
            {
                ProcessErrorMessage();
            }


            LogMessage("CartridgeEvent: " + cgParam.Command.ToString());
            return ZonesEngineDll.TRUE;
        }

        /// <summary>
        /// Copies the request into a MessageBox value and logs it with that value, so View Details
        /// can show it again; an empty message is logged as "&lt;no message&gt;". The box itself is
        /// shown through ShowMessageBox.
        /// </summary>
        private int OnMessageBox(ZonesEngineDll.CallbackEvent eEvent, IntPtr ptr)
        {
            ZonesEngineDll.MessageBoxParam mbParam = ZonesEngineDll.Utility.PtrToParamStruct<ZonesEngineDll.MessageBoxParam>(ptr);
            MessageBox m;
            m.button1 = mbParam.Button1;
            m.button2 = mbParam.Button2;
            m.mediaIdx = mbParam.MediaObjectIdx;
            m.msg = mbParam.Message;

            LogMessage("MessageBox: " + mbParam.MediaObjectIdx.ToString() + " : " + (mbParam.Message.Length > 0 ? mbParam.Message : "<no message>"), m);

            ShowMessageBox(m);
            return ZonesEngineDll.TRUE;
        }

        /// <summary>
        /// Signature of DoMsgBox, matching frmEmulator_DoMsgBox.
        /// </summary>
        private delegate void MessageBoxHandler(MessageBox m);


        
        /// <summary>
        /// Zone-state callback that does the same You See rebuild as ReloadYouSeeList, but from the
        /// event's zone records. It also refreshes the map's closest points and the navigation
        /// arrow. The cZones records are copied out of the event through GetZoneInfo before
        /// anything else runs.
        /// </summary>
        private int OnZoneStateChanged(ZonesEngineDll.CallbackEvent eEvent, IntPtr ptr)
        {
            ZonesEngineDll.ZoneStateChangedParam zsParam = ZonesEngineDll.Utility.PtrToParamStruct<ZonesEngineDll.ZoneStateChangedParam>(ptr);

            ZonesEngineDll.ZoneInfo[] zoneInfo = new ZonesEngineDll.ZoneInfo[zsParam.cZones];

            int j=0;
            for (j = 0; j < zsParam.cZones; j++)
            {
                zoneInfo[j] = zsParam.GetZoneInfo(j);
            }

            arrYouSeeList.Clear();
  
            int zoneCnt = 0;
            bool bFirstLocation = false;
            ArrayList youSee = new ArrayList();
            List<WigUtils.YouSeeItem> locationData = new List<WigUtils.YouSeeItem>();
            // Closest points are cleared and re-added for every zone in the event, visible or not,
            // then drawn once at the end.
            googleMaps1.ClearClosestPoints();
           
            foreach (ZonesEngineDll.ZoneInfo zInfo in zoneInfo)
            {
                ZonesEngineDll.ZoneInfo z = zInfo;

                googleMaps1.AddClosestPoint(z.ClosestPoint.Latitude, z.ClosestPoint.Longitude);

                // Only visible zones are counted and listed; the first one the player is inside
                // becomes the location.
                if (z.IsVisible)
                {
                    zoneCnt++;
                    if (bFirstLocation == false)
                    {
                        if (z.ZoneState == ZonesEngineDll.ZoneStateType.Inside)
                        {
                            bFirstLocation = true;
                            uWigGame1.SetMyLocation(z.ZoneName);
                        }
                    }
                    youSee.Add(z.ZoneName);

                    WigUtils.YouSeeItem ysi = new WigUtils.YouSeeItem();
                    ysi.name = z.ZoneName;
                    ysi.idx = z.ZoneId;
                    ysi.bearingdegrees = z.BearingInDegrees;
                    ysi.distmeters = z.DistanceInMeters;
                    ysi.zonestate = z.ZoneState.ToString();
                    ysi.type = "Zone";

                    ZonesEngineDll.ZObjectDetails o = ZonesEngineDll.GetZObjectDetails(z.ZoneId);
                    ysi.iconObjIdx = o.IconObjectIdx;
                    ysi.desc = ZonesEngineDll.GetZObjectDescription(z.ZoneId);

                    if (!IsYouSeeContains(ysi.idx))
                    {
                        arrYouSeeList.Add(ysi);
                        locationData.Add(ysi);
                    }

                    // The navigation arrow follows its target zone, using the bearing and distance
                    // from this event.
                    if (uNavigation1.Visible && uNavigation1.ObjectIdx == z.ZoneId)
                    {
                        uNavigation1.SetNavArrow(z.BearingInDegrees, z.DistanceInMeters);
                    }
                }
            }

            uWigGame1.SetCatInfo(3, zoneCnt, youSee);

            if (bFirstLocation == false)
            {
                uWigGame1.SetMyLocation("");
            }

            uObjectList1.LocationItems = locationData;

            // Visible objects come from a separate engine query, with bearing and distance taken
            // from their details.
            short[] visibleObjects = ZonesEngineDll.GetVisibleObjects();
            int vObjectCount = 0;
            ArrayList ysObjs = new ArrayList();
            List<short> YouSeeIds = new List<short>();

            for (j = 0; j < visibleObjects.Length; j++)
            {
                vObjectCount++;
                ZonesEngineDll.ZObjectDetails zod = ZonesEngineDll.GetZObjectDetails(visibleObjects[j]);

                WigUtils.YouSeeItem ysi;
                ysi = new WigUtils.YouSeeItem();
                ysi.name = ZonesEngineDll.GetZObjectName(visibleObjects[j]);
                ysObjs.Add(ysi.name);
                ysi.idx = visibleObjects[j];
                ysi.bearingdegrees = zod.CurrentBearingInDegrees;
                ysi.distmeters = zod.CurrentDistanceInMeters;
                ysi.type = ZonesEngineDll.GetZonesObjectType(visibleObjects[j]).ToString();
                ysi.iconObjIdx = zod.IconObjectIdx;

                if (!IsYouSeeContains(ysi.idx))
                {
                    arrYouSeeList.Add(ysi);
                    YouSeeIds.Add(ysi.idx);
                }

                // The same arrow update applies when the navigation target is an object.
                if (uNavigation1.Visible && uNavigation1.ObjectIdx == ysi.idx)
                {
                    uNavigation1.SetNavArrow(zod.CurrentBearingInDegrees, zod.CurrentDistanceInMeters);
                }
            }

            uWigGame1.SetCatInfo(0, visibleObjects.Length, ysObjs);
            uObjectList1.YouSeeItems = YouSeeIds;
            if (uObjectList1.Visible)
            {
                uObjectList1.SetItems(); 
                uObjectList1.idx = uObjectList1.idx;
            }

            // Passing false skips redrawing zones on each zone change; only the list and the
            // closest points are refreshed.
            BindYouSeeList(false);
            googleMaps1.DrawClosestPoints();
            return ZonesEngineDll.TRUE;
        }
   
        /// <summary>
        /// Linear search of arrYouSeeList by object index; it stops an index from being added twice
        /// during one rebuild.
        /// </summary>
        private bool IsYouSeeContains(short idx)
        {
            foreach (WigUtils.YouSeeItem ysi in arrYouSeeList)
            {
                if (ysi.idx == idx)
                return true;
            }
            return false;
        }

        /// <summary>
        /// New Lua output goes above earlier output, so the newest is at the top: text "a" followed
        /// by output "b" becomes "b", a newline, then "a".
        /// </summary>
        private int OnDebugLuaOutput(ZonesEngineDll.CallbackEvent eEvent, IntPtr ptr)
        {
            ZonesEngineDll.DebugLuaOutputParam dout = ZonesEngineDll.Utility.PtrToParamStruct<ZonesEngineDll.DebugLuaOutputParam>(ptr);
            if (txtResults.Text.Length == 0)
                txtResults.Text = dout.Output;
            else
            {
                string txt = txtResults.Text;
                txtResults.Text = dout.Output + "\r\n" + txt;
            }
            return ZonesEngineDll.TRUE;
        }

        /// <summary>
        /// Records the changed command's menu text in the log.
        /// </summary>
        private int OnCommandChanged(ZonesEngineDll.CallbackEvent eEvent, IntPtr ptr)
        {
            ZonesEngineDll.CommandChangedParam cc = ZonesEngineDll.Utility.PtrToParamStruct<ZonesEngineDll.CommandChangedParam>(ptr);
            LogMessage("CommandChanged: " + cc.MenuText);
            return ZonesEngineDll.TRUE;
        }

        /// <summary>
        /// Plays the media, then logs it with the media index stored as objIdx, so View Details on
        /// that log row can play it again.
        /// </summary>
        private int OnPlayAudio(ZonesEngineDll.CallbackEvent eEvent, IntPtr ptr)
        {
            ZonesEngineDll.MediaParam mp = ZonesEngineDll.Utility.PtrToParamStruct<ZonesEngineDll.MediaParam>(ptr);
            string msg = "PlayAudio: " + mp.MediaObjectIdx.ToString();
             if (mp.AltText != null)
            {
                msg += " : AltText:" + mp.AltText;
            }
             

             PlayAudio(mp.MediaObjectIdx);
            LogMessage("PlayAudio: " + mp.MediaObjectIdx.ToString(), mp.MediaObjectIdx);
            return ZonesEngineDll.TRUE;
        }

        /// <summary>
        /// Sends the status text to the first visible panel, checked in the order game menu, input,
        /// message box, object list, command panel. In the command panel case the text goes to
        /// uObjectList1. If no panel is visible, the text is only logged.
        /// </summary>
        private int OnShowStatusText(ZonesEngineDll.CallbackEvent eEvent, IntPtr ptr)
        {
            ZonesEngineDll.ShowStatusTextParam sstp = ZonesEngineDll.Utility.PtrToParamStruct<ZonesEngineDll.ShowStatusTextParam>(ptr);
            LogMessage("ShowStatusText: " + sstp.StatusText);

            if (uWigGame1.Visible)
            {
                uWigGame1.SetStatusText(sstp.StatusText);
            }
            else if (uGetInput1.Visible)
            {
                uGetInput1.SetStatusText(sstp.StatusText);
            }
            else if (uMessageBox1.Visible)
            {
                uMessageBox1.SetStatusText(sstp.StatusText);
            }
            else if (uObjectList1.Visible)
            {
                uObjectList1.SetStatusText(sstp.StatusText);
            }
            else if (uCommands1.Visible)
            {
                uObjectList1.SetStatusText(sstp.StatusText);
            }
            return ZonesEngineDll.TRUE;
        }

        /// <summary>
        /// Resets the log, the selections and the list views, then reads the cartridge header. On
        /// the Emulator tab it shows only the details panel, and play starts from its "play"
        /// button. On other tabs play starts at once: log, send Start for a new game, enable the
        /// timer, pick a start point, centre the map at zoom 16, and fill zones, inventory and
        /// tasks.
        /// </summary>
        private void LoadCartridge()
        {
            lvMessages.Items.Clear();
            messages.Clear();
            IsSelectedEm = false;

            lvTasks.Items.Clear();
            lvInventory.Items.Clear();
            lvYouSee.Items.Clear();

            ZonesEngineDll.CartridgeHeader cs = ZonesEngineDll.GetCartridgeHeader();

            cartName = cs.CartridgeName;
            if (tabControl1.SelectedTab == tabPage1)
            {
                uCartridgeDetails1.BindCart(cs);
                uCartridgeDetails1.Show();

                // Removing each handler before adding it keeps it attached once, however many
                // cartridges are loaded.
                uCartridgeDetails1.OnButtonEvent -= new ZonesAuthor.emulator.controls.uCartridgeDetails.ButtonEventHandler(uCartridgeDetails1_OnButtonEvent);
                uObjectList1.OnButtonEvent -= new ZonesAuthor.emulator.controls.uObjectList.ButtonEventHandler(uObjectList1_OnButtonEvent);

                uCartridgeDetails1.OnButtonEvent += new ZonesAuthor.emulator.controls.uCartridgeDetails.ButtonEventHandler(uCartridgeDetails1_OnButtonEvent);
                uObjectList1.OnButtonEvent += new ZonesAuthor.emulator.controls.uObjectList.ButtonEventHandler(uObjectList1_OnButtonEvent);


            }
            else
            {

                if (_restore)
                {

                    LogMessage("Information : " + cs.CartridgeName + ":" + cs.Version +
                            ":" + cs.TargetDevice + " restored");
                }
                else
                {
                    LogMessage("Information : " + cs.CartridgeName + ":" + cs.Version +
                            ":" + cs.TargetDevice + " started");

                    if (!ZonesEngineDll.CartridgeCommand(ZonesEngineDll.CartridgeCommandType.Start))
                    {
                        ProcessErrorMessage();
                    }
                }
                EngineTimer.Enabled = true;
                // A starting location equal to INVALID_ZONEPOINT marks a play-anywhere cartridge.
                // The player may then enter an address; a failed lookup or a No answer uses the
                // fixed point below.
                ZonesEngineDll.ZonePoint zp = cs.StartingLocation;

                if (zp.Latitude == ZonesEngineDll.INVALID_ZONEPOINT.Latitude && 
                    zp.Longitude == ZonesEngineDll.INVALID_ZONEPOINT.Longitude)
                {
                    if (System.Windows.Forms.MessageBox.Show("This is a play anywhere cartridge, do you want to set a starting point from an address?", "Need Play Anywhere starting point",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        frmGetAddressInfo fai = new frmGetAddressInfo();
                        if (fai.ShowDialog(this) == DialogResult.OK)
                        {
                            zp = GetLatLonFromAddress(fai.SearchAddress);
                            if (zp.Latitude == ZonesEngineDll.INVALID_ZONEPOINT.Latitude && zp.Longitude == ZonesEngineDll.INVALID_ZONEPOINT.Longitude)
                            {
                                // use Heathrow
                                zp.Latitude = 51.478105;
                                zp.Longitude = 0;
                            }
                        }
                    }
                    else
                    {
                        // use Heathrow
                        zp.Latitude = 51.478105;
                        zp.Longitude = 0;
                    }
                }

                googleMaps1.SetCenterAndZoom(zp.Latitude, zp.Longitude, 16);
                googleMaps1.MoveMarker(zp.Latitude, zp.Longitude);

                DrawZones();
                GetPlayerInventory();
                GetTasks();
            }
        }

        /// <summary>
        /// Looks up an address over HTTP. Each non-empty field is appended with spaces turned into
        /// "+", so street "12 Main St" becomes "&amp;street=12+Main+St"; zip is appended unchanged.
        /// Returns the found point, or INVALID_ZONEPOINT when the request or parsing throws, or
        /// when the player rejects a doubtful match.
        /// </summary>
        private ZonesEngineDll.ZonePoint GetLatLonFromAddress(Address ad)
        {
            string aurl = url;
            if (ad.street.Length > 0)
            {
                // street needs address number just as in good old US
                aurl += "&street=" + ad.street.Replace(" ", "+");
            }
            if (ad.city.Length > 0)
            {
                aurl += "&city=" + ad.city.Replace(" ", "+");
            }
            if (ad.state.Length > 0)
            {
                aurl += "&state=" + ad.state.Replace(" ", "+");
            }
            if (ad.zip.Length > 0)
            {
                aurl += "&zip=" + ad.zip;
            }

            DialogResult res = DialogResult.OK;
            Utils.LatLonPoint llp = new Utils.LatLonPoint();
            try
            {
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(aurl);
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                StreamReader srResponse = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.UTF8);
                // Read the entire contents and display them.
                string strResponse = srResponse.ReadToEnd();
                XmlDocument xDoc = new XmlDocument();
                // With XmlResolver set to null, no external resources named in the response are
                // fetched while it loads.
                xDoc.XmlResolver = null;
                xDoc.LoadXml(strResponse);


                // Only the first Latitude and Longitude elements are read, parsed with the
                // invariant culture so a "." decimal point works in any locale. A missing element
                // throws, which ends in the catch below.
                XmlNodeList nodeList = xDoc.GetElementsByTagName("Latitude");
                llp = new Utils.LatLonPoint();
                llp.lat = Convert.ToDouble(nodeList[0].InnerText, System.Globalization.CultureInfo.InvariantCulture);

                nodeList = xDoc.GetElementsByTagName("Longitude");
                llp.lon = Convert.ToDouble(nodeList[0].InnerText, System.Globalization.CultureInfo.InvariantCulture);

                nodeList = xDoc.GetElementsByTagName("Result");
                string precision = string.Empty;
                string warning = string.Empty;

                if (nodeList.Count > 0)
                {
                    precision = nodeList[0].Attributes["precision"].Value;

                    // The warning attribute is optional; when it is missing, the exception is
                    // swallowed and warning stays empty.
                    try
                    {
                        warning = nodeList[0].Attributes["warning"].Value;
                    }
                    catch { }
                }

                srResponse.Close();
                httpWebResponse.Close();

                // A warning always asks the player; without one, only a precision other than
                // "address" asks. Answering No makes the method return INVALID_ZONEPOINT.
                if (warning != string.Empty)
                {
                    if (System.Windows.Forms.MessageBox.Show(precision + "\r\n" +
                        warning + "\r\n" +
                    "Do you want to use this address?",
                    "Address Matching", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                    {
                        res = DialogResult.None;
                    }
                }
                else
                {
                    if (precision != "address")
                    {
                        if (System.Windows.Forms.MessageBox.Show("The following is the precision\r\n" +
                            precision + "\r\n" +
                            "Do you want to use this address?",
                            "Address Matching", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                        {
                            res = DialogResult.None;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Error looking up address: " + ex.Message);
                res = DialogResult.None;
            }
            if (res == DialogResult.OK)
            {
                ZonesEngineDll.ZonePoint zp = new ZonesEngineDll.ZonePoint();
                zp.Latitude = llp.lat;
                zp.Longitude = llp.lon;
                return zp;
            }
            return ZonesEngineDll.INVALID_ZONEPOINT;
        }
        /// <summary>
        /// "back" returns to the game menu; "action" opens the commands and "goto" opens
        /// navigation, both for the selected row's object.
        /// </summary>
        private void uObjectList1_OnButtonEvent(string button)
        {
            switch (button)
            {
                case "back":
                    uObjectList1.Hide();
                    uWigGame1.Show();
                    break;
                case "action":
                    uObjectList1.Hide();
                    uCommands1.BindObject(uObjectList1.objIdx);
                    uCommands1.Show();
                    break;
                case "goto":
                    uObjectList1.Hide();
                    uNavigation1.BindObject(uObjectList1.objIdx);
                    uNavigation1.Show();
                    break;
            }

        }
        /// <summary>
        /// "play" starts the loaded cartridge from the details panel, following the same steps as
        /// LoadCartridge's non-Emulator branch, after setting the game menu index to -1.
        /// </summary>
        private void uCartridgeDetails1_OnButtonEvent(string button)
        {
            switch (button)
            {
                case "play":
                    uCartridgeDetails1.Hide();
                    uWigGame1.Show();
                    uWigGame1.idx = -1;
                    ZonesEngineDll.CartridgeHeader cs = ZonesEngineDll.GetCartridgeHeader();

                    if (_restore)
                    {
                        LogMessage("Information : " + cs.CartridgeName + ":" + cs.Version +
                                ":" + cs.TargetDevice + " restored");
                        
                    }
                    else
                    {
                        LogMessage("Information : " + cs.CartridgeName + ":" + cs.Version +
                                ":" + cs.TargetDevice + " started");
                        if (!ZonesEngineDll.CartridgeCommand(ZonesEngineDll.CartridgeCommandType.Start))
                        {
                            ProcessErrorMessage();
                    }
                    }
                    EngineTimer.Enabled = true;
                    ZonesEngineDll.ZonePoint zp = cs.StartingLocation;

                    if (zp.Latitude == ZonesEngineDll.INVALID_ZONEPOINT.Latitude && 
                        zp.Longitude == ZonesEngineDll.INVALID_ZONEPOINT.Longitude)
                    {
                        if (System.Windows.Forms.MessageBox.Show("This is a play anywhere cartridge, do you want to set a starting point from an address?", "Need Play Anywhere starting point",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            frmGetAddressInfo fai = new frmGetAddressInfo();
                            if (fai.ShowDialog(this) == DialogResult.OK)
                            {
                                zp = GetLatLonFromAddress(fai.SearchAddress);
                                if (zp.Latitude == ZonesEngineDll.INVALID_ZONEPOINT.Latitude && zp.Longitude == ZonesEngineDll.INVALID_ZONEPOINT.Longitude)
                                {
                                    // use Heathrow
                                    zp.Latitude = 51.478105;
                                    zp.Longitude = 0;
                                }
                            }
                        }
                        else
                        {
                            // use Heathrow
                            zp.Latitude = 51.478105;
                            zp.Longitude = 0;
                        }
                    }

                    googleMaps1.SetCenterAndZoom(zp.Latitude, zp.Longitude, 16);
                    googleMaps1.MoveMarker(zp.Latitude, zp.Longitude);

                    DrawZones();
                    GetPlayerInventory();
                    GetTasks();

                    break;
            }
        }
        /// <summary>
        /// Rebuilds lvInventory from the player's inventory, tagging each row with its object
        /// index. The names go to category 2 and the indices to the object list, and an open list
        /// has its idx reassigned.
        /// </summary>
        private void GetPlayerInventory()
        {
            lvInventory.BeginUpdate();

            lvInventory.Items.Clear();

            ArrayList invData = new ArrayList();
            List<short> invIdxs = new List<short>();
            short[] exitObjects = ZonesEngineDll.GetPlayerInventoryObjects();
            for (int j = 0; j < exitObjects.Length; j++)
            {
                string name = ZonesEngineDll.GetZObjectName(exitObjects[j]);
                ListViewItem li = new ListViewItem(name);
                li.Tag = exitObjects[j];
                lvInventory.Items.Add(li);
                invData.Add(name);
                invIdxs.Add(exitObjects[j]);
            }
            lvInventory.EndUpdate();

            uWigGame1.SetCatInfo(2, lvInventory.Items.Count, invData);

            uObjectList1.InventoryItems = invIdxs;
            if (uObjectList1.Visible)
            {
                uObjectList1.idx = uObjectList1.idx;
            }
        }

        /// <summary>
        /// Builds arrTasks from every active visible task the engine returns. The category 1 count
        /// includes only incomplete tasks, while the object list and the name list get every active
        /// visible task: three tasks with one complete give a count of 2 and three entries. lvTasks
        /// is redrawn from arrTasks, which drops any column sort.
        /// </summary>
        private void GetTasks()
        {
            arrTasks = new List<WigUtils.ZTask>();

            List<short> taskData = new List<short>();

            ArrayList gt = new ArrayList();
            int taskCount = 0;
            short[] tasks = ZonesEngineDll.GetActiveVisibleTasks();
            for (int j = 0; j < tasks.Length; j++)
            {
                string name = ZonesEngineDll.GetZObjectName(tasks[j]);
                ZonesEngineDll.ZTaskDetails t = ZonesEngineDll.GetTaskDetails(tasks[j]);
                WigUtils.ZTask task;
                task = new WigUtils.ZTask();
                task.name = name;
                task.idx = tasks[j];
                task.isactive = t.IsActive;
                task.iscomplete = t.IsComplete;
                task.isvisible = t.IsVisible;
                    arrTasks.Add(task);
                    if (t.IsActive && t.IsVisible)
                    {
                        if (!t.IsComplete)
                            taskCount++;

                        taskData.Add(tasks[j]);
                    }
                }
            BindTasks();
                foreach (WigUtils.ZTask task in arrTasks)
                {
                    if (task.isactive && task.isvisible)
                        gt.Add(task.name);
            }

            uWigGame1.SetCatInfo(1, taskCount, gt);
            uObjectList1.TaskItems = taskData;
            if (uObjectList1.Visible)
            {
                uObjectList1.idx = uObjectList1.idx;
            }
        }

        /// <summary>
        /// Each row shows the task name and the complete, active and visible flags as True or
        /// False; Tag holds the task index.
        /// </summary>
        private void BindTasks()
        {
            lvTasks.BeginUpdate();
            lvTasks.Items.Clear();
            foreach (WigUtils.ZTask task in arrTasks)
            {
                ListViewItem li = new ListViewItem(task.name);
                li.Tag = task.idx;
                li.SubItems.Add(task.iscomplete.ToString());
                li.SubItems.Add(task.isactive.ToString());
                li.SubItems.Add(task.isvisible.ToString());
                lvTasks.Items.Add(li);
            }
            lvTasks.EndUpdate();
        }



        /// <summary>
        /// Registers the twelve engine callbacks once the form loads; each callback returns
        /// ZonesEngineDll.TRUE. frmEmulator_FormClosed deregisters the same twelve.
        /// </summary>
        private void frmEmulator_Load(object sender, EventArgs e)
        {
            ZonesEngineDll.RegisterCallback(ZonesEngineDll.CallbackEvent.ZoneStateChanged, new ZonesEngineDll.CallbackFn(OnZoneStateChanged));
            ZonesEngineDll.RegisterCallback(ZonesEngineDll.CallbackEvent.CartridgeEvent, new ZonesEngineDll.CallbackFn(OnCartridgeEvent));
            ZonesEngineDll.RegisterCallback(ZonesEngineDll.CallbackEvent.MessageBox, new ZonesEngineDll.CallbackFn(OnMessageBox));
            ZonesEngineDll.RegisterCallback(ZonesEngineDll.CallbackEvent.GetInput, new ZonesEngineDll.CallbackFn(OnGetInput));
            ZonesEngineDll.RegisterCallback(ZonesEngineDll.CallbackEvent.InventoryChanged, new ZonesEngineDll.CallbackFn(OnInventoryChanged));
            ZonesEngineDll.RegisterCallback(ZonesEngineDll.CallbackEvent.AttributeChanged, new ZonesEngineDll.CallbackFn(OnAttributeChanged));
            ZonesEngineDll.RegisterCallback(ZonesEngineDll.CallbackEvent.CommandChanged, new ZonesEngineDll.CallbackFn(OnCommandChanged));
            ZonesEngineDll.RegisterCallback(ZonesEngineDll.CallbackEvent.PlayAudio, new ZonesEngineDll.CallbackFn(OnPlayAudio));
            ZonesEngineDll.RegisterCallback(ZonesEngineDll.CallbackEvent.ShowStatusText, new ZonesEngineDll.CallbackFn(OnShowStatusText));
            ZonesEngineDll.RegisterCallback(ZonesEngineDll.CallbackEvent.DebugLuaOutput, new ZonesEngineDll.CallbackFn(OnDebugLuaOutput));
            ZonesEngineDll.RegisterCallback(ZonesEngineDll.CallbackEvent.EngineErrorEvent, new ZonesEngineDll.CallbackFn(OnEngineErrorEvent));
            ZonesEngineDll.RegisterCallback(ZonesEngineDll.CallbackEvent.ShowScreenEvent, new ZonesEngineDll.CallbackFn(OnShowScreenEvent));
        }

        /// <summary>
        /// Stops the timer first so that no ProcessTime runs during teardown, deregisters every
        /// callback, then finalizes the engine before raising EmulateClosed.
        /// </summary>
        private void frmEmulator_FormClosed(object sender, FormClosedEventArgs e)
        {
            EngineTimer.Enabled = false;
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.ZoneStateChanged);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.CartridgeEvent);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.MessageBox);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.GetInput);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.InventoryChanged);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.AttributeChanged);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.CommandChanged);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.PlayAudio);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.ShowStatusText);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.DebugLuaOutput);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.ShowScreenEvent);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.EngineErrorEvent);
            ZonesEngineDll.FinalizeEngine();

            if (EmulateClosed != null)
            {
                EmulateClosed(null, null);
            }

        }

        /// <summary>
        /// The flag drops positions that arrive while one is still being handled. Invoke blocks
        /// until frmEmulator_ProcessLocation returns, so the flag is cleared only after the engine
        /// has taken the position. Altitude 0 and accuracy 1 are always sent.
        /// </summary>
        private void googleMaps1_PositionReceived(object sender, PositionReceivedArgs e)
        {
            
                if(_bProcessingLocation)
                {
                    return;
                }

            _bProcessingLocation = true;
                _curPosition.Latitude = e.Position.Latitude;
                _curPosition.Longitude = e.Position.Longitude;
                toolStripStatusLabel1.Text = string.Format("Lat: {0}, Lon: {1}", e.Position.Latitude.ToString(), e.Position.Longitude.ToString());
                if (_bRecording)
                    _swPointsFile.WriteLine("{0}, {1}", e.Position.Latitude, e.Position.Longitude);

                if (_bCartOpen)
                {
                // tell the engine about it
                // Must do this in the main thread
                ProcessLocation pl = new ProcessLocation(frmEmulator_ProcessLocation);
                    this.Invoke(pl, new object[] { _curPosition.Latitude, _curPosition.Longitude, 0, 1 });
                }
            _bProcessingLocation = false;
            }

        delegate void ProcessLocation(double lat, double lon, double alt, double accuracy);
        private void googleMaps1_ZoomChanged(object sender, ZoomChangedArgs e)
        {

        }

        private void btnGo_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Wired to the checkbox's Click event; copies the check state to the map's zone
        /// visibility.
        /// </summary>
        private void cbShowZones_CheckedChanged(object sender, EventArgs e)
        {
            googleMaps1.ZonesVisible = cbShowZones.Checked;
        }

        private void btnLoadCart_Click(object sender, EventArgs e)
        {
            LoadCart();
        }

        /// <summary>
        /// Opens a .gwc chosen in the file dialog. It reads the file quickly, closes any open
        /// cartridge with the timer stopped, points the cartridge list at the file's folder and
        /// opens it. On success it offers the .gws save beside the file, updates the status bar and
        /// Sync menu, hides the list and game menu, and calls LoadCartridge.
        /// </summary>
        private void LoadCart()
        {
            _openFileDlg.CheckFileExists = true;
            if (_openFileDlg.ShowDialog() == DialogResult.OK)
            {
                ZonesEngineDll.QuickCartridgeRead(_openFileDlg.FileName);
                if (_bCartOpen)
                {
                    EngineTimer.Enabled = false;
                    ZonesEngineDll.CloseCartridgeFile();
                }
                string cartFilePath = Path.GetDirectoryName(_openFileDlg.FileName);
                uCartridgeList1.Folder = cartFilePath;
                _bCartOpen = ZonesEngineDll.OpenCartridgeFile(_openFileDlg.FileName, cartFilePath, true);
                if (_bCartOpen)
                {
                    string strRestoreFileName = Path.Combine(Path.GetDirectoryName(_openFileDlg.FileName),
                            Path.GetFileNameWithoutExtension(_openFileDlg.FileName) + ".gws");
                    _restore = false;
                    if (File.Exists(strRestoreFileName))
                    {
                        if (RestoreDialog(strRestoreFileName) == DialogResult.Yes)
                        {
                            RestoreCart(strRestoreFileName);
                        }
                    }
                    short cartIdx = ZonesEngineDll.GetCartridgeIndex();
                    toolStripStatusLabel2.Text = ZonesEngineDll.GetZObjectName(cartIdx);
                    menuSyncCartridge.Enabled = true;
                    uCartridgeList1.Visible = false;
                    uWigGame1.Visible = false;
                    LoadCartridge();
                }
            }
        }

        /// <summary>
        /// Shows the save file's header and asks whether to restore it, with Yes as the default.
        /// Any failure while reading the header returns No, so an unreadable save is treated as
        /// declined.
        /// </summary>
        private DialogResult RestoreDialog(string syncFilePath)
        {
            try
            {
                ZonesEngineDll.SyncFileHeader sfh = ZonesEngineDll.QuickSyncFileRead(syncFilePath);
                StringBuilder msg = new StringBuilder();
                msg.Append("Sync File Information\r\n");
                msg.Append(sfh.CartName + "\r\n");
                msg.Append(sfh.CartDate + "\r\n");
                msg.Append(sfh.PlayerName + "\r\n");
                msg.Append(sfh.SyncDate.ToLongDateString() + " " + sfh.SyncDate.ToLongTimeString() + "\r\n");
                msg.Append(sfh.SyncDescription + "\r\n");
                msg.Append(sfh.TargetDevice + "\r\n");
                msg.Append("Do you want to restore this saved game?");
                return System.Windows.Forms.MessageBox.Show(msg.ToString(), "Restore Saved Cartridge?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            }
            catch
            {
                return DialogResult.No;
            }
        }

        /// <summary>
        /// Fits the split container between the menu strip and the bottom panel; with the designer
        /// layout that is 617 − 24 = 593 pixels.
        /// </summary>
        private void frmEmulator_Resize(object sender, EventArgs e)
        {
            splitContainer2.Height = panel2.Top - menuStrip1.Bottom;
        }


        /// <summary>
        /// One log entry: a 1-based id, the text, and the message box (m) or media index (objIdx)
        /// needed to replay it. Fields an entry does not use keep their defaults.
        /// </summary>
        public struct EngineMessage
        {
            public int id;
            public string msg;
            public MessageBox m;
            public short objIdx;
        }

        /// <summary>
        /// Appends an entry, sorts the log with MessageComparer and rebuilds lvMessages in full.
        /// Ids are padded to three digits, so id 7 shows as "007:text" while 1234 prints in full.
        /// Each row's Tag is a boxed copy of its entry.
        /// </summary>
        private void LogMessage(string msg)
        {
            EngineMessage ms = new EngineMessage();
            int id = messages.Count + 1;
            ms.id = id;
            ms.msg = msg;
            messages.Add(ms);

            messages.Sort(new MessageComparer());

            lvMessages.BeginUpdate();
            lvMessages.Items.Clear();

            foreach (EngineMessage em in messages)
            {
                string s = string.Format("{0:000}:{1}", em.id, em.msg);
                ListViewItem li = new ListViewItem(s);
                li.Tag = em;
                lvMessages.Items.Add(li);
            }
            lvMessages.EndUpdate();
        }

        /// <summary>
        /// Same as LogMessage(string), but keeps a media index so PlayAudio can replay it.
        /// </summary>
        private void LogMessage(string msg, short objIdx)
        {
            EngineMessage ms = new EngineMessage();
            int id = messages.Count + 1;
            ms.id = id;
            ms.msg = msg;
            ms.objIdx = objIdx;
            messages.Add(ms);

            messages.Sort(new MessageComparer());

            lvMessages.BeginUpdate();
            lvMessages.Items.Clear();

            foreach (EngineMessage em in messages)
            {
                string s = string.Format("{0:000}:{1}", em.id, em.msg);
                ListViewItem li = new ListViewItem(s);
                li.Tag = em;
                lvMessages.Items.Add(li);
            }
            lvMessages.EndUpdate();
        }

        /// <summary>
        /// Same as LogMessage(string), but keeps the message box so View Details can show it again.
        /// </summary>
        private void LogMessage(string msg, MessageBox m)
        {
            EngineMessage ms = new EngineMessage();
            int id = messages.Count + 1;
            ms.id = id;
            ms.msg = msg;
            ms.m = m;
            messages.Add(ms);

            messages.Sort(new MessageComparer());

            lvMessages.BeginUpdate();
            lvMessages.Items.Clear();

            foreach (EngineMessage em in messages)
            {
                string s = string.Format("{0:000}:{1}", em.id, em.msg);
                ListViewItem li = new ListViewItem(s);
                li.Tag = em;
                lvMessages.Items.Add(li);
            }
            lvMessages.EndUpdate();
        }

        /// <summary>
        /// Maps degrees to one of eight compass names in 45° sectors centred on each point, so 100
        /// gives "E" and 350 gives "N". Values below 0 or above 360, and exactly 360, return an
        /// empty string because no branch covers them.
        /// </summary>
        public static string GetFormattedBearingName(double bearing)
        {
            string strBearing = string.Empty;

            if ((bearing <= 360 && bearing >= 0))
            {
                if (bearing >= 0 && bearing < 22.5)
                {
                    strBearing = "N";
                }
                else if (bearing >= 22.5 && bearing < 67.5)
                {
                    strBearing = "NE";
                }
                else if (bearing >= 67.5 && bearing < 112.5)
                {
                    strBearing = "E";
                }
                else if (bearing >= 112.5 && bearing < 157.5)
                {
                    strBearing = "SE";
                }
                else if (bearing >= 157.5 && bearing < 202.5)
                {
                    strBearing = "S";
                }
                else if (bearing >= 202.5 && bearing < 247.5)
                {
                    strBearing = "SW";
                }
                else if (bearing >= 247.5 && bearing < 292.5)
                {
                    strBearing = "W";
                }
                else if (bearing >= 292.5 && bearing < 337.5)
                {
                    strBearing = "NW";
                }
                else if (bearing >= 337.5 && bearing < 360)
                {
                    strBearing = "N";
                }
            }

            return strBearing;
        }

        /// <summary>
        /// Below 0.1 mile (about 528 ft) it prints whole feet, so 300 gives "300 ft.". Otherwise it
        /// prints miles with one decimal: 1000 ft is 0.189 mi and shows as ".2 mi.", because the
        /// "#.0" pattern drops the leading zero.
        /// </summary>
        public static string GetFormattedDistance(double distFeet)
        {
            String output = "";
            double OVER_ONE_MILE = 0.1;

            if ((distFeet * 0.000189393939) < OVER_ONE_MILE)
            {
                output = distFeet.ToString("0") + " ft.";
            }
            else
            {
                output = (distFeet * 0.000189393939).ToString("#.0") + " mi.";
            }

            return output;
        }

        /// <summary>
        /// Acts on the list that last opened contextMenuStrip2, which the MouseUp handlers record
        /// in its Tag. Object lists open frmObjectDetails for the selected index. On the log,
        /// PlayAudio rows play again and status-text or attribute rows do nothing. Every other row
        /// is replayed as a message box from its stored value, which is empty for entries logged
        /// without one.
        /// </summary>
        private void viewDetailsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (contextMenuStrip2.Tag == lvYouSee)
            {
                if (selectedYouSeeId != -1)
                {
                    frmObjectDetails frmObjDetails = new frmObjectDetails(selectedYouSeeId);
                    frmObjDetails.ShowDialog(this);
                }
            }
            else if (contextMenuStrip2.Tag == lvInventory)
            {
                if (selectedInventoryId != -1)
                {
                    frmObjectDetails frmObjDetails = new frmObjectDetails(selectedInventoryId);
                    frmObjDetails.ShowDialog(this);
                }
            }
            else if (contextMenuStrip2.Tag == lvTasks)
            {
                if (selectedTaskId != -1)
                {
                    frmObjectDetails frmObjDetails = new frmObjectDetails(selectedTaskId);
                    frmObjDetails.ShowDialog(this);
                }
            }
            else if (contextMenuStrip2.Tag == lvMessages)
            {
                if (IsSelectedEm)
                {

                    if (selectedEm.msg.Contains("PlayAudio"))
                    {
                        PlayAudio(selectedEm);
                    }
                    else 
                    {
                        if (selectedEm.msg.ToLower().Contains("showstatus"))
                        { return; }
                    if (selectedEm.msg.ToLower().Contains("attributechanged"))
                        { return; }
                        
                        {
                            ShowMessageBox(selectedEm.m);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Invoke blocks until frmEmulator_DoMsgBox has run, and it needs the form's handle to
        /// exist.
        /// </summary>
        private void ShowMessageBox(MessageBox m)
        {
            object[] args = new object[1];
            args[0] = m;

            // since we get this from the engine we have to do it on the main thread
            this.Invoke(DoMsgBox, args);
        }
        /// <summary>
        /// On the Emulator tab the message goes to the embedded panel; otherwise it goes to the
        /// floating frmMessageBox, shown modeless with this form as owner.
        /// </summary>
        private void frmEmulator_DoMsgBox(MessageBox m)
        {
            if (tabControl1.SelectedTab == tabPage1)
            {
                uMessageBox1.BindContent(m.msg, m.mediaIdx, m.button1, m.button2);
                uMessageBox1.Visible = true;
                uMessageBox1.BringToFront();
            }
            else
            {
                if (frmMsgBox == null)
                {
                    frmMsgBox = new frmMessageBox();
                    frmMsgBox.OnButtonEvent += new frmMessageBox.ButtonEventHandler(frmMsgBox_OnButtonEvent);
                }
                frmMsgBox.em = m;

                // force Show to be after our dialog's Shown event handler
                if (!frmMsgBox.Visible)
                    frmMsgBox.Show(this);
                else
                {
                    frmMsgBox.Visible = false;
                    frmMsgBox.Show(this);
                }
            }
        }
        /// <summary>
        /// Hides the floating box and sends the chosen button to the engine as a
        /// MessageBoxInputType; any other button value sends nothing.
        /// </summary>
        private void frmMsgBox_OnButtonEvent(string button)
        {
            frmMsgBox.Visible = false;
            switch (button)
            {
                case "cancel":
                    ZonesEngineDll.MessageBoxCommand(ZonesEngineDll.MessageBoxInputType.Cancelled);
                    break;
                case "button1":
                    ZonesEngineDll.MessageBoxCommand(ZonesEngineDll.MessageBoxInputType.Button1);
                    break;
                case "button2":
                    ZonesEngineDll.MessageBoxCommand(ZonesEngineDll.MessageBoxInputType.Button2);
                    break;
            }
        }
        /// <summary>
        /// Replays the audio of a logged PlayAudio entry through its stored objIdx. Only WAV and
        /// FDL media play; empty data or any other type plays nothing.
        /// </summary>
        private void PlayAudio(EngineMessage selectedEm)
        {
            ZonesEngineDll.MediaType mt = ZonesEngineDll.MediaType.Unknown;
            byte[] mediaData = ZonesEngineDll.GetZMediaData(selectedEm.objIdx, 0, out mt);
            if (mediaData.Length > 0)
            {
                if (mt == ZonesEngineDll.MediaType.WAV)
                {
                    WigUtils.PlaySound(mediaData);
                }
                else if (mt == ZonesEngineDll.MediaType.FDL)
                {
                    WigUtils.PlayFDLSong(mediaData);
                }
            }
        }

        /// <summary>
        /// Same playback by media index, used when the engine's PlayAudio event arrives.
        /// </summary>
        private void PlayAudio(short mediaIdx)
        {
            ZonesEngineDll.MediaType mt = ZonesEngineDll.MediaType.Unknown;
            byte[] mediaData = ZonesEngineDll.GetZMediaData(mediaIdx, 0, out mt);
            if (mediaData.Length > 0)
            {
                if (mt == ZonesEngineDll.MediaType.WAV)
                {
                    WigUtils.PlaySound(mediaData);
                }
                else if (mt == ZonesEngineDll.MediaType.FDL)
                {
                    WigUtils.PlayFDLSong(mediaData);
                }
            }
        }

        /// <summary>
        /// Records which list owns the shared menu; the export item is shown only for the message
        /// log.
        /// </summary>
        private void lvYouSee_MouseUp(object sender, MouseEventArgs e)
        {
            contextMenuStrip2.Tag = lvYouSee;
            exportMesssagesToolStripMenuItem.Visible = false;
        }

        private void lvInventory_MouseUp(object sender, MouseEventArgs e)
        {
            contextMenuStrip2.Tag = lvInventory;
            exportMesssagesToolStripMenuItem.Visible = false;
        }

        private void lvTasks_MouseUp(object sender, MouseEventArgs e)
        {
            contextMenuStrip2.Tag = lvTasks;
            exportMesssagesToolStripMenuItem.Visible = false;
        }

        private void lvMessages_MouseUp(object sender, MouseEventArgs e)
        {
            contextMenuStrip2.Tag = lvMessages;
            exportMesssagesToolStripMenuItem.Visible = true;
        }

        /// <summary>
        /// Tags are the short object indices set when the rows were built; with no selection the id
        /// becomes -1.
        /// </summary>
        private void lvYouSee_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvYouSee.SelectedIndices.Count == 0)
            {
                selectedYouSeeId = -1;
            }
            else
            {
                selectedYouSeeId = (short)lvYouSee.SelectedItems[0].Tag;
            }
        }

        private void lvInventory_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvInventory.SelectedIndices.Count == 0)
            {
                selectedInventoryId = -1;
            }
            else
            {
                selectedInventoryId = (short)lvInventory.SelectedItems[0].Tag;
            }
        }

        private void lvTasks_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvTasks.SelectedIndices.Count == 0)
            {
                selectedTaskId = -1;
            }
            else
            {
                selectedTaskId = (short)lvTasks.SelectedItems[0].Tag;
            }
        }

        /// <summary>
        /// Unboxes a copy of the logged entry; IsSelectedEm set to false tells the menu handlers
        /// that nothing is selected.
        /// </summary>
        private void lvMessages_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvMessages.SelectedIndices.Count == 0)
            {
                IsSelectedEm = false;
            }
            else
            {
                selectedEm = (EngineMessage)lvMessages.SelectedItems[0].Tag;
                IsSelectedEm = true;
            }
        }

        /// <summary>
        /// Only the You See and Inventory lists run commands here. frmCommands picks a command for
        /// the selected object, which is logged like a panel command and sent with ObjectCommand.
        /// Other lists, or no selection, do nothing.
        /// </summary>
        private void actionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (contextMenuStrip2.Tag == lvYouSee)
            {
                if (selectedYouSeeId != -1)
                {
                    frmCommands frmCmds = new frmCommands(selectedYouSeeId);
                    if (frmCmds.ShowDialog(this) == DialogResult.OK)
                    {
                        controls.uCommands.CommandDetail cmdDetail = frmCmds.SelectedCommandDetail;

                        string msg = "Player Command: " + cmdDetail.text + " ==> " + ZonesEngineDll.GetZObjectName(selectedYouSeeId);
                        if (cmdDetail.IsCommandWith)
                        {
                            msg += " on==> " + ZonesEngineDll.GetZObjectName(cmdDetail.targetIdx);
                        }

                        LogMessage(msg);
                        ZonesEngineDll.ObjectCommand(selectedYouSeeId, cmdDetail.idx, cmdDetail.targetIdx);
                    }
                }
            }
            else if (contextMenuStrip2.Tag == lvInventory)
            {
                if (selectedInventoryId != -1)
                {
                    frmCommands frmCmds = new frmCommands(selectedInventoryId);
                    if (frmCmds.ShowDialog(this) == DialogResult.OK)
                    {
                        controls.uCommands.CommandDetail cmdDetail = frmCmds.SelectedCommandDetail;

                        string msg = "Player Command: " + cmdDetail.text + " ==> " + ZonesEngineDll.GetZObjectName(selectedInventoryId);
                        if (cmdDetail.IsCommandWith)
                        {
                            msg += " on==> " + ZonesEngineDll.GetZObjectName(cmdDetail.targetIdx);
                        }

                        LogMessage(msg);
                        ZonesEngineDll.ObjectCommand(selectedInventoryId, cmdDetail.idx, cmdDetail.targetIdx);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a text dump of the log, in its current order, under a heading with the cartridge
        /// name. Because the heading is always added, the viewer always opens, even for an empty
        /// log.
        /// </summary>
        private void exportMesssagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("====================== Messages for " + cartName + " ======================\r\n\r\n");
            foreach (EngineMessage em in messages)
            {
                string s = string.Format("{0:000}:{1}", em.id, em.msg);
                sb.Append(s + "\r\n");
            }

            if (sb.Length > 0)
            {
                frmMessageView mv = new frmMessageView(sb.ToString());
                mv.ShowDialog(this);
            }

        }

        /// <summary>
        /// Centres the menu on the form's size. For the message log it offers Send Callback Result
        /// with the selected entry's button labels. Cancel appears only when the entry has no
        /// labels, which includes entries that are not message boxes.
        /// </summary>
        private void contextMenuStrip2_Opening(object sender, CancelEventArgs e)
        {
            contextMenuStrip2.Left = this.Width/2 - contextMenuStrip2.Width/2;
            contextMenuStrip2.Top = this.Height/2 - contextMenuStrip2.Height/2;

            if (contextMenuStrip2.Tag == lvMessages)
            {
                menuSendCallbackResult.Visible = true;
                if(selectedEm.m.button1 != null)
                {
                    callbackButton1.Text = selectedEm.m.button1;
                    callbackButton1.Visible = true;
                }
                else
                {
                    callbackButton1.Visible = false;
                }
                if(selectedEm.m.button2 != null)
                {
                    callbackButton2.Text = selectedEm.m.button2;
                    callbackButton2.Visible = true;
                }
                else
                {
                    callbackButton2.Visible = false;
                }
                if(selectedEm.m.button1 == null && selectedEm.m.button2 == null)
                {
                    callbackCancel.Visible = true;
                }
                else
                {
                    callbackCancel.Visible = false;
                }
            }
            else
            {
                menuSendCallbackResult.Visible = false;
            }
        }

        /// <summary>
        /// Centres this menu on the form's size.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            contextMenuStrip1.Left = this.Width / 2 - contextMenuStrip1.Width / 2;
            contextMenuStrip1.Top = this.Height / 2 - contextMenuStrip1.Height / 2;
        }

        /// <summary>
        /// Sorts arrTasks by the clicked column and redraws; nothing happens before GetTasks has
        /// run or when there are no tasks. Only the Task column alternates between ascending and
        /// descending; the other columns always use the same TaskComparer key.
        /// </summary>
        private void lvTasks_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (arrTasks == null)
                return;
            if (arrTasks.Count == 0)
                return;
            switch (e.Column)
            {
                case 0:
                    if (nameAsc)
                    {
                        arrTasks.Sort(new TaskComparer("nameasc"));
                    }
                    else
                    {
                        arrTasks.Sort(new TaskComparer("namedesc"));
                    }
                    nameAsc = !nameAsc;
                    break;
                case 1:
                    arrTasks.Sort(new TaskComparer("iscomplete"));
                    break;
                case 2:
                    arrTasks.Sort(new TaskComparer("isactive"));
                    break;
                case 3:
                    arrTasks.Sort(new TaskComparer("isvisible"));
                    break;
            }
            BindTasks();
        }

        /// <summary>
        /// The callback items send a message-box result straight to the engine, without any panel.
        /// </summary>
        private void callbackButton1_Click(object sender, EventArgs e)
        {
            ZonesEngineDll.MessageBoxCommand(ZonesEngineDll.MessageBoxInputType.Button1);
        }

        private void callbackButton2_Click(object sender, EventArgs e)
        {
            ZonesEngineDll.MessageBoxCommand(ZonesEngineDll.MessageBoxInputType.Button2);
        }

        private void callbackCancel_Click(object sender, EventArgs e)
        {
            ZonesEngineDll.MessageBoxCommand(ZonesEngineDll.MessageBoxInputType.Cancelled);
        }

        /// <summary>
        /// Writes a save file for the running cartridge, then confirms with the cartridge name.
        /// </summary>
        private void menuSyncCartridge_Click(object sender, EventArgs e)
        {
            ZonesEngineDll.CreateSyncFile("Cartridge Sync File: " + cartName);
            System.Windows.Forms.MessageBox.Show("Cartridge Sync File Created\r\n" + cartName);
        }

        /// <summary>
        /// Loads the save into the engine. _bCartOpen takes its success flag, and _restore is set
        /// so the start steps log "restored" and skip Start.
        /// </summary>
        private void RestoreCart(string restoreFileName)
        {
            string cartFilePath = Path.GetDirectoryName(restoreFileName);
            _bCartOpen = ZonesEngineDll.RestoreSyncFile(restoreFileName);
            _restore = true;
        }

        private void menuLoadCart_Click(object sender, EventArgs e)
        {
            LoadCart();
        }

        /// <summary>
        /// Lines starting with "--" are dropped and the rest run as one chunk, each line ending with
        /// a line feed. Only whole-line comments are removed. Any engine error other than "no
        /// error" (case ignored) is appended to the results.
        /// </summary>
        private void btnExecuteLua_Click(object sender, EventArgs e)
        {
            // Empty input does nothing.
            if (txtLuaCommands.Text.Length == 0)
                return;

            string commands = "";
            // Splits on CRLF or LF and drops empty lines. A line is removed only when "--" are its
            // first characters, so an indented comment stays: "x=1", "-- note", "  -- tip" become
            // "x=1\n  -- tip\n".
            string[] bits = txtLuaCommands.Text.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string s in bits)
            {

                if (!s.StartsWith("--"))
                {
                    commands += s + "\n";

                }
            }

            ZonesEngineDll.DebugLuaCommand(commands);
            string err = ZonesEngineDll.GetLastZonesError();
            if (err.ToLower() != "no error")
            {
                txtResults.Text += "\r\n" + err;
            }
        }

        /// <summary>
        /// The execute button is enabled exactly when the box holds text.
        /// </summary>
        private void txtLuaCommands_TextChanged(object sender, EventArgs e)
        {
            if (txtLuaCommands.Text.Length > 0)
            {
                btnExecuteLua.Enabled = true;
            }
            else
            {
                btnExecuteLua.Enabled = false;
            }
        }

        /// <summary>
        /// Selecting the Lua Debug tab moves focus to the statement box.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == tabPage5)
            {
                txtLuaCommands.Focus();
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            txtResults.Text = "";
        }

        private void btnComment_Click(object sender, EventArgs e)
        {
        }

        private void btnUnComment_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows the engine's last error text in a modal box; called after an engine call returns
        /// false.
        /// </summary>
        private void ProcessErrorMessage()
        {
            System.Windows.Forms.MessageBox.Show("A Lua Script error occured:\r\n" + ZonesEngineDll.GetLastZonesError(), "Lua Error");
        }
    }
}
