/*
 * Runs a desktop emulator of the cartridge player. It picks a cartridge folder, lists cartridges,
 * opens one through ZonesEngineDll, and shows the game through a stack of user controls that share
 * one rectangle on the Emulator tab. The current screen is tracked in CurrentVisibleControl, and
 * message and input boxes are laid over it. Position flows from the map's PositionReceived handler
 * or the nmea_ handlers into m_playerInfo, and gpsTimer passes it each second either to the
 * cartridge list and detail screens or to the engine. While a cartridge is open, EngineTimer calls
 * ProcessTime every half second; engine callbacks registered in InitEngine rebuild the zone,
 * object, inventory and task lists and switch screens, and the close paths deregister them and
 * finalize the engine.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Collections.Generic;
using System.Net;
using System.Xml;
using Jalletra.Wherigo.ZonesEngine;

using System.Text;

using GeoFramework.Gps;
using GeoFramework.Gps.Nmea;
using GeoFramework;

namespace Player
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Last known player position, shared by the position handlers, gpsTimer_Tick, the Go To
        /// handler and every BindObject call that needs a heading. A new instance is all zeros, so
        /// a fresh form reports latitude 0, longitude 0 and accuracy 0 until a position arrives.
        /// </summary>
        internal  struct PlayerInfo
        {
            internal double lat;
            internal double lon;
            internal double alt;
            /// <summary>
            /// Accuracy is in feet on the NMEA path, and -1 means no satellite lock; gpsTimer_Tick
            /// maps this value onto the satellite icon.
            /// </summary>
            internal double accuracy;
            /// <summary>
            /// Heading in decimal degrees, written only by nmea_BearingReceived and passed to the
            /// list, map and detail screens.
            /// </summary>
            internal double heading;
        }

        /// <summary>
        /// Base address of the geocoding request; GetLatLonFromAddress appends street, city, state
        /// and zip query parameters to it.
        /// </summary>
        const string url = "http://api.local.yahoo.com/MapsService/V1/geocode?appid=YOUR_APP_ID";

        /// <summary>
        /// Read by nmea_PositionReceived for altitude and dilution, and checked for null in
        /// btnCloseError_Click before it is stopped.
        /// </summary>
        GeoFramework.Gps.Nmea.NmeaInterpreter nmea;
        /// <summary>
        /// One-second timer that pushes m_playerInfo onward; nmea_SatelliteFixObtained turns it on
        /// unless the GPS is paused, and every exit path turns it off.
        /// </summary>
        System.Windows.Forms.Timer gpsTimer;
        /// <summary>
        /// True while the engine holds an open cartridge; it is set from the return value of
        /// OpenCartridgeFile and gates EngineTimer_Tick, the engine branch of gpsTimer_Tick and the
        /// save prompts.
        /// </summary>
        bool _bCartOpen=false;
        /// <summary>
        /// True for the whole of LoadCart, including its modal prompts, which keep pumping
        /// messages, so gpsTimer_Tick skips ticks while a cartridge is half opened.
        /// </summary>
        bool _bCartOpening = false;
        /// <summary>
        /// Toggled by the Pause GPS menu; while true, Go To on the detail screen moves the player,
        /// and nmea_SatelliteFixObtained leaves gpsTimer as it is.
        /// </summary>
        bool _bPauseGps = false;
        PlayerInfo m_playerInfo;

        bool mainActivated=false;
        /// <summary>
        /// Half-second timer that drives the engine's clock; SetupGame starts it, and every close
        /// path stops it before CloseCartridgeFile.
        /// </summary>
        System.Windows.Forms.Timer EngineTimer;
        public event EventHandler EmulateClosed;

        /// <summary>
        /// The key handler matches the same two values as literals in its switch rather than
        /// through these constants.
        /// </summary>
        const int RightHWKey = 196;
        const int LeftHWKey = 193;

        /// <summary>
        /// The screen that navigation hides and replaces. Many handlers dereference it without a
        /// null check, so both constructors set it to uCartridgeList1 before any of them can run.
        /// </summary>
        UserControl CurrentVisibleControl = null;
        /// <summary>
        /// Set only by menuMap_Click to the screen the map replaced; the map branch of
        /// menuRightSoftKey_Click restores it and then clears it.
        /// </summary>
        UserControl PreviousVisibleControl = null;
        /// <summary>
        /// Cartridge name from the selected header, used in the sync file description and in the
        /// close prompt.
        /// </summary>
        string cartName="";
        /// <summary>
        /// Raised while key or Enter processing is changing lists and screens, so gpsTimer_Tick
        /// skips that tick rather than update a list mid-change.
        /// </summary>
        bool _bListProcessing=false;
        double hdop;
        /// <summary>
        /// Re-entrancy guard for the engine location call in gpsTimer_Tick; engine callbacks call
        /// Application.DoEvents, which can let another tick fire while the first is still inside
        /// the engine.
        /// </summary>
        bool _bProcessingLocation=false;

        /// <summary>
        /// Set when the engine asks for a screen. While it is set, action buttons are ignored and
        /// sub-actions skip ValidateScreenDisplay. SwitchScreenDetail, menuRightSoftKey_Click and
        /// ProcessEnterKey clear it.
        /// </summary>
        bool _bEngineShowScreen = false;

        /// <summary>
        /// Re-entrancy guard for OnZoneStateChanged; a nested call returns TRUE at once and changes
        /// no lists.
        /// </summary>
        bool _bZoneStateChangeProcessing = false;

        /// <summary>
        /// Created in Init rather than by the designer; tiReloadCartList is its context menu twin,
        /// and each code path that enables or disables one sets the other.
        /// </summary>
        public MenuItem menuReloadCartList;
        public MenuItem menuUnits;

        /// <summary>
        /// Units drop-down on the context menu. Its two item texts must equal the emUnits names,
        /// because GetConfigSettings and tdMenuUnits_DropDownItemClicked match on that text.
        /// </summary>
        public ToolStripDropDownButton tdMenuUnits;

        public ToolStripMenuItem tiReloadCartList;
        
        /// <summary>
        /// True when the open cartridge's header has PlayerId -1. It shows the Lua Debug and
        /// Message Log tabs and makes DrawZones also draw inactive and hidden zones.
        /// </summary>
        bool IsBuilder = false;
        /// <summary>
        /// Keep the two tab pages alive while SetupGame has removed them from tabControl1, so they
        /// can be added back for the next cartridge that needs them.
        /// </summary>
        TabPage TabDebug;
        TabPage TabMessages;

        /// <summary>
        /// Set by the engine's SaveClose notification and consumed on the next EngineTimer tick,
        /// which runs the close prompt outside the engine callback.
        /// </summary>
        bool bNeedSaveClose = false;

        WigUtils.emUnits m_units;
        /// <summary>
        /// Assigning units pushes the value into the five controls that show distances, so setting
        /// the property is the only way to keep them in step; GetConfigSettings and the units
        /// drop-down both go through it.
        /// </summary>
        public WigUtils.emUnits units
        {
            get { return m_units; }
            set 
            {
                m_units = value;
                uCartridgeDetail1.units = value;
                uCartridgeList1.units = value;
                uObjectDetail1.units = value;
                uObjectList1.units = value;
                uMap1.units = value;
            }
        }

        /// <summary>
        /// Starts with the folder prompt. If the user cancels, the cartridge list keeps the null
        /// Folder the designer gave it. It then starts gpsTimer by calling
        /// nmea_SatelliteFixObtained with nulls, which that handler tolerates because it reads only
        /// form state, swaps the splash for the cartridge list, and lays out the controls once.
        /// </summary>
        public frmMain()
        {
            Init();

            // bind the cartridge list with the folder containing cartridges
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.Description = "Select a folder containing Playable Cartridges (*.gwc)";
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                uCartridgeList1.Folder = dlg.SelectedPath;
            }

            menuExit.Enabled = false;
            nmea_SatelliteFixObtained(null, null);
            mainActivated = true;

            pnlSplash.Visible = false;
            menuExit.Enabled = true;
            // set the focus for cartridge list
            uCartridgeList1.Visible = true;
            uCartridgeList1.Focus();
            // Runs the list's GotFocus handler directly instead of relying on the Focus call to
            // raise the event.
            uCartridgeList1.uCartridgeList_GotFocus(null, null);
            this.tiReloadCartList.Enabled = true;
          
            CurrentVisibleControl = uCartridgeList1;

            // Lays out every screen for the current client size; the same method runs on each
            // Resize.
            frmMain_Resize(null, null);
        }
        /// <summary>
        /// Same start-up as the parameterless constructor, but the given path becomes the cartridge
        /// folder without asking the user.
        /// </summary>
        public frmMain(string CartFilePath)
        {
            Init();
            uCartridgeList1.Folder = CartFilePath;

            menuExit.Enabled = false;
            nmea_SatelliteFixObtained(null, null);
            mainActivated = true;

            pnlSplash.Visible = false;
            menuExit.Enabled = true;
            // set the focus for cartridge list
            uCartridgeList1.Visible = true;
            uCartridgeList1.Focus();
            uCartridgeList1.uCartridgeList_GotFocus(null, null);
            this.tiReloadCartList.Enabled = true;
            CurrentVisibleControl = uCartridgeList1;

            frmMain_Resize(null, null);
        }
        /// <summary>
        /// Order matters here. InitializeComponent creates every control that the later lines
        /// touch, the engine is initialized and its callbacks registered before any cartridge can
        /// open, and only then are the designer-placed controls moved onto the Emulator tab and the
        /// context menu built from the soft key menu. GetConfigSettings runs last because its units
        /// setter writes into controls that must already exist.
        /// </summary>
        void Init()
        {
            // required - don't touch
            InitializeComponent();


            // init  - gps timer
            gpsTimer = new System.Windows.Forms.Timer();
            gpsTimer.Interval = 1000;
            gpsTimer.Tick += new EventHandler(gpsTimer_Tick);

            // init player info
            m_playerInfo = new PlayerInfo();      // clear out player info

            // wire up events
            uCartridgeList1.OnKeyEvent += new KeyEventHandler(uBase_OnKeyEvent);
            uCartridgeDetail1.OnKeyEvent += new KeyEventHandler(uBase_OnKeyEvent);
            uCartridgeDetail1.OnButtonEvent += new EventHandler(uCartridgeDetail1_OnButtonEvent);
            uWigGame1.OnKeyEvent += new KeyEventHandler(uBase_OnKeyEvent);
            uObjectList1.OnKeyEvent += new KeyEventHandler(uBase_OnKeyEvent);
            uObjectDetail1.OnKeyEvent += new KeyEventHandler(uBase_OnKeyEvent);
            uMessageBox1.OnButtonEvent += new Player.Controls.uMessageBox.ButtonEventHandler(uMessageBox1_OnButtonEvent);
            uObjectDetail1.OnActionButtonEvent += new EventHandler(uObjectDetail1_OnActionButtonEvent);
            uObjectDetail1.OnSubActionEvent += new EventHandler(uObjectDetail1_OnSubActionEvent);
            uObjectActions1.OnButtonEvent += new Player.Controls.uObjectActions.ButtonEventHandler(uObjectActions1_OnButtonEvent);
            uGetInput1.OnButton += new Player.Controls.uGetInput.OnButtonHandler(uGetInput1_OnButton);
            uObjectDetail1.OnGoToEvent += new EventHandler(uObjectDetail1_OnGoToEvent);

            // A mouse-up on any of these three screens is treated as Enter, and ProcessEnterKey
            // then decides what to open.
            uCartridgeList1.MouseUp += new MouseEventHandler(uBase_MouseUp);
            uWigGame1.MouseUp += new MouseEventHandler(uBase_MouseUp);
            uObjectList1.MouseUp += new MouseEventHandler(uBase_MouseUp);

            this.menuReloadCartList = new MenuItem();
            this.menuReloadCartList.Text = "Reload Cartridge List";
            this.menuReloadCartList.Enabled = false;
            this.menuReloadCartList.Click += new EventHandler(menuReloadCartList_Click);

            // The context menu copy starts with the same text and disabled state as
            // menuReloadCartList.
            this.tiReloadCartList = new ToolStripMenuItem();
            this.tiReloadCartList.Text = this.menuReloadCartList.Text;
            this.tiReloadCartList.Enabled = this.menuReloadCartList.Enabled;
            this.tiReloadCartList.Click += new EventHandler(menuReloadCartList_Click);

            this.tdMenuUnits = new ToolStripDropDownButton();
            this.tdMenuUnits.Text = "Units";
            // The item texts "Statute" and "Metric" are the strings compared against emUnits names
            // when loading and saving the setting.
            this.tdMenuUnits.DropDownItems.Add(new ToolStripMenuItem("Statute"));
            this.tdMenuUnits.DropDownItems.Add(new ToolStripMenuItem("Metric"));
            this.tdMenuUnits.DropDownItemClicked += new ToolStripItemClickedEventHandler(tdMenuUnits_DropDownItemClicked);
            // ProcessTime runs every 500 ms, and only while _bCartOpen is true.
            this.EngineTimer = new System.Windows.Forms.Timer();
            this.EngineTimer.Interval = 500;
            this.EngineTimer.Tick += new EventHandler(EngineTimer_Tick);

              // populate version
            string s = "Version: " + Assembly.GetExecutingAssembly().GetName().Version + "\r\n";
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
            string fullpath = Path.Combine(path,"Player.exe");
            string DateTime =  File.GetLastWriteTime(fullpath).ToShortDateString() + " " + File.GetLastWriteTime(fullpath).ToShortTimeString();
            
            lblVersionInfo.Text = s + "Date: " + DateTime;

            // show splash screen on start
            pnlSplash.Visible = true;

            googleMaps1.ZonesVisible = true;
            // The callbacks must be registered before the first cartridge opens, because opening
            // and starting a cartridge already raise engine events.
            InitEngine();

            // Controls.Add moves each control from the form onto tabPage1, since a control has one
            // parent. frmMain_Resize later sends pbScreen to the back, so the game screens paint
            // above it.
            tabPage1.Controls.Add(pbScreen);
            tabPage1.Controls.Add(pnlSplash);
            tabPage1.Controls.Add(pnlEngineError);
            tabPage1.Controls.Add(uCartridgeList1);
            tabPage1.Controls.Add(uCartridgeDetail1);
            tabPage1.Controls.Add(uWigGame1);
            tabPage1.Controls.Add(uObjectList1);
            tabPage1.Controls.Add(uObjectDetail1);
            tabPage1.Controls.Add(uMessageBox1);
            tabPage1.Controls.Add(uObjectActions1);
            tabPage1.Controls.Add(uGetInput1);
            tabPage1.Controls.Add(uMap1);
            tabPage1.Controls.Add(pbHome);
            tabPage1.Controls.Add(pbSatRecp);
            tabPage1.Controls.Add(this.btnMainBack);
            tabPage1.Controls.Add(this.btnMain);

            // set up the Main Dropdown Off Context Menu
            int i=0;
            // Items are copied in menuLeftSoftKey order, so contextMainMenu becomes Set Cartridge
            // Folder, Map, separator, About, separator, Close, Exit, Pause GPS, with Reload and Units
            // added after. This is why contextMainMenu.Items[1] means the Map entry everywhere in
            // this form. Reordering the soft key menu moves that index.
            foreach (MenuItem m in this.menuLeftSoftKey.MenuItems)
            {
                // Items.Add(string) with "-" yields a separator, which the cast below must never
                // touch; the text check just below keeps it out.
                contextMainMenu.Items.Add(m.Text);
                // A "-" text is added to the strip as a separator, not a ToolStripMenuItem. So the
                // cast and the Click wiring only run for real entries, and i counts only those: 0
                // folder, 1 map, 2 about, 3 close, 4 exit, 5 pause gps.
                if (m.Text != "-")
                {
                    switch (i)
                    {
                        case 0:
                            ((System.Windows.Forms.ToolStripMenuItem)(contextMainMenu.Items[contextMainMenu.Items.Count - 1])).Click += new System.EventHandler(this.menuSetCartFolder_Click);
                            break;
                        case 1:
                            ((System.Windows.Forms.ToolStripMenuItem)(contextMainMenu.Items[contextMainMenu.Items.Count - 1])).Click += new System.EventHandler(this.menuMap_Click);
                            break;
                        case 2:
                            ((System.Windows.Forms.ToolStripMenuItem)(contextMainMenu.Items[contextMainMenu.Items.Count - 1])).Click += new System.EventHandler(this.menuAbout_Click);
                            break;
                        case 3:
                            ((System.Windows.Forms.ToolStripMenuItem)(contextMainMenu.Items[contextMainMenu.Items.Count - 1])).Click += new System.EventHandler(this.menuClose_Click);
                            break;
                        case 4:
                            ((System.Windows.Forms.ToolStripMenuItem)(contextMainMenu.Items[contextMainMenu.Items.Count - 1])).Click += new System.EventHandler(this.menuExit_Click);
                            break;
                        case 5:
                            ((System.Windows.Forms.ToolStripMenuItem)(contextMainMenu.Items[contextMainMenu.Items.Count - 1])).Click += new System.EventHandler(this.menuPauseGps_Click);
                            break;
                    }
                    i++;
                }
            }

            // Added after the copied entries so that they do not shift the Map entry away from
            // index 1.
            contextMainMenu.Items.Add(this.tiReloadCartList);
            contextMainMenu.Items.Add(this.tdMenuUnits);
            // The form enables and disables the Map entry through contextMainMenu.Items[1]; the soft
            // key menu's Map, off until a game starts, follows it.
            contextMainMenu.Items[1].Enabled = menuMap.Enabled;
            contextMainMenu.Items[1].EnabledChanged += delegate { menuMap.Enabled = contextMainMenu.Items[1].Enabled; };
            // SetupGame removes these pages for normal cartridges by index, so the references are
            // needed to put them back for a builder cartridge.
            TabDebug = tabPage2;
            TabMessages = tabPage3;

            // Zone names are drawn on the embedded map, and closest points are not.
            uMap1.ShowClosestPoints = false;
            uMap1.ShowZoneNames = true;

            GetConfigSettings();
        }

        /// <summary>
        /// Reads the Units key from wigconfig.config beside the executable. An absent file or key
        /// gives Statute and "Metric" gives Metric. Any other stored text skips the setter, so the
        /// controls keep the Statute value the designer gave them. Then the drop-down item whose
        /// text equals the current units is checked.
        /// </summary>
        private void GetConfigSettings()
        {
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
            string fullpath = Path.Combine(path, "wigconfig.config");
            ConfigSettings cs = new ConfigSettings(fullpath);
            if (cs.ConfigExists)
            {
                string units = cs.GetString("Units");
                if (units == null)
                {
                    this.units = WigUtils.emUnits.Statute;
                }
                else if (units == WigUtils.emUnits.Statute.ToString())
                {
                   this.units = WigUtils.emUnits.Statute;
                }
                else if (units == WigUtils.emUnits.Metric.ToString())
                {
                    this.units = WigUtils.emUnits.Metric;
                }
            }
            else
            {
                this.units = WigUtils.emUnits.Statute;
            }
            // Both items start unchecked when Init creates them, so checking the first match and
            // stopping leaves exactly one checked.
            foreach (ToolStripMenuItem ti in this.tdMenuUnits.DropDownItems)
            {
                if (ti.Text == this.units.ToString())
                {
                    ti.Checked = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Writes the current units name under the same Units key and file that GetConfigSettings
        /// reads, so the choice carries over to the next start. AutoWrite is turned on before the
        /// value is set.
        /// </summary>
        private void SaveSettings()
        {
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
            string fullpath = Path.Combine(path, "wigconfig.config");
            ConfigSettings cs = new ConfigSettings(fullpath);
            cs.AutoWrite = true;
            cs.SetValue("Units", units.ToString());
        }

        #region CartridgeDetail Events
        /// <summary>
        /// The detail screen's button opens the cartridge, the same path as Enter on that screen in
        /// ProcessEnterKey.
        /// </summary>
        void uCartridgeDetail1_OnButtonEvent(object sender, EventArgs e)
        {
            LoadCart();
        }
        #endregion

        /// <summary>
        /// Besides advancing engine time, this tick is where an engine-requested save-and-close
        /// takes effect. The flag is cleared before menuClose_Click shows its modal prompt, because
        /// that prompt pumps messages and further ticks would otherwise open a second prompt.
        /// </summary>
        private void EngineTimer_Tick(object sender, System.EventArgs e)
        {
            if (_bCartOpen)
            {
                ZonesEngineDll.ProcessTime();

                if (this.bNeedSaveClose)
                {
                    this.bNeedSaveClose = false;
                    this.menuClose_Click(null, null);
                }
            }
        }
        /// <summary>
        /// Lets gpsTimer_Tick pass the four position values through Control.Invoke.
        /// </summary>
        private delegate void ProcessLocation(double lat, double lon, double alt, double accuracy);
        void frmMain_ProcessLocation(double lat, double lon, double alt, double accuracy)
        {
            ZonesEngineDll.ProcessLocation(lat, lon, alt, accuracy);
        }
        /// <summary>
        /// Closes any open cartridge first, then opens the selected one with its own folder as the
        /// working folder. On success it wipes every game list and screen. Then it looks for a sync
        /// file with the same base name and the .gws extension, for example C:\carts\Walk.gwc gives
        /// C:\carts\Walk.gws, and either restores it, starts fresh, or closes again on Cancel. This
        /// resume check runs whether or not the open succeeded, and SetupGame does nothing while
        /// _bCartOpen is false.
        /// </summary>
        private void LoadCart()
        {
            _bCartOpening = true;

            if (_bCartOpen)
            {
                this.EngineTimer.Enabled = false;
                ZonesEngineDll.CloseCartridgeFile();
            }

            // Only an exact "Windows PPC" target passes silently; any other value, including a
            // different letter case, shows the warning, and loading continues either way.
            if (uCartridgeList1.SelectedCartHeader.targetdevice != "Windows PPC")
            {
                MessageBox.Show("Warning: This cartridge was created for devices other than a Pocket PC. Graphics and sounds may not display or sound correct.");
            }

            string sfullpathCart = uCartridgeList1.SelectedCartHeader.filename;
            string folder = Path.GetDirectoryName(sfullpathCart);

            _bCartOpen = ZonesEngineDll.OpenCartridgeFile(sfullpathCart, folder, true);

            if (_bCartOpen)
            {
                // Clears status text, lists, message box, actions and map so that nothing from the
                // previous cartridge shows in the new game.
                uWigGame1.StatusText = "";
                uObjectList1.StatusText = "";
                uWigGame1.Locations = null;
                uWigGame1.Tasks = null;
                uWigGame1.YouSeeList = null;
                uWigGame1.Inventory = null;
                uObjectList1.ClearAll();
                uMessageBox1.ClearContents();
                uObjectActions1.Clear();
                uMap1.Clear();

                uWigGame1.Reset();

                cartName = uCartridgeList1.SelectedCartHeader.cartName;
                string resumefile = Path.Combine(Path.GetDirectoryName(sfullpathCart), Path.GetFileNameWithoutExtension(sfullpathCart) + ".gws");

                // The message log is per cartridge, so old engine log lines are dropped here.
                this.lvMessages.Items.Clear();	// clear out any old sync file messages
            }
            else
            {
                string LuaErrorMessage = ZonesEngineDll.GetLastZonesError();
                MessageBox.Show("Error Opening Cartridge\r\n" + LuaErrorMessage);
            }
            // Path.Combine of the folder and base name plus ".gws" yields the same path as
            // resumefile, so the file tested is the file read below.
            if (File.Exists(Path.Combine(Path.GetDirectoryName(sfullpathCart), Path.GetFileNameWithoutExtension(sfullpathCart)) + ".gws") == true)
            {
                string resumefile = Path.Combine(Path.GetDirectoryName(sfullpathCart), Path.GetFileNameWithoutExtension(sfullpathCart) + ".gws");
                try
                {
                    // Reading the sync header can throw; the catch below then starts a new game
                    // instead of resuming.
                    string syncinfo = GetCartResumeInfo(resumefile);
                    DialogResult res = MessageBox.Show("Resume the saved game?\r\n" + syncinfo, "Opening " + uCartridgeList1.SelectedCartHeader.cartName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                    // yes - resume
                    if (res == DialogResult.Yes)
                    {
                        // A restored game continues from its saved state, so no Start command is
                        // sent on this branch.
                        ZonesEngineDll.RestoreSyncFile(resumefile);
                        // we're ready to go, get the UI rolling
                        SetupGame();
                    }
                    // no - start new game
                    else if (res == DialogResult.No)
                    {
                        // SetupGame runs before Start, so the callbacks that Start raises find
                        // uWigGame1 already shown and recorded as CurrentVisibleControl.
                        SetupGame();
                        ZonesEngineDll.CartridgeCommand(ZonesEngineDll.CartridgeCommandType.Start);
                    }
                    // cancel - clean up
                    else
                    {
                        // Cancel undoes the open and returns early, so _bCartOpening is reset here
                        // rather than at the end of the method.
                        EngineTimer.Enabled = false;
                        ZonesEngineDll.CloseCartridgeFile();
                        this._bCartOpening = false;
                        this._bCartOpen = false;
                        return;
                    }
                }
                catch
                {
                    SetupGame();
                    ZonesEngineDll.CartridgeCommand(ZonesEngineDll.CartridgeCommandType.Start);
                }
            }
            // otherwise, start new game
            else
            {
                SetupGame();
                ZonesEngineDll.CartridgeCommand(ZonesEngineDll.CartridgeCommandType.Start);
            }
            _bCartOpening = false;
        }
        /// <summary>
        /// Switches from the cartridge detail screen to the game screen, fills inventory and tasks,
        /// enables Map, and starts EngineTimer. It then picks a map centre: the header's starting
        /// point or, for a play-anywhere cartridge, an address lookup or a fixed fallback point. It
        /// also shows or hides the builder tabs and draws the zones.
        /// </summary>
        private void SetupGame()
        {
            if (_bCartOpen)
            {
                short idx = ZonesEngineDll.GetCartridgeIndex();
                // The window title becomes the name of the cartridge object that the engine
                // reports.
                this.Text = ZonesEngineDll.GetZObjectName(idx);

                this.EngineTimer.Enabled = true;

                menuLeftSoftKey.MenuItems.Remove(menuReloadCartList);
                // Both reload entries stay disabled for the whole game; menuClose_Click re-enables
                // the context menu copy.
                this.menuReloadCartList.Enabled = false;
                this.tiReloadCartList.Enabled = this.menuReloadCartList.Enabled;

                uCartridgeDetail1.Visible = false;
                uWigGame1.Visible = true;
                uWigGame1.Focus();

                CurrentVisibleControl = uWigGame1;

                GetPlayerInventory();
                GetTasks();

                // Index 1 of contextMainMenu is the Map entry, as set up in Init.
                contextMainMenu.Items[1].Enabled = true;
                ZonesEngineDll.CartridgeHeader Header = ZonesEngineDll.GetCartridgeHeader();
                ZonesEngineDll.ZonePoint point = Header.StartingLocation;

                // see if it's a play anywhere cartridge, if so, get a starting point
                if (point.Latitude == ZonesEngineDll.INVALID_ZONEPOINT.Latitude && point.Longitude == ZonesEngineDll.INVALID_ZONEPOINT.Longitude)
                {
                    if (MessageBox.Show("This is a play anywhere cartridge, do you want to set a starting point from an address?", "Need Play Anywhere starting point", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // get the address from the user
                        frmGetAddressInfo dlg = new frmGetAddressInfo();
                        if (dlg.ShowDialog(this) == DialogResult.OK)
                        {
                            // GetLatLonFromAddress returns INVALID_ZONEPOINT when the lookup fails
                            // or the user rejects the match, and that result is replaced with the
                            // same fallback point used when the user declines. Only a confirmed
                            // dialog changes point here.
                            point = GetLatLonFromAddress(dlg.SearchAddress);
                            if (point.Latitude == ZonesEngineDll.INVALID_ZONEPOINT.Latitude && point.Longitude == ZonesEngineDll.INVALID_ZONEPOINT.Longitude)
                            {
                                point.Latitude = 51.478105;
                                point.Longitude = 0;
                            }
                        }
                    }
                    else
                    {
                        // location not given, default to blackheath
                        point.Latitude = 51.478105;
                        point.Longitude = 0;
                    }
                }

                if (Header.PlayerId == -1)
                {
                    this.IsBuilder = true;
                    // A count of 1 means only the Emulator page is present, so the two saved pages
                    // are appended after it.
                    if (this.tabControl1.TabPages.Count == 1)
                    {
                        this.tabControl1.TabPages.Add(this.TabDebug);
                        this.tabControl1.TabPages.Add(this.TabMessages);
                    }
                }
                else
                {
                    this.IsBuilder = false;
                    if (this.tabControl1.TabPages.Count != 1)
                    {
                        // With three pages, the first RemoveAt(1) drops Lua Debug and shifts
                        // Message Log into index 1, so the second RemoveAt(1) drops that one; the
                        // pair relies on exactly those two pages following the Emulator page.
                        this.tabControl1.TabPages.RemoveAt(1);
                        this.tabControl1.TabPages.RemoveAt(1);
                    }
                }

                // The map is centred at zoom level 16, the marker is placed on the same point, and
                // then every zone is drawn.
                googleMaps1.SetCenterAndZoom(point.Latitude, point.Longitude, 16);
                googleMaps1.MoveMarker(point.Latitude, point.Longitude);
                DrawZones();

                // Lets pending paint and layout messages run before LoadCart goes on, which may be
                // to send the Start command.
                Application.DoEvents();
            }

        }
        /// <summary>
        /// Builds the query by appending each non-empty field, with spaces turned into '+'. For
        /// example, street "12 Main St" and city "Old Town" give url +
        /// "&amp;street=12+Main+St&amp;city=Old+Town". No other characters are encoded, and the zip
        /// is appended as typed. Every field is read through Length, so none may be null. The
        /// response is parsed as XML, and the first Latitude and Longitude elements become the
        /// point.
        /// </summary>
        private ZonesEngineDll.ZonePoint GetLatLonFromAddress(Address ad)
        {
            string temp = url;
            if (ad.street.Length > 0)
            {
                temp += "&street=" + ad.street.Replace(" ", "+");
            }
            if (ad.city.Length > 0)
            {
                temp += "&city=" + ad.city.Replace(" ", "+");
            }
            if (ad.state.Length > 0)
            {
                temp += "&state=" + ad.state.Replace(" ", "+");
            }
            if (ad.zip.Length > 0)
            {
                temp += "&zip=" + ad.zip;
            }

            // Used as a plain flag: OK means the point is accepted, and None means the lookup
            // failed or the user turned the match down.
            DialogResult bOk = DialogResult.OK;
            WigUtils.LatLonPoint llp = new WigUtils.LatLonPoint();
            try
            {
                HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(temp);
                HttpWebResponse ws = (HttpWebResponse)wr.GetResponse();
                StreamReader reader = new StreamReader(ws.GetResponseStream(), Encoding.UTF8);
                string resp = reader.ReadToEnd();

                XmlDocument xml = new XmlDocument();
                xml.LoadXml(resp);

                XmlNodeList list = xml.GetElementsByTagName("Latitude");
                llp = new WigUtils.LatLonPoint();
                // Invariant culture makes "51.5" parse with a dot as the decimal separator
                // whatever the machine's regional settings.
                llp.DegreesLatitude = Convert.ToDouble(list[0].InnerText, System.Globalization.CultureInfo.InvariantCulture);

                list = xml.GetElementsByTagName("Longitude");
                llp.DegreesLongitude = Convert.ToDouble(list[0].InnerText, System.Globalization.CultureInfo.InvariantCulture);

                string precision = string.Empty;
                string warning = string.Empty;
                list = xml.GetElementsByTagName("Result");
                if (list.Count > 0)
                {
                    // A Result without a precision attribute throws into the outer catch, which
                    // reports the error and returns INVALID_ZONEPOINT.
                    precision = list[0].Attributes["precision"].Value;
                    try
                    {
                        // An absent warning attribute makes this line throw; the empty catch
                        // leaves warning as an empty string.
                        warning = list[0].Attributes["warning"].Value;
                    }
                    catch { }
                }

                reader.Close();
                ws.Close();

                // A warning from the service always asks the user. Without one, any precision
                // other than "address" also asks. Answering No rejects the point.
                if (warning != string.Empty)
                {
                    if (MessageBox.Show(precision + "\r\n" + warning + "\r\nDo you want to use this address?", "Address Matching", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                    {
                        bOk = DialogResult.None;
                    }
                }
                else if (precision != "address")
                {
                    if (MessageBox.Show("The following is the precision\r\n" + precision + "\r\nDo you want to use this address?", "Address Matching", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                    {
                        bOk = DialogResult.None;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error looking up address: " + ex.Message);
                bOk = DialogResult.None;
            }

            if (bOk == DialogResult.OK)
            {
                return new ZonesEngineDll.ZonePoint() { Latitude = llp.DegreesLatitude, Longitude = llp.DegreesLongitude };
            }

            return ZonesEngineDll.INVALID_ZONEPOINT;
        }
        /// <summary>
        /// Reads only the header of the sync file and returns six lines: cartridge name, cartridge
        /// date, player, save date and time, description and target device. These are shown in the
        /// resume prompt, and any exception is left to LoadCart's catch.
        /// </summary>
        private string GetCartResumeInfo(string p)
        {
            ZonesEngineDll.SyncFileHeader header = ZonesEngineDll.QuickSyncFileRead(p);
            StringBuilder sb = new StringBuilder();
            sb.Append(header.CartName + "\r\n");
            sb.Append(header.CartDate + "\r\n");
            sb.Append(header.PlayerName + "\r\n");
            sb.Append(header.SyncDate.ToLongDateString() + " " + header.SyncDate.ToLongTimeString() + "\r\n");
            sb.Append(header.SyncDescription + "\r\n");
            sb.Append(header.TargetDevice + "\r\n");
            return sb.ToString();
        }
        private void CloseCart()
        {
            if (_bCartOpen)
            {
                ZonesEngineDll.CloseCartridgeFile();
                _bCartOpen = false;
            }
        }

        /// <summary>
        /// Engine check for whether an object may still be shown; screens use it to leave a detail
        /// view whose object has disappeared.
        /// </summary>
        bool IsObjectVisible(short objIdx)
        {
            bool bIsObjVisible = false;

            bIsObjVisible = ZonesEngineDll.CheckZObjectVisible(objIdx);
            
            return bIsObjVisible;
        }

        #region uObjectActions events and methods
        /// <summary>
        /// Ignored while an engine-requested screen is pending. Otherwise it returns to the detail
        /// screen, rebound with fresh data, if the object is still visible, or to the object list
        /// if not, and only then sends the command. The screen is restored before ObjectCommand, so
        /// any screen or box that the engine raises during the command lands on top of it.
        /// </summary>
        void uObjectActions1_OnButtonEvent(Player.Controls.uObjectActions.CommandDetail cmdDetail)
        {
            if (_bEngineShowScreen) return;
            if (IsObjectVisible(uObjectDetail1.objIdx))
            {
                uObjectActions1.Visible = false;
                uObjectDetail1.Visible = true;
                ZonesEngineDll.ZObjectDetails detail = ZonesEngineDll.GetZObjectDetails(uObjectDetail1.objIdx);
                uObjectDetail1.BindObject(uObjectDetail1.objIdx, detail.MediaObjectIdx, ZonesEngineDll.GetZObjectDescription(uObjectDetail1.objIdx), ZonesEngineDll.GetZObjectName(uObjectDetail1.objIdx),m_playerInfo.heading);
                uObjectDetail1.Focus();
                CurrentVisibleControl = uObjectDetail1;

            }
            else
            {
                uObjectActions1.Visible = false;
                // Focus is bracketed by OverrideFocusEvent, the same pattern used wherever
                // uObjectList1 is shown from code.
                uObjectList1.OverrideFocusEvent = true;
                uObjectList1.Visible = true;
                uObjectList1.Focus();
                uObjectList1.OverrideFocusEvent = false;
                CurrentVisibleControl = uObjectList1;
            }
            
            ZonesEngineDll.ObjectCommand(uObjectActions1.ObjectIdx, cmdDetail.idx, cmdDetail.targetIdx);
        }
        #endregion
        #region uObjectDetail events
        /// <summary>
        /// The sender is the pressed uButton. A null Tag opens the command list for the shown
        /// object, a string Tag returns to the object list, and any other Tag does nothing here.
        /// </summary>
        void uObjectDetail1_OnActionButtonEvent(object sender, EventArgs e)
        {
            if (((Player.Controls.uButton)sender).Tag == null)
            {
                uObjectActions1.BindActions(uObjectDetail1.objIdx);
                uObjectDetail1.Visible = false;
                uObjectActions1.Visible = true;
                uObjectActions1.Focus();
                CurrentVisibleControl = uObjectActions1;
            }
            else if (((Player.Controls.uButton)sender).Tag is string)
            {
                uObjectDetail1.Visible = false;
                uObjectList1.OverrideFocusEvent = true;
                uObjectList1.Visible = true;
                uObjectList1.Focus();
                uObjectList1.OverrideFocusEvent = false;
                CurrentVisibleControl = uObjectList1;
            }
        }
        /// <summary>
        /// The button's Tag carries the command. A plain command goes to the engine at once with
        /// its stored target. A command that needs a second object instead opens the action screen,
        /// which lists the possible targets. After a plain command, the screen is rechecked unless
        /// the engine has already asked for a screen of its own.
        /// </summary>
        private  void uObjectDetail1_OnSubActionEvent(object sender, EventArgs e)
        {
            Player.Controls.uObjectActions.CommandDetail cd = (Player.Controls.uObjectActions.CommandDetail)((Player.Controls.uButton)sender).Tag;
            if(cd.IsCommandWith == false)
            {
                ZonesEngineDll.GetCommandMenuText(uObjectDetail1.objIdx, cd.idx);
                ZonesEngineDll.ObjectCommand(uObjectDetail1.objIdx, cd.idx, cd.targetIdx);
                if (this._bEngineShowScreen == false)
                {

                    this.ValidateScreenDisplay();
                }
            }
            else if(cd.IsCommandWith)
            {
                uObjectActions1.ObjectIdx = uObjectDetail1.objIdx;
                uObjectActions1.ShowSubActions(cd);
                uObjectDetail1.Visible = false;
                uObjectActions1.Visible = true;
                uObjectActions1.Focus();
                CurrentVisibleControl = uObjectActions1;
            }
        }
        #endregion
        #region Message Events

        /// <summary>
        /// Hides and clears the box before telling the engine which button was chosen. The Map
        /// entry is also re-enabled first. So if the engine answers with another message box, which
        /// disables Map again, neither is undone by this handler. If ValidateScreenDisplay does not
        /// move to another screen, the screen under the box gets focus and its GotFocus handler
        /// runs directly to refresh it. A button string other than the three known ones sends
        /// nothing to the engine.
        /// </summary>
        void uMessageBox1_OnButtonEvent(string button)
        {
            this.uMessageBox1.Visible = false;
            this.uMessageBox1.ClearContents();
            if (this.ValidateScreenDisplay() == false)
            {
                CurrentVisibleControl.Focus();
                if (CurrentVisibleControl is Player.Controls.uObjectDetail)
                    uObjectDetail1.uObjectDetail_GotFocus(null, null);
                else if (this.CurrentVisibleControl is Player.Controls.uObjectList)
                    uObjectList1.uObjectList_GotFocus(null, null);
                else if (this.CurrentVisibleControl is Player.Controls.uWigGame)
                    uWigGame1.uWigGame_GotFocus(null, null);
                else if (this.CurrentVisibleControl is Player.Controls.uMap)
                    uMap1.uMap_GotFocus(null, null);
            }
            contextMainMenu.Items[1].Enabled = true;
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
            Application.DoEvents();
        }
        #endregion

        #region uGetInput events
        /// <summary>
        /// Hides the input box and returns focus to the screen beneath it, then answers the engine.
        /// The cancel button sends null, and Number or Text input sends the typed data. For
        /// multiple choice, a chosen "cancel" in any letter case also sends null. Any other input
        /// type sends no answer. inputData is the object built in OnGetInput, so objIdx names the
        /// question being answered.
        /// </summary>
        void uGetInput1_OnButton(string button, string data, WigUtils.GetInputData inputData)
        {
            this.uGetInput1.Visible = false;
            uGetInput1.CloseInputPanel();
            CurrentVisibleControl.Focus();
            if (button.ToLower() == "cancel")
            {
                ZonesEngineDll.UserInputCommand(inputData.objIdx, null);
            }
            else
            {
                if (inputData.inputType == ZonesEngineDll.InputType.Number || inputData.inputType == ZonesEngineDll.InputType.Text)
                {
                    ZonesEngineDll.UserInputCommand(inputData.objIdx, data);
                }
                else if (inputData.inputType == ZonesEngineDll.InputType.MultipleChoice)
                {
                    if (data.ToLower() == "cancel")
                    {
                        ZonesEngineDll.UserInputCommand(inputData.objIdx, null);
                    }
                    else
                    {
                        ZonesEngineDll.UserInputCommand(inputData.objIdx, data);
                    }
                }
            }
            contextMainMenu.Items[1].Enabled = true;
        }
        #endregion

        #region GPS Status/Timer Events



        /// <summary>
        /// Skips the tick while a cartridge is opening or a list is being changed. Otherwise the
        /// cartridge list or detail screen gets the position for its distances; with a game open,
        /// the position goes to the engine instead. The satellite icon is then chosen from accuracy
        /// in feet. For example, 60 gives bmpsat1, 50 and 35 give bmpsat2, 25 gives bmpsat3, 19.9
        /// and 0 give bmpsat4, and -1 gives bmpsatoff. A value below -1 matches no branch and
        /// leaves the icon as it was.
        /// </summary>
        private void gpsTimer_Tick(object sender, EventArgs e)
        {
            if (_bCartOpening)
                return;
            if (_bListProcessing)
                return;
            if (this.uCartridgeList1.Visible)
            {
                uCartridgeList1.UpdateLocation(m_playerInfo.lat, m_playerInfo.lon);
            }
            else if (this.uCartridgeDetail1.Visible)
            {
                uCartridgeDetail1.UpdateLocation(m_playerInfo.lat, m_playerInfo.lon);
            }
            else if (_bCartOpen)
            {
                // Invoke from the UI thread, where these timer ticks run, calls the delegate
                // synchronously, so the guard stays raised for the whole engine call and any ticks
                // pumped during it return here.
                if (_bProcessingLocation)
                    return;
                _bProcessingLocation = true;
                ProcessLocation processLoc = new ProcessLocation(frmMain_ProcessLocation);
                this.Invoke(processLoc,m_playerInfo.lat,m_playerInfo.lon,m_playerInfo.alt,m_playerInfo.accuracy);
                _bProcessingLocation = false;
            }

            if (m_playerInfo.accuracy > 50)
            {
                pbSatRecp.Image = WigUtils.bmpsat1;
            }
            else if (m_playerInfo.accuracy >= 30 && m_playerInfo.accuracy <= 50)
            {
                pbSatRecp.Image = WigUtils.bmpsat2;
            }
            else if (m_playerInfo.accuracy >= 20 && m_playerInfo.accuracy < 30)
            {
                pbSatRecp.Image = WigUtils.bmpsat3;
            }
            else if (m_playerInfo.accuracy < 20 && m_playerInfo.accuracy > -1)
            {
                pbSatRecp.Image = WigUtils.bmpsat4;
            }
            else if (m_playerInfo.accuracy == -1)
            {
                pbSatRecp.Image = WigUtils.bmpsatoff;
            }
        }

        void RegisterGps(bool reg)
        {
            
        }
        /// <summary>
        /// Accuracy -1 marks the loss of satellite lock; the next tick keeps showing bmpsatoff
        /// until a position with a real error estimate arrives.
        /// </summary>
        void nmea_FixLost(object sender, EventArgs e)
        {
            // Indicate to the user that the fix was lost
            pbSatRecp.Image = WigUtils.bmpsatoff;
            m_playerInfo.accuracy = -1d;
        }

        void nmea_HorizontalDilutionOfPrecisionChanged(object sender, DilutionOfPrecisionEventArgs e)
        {
            this.hdop = e.DilutionOfPrecision.Value;
        }

        void nmea_SatelliteFixLost(object sender, SatelliteEventArgs e)
        {
            pbSatRecp.Image = WigUtils.bmpsatoff;
            m_playerInfo.accuracy = -1d;
        }

        /// <summary>
        /// The heading goes straight into the map and the object list; detail screens take
        /// m_playerInfo.heading the next time they are bound.
        /// </summary>
        void nmea_BearingReceived(object sender, AzimuthEventArgs e)
        {
            m_playerInfo.heading = e.Azimuth.DecimalDegrees;
            uMap1.PlayerHeading = m_playerInfo.heading;
            uObjectList1.Heading = m_playerInfo.heading;
        }

        void nmea_Connecting(object sender, CancelableEventArgs e)
        {
        }

        /// <summary>
        /// Clears the list's heading text while the list is shown, and starts gpsTimer unless the
        /// GPS is paused. The constructors call it with null arguments, which it never reads.
        /// </summary>
        void nmea_SatelliteFixObtained(object sender, SatelliteEventArgs e)
        {
            if (this.uCartridgeList1.Visible)
                this.uCartridgeList1.Heading = "";

            if (!_bPauseGps)
            {
                gpsTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Only stores the values; the engine sees them on the next gpsTimer tick, up to a second
        /// later. Accuracy is the dilution's estimated error converted to feet, matching the
        /// thresholds in gpsTimer_Tick.
        /// </summary>
        void nmea_PositionReceived(object sender, PositionEventArgs e)
        {
            m_playerInfo.lat = e.Position.Latitude.DecimalDegrees;
            m_playerInfo.lon = e.Position.Longitude.DecimalDegrees;
            m_playerInfo.alt = nmea.Altitude.Value;
            m_playerInfo.accuracy = nmea.HorizontalDilutionOfPrecision.GetEstimatedError().ToFeet().Value;
        }

        #endregion

        /// <summary>
        /// A position reported by the map control is taken as exact: altitude 0 and accuracy 1,
        /// which shows the strongest satellite icon on the next tick.
        /// </summary>
        void googleMaps1_PositionReceived(object sender, Jalletra.PositionReceivedArgs e)
        {
            m_playerInfo.lat = e.Position.Latitude;
            m_playerInfo.lon = e.Position.Longitude;
            m_playerInfo.alt = 0;
            m_playerInfo.accuracy = 1;
        }


        #region captured key events
        /// <summary>
        /// Reads the selection index from the first visible of the cartridge list, game screen and
        /// object list. Down adds one and Up subtracts one, and the value is written back to the
        /// same control without range checks here; at index 0, Up writes -1. On the cartridge
        /// detail screen the arrows scroll the content instead. Enter is left to the mouse-up path,
        /// and every key is marked handled.
        /// </summary>
        void uBase_OnKeyEvent(object sender, KeyEventArgs e)
        {
            _bListProcessing = true;
            int idx = 0;
            if (this.uCartridgeList1.Visible) idx = uCartridgeList1.idx;
            else if (this.uWigGame1.Visible) idx = uWigGame1.idx;
            else if (this.uObjectList1.Visible) idx = uObjectList1.idx;

            switch (e.KeyValue)
            {
                case 40:			//	down = 40 
                    idx++;
                    if (this.uCartridgeList1.Visible) uCartridgeList1.idx = idx;
                    else if (this.uWigGame1.Visible) uWigGame1.idx = idx;
                    else if (this.uObjectList1.Visible) uObjectList1.idx = idx;
                    else if(this.uCartridgeDetail1.Visible) uCartridgeDetail1.OnScrollContent(true);
                    break;
                case 38:		//	up = 38
                    idx--;
                    if (this.uCartridgeList1.Visible) uCartridgeList1.idx = idx;
                    else if (this.uWigGame1.Visible) uWigGame1.idx = idx;
                    else if (this.uObjectList1.Visible) uObjectList1.idx = idx;
                    else if (this.uCartridgeDetail1.Visible) uCartridgeDetail1.OnScrollContent(false);
                    break;

                case 13:			// enter
                    //  process via Mouseup event
                    break;

                case 193:			// SoftKey main (193)
                    
                    break;
                case 196:			// SoftKey right (196)
                    
                    break;

                case 37:            // left arrow = 37
                    
                    break;
                case 39:            // right arrow = 39
                  
                    break;
            }
            _bListProcessing = false;
            e.Handled = true;
        }
        #endregion

        #region Menu Handlers
        /// <summary>
        /// With a game open, Yes writes a sync file and then exits, No exits without saving, and
        /// Cancel returns. Without a game, the user only confirms. Before closing, gpsTimer stops
        /// and the two DoEvents calls let pending messages run, and the cartridge is closed before
        /// Close, whose closing handlers then deregister the callbacks and finalize the engine.
        /// </summary>
        void menuExit_Click(object sender, EventArgs e)
        {
            bool closeCart = false;
            if (_bCartOpen)
            {
                DialogResult res = MessageBox.Show("Exiting Wherigo Player\r\nWould you like to save your game before exiting?", "Exiting Wherigo Player", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (res == DialogResult.Yes)
                {
                    ZonesEngineDll.CreateSyncFile("Cartridge Sync File: " + cartName);
                    closeCart = true;
                }
                else if (res == DialogResult.No)
                {
                    closeCart = true;
                }
                else if (res == DialogResult.Cancel)
                {
                    return;
                }
            }
            else
            {
                DialogResult res1 = MessageBox.Show("Are you sure you want to Exit Wherigo Player?", "Exiting Wherigo Player", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (res1 == DialogResult.Yes)
                {
                    closeCart = true;
                }
                else if (res1 == DialogResult.No)
                {
                    return;
                }
            }
            if (closeCart)
            {
                this.gpsTimer.Enabled = false;
                Application.DoEvents();
                Application.DoEvents();

                RegisterGps(false);
                if (_bCartOpen)
                {
                    this.EngineTimer.Enabled = false;
                    ZonesEngineDll.CloseCartridgeFile();
                    _bCartOpen = false;
                }
                this.Close();
            }
        }

        #region Resize Handler Functions
        /// <summary>
        /// Every game screen shares one rectangle, 240 by 268, at x = 45 and y = 67, over pbScreen
        /// at the origin. With the designer sizes, pbHome lands at x = 240 - 22 + 45 - 1 = 262 and
        /// pbSatRecp at 262 - 32 - 1 = 229. The buttons sit at pbScreen.Bottom - 163 - 22 = 338,
        /// with Back right-aligned at 45 + 240 - 75 - 1 = 209. A minimized window returns early,
        /// before its zero client size can produce negative widths.
        /// </summary>
        void frmMain_Resize(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized)
            {
                return;
            }
            int w = 240;
            int h = 268;
            int x = 0;
            int y = 67;
            
            this.pbScreen.Location = new Point(0, 0);
            Application.DoEvents();
            Point p = this.pbScreen.Location;
            x = p.X + 45;
            // Sends pbScreen behind the screens, which Init added to the tab after it.
            pbScreen.SendToBack();

            pnlSplash.Width = w;
            pnlSplash.Height = h;
            pnlSplash.Location = new Point(x, y);

            pnlEngineError.Width = w;
            pnlEngineError.Height = h;
            pnlEngineError.Location = new Point(x, y);

            SetControls(this.uCartridgeList1, w, h, x, y);
            SetControls(this.uCartridgeDetail1, w, h, x, y);
            SetControls(this.uWigGame1, w, h, x, y);
            SetControls(this.uObjectList1, w, h, x, y);
            SetControls(this.uObjectDetail1, w, h, x, y);
            SetControls(this.uMessageBox1, w, h, x, y);
            SetControls(this.uObjectActions1, w, h, x, y);
            SetControls(this.uGetInput1, w, h, x, y);
            SetControls(this.uMap1, w, h, x, y);



            this.pbHome.Location = new Point(w - this.pbHome.Width + x - 1, y + 2);
            this.pbSatRecp.Location = new Point(this.pbHome.Left - this.pbSatRecp.Width - 1, y+4);
            this.pbSatRecp.BringToFront();
            this.pbHome.BringToFront();

            this.pnlGoogleMap.Location = new Point(0, 0);
            // The map panel takes the width the tab control and the 1 px gap before it leave in
            // the client area, so the tab control keeps its width.
            pnlGoogleMap.Width = this.ClientRectangle.Width - tabControl1.Width - 1;
            pnlGoogleMap.Height = this.ClientRectangle.Height;

            this.btnMainBack.Location = new Point(x + w - btnMainBack.Width - 1, pbScreen.Bottom-163-this.btnMainBack.Height);
            this.btnMain.Location = new Point(x,this.btnMainBack.Location.Y);

            // With the designer values, client width 1188 and tab width 418, the map panel becomes
            // 1188 - 418 - 1 = 769 wide and the tab control again 418, placed at x = 770.
            this.tabControl1.Width = this.ClientRectangle.Width - this.pnlGoogleMap.Width-1;
            this.tabControl1.Location = new Point(pnlGoogleMap.Right + 1,0);
        }

        /// <summary>
        /// Gives one screen the shared size and position.
        /// </summary>
        private void SetControls(UserControl u, int width, int height, int x, int y)
        {
            u.Width = width;
            u.Height = height;
            u.Location = new Point(x, y);
        }

        #endregion
        #region Right Soft Key - Code that go back to the last screen
        /// <summary>
        /// Acts only when the sender's text is "back" or "cancel" in any letter case. Overlays are
        /// checked first, so an open message box or input box is dismissed as a cancel before any
        /// screen under it is touched. Then the first visible screen steps back one level, and the
        /// Map entry is re-enabled. btnMainBack passes menuRightSoftKey here, so the same text rule
        /// applies to it.
        /// </summary>
        private void menuRightSoftKey_Click(object sender, EventArgs e)
        {
            _bEngineShowScreen = false;
            string text = ((MenuItem)sender).Text.ToLower();
            if (text == "back" || text == "cancel")
            {
                // Routing through the button handler sends Cancelled to the engine, exactly as if
                // the box's own cancel had been pressed.
                if (uMessageBox1.Visible)
                    this.uMessageBox1_OnButtonEvent("cancel");
                else if (uGetInput1.Visible)
                    uGetInput1_OnButton("cancel", null, uGetInput1.inputData);
                else if (uCartridgeDetail1.Visible)
                {
                    uCartridgeDetail1.Visible = false;
                    uCartridgeList1.Visible = true;
                    uCartridgeList1.Focus();
                    uCartridgeList1.uCartridgeList_GotFocus(null, null);
                    this.tiReloadCartList.Enabled = true;

                    CurrentVisibleControl = uCartridgeList1;
                }
                else if (uObjectList1.Visible)
                {
                    uObjectList1.Visible = false;
                    uWigGame1.Visible = true;
                    uWigGame1.Focus();

                    CurrentVisibleControl = uWigGame1;

                }
                else if (uObjectDetail1.Visible)
                {
                    uObjectDetail1.Visible = false;
                    // bSingleObject is true when the detail was opened straight from the game
                    // screen for a one-entry category, so Back skips the list and returns to the
                    // game screen.
                    if (!uObjectDetail1.bSingleObject)
                    {
                        uObjectList1.Visible = true;
                        CurrentVisibleControl = uObjectList1;
                        // ValidateScreenDisplay may move on to the game screen when the list has
                        // become empty; the list gets focus only when it did not.
                        if (ValidateScreenDisplay() == false)
                        {
                            uObjectList1.Focus();
                        }
                    }
                    else
                    {
                        uWigGame1.Visible = true;
                        uWigGame1.Focus();
                        CurrentVisibleControl = uWigGame1;
                    }
                }
                else if (uObjectActions1.Visible)
                {
                    // While the action screen lists targets for a command, Back returns to the
                    // detail screen if the object has exactly one enabled command, since that list
                    // would hold only that command. Otherwise it rebinds the command list.
                    if (uObjectActions1.IsShowingTargetObjects)
                    {
                        short[] cmdIdxs = ZonesEngineDll.GetEnabledCommands(uObjectActions1.ObjectIdx);
                        if (cmdIdxs.Length == 1)
                        {
                            uObjectActions1.Visible = false;
                            uObjectDetail1.Visible = true;
                            uObjectDetail1.Focus();
                            CurrentVisibleControl = uObjectDetail1;
                        }
                        else
                            uObjectActions1.BindActions(uObjectActions1.ObjectIdx);
                    }
                    else
                    {
                        uObjectActions1.Visible = false;
                        uObjectDetail1.Visible = true;
                        uObjectDetail1.Focus();
                        CurrentVisibleControl = uObjectDetail1;
                    }
                }
                else if (this.uMap1.Visible)
                {
                    this.uMap1.Visible = false;
                    // PreviousVisibleControl was set by menuMap_Click when the map opened, and it
                    // is cleared after being restored.
                    PreviousVisibleControl.Visible = true;
                    PreviousVisibleControl.Focus();
                    this.CurrentVisibleControl = PreviousVisibleControl;
                    PreviousVisibleControl = null;
                }
                this.contextMainMenu.Items[1].Enabled = true;
            }

        }
        #endregion
        #endregion
        #region Form Events

        private void frmMain_Activated(object sender, EventArgs e)
        {
            
        }

        #endregion

        #region Wherigo Engine Events - Hooked to Engine
        /// <summary>
        /// Starts the engine with this device's ID and registers one callback per event. Each
        /// callback turns the IntPtr into its parameter struct with PtrToParamStruct and returns
        /// TRUE. The Message Log is cleared first so that log lines raised during start-up begin a
        /// fresh list.
        /// </summary>
        private void InitEngine()
        {

            // initialize the player information here
            this.lvMessages.Items.Clear();
            ZonesEngineDll.InitializeEngine(WigUtils.GetDeviceID(), null);

            ZonesEngineDll.RegisterCallback(ZonesEngineDll.CallbackEvent.ZoneStateChanged, new ZonesEngineDll.CallbackFn(OnZoneStateChanged));
            ZonesEngineDll.RegisterCallback(ZonesEngineDll.CallbackEvent.CartridgeEvent, new ZonesEngineDll.CallbackFn(OnCartridgeEvent));
            ZonesEngineDll.RegisterCallback(ZonesEngineDll.CallbackEvent.MessageBox, new ZonesEngineDll.CallbackFn(OnMessageBox));
            ZonesEngineDll.RegisterCallback(ZonesEngineDll.CallbackEvent.GetInput, new ZonesEngineDll.CallbackFn(OnGetInput));
            ZonesEngineDll.RegisterCallback(ZonesEngineDll.CallbackEvent.InventoryChanged, new ZonesEngineDll.CallbackFn(OnInventoryChanged));
            ZonesEngineDll.RegisterCallback(ZonesEngineDll.CallbackEvent.AttributeChanged, new ZonesEngineDll.CallbackFn(OnAttributeChanged));
            ZonesEngineDll.RegisterCallback(ZonesEngineDll.CallbackEvent.CommandChanged, new ZonesEngineDll.CallbackFn(OnCommandChanged));
            ZonesEngineDll.RegisterCallback(ZonesEngineDll.CallbackEvent.PlayAudio, new ZonesEngineDll.CallbackFn(OnPlayAudio));
            ZonesEngineDll.RegisterCallback(ZonesEngineDll.CallbackEvent.ShowStatusText, new ZonesEngineDll.CallbackFn(OnShowStatusText));

            ZonesEngineDll.RegisterCallback(ZonesEngineDll.CallbackEvent.ShowScreenEvent, new ZonesEngineDll.CallbackFn(OnShowScreenEvent));
            ZonesEngineDll.RegisterCallback(ZonesEngineDll.CallbackEvent.EngineErrorEvent, new ZonesEngineDll.CallbackFn(OnEngineErrorEvent));
            ZonesEngineDll.RegisterCallback(ZonesEngineDll.CallbackEvent.DebugLuaOutput, new ZonesEngineDll.CallbackFn(OnDebugLuaOutput));
            ZonesEngineDll.RegisterCallback(ZonesEngineDll.CallbackEvent.LogMessageEvent, new ZonesEngineDll.CallbackFn(OnLogMessageEvent));
            ZonesEngineDll.RegisterCallback(ZonesEngineDll.CallbackEvent.Notify, new ZonesEngineDll.CallbackFn(OnEngineNotify));
        }
        private void frmMain_Load(object sender, EventArgs e)
        {
          
        }
        
        /// <summary>
        /// Stops gpsTimer, deregisters all fourteen callbacks that InitEngine registered, and
        /// finalizes the engine; frmMain_FormClosing, bound to the same close, also finalizes.
        /// </summary>
        private void frmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.gpsTimer.Enabled = false;

            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.ZoneStateChanged);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.CartridgeEvent);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.MessageBox);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.GetInput);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.InventoryChanged);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.AttributeChanged);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.CommandChanged);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.PlayAudio);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.ShowStatusText);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.ShowScreenEvent);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.EngineErrorEvent);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.DebugLuaOutput);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.LogMessageEvent);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.Notify);

            ZonesEngineDll.FinalizeEngine();

            
         }

        /// <summary>
        /// Only messages above Debug level reach the Message Log; debug-level lines are dropped.
        /// </summary>
        private int OnLogMessageEvent(ZonesEngineDll.CallbackEvent eEvent, IntPtr ptr)
        {
            ZonesEngineDll.LogMessageParam param = ZonesEngineDll.Utility.PtrToParamStruct<ZonesEngineDll.LogMessageParam>(ptr);

            if (param.Level > ZonesEngineDll.LogMessageLevel.Debug)
            {
                AddMessageToList(param);
            }

            return ZonesEngineDll.TRUE;
        }

        /// <summary>
        /// Inserts at the top and scrolls there, so the list reads newest first; the Tag keeps the
        /// whole parameter struct.
        /// </summary>
        private void AddMessageToList(ZonesEngineDll.LogMessageParam param)
        {
            ListViewItem lvi = new ListViewItem();
            lvi.Text = param.MessageFormatted;
            lvi.Tag = param;
            this.lvMessages.Items.Insert(0, lvi);
            this.lvMessages.EnsureVisible(0);

        }
        /// <summary>
        /// Prepends output to the results box, newest first; for example, existing text "a" and new
        /// output "b" give "b\r\na".
        /// </summary>
        private int OnDebugLuaOutput(ZonesEngineDll.CallbackEvent eEvent, IntPtr ptr)
        {
            ZonesEngineDll.DebugLuaOutputParam param = ZonesEngineDll.Utility.PtrToParamStruct<ZonesEngineDll.DebugLuaOutputParam>(ptr);

            if (txtResults.Text.Length == 0)
            {
                txtResults.Text = param.Output;
            }
            else
            {
                string s = txtResults.Text;
                txtResults.Text = param.Output + "\r\n" + s;
            }
            return ZonesEngineDll.TRUE;
        }
        /// <summary>
        /// Dispatches on the notification string. StopSound stops sound channel 0 and Alert plays
        /// the alert sound. SaveClose only sets bNeedSaveClose, which EngineTimer_Tick acts on.
        /// DriveTo and any unknown string do nothing.
        /// </summary>
        private int OnEngineNotify(ZonesEngineDll.CallbackEvent eEvent, IntPtr ptr)
        {
            ZonesEngineDll.NotifyParm param = ZonesEngineDll.Utility.PtrToParamStruct<ZonesEngineDll.NotifyParm>(ptr);

            switch (param.NotifyType)
            {
                case "DriveTo":
                    break;
                case "StopSound":
                    WigUtils.StopFMODSound(0);
                    break;
                case "SaveClose":
                    this.bNeedSaveClose = true;
                    break;
                case "Alert":
                    WigUtils.PlaySound(WigUtils.AlertSound);
                    break;
            }

            return ZonesEngineDll.TRUE;
        }

        /// <summary>
        /// Only the Sync command is acted on; it writes a sync file with the same description used
        /// by the save prompts on exit and close.
        /// </summary>
        private int OnCartridgeEvent(ZonesEngineDll.CallbackEvent eEvent, IntPtr ptr)
        {
            ZonesEngineDll.CartridgeParam param = ZonesEngineDll.Utility.PtrToParamStruct<ZonesEngineDll.CartridgeParam>(ptr);
            switch (param.Command)
            {
                case ZonesEngineDll.CartridgeCommandType.Sync:
                    ZonesEngineDll.CreateSyncFile("Cartridge Sync File: " + cartName);
                    break;
            }
            return ZonesEngineDll.TRUE;
        }

        /// <summary>
        /// While the Lua Debug tab is selected, the error is dropped here; btnExecuteLua_Click
        /// reads GetLastZonesError itself and prints it. Otherwise the error text is built and the
        /// label is sized with WigUtils.GetTextHeight, so the scrolling pnlError can show all of
        /// it. The overlay and current screen are hidden, and both soft key menus are disabled,
        /// which leaves btnCloseError as the way out.
        /// </summary>
        private int OnEngineErrorEvent(ZonesEngineDll.CallbackEvent eEvent, IntPtr ptr)
        {
            ZonesEngineDll.EngineErrorParam param = ZonesEngineDll.Utility.PtrToParamStruct<ZonesEngineDll.EngineErrorParam>(ptr);
            if (this.tabControl1.SelectedTab == this.tabPage2)
                return ZonesEngineDll.TRUE;
            StringBuilder text = new StringBuilder();
            text.Append("Error Message:\r\n");
            string sDesc = "";
            switch (param.Source)
            {
                case ZonesEngineDll.EngineErrorType.eeetEngine:
                    sDesc = "Engine Error";
                    break;
                case ZonesEngineDll.EngineErrorType.eeetLua:
                    sDesc = "Lua Error";
                    break;
                case ZonesEngineDll.EngineErrorType.eeetOther:
                    sDesc = "Other Error";
                    break;
            }
            text.Append(sDesc + "\r\n");
            text.Append(param.Message);

            this.lblError.Height = WigUtils.GetTextHeight(this.lblError, text.ToString(), Graphics.FromImage(this.pbBlueScreen.Image));

            this.lblError.Text = text.ToString();
            if (this.uMessageBox1.Visible)
            {
                this.uMessageBox1.Visible = false;
            }
            this.CurrentVisibleControl.Visible = false;

            pnlEngineError.Visible = true;
            foreach (MenuItem m in this.mainMenu1.MenuItems)
                m.Enabled = false;
            return ZonesEngineDll.TRUE;
        }

        /// <summary>
        /// Marks an engine-requested screen and switches to it. For Details, the requested object
        /// is shown if visible; otherwise an already open detail screen is refreshed, and on any
        /// other screen nothing changes. The category screens set the game screen's category and
        /// let SwitchScreen open the list, which it does only when that category has entries. Main
        /// returns to the game screen.
        /// </summary>
        private int OnShowScreenEvent(ZonesEngineDll.CallbackEvent eEvent, IntPtr ptr)
        {
            _bEngineShowScreen = true;
            ZonesEngineDll.ShowScreenParam param = ZonesEngineDll.Utility.PtrToParamStruct<ZonesEngineDll.ShowScreenParam>(ptr);
            switch (param.Screen)
            {
                case ZonesEngineDll.ShowScreenType.DetailsScreen:
                    if(IsObjectVisible(param.ObjectIdx))
                        SwitchScreenDetail(param.ObjectIdx);
                    else if(CurrentVisibleControl is Player.Controls.uObjectDetail)
                        SwitchScreenDetail(uObjectDetail1.objIdx);

                    break;
                case ZonesEngineDll.ShowScreenType.InventoryScreen:
                    this.uWigGame1.SelectedCategory = "inventory";
                    SwitchScreen();
                    break;
                case ZonesEngineDll.ShowScreenType.ItemsScreen:
                    this.uWigGame1.SelectedCategory = "yousee";
                    SwitchScreen();
                    break;
                case ZonesEngineDll.ShowScreenType.LocationsScreen:
                    this.uWigGame1.SelectedCategory = "locations";
                    SwitchScreen();
                    break;
                case ZonesEngineDll.ShowScreenType.MainScreen:
                    // When a message box is up, only the box is hidden; otherwise the current
                    // screen is.
                    if (this.uMessageBox1.Visible)
                        this.uMessageBox1.Visible = false;
                    else
                        this.CurrentVisibleControl.Visible = false;
                    this.uWigGame1.Visible = true;
                    this.uWigGame1.Focus();
                    this.CurrentVisibleControl = uWigGame1;
                    Application.DoEvents();
                    break;
                case ZonesEngineDll.ShowScreenType.TasksScreen:
                    this.uWigGame1.SelectedCategory = "tasks";
                    SwitchScreen();
                    break;
            }
            this.contextMainMenu.Items[1].Enabled = true;
            return ZonesEngineDll.TRUE;
        }

        /// <summary>
        /// Binds the detail screen to the object with fresh engine data, hides the box and the
        /// current screen, loads the commands, and clears _bEngineShowScreen because the requested
        /// screen is now shown.
        /// </summary>
        private void SwitchScreenDetail(short objIdx)
        {
            ZonesEngineDll.ZObjectDetails detail = ZonesEngineDll.GetZObjectDetails(objIdx);
            uObjectDetail1.BindObject(objIdx, detail.MediaObjectIdx, ZonesEngineDll.GetZObjectDescription(objIdx), ZonesEngineDll.GetZObjectName(objIdx), m_playerInfo.heading);
            
            if (this.uMessageBox1.Visible)
                this.uMessageBox1.Visible = false;
            this.CurrentVisibleControl.Visible = false;

            uObjectDetail1.Visible = true;
            uObjectDetail1.Focus();
            uObjectDetail1.SetMenus();
            uObjectDetail1.GetCommands();
            CurrentVisibleControl = uObjectDetail1;
            contextMainMenu.Items[1].Enabled = true;
            this._bEngineShowScreen = false;
            Application.DoEvents();

        }
        /// <summary>
        /// Copies the game screen's category into the object list and opens the list only when that
        /// category has entries. Items and locations must be non-null and non-empty and are copied
        /// across. Tasks and inventory must be non-null and are then fetched again from the engine,
        /// since GetTasks and GetPlayerInventory fill both controls before the count is checked.
        /// With an empty category, the current screen stays.
        /// </summary>
        private void SwitchScreen()
        {
            if (this.uMessageBox1.Visible)
                this.uMessageBox1.Visible = false;

           contextMainMenu.Items[1].Enabled = true;
           uObjectList1.CatType = uWigGame1.SelectedCategory;
           bool bShowNewList = false;
           switch (uObjectList1.CatType)
           {
               case "yousee":
                   if (uWigGame1.YouSeeList != null && uWigGame1.YouSeeList.Count > 0)
                   {
                       bShowNewList = true;
                       uObjectList1.YouSeeList = uWigGame1.YouSeeList;
                       uObjectList1.idx = 0;
                   }
                   break;
               case "tasks":
                   if (uWigGame1.Tasks != null)
                   {
                       GetTasks();
                       if(uWigGame1.Tasks.Count > 0)
                       {
                           bShowNewList = true;
                           uObjectList1.idx = 0;
                       }
                   }
                   break;
               case "inventory":
                   if (uWigGame1.Inventory != null)
                   {
                       GetPlayerInventory();
                       if (uWigGame1.Inventory.Count > 0)
                       {
                           bShowNewList = true;
                           uObjectList1.idx = 0;
                       }
                   }
                   break;
               case "locations":
                   if (uWigGame1.Locations != null && uWigGame1.Locations.Count > 0)
                   {
                       bShowNewList = true;
                       uObjectList1.Locations = uWigGame1.Locations;
                       uObjectList1.idx = 0;
                   }
                   break;
           }
           if (bShowNewList)
           {
               CurrentVisibleControl.Visible = false;
               uObjectList1.OverrideFocusEvent = true;
               uObjectList1.Visible = true;
               uObjectList1.Focus();
               uObjectList1.SetMenus();
               uObjectList1.OverrideFocusEvent = false;
               CurrentVisibleControl = uObjectList1;
               Application.DoEvents();
            }
        }

        /// <summary>
        /// A message box supersedes a pending input box, which is closed first. The box is laid
        /// over the current screen without changing CurrentVisibleControl, which is how
        /// uMessageBox1_OnButtonEvent knows where to return. Map stays disabled until a button is
        /// pressed.
        /// </summary>
        private int OnMessageBox(ZonesEngineDll.CallbackEvent eEvent, IntPtr ptr)
        {
            ZonesEngineDll.MessageBoxParam param = ZonesEngineDll.Utility.PtrToParamStruct<ZonesEngineDll.MessageBoxParam>(ptr);
            if (this.uGetInput1.Visible)
            {
                this.uGetInput1.Visible = false;
                this.uGetInput1.CloseInputPanel();
            }
            contextMainMenu.Items[1].Enabled = false;
            uMessageBox1.BindContent(param.Message, param.MediaObjectIdx, param.Button1, param.Button2);
            uMessageBox1.Visible = true;
            uMessageBox1.BringToFront();
            uMessageBox1.Focus();
            uMessageBox1.uMessageBox_GotFocus(null, null);
            Application.DoEvents();
            return ZonesEngineDll.TRUE;
        }

        /// <summary>
        /// Lays the input box over the current screen without changing CurrentVisibleControl. The
        /// GetInputData built here comes back with the answer in uGetInput1_OnButton, so its object
        /// index and input type identify the question.
        /// </summary>
        private int OnGetInput(ZonesEngineDll.CallbackEvent eEvent, IntPtr ptr)
        {
            contextMainMenu.Items[1].Enabled = false;
            ZonesEngineDll.GetInputParam param = ZonesEngineDll.Utility.PtrToParamStruct<ZonesEngineDll.GetInputParam>(ptr);

            WigUtils.GetInputData inputData = new WigUtils.GetInputData();
            inputData.objIdx = param.InputObjectIdx;
            inputData.mediaIdx = param.MediaObjectIdx;
            inputData.inputType = param.Type;
            inputData.text = param.Text;
            this.uGetInput1.BindInputData(inputData);
            this.uGetInput1.Visible = true;
            this.uGetInput1.BringToFront();
            this.uGetInput1.Focus();
            this.uGetInput1.SetPanelViewableArea();
            return ZonesEngineDll.TRUE;
        }

        /// <summary>
        /// Inventory and the visible objects are rebuilt before ValidateScreenDisplay, so an
        /// emptied list or a vanished object sends the user back with current data.
        /// </summary>
        private int OnInventoryChanged(ZonesEngineDll.CallbackEvent eEvent, IntPtr ptr)
        {

            ZonesEngineDll.InventoryParam param = ZonesEngineDll.Utility.PtrToParamStruct<ZonesEngineDll.InventoryParam>(ptr);

            string name = ZonesEngineDll.GetZObjectName(param.ItemIdx);

            GetPlayerInventory();
            ReloadVisibleObjects();
            ValidateScreenDisplay();
            return ZonesEngineDll.TRUE;
        }


        /// <summary>
        /// Task completion and correctness only refresh the task list. Name, description,
        /// visibility and activity changes are routed by object type: tasks refresh tasks; items
        /// and characters refresh the visible objects, the inventory and an open detail screen;
        /// zones refresh the locations and the map drawing. The screen is then rechecked. Media
        /// changes only rebind a detail screen that shows that object.
        /// </summary>
        private int OnAttributeChanged(ZonesEngineDll.CallbackEvent eEvent, IntPtr ptr)
        {
            ZonesEngineDll.AttributeChangedParam param = ZonesEngineDll.Utility.PtrToParamStruct<ZonesEngineDll.AttributeChangedParam>(ptr);

            switch (param.Attribute)
            {
                    // These show up in the activities list. Just update them, no need to focus on anything
                case ZonesEngineDll.AttributeChangedType.TaskComplete:
                case ZonesEngineDll.AttributeChangedType.TaskCorrect:
                    GetTasks();
                    break;

                    // These alter display items that may or may not be visible
                case ZonesEngineDll.AttributeChangedType.Name:
                case ZonesEngineDll.AttributeChangedType.Description:
                case ZonesEngineDll.AttributeChangedType.Visible:
                case ZonesEngineDll.AttributeChangedType.Active:
                    ZonesEngineDll.BZCObjectType type = ZonesEngineDll.GetZonesObjectType(param.ObjectIdx);
                    switch (type)
                    {
                        case ZonesEngineDll.BZCObjectType.ZTask:
                            GetTasks();
                            break;
                        case ZonesEngineDll.BZCObjectType.ZItem:
                        case ZonesEngineDll.BZCObjectType.ZCharacter:
                            ReloadVisibleObjects();
                            GetPlayerInventory();
                            if (uObjectDetail1.Visible)
                            {

                                ZonesEngineDll.ZObjectDetails detail = ZonesEngineDll.GetZObjectDetails(uObjectDetail1.objIdx);
                                uObjectDetail1.BindObject(uObjectDetail1.objIdx, detail.MediaObjectIdx, ZonesEngineDll.GetZObjectDescription(uObjectDetail1.objIdx), ZonesEngineDll.GetZObjectName(uObjectDetail1.objIdx),m_playerInfo.heading);
                            }
                               
                            break;
                        case ZonesEngineDll.BZCObjectType.Zone:
                            ReloadLocations();
                            DrawZones();
                            // Adds 0.00001 degrees, about 1.1 m, to the stored latitude, so the
                            // next gpsTimer tick sends the engine a slightly different position;
                            // repeated zone changes add up until a new position overwrites it.
                            m_playerInfo.lat += .00001;
                            break;
                    }
                    ValidateScreenDisplay();
                    break;
                case ZonesEngineDll.AttributeChangedType.Media:
                    ChangeMedia(param.ObjectIdx);
                    break;
            }
            return ZonesEngineDll.TRUE;
        }

       
        /// <summary>
        /// Rebinds only when the detail screen is showing the object whose media changed.
        /// </summary>
        private void ChangeMedia(short p)
        {
            if (uObjectDetail1.Visible && uObjectDetail1.objIdx == p)
            {
                ZonesEngineDll.ZObjectDetails detail = ZonesEngineDll.GetZObjectDetails(p);
                uObjectDetail1.BindObject(p, detail.MediaObjectIdx, ZonesEngineDll.GetZObjectDescription(p), ZonesEngineDll.GetZObjectName(p),m_playerInfo.heading);
            }
        }

        private int OnPlayAudio(ZonesEngineDll.CallbackEvent eEvent, IntPtr ptr)
        {
            ZonesEngineDll.MediaParam param = ZonesEngineDll.Utility.PtrToParamStruct<ZonesEngineDll.MediaParam>(ptr);


            PlayAudio(param.MediaObjectIdx);
           
            return ZonesEngineDll.TRUE;
        }

        /// <summary>
        /// Fetches the media bytes and plays WAV, MP3 and OGG. Empty data and other media types are
        /// skipped, and any exception is swallowed, so a sound problem never interrupts the engine
        /// callback that asked for it.
        /// </summary>
        private void PlayAudio(short mediaIdx)
        {
            ZonesEngineDll.MediaType mt = ZonesEngineDll.MediaType.Unknown;
            try
            {
                byte[] b = ZonesEngineDll.GetZMediaData(mediaIdx, (short)0, out mt);
                if (b.Length > 0)
                {
                    switch (mt)
                    {
                        case ZonesEngineDll.MediaType.WAV:
                        case ZonesEngineDll.MediaType.MP3:
                        case ZonesEngineDll.MediaType.OGG:
                            WigUtils.PlaySound(b);
                            break;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Refreshes the command list or the detail screen's commands only when that screen is
        /// showing the object whose commands changed.
        /// </summary>
        private int OnCommandChanged(ZonesEngineDll.CallbackEvent eEvent, IntPtr ptr)
        {
            ZonesEngineDll.CommandChangedParam param = ZonesEngineDll.Utility.PtrToParamStruct<ZonesEngineDll.CommandChangedParam>(ptr);

            // update actions page if user is viewing that object
            if (uObjectActions1.Visible)
            {
                if (uObjectActions1.ObjectIdx == param.SourceObjIdx)
                {
                    uObjectActions1.BindActions(uObjectActions1.ObjectIdx);
                }
            }

            // update details page if user is viewing that object
            if (uObjectDetail1.Visible)
            {
                if (uObjectDetail1.objIdx == param.SourceObjIdx)
                {
                    uObjectDetail1.GetCommands();
                }
            }

            return ZonesEngineDll.TRUE;
        }
        /// <summary>
        /// The game screen and the object list always show the same status text; LoadCart clears
        /// both for each new cartridge.
        /// </summary>
        private int OnShowStatusText(ZonesEngineDll.CallbackEvent eEvent, IntPtr ptr)
        {
            ZonesEngineDll.ShowStatusTextParam param = ZonesEngineDll.Utility.PtrToParamStruct<ZonesEngineDll.ShowStatusTextParam>(ptr);

            this.uWigGame1.StatusText = param.StatusText;
            this.uObjectList1.StatusText = param.StatusText;
            return ZonesEngineDll.TRUE;

        }
        /// <summary>
        /// Rebuilds the locations and visible objects after a zone state change. Location text
        /// comes from the visible zones in engine order. Before an inside zone is found, each
        /// visible zone the player is outside of sets "Wandering...", and the first inside zone
        /// sets its name. For example, A outside, B inside and C inside give "B". With no visible
        /// zones the text stays as it was. Both lists skip repeated indexes, update the detail
        /// screen's arrow for its object, and go to the game screen and the list; the map redraws
        /// only when it is showing.
        /// </summary>
        private  int OnZoneStateChanged(ZonesEngineDll.CallbackEvent eEvent, IntPtr ptr)
        {
            if (_bZoneStateChangeProcessing)
                return ZonesEngineDll.TRUE;
            _bZoneStateChangeProcessing = true;
            #region Update ZoneInfo State
            short[] zones = ZonesEngineDll.GetActiveVisibleZones();
            ZonesEngineDll.ZoneInfo[] zsi = new ZonesEngineDll.ZoneInfo[zones.Length];

            for (int i = 0; i < zones.Length; i++)
            {
                zsi[i] = new ZonesEngineDll.ZoneInfo();
                ZonesEngineDll.ZoneDetails detail = ZonesEngineDll.GetZoneDetails(zones[i]);
              
                zsi[i].BearingInDegrees = detail.CurrentBearingInDegrees;
                zsi[i].bIsVisible = detail.bIsVisible;
                zsi[i].bShowObjects = detail.bShowObjects;
                zsi[i].ClosestPoint = detail.ClosestPoint;
                zsi[i].DistanceInMeters = detail.CurrentDistanceInMeters;
                zsi[i].ZoneId = zones[i];
                zsi[i].ZoneState = detail.ZoneState;
             
            }
            #endregion

            bool IsMyLocationSet = false;
            List<WigUtils.YouSeeItem> ys = new List<WigUtils.YouSeeItem>();
            foreach(ZonesEngineDll.ZoneInfo zone in zsi)
            {
                if (zone.IsVisible)
                {
                    if (!IsMyLocationSet)
                    {
                        if (zone.ZoneState == ZonesEngineDll.ZoneStateType.Inside)
                        {
                            IsMyLocationSet = true;
                            this.uWigGame1.MyLocation = ZonesEngineDll.GetZObjectName(zone.ZoneId);
                        }
                        else
                            this.uWigGame1.MyLocation = "Wandering...";
                    }
                    WigUtils.YouSeeItem item = new WigUtils.YouSeeItem();
                    item.name = ZonesEngineDll.GetZObjectName(zone.ZoneId);
                    item.idx = zone.ZoneId;
                    item.bearingdegrees = zone.BearingInDegrees;
                    item.distmeters = zone.DistanceInMeters;
                    item.zonestate = zone.ZoneState.ToString();
                    item.type = "Zone";
                    ZonesEngineDll.ZObjectDetails details = ZonesEngineDll.GetZObjectDetails(zone.ZoneId);
                    item.iconObjIdx = details.IconObjectIdx;
                    item.mediaIdx = details.MediaObjectIdx;
                    item.desc = ZonesEngineDll.GetZObjectDescription(zone.ZoneId);
                    if(!WigUtils.YouSeeItem.IsYouSeeContains(item.idx, ys))
                        ys.Add(item);
                    if (uObjectDetail1.Visible && uObjectDetail1.objIdx == item.idx)
                    {
                        // The arrow uses the bearing and distance from the object details, not the
                        // zone details copied above.
                        uObjectDetail1.SetNavArrow(details.CurrentBearingInDegrees, details.CurrentDistanceInMeters,m_playerInfo.heading);
                    }

                }
            }
            
            #region Update Visible Objects
            short[] idxVisObj = ZonesEngineDll.GetVisibleObjects();

            List<WigUtils.YouSeeItem> y = new List<WigUtils.YouSeeItem>();
            for (int i = 0; i < idxVisObj.Length; i++)
            {
                ZonesEngineDll.ZObjectDetails detail = ZonesEngineDll.GetZObjectDetails(idxVisObj[i]);

                WigUtils.YouSeeItem item = new WigUtils.YouSeeItem();
                item.name = ZonesEngineDll.GetZObjectName(idxVisObj[i]);
                item.idx = idxVisObj[i];
                item.bearingdegrees = detail.CurrentBearingInDegrees;
                item.distmeters = detail.CurrentDistanceInMeters;
                // The type text is the engine's object type name, unlike the fixed "Zone" used for
                // locations.
                item.type = ZonesEngineDll.GetZonesObjectType(idxVisObj[i]).ToString();
                item.iconObjIdx = detail.IconObjectIdx;
                item.mediaIdx = detail.MediaObjectIdx;
                item.desc = ZonesEngineDll.GetZObjectDescription(item.idx);
                if (!WigUtils.YouSeeItem.IsYouSeeContains(item.idx, y))
                    y.Add(item);
                if (uObjectDetail1.Visible && uObjectDetail1.objIdx == item.idx)
                {
                    uObjectDetail1.SetNavArrow(detail.CurrentBearingInDegrees, detail.CurrentDistanceInMeters,m_playerInfo.heading);
                }
            }

            #endregion
            this.uWigGame1.Locations = ys;
            this.uWigGame1.YouSeeList = y;
            this.uObjectList1.Locations = ys;
            this.uObjectList1.YouSeeList = y;
            this.uObjectList1.Heading = this.m_playerInfo.heading;
            if (this.uMap1.Visible)
            {
                Player.Controls.uMap.PlayerLatLon pll;
                pll = new Player.Controls.uMap.PlayerLatLon();
                pll.PlayerLat = m_playerInfo.lat;
                pll.PlayerLon = m_playerInfo.lon;
                this.uMap1.PlayerPosition = pll;

                this.uMap1.PlayerHeading = this.m_playerInfo.heading;
                this.uMap1.ObjectList = ys;
                this.uMap1.Draw();
            }
            this._bZoneStateChangeProcessing = false;
            return ZonesEngineDll.TRUE;

        }

        /// <summary>
        /// Rebuilds the location list from the active visible zones. Only the first zone decides
        /// the location text: if the player is inside it, its name is shown; otherwise the text is
        /// left unchanged. Every zone becomes an entry, repeated indexes are skipped, and the new
        /// list reaches the game screen, object list and map without a map redraw.
        /// </summary>
        private void ReloadLocations()
        {
            List<WigUtils.YouSeeItem> lst = new List<WigUtils.YouSeeItem>();
            bool IsMyLocationSet = false;
            #region Update ZoneInfo State
            short[] zones = ZonesEngineDll.GetActiveVisibleZones();


            for (int i = 0; i < zones.Length; i++)
            {
                ZonesEngineDll.ZoneDetails detail = ZonesEngineDll.GetZoneDetails(zones[i]);
                string name = ZonesEngineDll.GetZObjectName(zones[i]);
                if (!IsMyLocationSet)
                {
                    IsMyLocationSet = true;
                    if (detail.ZoneState == ZonesEngineDll.ZoneStateType.Inside)
                        this.uWigGame1.MyLocation = name;
                }

                WigUtils.YouSeeItem item = new WigUtils.YouSeeItem();
                item.name = name;
                item.idx = zones[i];
                item.bearingdegrees = detail.CurrentBearingInDegrees;
                item.distmeters = detail.CurrentDistanceInMeters;
                item.zonestate = detail.ZoneState.ToString();
                item.type = "Zone";
                ZonesEngineDll.ZObjectDetails details = ZonesEngineDll.GetZObjectDetails(zones[i]);
                item.iconObjIdx = details.IconObjectIdx;
                item.mediaIdx = details.MediaObjectIdx;
                item.desc = ZonesEngineDll.GetZObjectDescription(zones[i]);
                if(!WigUtils.YouSeeItem.IsYouSeeContains(item.idx, lst))
                    lst.Add(item);
                if (uObjectDetail1.Visible && uObjectDetail1.objIdx == item.idx)
                {
                    uObjectDetail1.SetNavArrow(details.CurrentBearingInDegrees, details.CurrentDistanceInMeters,m_playerInfo.heading);
                }
            }
            this.uWigGame1.Locations = lst;
            this.uObjectList1.Locations = lst;
            this.uMap1.ObjectList = lst;
            #endregion
        }
        /// <summary>
        /// Builds the same visible object entries as the second half of OnZoneStateChanged, without
        /// duplicates, and hands them to the game screen and the object list only.
        /// </summary>
        private void ReloadVisibleObjects()
        {
            #region Update Visible Objects
            short[] idxVisObj = ZonesEngineDll.GetVisibleObjects();

            List<WigUtils.YouSeeItem> lst = new List<WigUtils.YouSeeItem>();
            for (int i = 0; i < idxVisObj.Length; i++)
            {
                ZonesEngineDll.ZObjectDetails detail = ZonesEngineDll.GetZObjectDetails(idxVisObj[i]);

                WigUtils.YouSeeItem item = new WigUtils.YouSeeItem();
                item.name = ZonesEngineDll.GetZObjectName(idxVisObj[i]);
                item.idx = idxVisObj[i];
                item.bearingdegrees = detail.CurrentBearingInDegrees;
                item.distmeters = detail.CurrentDistanceInMeters;
                item.type = ZonesEngineDll.GetZonesObjectType(idxVisObj[i]).ToString();
                item.iconObjIdx = detail.IconObjectIdx;
                item.mediaIdx = detail.MediaObjectIdx;
                item.desc = ZonesEngineDll.GetZObjectDescription(item.idx);
                if(!WigUtils.YouSeeItem.IsYouSeeContains(item.idx, lst))
                    lst.Add(item);
                if (uObjectDetail1.Visible && uObjectDetail1.objIdx == item.idx)
                {
                    uObjectDetail1.SetNavArrow(detail.CurrentBearingInDegrees, detail.CurrentDistanceInMeters,m_playerInfo.heading);
                }
            }
            #endregion
            this.uWigGame1.YouSeeList = lst;
            this.uObjectList1.YouSeeList = lst;
        }
        /// <summary>
        /// Rebuilds the inventory in the engine's order and gives the same list to the game screen
        /// and the object list; no duplicate check is made.
        /// </summary>
        private void GetPlayerInventory()
        {
            List<WigUtils.ZInventoryItem> lst = new List<WigUtils.ZInventoryItem>();
            short[] idx = ZonesEngineDll.GetPlayerInventoryObjects();
            for (int i = 0; i < idx.Length; i++)
            {
                WigUtils.ZInventoryItem item = new WigUtils.ZInventoryItem();
                item.name = ZonesEngineDll.GetZObjectName(idx[i]);
                ZonesEngineDll.ZObjectDetails detail = ZonesEngineDll.GetZObjectDetails(idx[i]);
                item.idx = idx[i];
                item.mediaIdx = detail.MediaObjectIdx;
                item.iconIdx = detail.IconObjectIdx;
                item.desc = ZonesEngineDll.GetZObjectDescription(idx[i]);
                lst.Add(item);
            }
            this.uWigGame1.Inventory = lst;
            this.uObjectList1.Inventory = lst;
        }
        /// <summary>
        /// Only tasks that are both active and visible are listed, complete or not; both screens
        /// get the same list.
        /// </summary>
        private void GetTasks()
        {
            #region Populate Active&Visible Tasks
            int inComplete = 0;
            List<WigUtils.ZTask> lst = new List<WigUtils.ZTask>();
            short[] tasks = ZonesEngineDll.GetActiveVisibleTasks();
            for (int i = 0; i < tasks.Length; i++)
            {
                string name = ZonesEngineDll.GetZObjectName(tasks[i]);
                ZonesEngineDll.ZTaskDetails detail = ZonesEngineDll.GetTaskDetails(tasks[i]);
                ZonesEngineDll.ZObjectDetails details1 = ZonesEngineDll.GetZObjectDetails(tasks[i]);

                WigUtils.ZTask item = new WigUtils.ZTask();
                item.name = name;
                item.desc = ZonesEngineDll.GetZObjectDescription(tasks[i]);
                item.idx = tasks[i];
                item.isactive = detail.IsActive;
                item.iscomplete = detail.IsComplete;
                item.isvisible = detail.IsVisible;
                item.mediaIdx = details1.MediaObjectIdx;
                item.iconIdx = details1.IconObjectIdx;
                if (detail.IsActive && detail.IsVisible)
                {
                    lst.Add(item);
                    if (!detail.IsComplete)
                        inComplete++;
                }
            }
            this.uWigGame1.Tasks = lst;
            this.uObjectList1.Tasks = lst;

            #endregion
        }

        #endregion

        /// <summary>
        /// While the GPS is paused, Go To on the object detail moves the player.
        /// </summary>
        private void menuPauseGps_Click(object sender, EventArgs e)
        {
            // Only flips the flag and the menu check. gpsTimer keeps running, so positions still
            // reach the engine, and the context menu's Pause GPS entry gets no check mark.
            _bPauseGps = !_bPauseGps;
            menuPauseGps.Checked = _bPauseGps;
            uObjectDetail1.PauseGps = _bPauseGps;
        }

        /// <summary>
        /// Acts only while the GPS is paused, and moves the player onto the shown object. A zone's
        /// polygon points are reduced to their geographic centre, or taken as is when there is
        /// exactly one. An item or character is reached by translating the current position by the
        /// object's bearing and distance. The new position gets accuracy 10 and is sent at once by
        /// calling the tick directly instead of waiting up to a second.
        /// </summary>
        void uObjectDetail1_OnGoToEvent(object sender, EventArgs e)
        {
            
                if (!_bPauseGps)
                {
                    return;
                }

            // determine if we need to display by object or zone
            WigUtils.LatLonPoint point;
            point = new WigUtils.LatLonPoint();
            point.DegreesLatitude = m_playerInfo.lat;
            point.DegreesLongitude = m_playerInfo.lon;
            List<WigUtils.LatLonPoint> lst = new List<WigUtils.LatLonPoint>();
            if (uObjectDetail1.objType == ZonesEngineDll.BZCObjectType.Zone)
            {

                ZonesEngineDll.ZonePoint[] zps = ZonesEngineDll.GetZonePointsArray(uObjectDetail1.objIdx);
                for (int i = 0; i < zps.Length; i++)
                {
                    WigUtils.LatLonPoint llp = new WigUtils.LatLonPoint();
                    llp.DegreesLatitude = zps[i].Latitude;
                    llp.DegreesLongitude = zps[i].Longitude;
                    lst.Add(llp);
                }

            }
            else if (uObjectDetail1.objType == ZonesEngineDll.BZCObjectType.ZCharacter || uObjectDetail1.objType == ZonesEngineDll.BZCObjectType.ZItem)
            {
                double orgBearing = ZonesEngineDll.GetZObjectDetails(uObjectDetail1.objIdx).CurrentBearingInDegrees;
                double orgDistM = ZonesEngineDll.GetZObjectDetails(uObjectDetail1.objIdx).CurrentDistanceInMeters;

                WigUtils.Vector vec;
                vec = new WigUtils.Vector();
                vec.DistanceInMeters = orgDistM;
                vec.AngleInDegrees = orgBearing;
                WigUtils.LatLonPoint pt = WigUtils.TranslatePoint(point, vec);

                lst.Add(pt);
            }

            WigUtils.LatLonPoint center;
            center = new WigUtils.LatLonPoint();
            if (lst.Count == 1)
            {
                center = lst[0];
            }
            else
            {
                center = WigUtils.GeographicCenter(lst);
            }
            m_playerInfo.lat = center.DegreesLatitude;
            m_playerInfo.lon = center.DegreesLongitude;
            m_playerInfo.alt = 0;
            m_playerInfo.accuracy = 10;
            gpsTimer_Tick(null, null);
        }

        /// <summary>
        /// Treats a mouse event on the object list as Enter, like uBase_MouseUp.
        /// </summary>
        private void uObjectList1_OnMouseEvent(object sender, MouseEventArgs e)
        {
            this.ProcessEnterKey();
        }

        private void uBase_MouseUp(object sender, MouseEventArgs e)
        {
            this.ProcessEnterKey();
        }

        /// <summary>
        /// Acts on whichever screen is visible. The cartridge list opens the detail for the
        /// selected cartridge, and the cartridge detail loads it. On the game screen, a category
        /// with more than one entry opens the list, and exactly one opens its detail directly with
        /// bSingleObject set; an empty category does nothing. On the object list, the selected
        /// panel's Tag decides which object the detail screen shows. Before showing a non-zone
        /// object, the engine gets ZObjectHandleClickEvent; when that returns true, the engine
        /// handles the click and nothing more happens here.
        /// </summary>
        private void ProcessEnterKey()
        {

            _bListProcessing = true;
            _bEngineShowScreen = false;
            bool wigClick = false;

            if (uCartridgeList1.Visible)
            {
                uCartridgeDetail1.BindObject(uCartridgeList1.SelectedCartHeader);
                uCartridgeList1.Visible = false;
                uCartridgeDetail1.Visible = true;

                uCartridgeDetail1.Focus();
                uCartridgeDetail1.SetMenus();

                CurrentVisibleControl = uCartridgeDetail1;
                _bListProcessing = false;
                return;

            }
            if (uCartridgeDetail1.Visible)
            {
                LoadCart();
                _bListProcessing = false;
                return;
            }
            if (uWigGame1.Visible)
            {
                uObjectList1.CatType = uWigGame1.SelectedCategory;
                bool bShowObjectList = false;
                bool bShowObjectDetail = false;
                switch (uObjectList1.CatType)
                {
                    case "yousee":
                            if (uWigGame1.YouSeeList != null)
                        {
                            if (uWigGame1.YouSeeList.Count > 1)
                            {
                                bShowObjectList = true;
                                uObjectList1.YouSeeList = uWigGame1.YouSeeList;
                                uObjectList1.idx = 0;
                            }
                            else
                            {
                                if (uWigGame1.YouSeeList.Count == 1)
                                {
                                    bShowObjectList = false;
                                    bShowObjectDetail = true;
                                    WigUtils.YouSeeItem li = uWigGame1.YouSeeList[0];
                                    wigClick = ZonesEngineDll.ZObjectHandleClickEvent(li.idx);
                                    if (wigClick)
                                    {
                                        _bListProcessing = false;
                                        return;
                                    }
                                    uObjectDetail1.BindObject(li.idx, li.mediaIdx, li.desc, li.name,this.m_playerInfo.heading);
                                }
                            }
                        }
                        break;
                    case "tasks":
                            if (uWigGame1.Tasks != null)
                        {
                            if (uWigGame1.Tasks.Count > 1)
                            {
                                bShowObjectList = true;
                                // Tasks and inventory are fetched again from the engine before the
                                // list opens, whereas items and locations are copied from the game
                                // screen.
                                GetTasks();
                                uObjectList1.idx = 0;
                            }
                            else
                            {
                                if (uWigGame1.Tasks.Count == 1)
                                {
                                    bShowObjectList = false;
                                    bShowObjectDetail = true;
                                    WigUtils.ZTask li = uWigGame1.Tasks[0];
                                    wigClick = ZonesEngineDll.ZObjectHandleClickEvent(li.idx);
                                    if (wigClick)
                                    {
                                        _bListProcessing = false;
                                        return;
                                    }
                                    uObjectDetail1.BindObject(li.idx, li.mediaIdx, li.desc, li.name,this.m_playerInfo.heading);
                                }
                            }
                        }
                        break;
                    case "inventory":
                            if (uWigGame1.Inventory != null)
                        {
                            if (uWigGame1.Inventory.Count > 1)
                            {
                                bShowObjectList = true;
                                GetPlayerInventory();
                                uObjectList1.idx = 0;
                            }
                            else
                            {
                                if (uWigGame1.Inventory.Count == 1)
                                {
                                    bShowObjectList = false;
                                    bShowObjectDetail = true;
                                    WigUtils.ZInventoryItem li = uWigGame1.Inventory[0];
                                    wigClick = ZonesEngineDll.ZObjectHandleClickEvent(li.idx);
                                    if (wigClick)
                                    {
                                        _bListProcessing = false;
                                        return;
                                    }
                                    uObjectDetail1.BindObject(li.idx, li.mediaIdx, li.desc, li.name,this.m_playerInfo.heading);
                                }
                            }
                        }
                        break;
                    case "locations":
                            if (uWigGame1.Locations != null)
                        {
                            if (uWigGame1.Locations.Count > 1)
                            {
                                bShowObjectList = true;
                                uObjectList1.Locations = uWigGame1.Locations;
                                uObjectList1.idx = 0;
                            }
                            else
                            {
                                if (uWigGame1.Locations.Count == 1)
                                {
                                    // Locations go straight to their detail without a click event;
                                    // the object list branch below also skips the click event for
                                    // zones.
                                    bShowObjectList = false;
                                    bShowObjectDetail = true;

                                    WigUtils.YouSeeItem li = uWigGame1.Locations[0];
                                    uObjectDetail1.BindObject(li.idx, li.mediaIdx, li.desc, li.name,this.m_playerInfo.heading);
                                }
                            }
                        }
                        break;
                }

                if (bShowObjectList)
                {
                    uWigGame1.Visible = false;
                    uObjectList1.OverrideFocusEvent = true;
                    uObjectList1.Visible = true;
                    uObjectList1.Focus();
                    uObjectList1.SetMenus();
                    uObjectList1.OverrideFocusEvent = false;
                    CurrentVisibleControl = uObjectList1;
                }
                else if (bShowObjectDetail)
                {
                    uWigGame1.Visible = false;
                    uObjectDetail1.Visible = true;
                    uObjectDetail1.bSingleObject = true;
                    uObjectDetail1.Focus();
                    uObjectDetail1.SetMenus();
                    uObjectDetail1.GetCommands();
                    CurrentVisibleControl = uObjectDetail1;
                }

                _bListProcessing = false;
                return;
            }
            if (uObjectList1.Visible)
            {
                object l = this.uObjectList1.SelectedPanel.Tag;
                if (l != null)
                {
                    if(l is WigUtils.YouSeeItem)
                    {
                        ZonesEngineDll.BZCObjectType bc = ZonesEngineDll.GetZonesObjectType(((WigUtils.YouSeeItem)l).idx);
                        wigClick = false;
                        if (bc != ZonesEngineDll.BZCObjectType.Zone)
                        {
                            wigClick = ZonesEngineDll.ZObjectHandleClickEvent(((WigUtils.YouSeeItem)l).idx);
                            if (wigClick)
                            {
                                _bListProcessing = false;
                                return;
                            }
                        }
                        uObjectDetail1.BindObject(((WigUtils.YouSeeItem)l).idx, ((WigUtils.YouSeeItem)l).mediaIdx, ((WigUtils.YouSeeItem)l).desc, ((WigUtils.YouSeeItem)l).name,this.m_playerInfo.heading);
                    }
                    else if(l is WigUtils.ZInventoryItem)
                    {
                        wigClick = ZonesEngineDll.ZObjectHandleClickEvent(((WigUtils.ZInventoryItem)l).idx);
                        if (wigClick)
                        {
                            _bListProcessing = false;
                            return;
                        }
                        uObjectDetail1.BindObject(((WigUtils.ZInventoryItem)l).idx, ((WigUtils.ZInventoryItem)l).mediaIdx, ((WigUtils.ZInventoryItem)l).desc, ((WigUtils.ZInventoryItem)l).name,this.m_playerInfo.heading);
                    }
                    else if (l is WigUtils.ZTask)
                    {
                        wigClick = ZonesEngineDll.ZObjectHandleClickEvent(((WigUtils.ZTask)l).idx);
                        if (wigClick)
                        {
                            _bListProcessing = false;
                            return;
                        }
                        uObjectDetail1.BindObject(((WigUtils.ZTask)l).idx, ((WigUtils.ZTask)l).mediaIdx, ((WigUtils.ZTask)l).desc, ((WigUtils.ZTask)l).name,this.m_playerInfo.heading);
                    }
                }
                uObjectList1.Visible = false;
                uObjectDetail1.Visible = true;
                uObjectDetail1.bSingleObject = false;
                uObjectDetail1.Focus();
                uObjectDetail1.SetMenus();
                uObjectDetail1.GetCommands();
                CurrentVisibleControl = uObjectDetail1;
            }
            _bListProcessing = false;
        }

        void frmMain_KeyUp(object sender, KeyEventArgs e)
        {
            uBase_OnKeyEvent(null, null);
        }

        private void menuAbout_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Ver:" + Assembly.GetExecutingAssembly().GetName().Version);

            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
            string fullpath = Path.Combine(path, "Player.exe");
            string DateTime = File.GetLastWriteTime(fullpath).ToShortDateString() + " " + File.GetLastWriteTime(fullpath).ToShortTimeString();

            byte major;
            byte minor;
            ZonesEngineDll.GetEngineVersion(out major, out minor);
            sb.Append("\r\nDate: " + DateTime);
            sb.Append("\r\nEngine Version: " + major.ToString() + "." + minor.ToString());


            string more = "\r\n\r\nLicensed under U.S. Patent N. 6,691,032";
            more += "\r\nCopyright © 2000-2008 Jalletra Inc. All Rights Reserved";

            sb.Append(more);
            MessageBox.Show(sb.ToString(), "About Jalletra Wherigo Player", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// The only button on the error panel. It stops the timer and any running GPS interpreter,
        /// closes the cartridge and closes the form, whose closing handlers then finalize the
        /// engine.
        /// </summary>
        private void btnCloseError_Click(object sender, EventArgs e)
        {
            this.gpsTimer.Enabled = false;
            if (this.nmea != null)
            {
                if (nmea.State == GeoFramework.Gps.ExecutionState.Running)
                    nmea.Stop();
            }
            RegisterGps(false);
            if (_bCartOpen)
            {
                this.EngineTimer.Enabled = false;
                ZonesEngineDll.CloseCartridgeFile();
            }
            this.Close();
        }

        /// <summary>
        /// Jumps from any screen straight to the game screen and re-enables Map. pbHome starts
        /// hidden, so it only works once it is made visible.
        /// </summary>
        private void pbHome_Click(object sender, EventArgs e)
        {
            contextMainMenu.Items[1].Enabled = true;
            CurrentVisibleControl.Visible = false;
            uWigGame1.Visible = true;
            uWigGame1.Focus();

            CurrentVisibleControl = uWigGame1;
            Application.DoEvents();
        }

        /// <summary>
        /// With a game open, No closes without saving, Yes writes a sync file first, and Cancel
        /// keeps playing. Both closing answers stop EngineTimer and sound channel 0. The prompt
        /// also appears for a close that the engine requested through SaveClose. Afterwards every
        /// game screen is hidden, the cartridge list returns with reload enabled, the map's zones
        /// are cleared, and Map is disabled.
        /// </summary>
        private void menuClose_Click(object sender, EventArgs e)
        {
            if (this._bCartOpen)
            {
                DialogResult res = MessageBox.Show("Closing " + cartName + "\r\nWould you like to save your game?", "Closing", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (res == DialogResult.No)
                {
                    this.EngineTimer.Enabled = false;
                    ZonesEngineDll.CloseCartridgeFile();
                    _bCartOpen = false;
                    WigUtils.StopFMODSound(0);
                    Application.DoEvents();

                }
                else if (res == DialogResult.Yes)
                {
                    ZonesEngineDll.CreateSyncFile("Cartridge Sync File: " + cartName);
 
                    this.EngineTimer.Enabled = false;
                    ZonesEngineDll.CloseCartridgeFile();
                    _bCartOpen = false;
                    WigUtils.StopFMODSound(0);
                    Application.DoEvents();
                }
                else if (res == DialogResult.Cancel)
                {
                    return;
                }
            }
            uWigGame1.Visible = false;
            uGetInput1.Visible = false;
            uMap1.Visible = false;
            uMessageBox1.Visible = false;
            uObjectActions1.Visible = false;
            uObjectDetail1.Visible = false;
            uObjectList1.Visible = false;
            uCartridgeDetail1.Visible = false;
            
            uCartridgeList1.Visible = true;

            uCartridgeList1.uCartridgeList_GotFocus(null, null);
            this.tiReloadCartList.Enabled = true;
            this.googleMaps1.ClearZones();
            this.CurrentVisibleControl = uCartridgeList1;
            this.contextMainMenu.Items[1].Enabled = false;
        }

        /// <summary>
        /// Rebinds the cartridge list from its current folder.
        /// </summary>
        private void menuReloadCartList_Click(object sender, EventArgs e)
        {
            this.uCartridgeList1.Bind();
        }
        /// <summary>
        /// Matches the screen by its lowercased control name, so renaming uObjectDetail1 or
        /// uObjectList1 changes which checks run. A detail whose object is no longer visible falls
        /// back to the list, and because both checks run in order, an empty list then falls back to
        /// the game screen in the same call. Tasks and inventory are fetched again before counting;
        /// an unknown category counts as having data. It returns true after focusing the new
        /// screen, and false means the caller must restore focus itself.
        /// </summary>
        private bool ValidateScreenDisplay()
        {
            bool results = false;
            if (CurrentVisibleControl.Name.ToLower() == "uobjectdetail1")
            {
                if (IsObjectVisible(uObjectDetail1.objIdx) == false)
                {
                    uObjectDetail1.Visible = false;
                    uObjectList1.Visible = true;
                    CurrentVisibleControl = uObjectList1;
                    results = true;
                }
            }
            if (CurrentVisibleControl.Name.ToLower() == "uobjectlist1")
            {
                bool bFoundData = true;
                switch (uObjectList1.CatType)
                {
                    
                    case "yousee":
                        if (uObjectList1.YouSeeList.Count == 0) bFoundData = false;
                        break;
                    case "tasks":
                        GetTasks();
                        if (uObjectList1.Tasks.Count == 0) bFoundData = false;
                        break;
                    case "inventory":
                        GetPlayerInventory();
                        if (uObjectList1.Inventory.Count == 0) bFoundData = false;
                        break;
                    case "locations":
                        if (uObjectList1.Locations.Count == 0) bFoundData = false;
                        break;
                }
                if (!bFoundData)
                {
                    uObjectList1.Visible = false;
                    uWigGame1.Visible = true;
                    CurrentVisibleControl = uWigGame1;
                    results = true;
                }
            }
            if (results == true) CurrentVisibleControl.Focus();
            return results;
        }

        /// <summary>
        /// Stops gpsTimer, closes any open cartridge, deregisters the callbacks from
        /// ZoneStateChanged through EngineErrorEvent, and finalizes the engine.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.gpsTimer.Enabled = false;
            this.RegisterGps(false);
            if (this._bCartOpen)
            {
                this.EngineTimer.Enabled = false;
                ZonesEngineDll.CloseCartridgeFile();
            }

            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.ZoneStateChanged);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.CartridgeEvent);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.MessageBox);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.GetInput);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.InventoryChanged);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.AttributeChanged);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.CommandChanged);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.PlayAudio);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.ShowStatusText);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.ShowScreenEvent);
            ZonesEngineDll.DeregisterCallback(ZonesEngineDll.CallbackEvent.EngineErrorEvent);
            ZonesEngineDll.FinalizeEngine();
        }

        /// <summary>
        /// Redraws every zone of the cartridge, not only the active ones. Zones with no points are
        /// skipped. Active visible zones are blue for every player. In builder mode, inactive zones
        /// are also drawn gray and active hidden ones red, so a normal player sees only the blue
        /// ones.
        /// </summary>
        private void DrawZones()
        {
            this.googleMaps1.ClearZones();
            Application.DoEvents();
            short[] zones = ZonesEngineDll.GetZonesIdxArray();
            foreach (short sz in zones)
            {
                ZonesEngineDll.ZonePoint[] pts = ZonesEngineDll.GetZonePointsArray(sz);
                Jalletra.Coordinate[] points = new Jalletra.Coordinate[pts.Length];

                int c = pts.Length;
                int i = 0;
                foreach (ZonesEngineDll.ZonePoint p in pts)
                {
                    points[i++] = new Jalletra.Coordinate(p.Latitude, p.Longitude);
                }
                ZonesEngineDll.ZoneDetails detail = ZonesEngineDll.GetZoneDetails(sz);
                string name = ZonesEngineDll.GetZObjectName(sz);
                if (points.Length > 0)
                {
                    if (detail.IsVisible && detail.IsActive)
                    {
                        googleMaps1.AddZone(points, Color.Blue);
                    }
                    else if (detail.IsActive == false&& this.IsBuilder)
                    {
                        googleMaps1.AddZone(points, Color.Gray);
                    }
                    else if (this.IsBuilder)
                    {
                        googleMaps1.AddZone(points, Color.Red);
                    }

                }
            }
            this.googleMaps1.ZonesVisible = true;
        }

        /// <summary>
        /// Passes menuRightSoftKey as sender, so the button does what that menu's current text
        /// says; with an empty text it does nothing.
        /// </summary>
        private void btnMainBack_Click(object sender, EventArgs e)
        {
            this.menuRightSoftKey_Click(this.menuRightSoftKey, null);
        }
        public void BtnBackVisible(bool visible)
        {
            this.btnMainBack.Visible = visible;
        }

        /// <summary>
        /// Raises EmulateClosed with null sender and arguments, so handlers cannot use either.
        /// </summary>
        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (this.EmulateClosed != null)
            {
                this.EmulateClosed(null, null);
            }
        }

        /// <summary>
        /// A chosen folder replaces the list's folder and rebinds it at once; Cancel changes
        /// nothing.
        /// </summary>
        private void menuSetCartFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.Description = "Select a folder containing Playable Cartridges (*.gwc)";
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                uCartridgeList1.Folder = dlg.SelectedPath;
                menuReloadCartList_Click(null, null);
            }
        }

        /// <summary>
        /// Opens the context menu at a point 50 pixels in from the tab control's left edge and 50
        /// up from its bottom.
        /// </summary>
        private void btnMain_Click(object sender, EventArgs e)
        {
            Point p = new Point();
            p.X = this.tabControl1.Left + 50;
            p.Y = this.tabControl1.Bottom - 50;
            this.contextMainMenu.Show(p);
        }

        private void btnExecuteLua_Click(object sender, EventArgs e)
        {
            if (this.txtLuaCommands.Text.Length == 0)
            {
                return;
            }
            string text = "";
            // For example, "x=1\r\n-- note\r\ny=2" splits into "x=1", "\n-- note" and "\ny=2". The
            // middle line is dropped, and the rest are joined as "x=1\ny=2\n".
            string[] lines1 = this.txtLuaCommands.Text.Split("\r".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            foreach (string line in lines1)
            {
                // Splitting on '\r' leaves every later line starting with '\n'. A whole-line
                // comment therefore matches "--" on the first line and "\n--" on the rest.
                // Comments after code on the same line are kept, and end with their line.
                if (line.StartsWith("--") == false && line.StartsWith("\n--") == false)
                {
                    text += line.Replace("\n","") + "\n";
                }
            }
            // Lua output comes back through OnDebugLuaOutput; errors are read here, and anything
            // other than "no error" in any letter case is appended to the results.
            ZonesEngineDll.DebugLuaCommand(text);
            string s = ZonesEngineDll.GetLastZonesError();
            if (s != null && s.ToLower() != "no error")
            {
                this.txtResults.Text += "\r\n" + s;
            }
        }

        /// <summary>
        /// The execute button is enabled only while there is text to run.
        /// </summary>
        private void txtLuaCommands_TextChanged(object sender, EventArgs e)
        {
            if (this.txtLuaCommands.Text.Length > 0)
            {
                btnExecuteLua.Enabled = true;
            }
            else
            {
                btnExecuteLua.Enabled = false;
            }
        }

        /// <summary>
        /// Selecting Lua Debug puts the cursor in the statement box.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.tabControl1.SelectedTab == this.tabPage2)
            {
                this.txtLuaCommands.Focus();
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            this.txtResults.Text = "";
        }

        /// <summary>
        /// Joins every log line, newest first, one per line, and shows them in a modal viewer; an
        /// empty log opens nothing.
        /// </summary>
        private void btnViewMessages_Click(object sender, EventArgs e)
        {
            if (this.lvMessages.Items.Count == 0)
            {
                return;
            }
            StringBuilder sb = new StringBuilder();
            foreach (ListViewItem lvi in lvMessages.Items)
            {
                sb.Append(lvi.Text + "\r\n");
            }

            // show in a new form
            frmMessageView dlg = new frmMessageView(sb.ToString());
            dlg.ShowDialog(this);
            
        }

        /// <summary>
        /// Disables Map while the map is shown, so it cannot be opened over itself and overwrite
        /// PreviousVisibleControl with uMap1. The map's selected zone is the last object bound to
        /// the detail screen, even if that screen is not showing. The replaced screen is remembered
        /// for Back.
        /// </summary>
        private void menuMap_Click(object sender, EventArgs e)
        {
            this.contextMainMenu.Items[1].Enabled = false;
            this.uMap1.SelectedZoneIdx = this.uObjectDetail1.objIdx;
            this.uMap1.Visible = true;
            this.uMap1.Focus();
            this.uMap1.SetMenus();
            this.CurrentVisibleControl.Visible = false;
            this.PreviousVisibleControl = this.CurrentVisibleControl;
            this.CurrentVisibleControl = this.uMap1;
        }

        /// <summary>
        /// Unchecks both items, checks the clicked one, applies its units, and saves. A clicked
        /// text that is neither name leaves the units unchanged but still saves them.
        /// </summary>
        private void tdMenuUnits_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            foreach (ToolStripMenuItem ti in this.tdMenuUnits.DropDownItems)
            {
                ti.Checked = false;
            }
            ((ToolStripMenuItem)e.ClickedItem).Checked = true;
            if (e.ClickedItem.Text == "Statute")
            {
                this.units = WigUtils.emUnits.Statute;
            }
            else if (e.ClickedItem.Text == "Metric")
            {
                this.units = WigUtils.emUnits.Metric;
            }
            SaveSettings();
        }
    }
}
