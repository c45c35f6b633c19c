namespace Player
{
    partial class frmMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            this.menuLeftSoftKey = new System.Windows.Forms.MenuItem();
            this.menuSetCartFolder = new System.Windows.Forms.MenuItem();
            this.menuMap = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuAbout = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuClose = new System.Windows.Forms.MenuItem();
            this.menuExit = new System.Windows.Forms.MenuItem();
            this.menuPauseGps = new System.Windows.Forms.MenuItem();
            this.menuRightSoftKey = new System.Windows.Forms.MenuItem();
            this.pnlSplash = new System.Windows.Forms.Panel();
            this.lblVersionInfo = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pbAnim = new System.Windows.Forms.PictureBox();
            this.pnlEngineError = new System.Windows.Forms.Panel();
            this.btnCloseError = new System.Windows.Forms.Button();
            this.pnlError = new System.Windows.Forms.Panel();
            this.lblError = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.pbBlueScreen = new System.Windows.Forms.PictureBox();
            this.pbSatRecp = new System.Windows.Forms.PictureBox();
            this.pbHome = new System.Windows.Forms.PictureBox();
            this.pbScreen = new System.Windows.Forms.PictureBox();
            this.pnlGoogleMap = new System.Windows.Forms.Panel();
            this.googleMaps1 = new Jalletra.GoogleMaps();
            this.btnMainBack = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.pnlDebug = new System.Windows.Forms.Panel();
            this.btnUnComment = new System.Windows.Forms.Button();
            this.btnComment = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.txtResults = new System.Windows.Forms.TextBox();
            this.btnExecuteLua = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.txtLuaCommands = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.lvMessages = new System.Windows.Forms.ListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnViewMessages = new System.Windows.Forms.Button();
            this.contextMainMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btnMain = new System.Windows.Forms.Button();
            this.uMap1 = new Player.Controls.uMap();
            this.uGetInput1 = new Player.Controls.uGetInput();
            this.uObjectActions1 = new Player.Controls.uObjectActions();
            this.uMessageBox1 = new Player.Controls.uMessageBox();
            this.uObjectDetail1 = new Player.Controls.uObjectDetail();
            this.uObjectList1 = new Player.Controls.uObjectList();
            this.uWigGame1 = new Player.Controls.uWigGame();
            this.uCartridgeDetail1 = new Player.Controls.uCartridgeDetail();
            this.uCartridgeList1 = new Player.Controls.uCartridgeList();
            this.pnlSplash.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbAnim)).BeginInit();
            this.pnlEngineError.SuspendLayout();
            this.pnlError.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbBlueScreen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSatRecp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbHome)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbScreen)).BeginInit();
            this.pnlGoogleMap.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.pnlDebug.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuLeftSoftKey,
            this.menuRightSoftKey});
            // 
            // menuLeftSoftKey
            // 
            this.menuLeftSoftKey.Index = 0;
            this.menuLeftSoftKey.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuSetCartFolder,
            this.menuMap,
            this.menuItem1,
            this.menuAbout,
            this.menuItem2,
            this.menuClose,
            this.menuExit,
            this.menuPauseGps});
            this.menuLeftSoftKey.Text = "Menu";
            // 
            // menuSetCartFolder
            // 
            this.menuSetCartFolder.Index = 0;
            this.menuSetCartFolder.Text = "Set Cartridge Folder...";
            this.menuSetCartFolder.Click += new System.EventHandler(this.menuSetCartFolder_Click);
            // 
            // menuMap
            // 
            this.menuMap.Enabled = false;
            this.menuMap.Index = 1;
            this.menuMap.Text = "Map";
            this.menuMap.Click += new System.EventHandler(this.menuMap_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 2;
            this.menuItem1.Text = "-";
            // 
            // menuAbout
            // 
            this.menuAbout.Index = 3;
            this.menuAbout.Text = "About...";
            this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Enabled = false;
            this.menuItem2.Index = 4;
            this.menuItem2.Text = "-";
            // 
            // menuClose
            // 
            this.menuClose.Enabled = false;
            this.menuClose.Index = 5;
            this.menuClose.Text = "Close Cartridge";
            this.menuClose.Click += new System.EventHandler(this.menuClose_Click);
            // 
            // menuExit
            // 
            this.menuExit.Index = 6;
            this.menuExit.Text = "Exit Wherigo";
            this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
            // 
            // menuPauseGps
            // 
            this.menuPauseGps.Index = 7;
            this.menuPauseGps.Text = "Pause GPS";
            this.menuPauseGps.Click += new System.EventHandler(this.menuPauseGps_Click);
            // 
            // menuRightSoftKey
            // 
            this.menuRightSoftKey.Index = 1;
            this.menuRightSoftKey.Text = "";
            this.menuRightSoftKey.Click += new System.EventHandler(this.menuRightSoftKey_Click);
            // 
            // pnlSplash
            // 
            this.pnlSplash.BackColor = System.Drawing.Color.White;
            this.pnlSplash.Controls.Add(this.lblVersionInfo);
            this.pnlSplash.Controls.Add(this.label1);
            this.pnlSplash.Controls.Add(this.pbAnim);
            this.pnlSplash.Location = new System.Drawing.Point(315, 387);
            this.pnlSplash.Name = "pnlSplash";
            this.pnlSplash.Size = new System.Drawing.Size(185, 201);
            this.pnlSplash.TabIndex = 13;
            // 
            // lblVersionInfo
            // 
            this.lblVersionInfo.Location = new System.Drawing.Point(17, 192);
            this.lblVersionInfo.Name = "lblVersionInfo";
            this.lblVersionInfo.Size = new System.Drawing.Size(210, 108);
            this.lblVersionInfo.TabIndex = 0;
            this.lblVersionInfo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 26F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.SystemColors.GrayText;
            this.label1.Location = new System.Drawing.Point(3, 133);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(234, 47);
            this.label1.TabIndex = 1;
            this.label1.Text = "Wherigo";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pbAnim
            // 
            this.pbAnim.Image = ((System.Drawing.Image)(resources.GetObject("pbAnim.Image")));
            this.pbAnim.Location = new System.Drawing.Point(77, 20);
            this.pbAnim.Name = "pbAnim";
            this.pbAnim.Size = new System.Drawing.Size(80, 80);
            this.pbAnim.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbAnim.TabIndex = 2;
            this.pbAnim.TabStop = false;
            // 
            // pnlEngineError
            // 
            this.pnlEngineError.Controls.Add(this.btnCloseError);
            this.pnlEngineError.Controls.Add(this.pnlError);
            this.pnlEngineError.Controls.Add(this.label2);
            this.pnlEngineError.Controls.Add(this.pbBlueScreen);
            this.pnlEngineError.Location = new System.Drawing.Point(408, 307);
            this.pnlEngineError.Name = "pnlEngineError";
            this.pnlEngineError.Size = new System.Drawing.Size(240, 320);
            this.pnlEngineError.TabIndex = 2;
            this.pnlEngineError.Visible = false;
            // 
            // btnCloseError
            // 
            this.btnCloseError.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnCloseError.Location = new System.Drawing.Point(0, 293);
            this.btnCloseError.Name = "btnCloseError";
            this.btnCloseError.Size = new System.Drawing.Size(240, 27);
            this.btnCloseError.TabIndex = 3;
            this.btnCloseError.Text = "Close(Exit the Application)";
            this.btnCloseError.Click += new System.EventHandler(this.btnCloseError_Click);
            // 
            // pnlError
            // 
            this.pnlError.AutoScroll = true;
            this.pnlError.Controls.Add(this.lblError);
            this.pnlError.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlError.Location = new System.Drawing.Point(0, 147);
            this.pnlError.Name = "pnlError";
            this.pnlError.Size = new System.Drawing.Size(240, 145);
            this.pnlError.TabIndex = 4;
            // 
            // lblError
            // 
            this.lblError.Location = new System.Drawing.Point(2, 0);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(235, 20);
            this.lblError.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.SystemColors.Highlight;
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(0, 127);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(240, 20);
            this.label2.TabIndex = 5;
            this.label2.Text = "OOPS! An Error Occured.";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pbBlueScreen
            // 
            this.pbBlueScreen.Dock = System.Windows.Forms.DockStyle.Top;
            this.pbBlueScreen.Image = ((System.Drawing.Image)(resources.GetObject("pbBlueScreen.Image")));
            this.pbBlueScreen.Location = new System.Drawing.Point(0, 0);
            this.pbBlueScreen.Name = "pbBlueScreen";
            this.pbBlueScreen.Size = new System.Drawing.Size(240, 127);
            this.pbBlueScreen.TabIndex = 6;
            this.pbBlueScreen.TabStop = false;
            // 
            // pbSatRecp
            // 
            this.pbSatRecp.Image = ((System.Drawing.Image)(resources.GetObject("pbSatRecp.Image")));
            this.pbSatRecp.Location = new System.Drawing.Point(26, 41);
            this.pbSatRecp.Name = "pbSatRecp";
            this.pbSatRecp.Size = new System.Drawing.Size(32, 16);
            this.pbSatRecp.TabIndex = 1;
            this.pbSatRecp.TabStop = false;
            this.pbSatRecp.Visible = false;
            // 
            // pbHome
            // 
            this.pbHome.Image = ((System.Drawing.Image)(resources.GetObject("pbHome.Image")));
            this.pbHome.Location = new System.Drawing.Point(7, 41);
            this.pbHome.Name = "pbHome";
            this.pbHome.Size = new System.Drawing.Size(22, 22);
            this.pbHome.TabIndex = 0;
            this.pbHome.TabStop = false;
            this.pbHome.Visible = false;
            this.pbHome.Click += new System.EventHandler(this.pbHome_Click);
            // 
            // pbScreen
            // 
            this.pbScreen.Image = ((System.Drawing.Image)(resources.GetObject("pbScreen.Image")));
            this.pbScreen.Location = new System.Drawing.Point(727, 663);
            this.pbScreen.Name = "pbScreen";
            this.pbScreen.Size = new System.Drawing.Size(336, 523);
            this.pbScreen.TabIndex = 14;
            this.pbScreen.TabStop = false;
            // 
            // pnlGoogleMap
            // 
            this.pnlGoogleMap.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlGoogleMap.Controls.Add(this.googleMaps1);
            this.pnlGoogleMap.Location = new System.Drawing.Point(407, 58);
            this.pnlGoogleMap.Name = "pnlGoogleMap";
            this.pnlGoogleMap.Size = new System.Drawing.Size(200, 223);
            this.pnlGoogleMap.TabIndex = 16;
            // 
            // googleMaps1
            // 
            this.googleMaps1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.googleMaps1.Location = new System.Drawing.Point(0, 0);
            this.googleMaps1.MapType = Jalletra.MapTypes.Streets;
            this.googleMaps1.Name = "googleMaps1";
            this.googleMaps1.Size = new System.Drawing.Size(198, 221);
            this.googleMaps1.TabIndex = 15;
            this.googleMaps1.ZonesVisible = false;
            this.googleMaps1.ZoomLevel = 0;
            this.googleMaps1.PositionReceived += new Jalletra.GoogleMaps.PositionReceivedHandler(this.googleMaps1_PositionReceived);
            // 
            // btnMainBack
            // 
            this.btnMainBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMainBack.Location = new System.Drawing.Point(622, 663);
            this.btnMainBack.Name = "btnMainBack";
            this.btnMainBack.Size = new System.Drawing.Size(75, 22);
            this.btnMainBack.TabIndex = 17;
            this.btnMainBack.Text = "Back";
            this.btnMainBack.UseVisualStyleBackColor = true;
            this.btnMainBack.Visible = false;
            this.btnMainBack.Click += new System.EventHandler(this.btnMainBack_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new System.Drawing.Point(741, 59);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(418, 584);
            this.tabControl1.TabIndex = 19;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(410, 558);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Emulator";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.pnlDebug);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(410, 558);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Lua Debug";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // pnlDebug
            // 
            this.pnlDebug.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlDebug.Controls.Add(this.btnUnComment);
            this.pnlDebug.Controls.Add(this.btnComment);
            this.pnlDebug.Controls.Add(this.btnClear);
            this.pnlDebug.Controls.Add(this.txtResults);
            this.pnlDebug.Controls.Add(this.btnExecuteLua);
            this.pnlDebug.Controls.Add(this.label3);
            this.pnlDebug.Controls.Add(this.txtLuaCommands);
            this.pnlDebug.Controls.Add(this.label4);
            this.pnlDebug.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDebug.Location = new System.Drawing.Point(3, 3);
            this.pnlDebug.Name = "pnlDebug";
            this.pnlDebug.Size = new System.Drawing.Size(404, 552);
            this.pnlDebug.TabIndex = 19;
            // 
            // btnUnComment
            // 
            this.btnUnComment.Image = ((System.Drawing.Image)(resources.GetObject("btnUnComment.Image")));
            this.btnUnComment.Location = new System.Drawing.Point(34, 255);
            this.btnUnComment.Name = "btnUnComment";
            this.btnUnComment.Size = new System.Drawing.Size(26, 26);
            this.btnUnComment.TabIndex = 15;
            this.btnUnComment.UseVisualStyleBackColor = true;
            this.btnUnComment.Visible = false;
            // 
            // btnComment
            // 
            this.btnComment.Image = ((System.Drawing.Image)(resources.GetObject("btnComment.Image")));
            this.btnComment.Location = new System.Drawing.Point(8, 255);
            this.btnComment.Name = "btnComment";
            this.btnComment.Size = new System.Drawing.Size(26, 26);
            this.btnComment.TabIndex = 14;
            this.btnComment.UseVisualStyleBackColor = true;
            this.btnComment.Visible = false;
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(303, 278);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(47, 21);
            this.btnClear.TabIndex = 13;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // txtResults
            // 
            this.txtResults.Location = new System.Drawing.Point(5, 305);
            this.txtResults.Multiline = true;
            this.txtResults.Name = "txtResults";
            this.txtResults.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtResults.Size = new System.Drawing.Size(416, 224);
            this.txtResults.TabIndex = 12;
            this.txtResults.WordWrap = false;
            // 
            // btnExecuteLua
            // 
            this.btnExecuteLua.Enabled = false;
            this.btnExecuteLua.Location = new System.Drawing.Point(83, 255);
            this.btnExecuteLua.Name = "btnExecuteLua";
            this.btnExecuteLua.Size = new System.Drawing.Size(204, 23);
            this.btnExecuteLua.TabIndex = 11;
            this.btnExecuteLua.Text = "Execute Lua Command...";
            this.btnExecuteLua.UseVisualStyleBackColor = true;
            this.btnExecuteLua.Click += new System.EventHandler(this.btnExecuteLua_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(5, 288);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(47, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Result:";
            // 
            // txtLuaCommands
            // 
            this.txtLuaCommands.HideSelection = false;
            this.txtLuaCommands.Location = new System.Drawing.Point(5, 25);
            this.txtLuaCommands.Multiline = true;
            this.txtLuaCommands.Name = "txtLuaCommands";
            this.txtLuaCommands.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLuaCommands.Size = new System.Drawing.Size(416, 224);
            this.txtLuaCommands.TabIndex = 9;
            this.txtLuaCommands.TextChanged += new System.EventHandler(this.txtLuaCommands_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(1, 5);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(178, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Type in Lua Statements below";
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.lvMessages);
            this.tabPage3.Controls.Add(this.panel1);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(410, 558);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Message Log";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // lvMessages
            // 
            this.lvMessages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3});
            this.lvMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvMessages.FullRowSelect = true;
            this.lvMessages.Location = new System.Drawing.Point(0, 0);
            this.lvMessages.Name = "lvMessages";
            this.lvMessages.Size = new System.Drawing.Size(410, 519);
            this.lvMessages.TabIndex = 2;
            this.lvMessages.UseCompatibleStateImageBehavior = false;
            this.lvMessages.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Messsage";
            this.columnHeader3.Width = 419;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnViewMessages);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 519);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(410, 39);
            this.panel1.TabIndex = 1;
            // 
            // btnViewMessages
            // 
            this.btnViewMessages.Location = new System.Drawing.Point(16, 7);
            this.btnViewMessages.Name = "btnViewMessages";
            this.btnViewMessages.Size = new System.Drawing.Size(103, 23);
            this.btnViewMessages.TabIndex = 0;
            this.btnViewMessages.Text = "View Messages";
            this.btnViewMessages.UseVisualStyleBackColor = true;
            this.btnViewMessages.Click += new System.EventHandler(this.btnViewMessages_Click);
            // 
            // contextMainMenu
            // 
            this.contextMainMenu.Name = "contextMainMenu";
            this.contextMainMenu.Size = new System.Drawing.Size(61, 4);
            // 
            // btnMain
            // 
            this.btnMain.ContextMenuStrip = this.contextMainMenu;
            this.btnMain.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMain.Location = new System.Drawing.Point(532, 665);
            this.btnMain.Name = "btnMain";
            this.btnMain.Size = new System.Drawing.Size(75, 22);
            this.btnMain.TabIndex = 21;
            this.btnMain.Text = "Main";
            this.btnMain.UseVisualStyleBackColor = true;
            this.btnMain.Click += new System.EventHandler(this.btnMain_Click);
            // 
            // uMap1
            // 
            this.uMap1.BackColor = System.Drawing.Color.White;
            this.uMap1.Location = new System.Drawing.Point(193, 81);
            this.uMap1.MiniMode = false;
            this.uMap1.Name = "uMap1";
            this.uMap1.ObjectList = null;
            this.uMap1.PlayerHeading = 0D;
            this.uMap1.SelectedZoneIdx = ((short)(0));
            this.uMap1.Size = new System.Drawing.Size(162, 152);
            this.uMap1.TabIndex = 12;
            this.uMap1.units = WigUtils.emUnits.Statute;
            this.uMap1.Visible = false;
            // 
            // uGetInput1
            // 
            this.uGetInput1.BackColor = System.Drawing.Color.White;
            this.uGetInput1.Location = new System.Drawing.Point(12, 563);
            this.uGetInput1.Name = "uGetInput1";
            this.uGetInput1.Size = new System.Drawing.Size(150, 150);
            this.uGetInput1.TabIndex = 10;
            this.uGetInput1.Visible = false;
            // 
            // uObjectActions1
            // 
            this.uObjectActions1.BackColor = System.Drawing.Color.White;
            this.uObjectActions1.Location = new System.Drawing.Point(3, 438);
            this.uObjectActions1.Name = "uObjectActions1";
            this.uObjectActions1.Size = new System.Drawing.Size(150, 150);
            this.uObjectActions1.TabIndex = 8;
            this.uObjectActions1.Visible = false;
            // 
            // uMessageBox1
            // 
            this.uMessageBox1.BackColor = System.Drawing.Color.White;
            this.uMessageBox1.Location = new System.Drawing.Point(325, 520);
            this.uMessageBox1.Name = "uMessageBox1";
            this.uMessageBox1.Size = new System.Drawing.Size(150, 150);
            this.uMessageBox1.TabIndex = 6;
            this.uMessageBox1.Visible = false;
            // 
            // uObjectDetail1
            // 
            this.uObjectDetail1.BackColor = System.Drawing.Color.White;
            this.uObjectDetail1.Location = new System.Drawing.Point(169, 563);
            this.uObjectDetail1.Name = "uObjectDetail1";
            this.uObjectDetail1.PauseGps = false;
            this.uObjectDetail1.Size = new System.Drawing.Size(150, 150);
            this.uObjectDetail1.TabIndex = 4;
            this.uObjectDetail1.units = WigUtils.emUnits.Statute;
            this.uObjectDetail1.Visible = false;
            // 
            // uObjectList1
            // 
            this.uObjectList1.BackColor = System.Drawing.Color.White;
            this.uObjectList1.CatType = null;
            this.uObjectList1.Heading = 0D;
            this.uObjectList1.idx = 0;
            this.uObjectList1.Inventory = null;
            this.uObjectList1.Location = new System.Drawing.Point(159, 438);
            this.uObjectList1.Locations = null;
            this.uObjectList1.Name = "uObjectList1";
            this.uObjectList1.Size = new System.Drawing.Size(150, 150);
            this.uObjectList1.TabIndex = 3;
            this.uObjectList1.Tasks = null;
            this.uObjectList1.units = WigUtils.emUnits.Statute;
            this.uObjectList1.Visible = false;
            this.uObjectList1.YouSeeList = null;
            // 
            // uWigGame1
            // 
            this.uWigGame1.BackColor = System.Drawing.Color.White;
            this.uWigGame1.idx = 0;
            this.uWigGame1.Inventory = null;
            this.uWigGame1.Location = new System.Drawing.Point(3, 282);
            this.uWigGame1.Locations = null;
            this.uWigGame1.Name = "uWigGame1";
            this.uWigGame1.SelectedCategory = "locations";
            this.uWigGame1.Size = new System.Drawing.Size(150, 150);
            this.uWigGame1.TabIndex = 2;
            this.uWigGame1.Tasks = null;
            this.uWigGame1.Visible = false;
            this.uWigGame1.YouSeeList = null;
            // 
            // uCartridgeDetail1
            // 
            this.uCartridgeDetail1.BackColor = System.Drawing.Color.White;
            this.uCartridgeDetail1.Location = new System.Drawing.Point(159, 245);
            this.uCartridgeDetail1.Name = "uCartridgeDetail1";
            this.uCartridgeDetail1.Size = new System.Drawing.Size(196, 187);
            this.uCartridgeDetail1.TabIndex = 1;
            this.uCartridgeDetail1.units = WigUtils.emUnits.Statute;
            this.uCartridgeDetail1.Visible = false;
            // 
            // uCartridgeList1
            // 
            this.uCartridgeList1.BackColor = System.Drawing.Color.White;
            this.uCartridgeList1.Folder = null;
            this.uCartridgeList1.idx = 0;
            this.uCartridgeList1.Location = new System.Drawing.Point(3, 81);
            this.uCartridgeList1.Name = "uCartridgeList1";
            this.uCartridgeList1.SelectedCart = null;
            this.uCartridgeList1.Size = new System.Drawing.Size(184, 189);
            this.uCartridgeList1.TabIndex = 0;
            this.uCartridgeList1.units = WigUtils.emUnits.Statute;
            this.uCartridgeList1.Visible = false;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1188, 742);
            this.Controls.Add(this.pbScreen);
            this.Controls.Add(this.btnMain);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnMainBack);
            this.Controls.Add(this.pnlGoogleMap);
            this.Controls.Add(this.pbHome);
            this.Controls.Add(this.pbSatRecp);
            this.Controls.Add(this.pnlEngineError);
            this.Controls.Add(this.uMap1);
            this.Controls.Add(this.uGetInput1);
            this.Controls.Add(this.uObjectActions1);
            this.Controls.Add(this.uMessageBox1);
            this.Controls.Add(this.uObjectDetail1);
            this.Controls.Add(this.pnlSplash);
            this.Controls.Add(this.uObjectList1);
            this.Controls.Add(this.uWigGame1);
            this.Controls.Add(this.uCartridgeDetail1);
            this.Controls.Add(this.uCartridgeList1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Menu = this.mainMenu1;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Wherigo";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Activated += new System.EventHandler(this.frmMain_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMain_Closing);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Resize += new System.EventHandler(this.frmMain_Resize);
            this.pnlSplash.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbAnim)).EndInit();
            this.pnlEngineError.ResumeLayout(false);
            this.pnlError.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbBlueScreen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSatRecp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbHome)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbScreen)).EndInit();
            this.pnlGoogleMap.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.pnlDebug.ResumeLayout(false);
            this.pnlDebug.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MainMenu mainMenu1;
        private Player.Controls.uCartridgeList uCartridgeList1;
        private Player.Controls.uCartridgeDetail uCartridgeDetail1;
        private Player.Controls.uWigGame uWigGame1;
        private Player.Controls.uObjectList uObjectList1;
        private System.Windows.Forms.Panel pnlSplash;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pbAnim;
        private Player.Controls.uObjectDetail uObjectDetail1;
        private Player.Controls.uMessageBox uMessageBox1;
        private Player.Controls.uObjectActions uObjectActions1;
        private Player.Controls.uGetInput uGetInput1;
        private Player.Controls.uMap uMap1;
        private System.Windows.Forms.Label lblVersionInfo;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.Panel pnlEngineError;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox pbBlueScreen;
        private System.Windows.Forms.Panel pnlError;
        private System.Windows.Forms.Label lblError;
        private System.Windows.Forms.Button btnCloseError;
        public System.Windows.Forms.MenuItem menuLeftSoftKey;
        public System.Windows.Forms.MenuItem menuRightSoftKey;
        public System.Windows.Forms.MenuItem menuExit;
        public System.Windows.Forms.MenuItem menuAbout;
        public System.Windows.Forms.MenuItem menuClose;
        public System.Windows.Forms.PictureBox pbHome;
        public System.Windows.Forms.PictureBox pbSatRecp;
        private System.Windows.Forms.PictureBox pbScreen;
        private Jalletra.GoogleMaps googleMaps1;
        private System.Windows.Forms.Panel pnlGoogleMap;
        private System.Windows.Forms.Button btnMainBack;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Panel pnlDebug;
        private System.Windows.Forms.Button btnUnComment;
        private System.Windows.Forms.Button btnComment;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.TextBox txtResults;
        private System.Windows.Forms.Button btnExecuteLua;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtLuaCommands;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.MenuItem menuSetCartFolder;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.ContextMenuStrip contextMainMenu;
        private System.Windows.Forms.Button btnMain;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.ListView lvMessages;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnViewMessages;
        private System.Windows.Forms.MenuItem menuMap;
        private System.Windows.Forms.MenuItem menuPauseGps;
    }
}
