using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZonesAuthor
{
    public partial class frmMain
    {
        private IContainer components = null;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem mnuFile;
        private ToolStripMenuItem mnuNew;
        private ToolStripMenuItem mnuOpen;
        private ToolStripMenuItem mnuSave;
        private ToolStripMenuItem mnuSaveAs;
        private ToolStripSeparator mnuRecentStart;
        private ToolStripSeparator mnuRecentEnd;
        private ToolStripMenuItem mnuExit;
        private ToolStripMenuItem mnuOnline;
        private ToolStripMenuItem mnuPublish;
        private ToolStripMenuItem mnuSignIn;
        private ToolStripMenuItem mnuSignOut;
        private ToolStripMenuItem mnuEmulator;
        private OpenFileDialog openFileDialog1;
        private SaveFileDialog saveFileDialog1;
        private ToolStripMenuItem mnuCartridge;
        private ToolStripMenuItem mnuProperties;
        private ToolStripMenuItem mnuObjects;
        private ToolStripMenuItem mnuXRef;
        private ToolStripMenuItem mnuMap;
        private ToolStripMenuItem mnuWizards;
        private ToolStripMenuItem mnuWizardSimple;
        private ToolStripMenuItem mnuWizardMoreComplex;
        private ToolStripMenuItem mnuWizardGeocaching;
        private ToolStripMenuItem mnuEvents;
        private ToolStripMenuItem mnuTriggerBuilder;
        private ToolStripMenuItem mnuScenarioBuilder;
        private ToolStripMenuItem mnuDialogBuilder;
        private ToolStripMenuItem mnuCopyEvents;
        private ToolStripMenuItem mnuFunctionList;
        private ToolStripMenuItem mnuMessageBoxCallbacks;
        private ToolStripMenuItem mnuLuaParseErrors;

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.menuStrip1 = new MenuStrip();
            this.mnuFile = new ToolStripMenuItem();
            this.mnuNew = new ToolStripMenuItem();
            this.mnuOpen = new ToolStripMenuItem();
            this.mnuSave = new ToolStripMenuItem();
            this.mnuSaveAs = new ToolStripMenuItem();
            this.mnuRecentStart = new ToolStripSeparator();
            this.mnuRecentEnd = new ToolStripSeparator();
            this.mnuExit = new ToolStripMenuItem();
            this.openFileDialog1 = new OpenFileDialog();
            this.saveFileDialog1 = new SaveFileDialog();
            this.mnuCartridge = new ToolStripMenuItem();
            this.mnuProperties = new ToolStripMenuItem();
            this.mnuObjects = new ToolStripMenuItem();
            this.mnuXRef = new ToolStripMenuItem();
            this.mnuEvents = new ToolStripMenuItem("&Events");
            this.mnuTriggerBuilder = new ToolStripMenuItem("&Trigger Builder...", null, new System.EventHandler(this.mnuTriggerBuilder_Click));
            this.mnuScenarioBuilder = new ToolStripMenuItem("&Scenario Builder...", null, new System.EventHandler(this.mnuScenarioBuilder_Click));
            this.mnuDialogBuilder = new ToolStripMenuItem("&Dialog Builder...", null, new System.EventHandler(this.mnuDialogBuilder_Click));
            this.mnuCopyEvents = new ToolStripMenuItem("&Copy Events...", null, new System.EventHandler(this.mnuCopyEvents_Click));
            this.mnuFunctionList = new ToolStripMenuItem("&Function List", null, new System.EventHandler(this.mnuFunctionList_Click));
            this.menuStrip1.SuspendLayout();
            base.SuspendLayout();

            this.menuStrip1.Items.AddRange(new ToolStripItem[] { this.mnuFile });
            this.menuStrip1.Items.Add(this.mnuEvents);
            this.mnuEvents.DropDownItems.AddRange(new ToolStripItem[] {
                this.mnuTriggerBuilder, this.mnuScenarioBuilder, this.mnuDialogBuilder, this.mnuCopyEvents, this.mnuFunctionList });
            this.mnuMessageBoxCallbacks = new ToolStripMenuItem("&Message Box Callbacks...", null, new System.EventHandler(this.mnuMessageBoxCallbacks_Click));
            this.mnuLuaParseErrors = new ToolStripMenuItem("Lua &Parse Errors...", null, new System.EventHandler(this.mnuLuaParseErrors_Click));
            this.mnuEvents.DropDownItems.AddRange(new ToolStripItem[] { this.mnuMessageBoxCallbacks, this.mnuLuaParseErrors });
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(800, 24);
            this.menuStrip1.TabIndex = 0;

            this.mnuFile.DropDownItems.AddRange(new ToolStripItem[] {
                this.mnuNew, this.mnuOpen, this.mnuSave, this.mnuSaveAs,
                this.mnuRecentStart, this.mnuRecentEnd, this.mnuExit });
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Text = "&File";

            this.mnuNew.Name = "mnuNew";
            this.mnuNew.ShortcutKeys = Keys.Control | Keys.N;
            this.mnuNew.Text = "&New";
            this.mnuNew.Click += new System.EventHandler(this.mnuNew_Click);

            this.mnuOpen.Name = "mnuOpen";
            this.mnuOpen.ShortcutKeys = Keys.Control | Keys.O;
            this.mnuOpen.Text = "&Open...";
            this.mnuOpen.Click += new System.EventHandler(this.mnuOpen_Click);

            this.mnuSave.Name = "mnuSave";
            this.mnuSave.ShortcutKeys = Keys.Control | Keys.S;
            this.mnuSave.Text = "&Save";
            this.mnuSave.Click += new System.EventHandler(this.mnuSave_Click);

            this.mnuSaveAs.Name = "mnuSaveAs";
            this.mnuSaveAs.Text = "Save &As...";
            this.mnuSaveAs.Click += new System.EventHandler(this.mnuSaveAs_Click);

            this.mnuRecentStart.Name = "mnuRecentStart";
            this.mnuRecentEnd.Name = "mnuRecentEnd";

            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Text = "E&xit";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);

            this.menuStrip1.Items.Add(this.mnuCartridge);
            this.mnuCartridge.DropDownItems.AddRange(new ToolStripItem[] { this.mnuProperties, this.mnuObjects, this.mnuXRef });
            this.mnuCartridge.Name = "mnuCartridge";
            this.mnuCartridge.Text = "&Cartridge";
            this.mnuProperties.Name = "mnuProperties";
            this.mnuProperties.Text = "&Properties...";
            this.mnuProperties.Click += new System.EventHandler(this.mnuProperties_Click);
            this.mnuObjects.Name = "mnuObjects";
            this.mnuObjects.Text = "&Objects...";
            this.mnuObjects.Click += new System.EventHandler(this.mnuObjects_Click);
            this.mnuXRef.Name = "mnuXRef";
            this.mnuXRef.Text = "&Cross Reference...";
            this.mnuXRef.Click += new System.EventHandler(this.mnuXRef_Click);
            this.mnuOnline = new ToolStripMenuItem("&Online");
            this.mnuPublish = new ToolStripMenuItem("&Publish...", null, this.mnuPublish_Click);
            this.mnuSignIn = new ToolStripMenuItem("Sign &In...", null, this.mnuSignIn_Click);
            this.mnuSignOut = new ToolStripMenuItem("Sign &Out", null, this.mnuSignOut_Click);
            this.mnuOnline.DropDownItems.AddRange(new ToolStripItem[] { this.mnuPublish, this.mnuSignIn, this.mnuSignOut });
            this.menuStrip1.Items.Add(this.mnuOnline);

            this.mnuEmulator = new ToolStripMenuItem("&Emulator", null, this.mnuEmulator_Click);
            this.menuStrip1.Items.Add(this.mnuEmulator);

            this.mnuMap = new ToolStripMenuItem("&Map...", null, this.mnuMap_Click);
            this.mnuCartridge.DropDownItems.Add(this.mnuMap);
            this.mnuWizards = new ToolStripMenuItem("&Wizards");
            this.mnuWizardSimple = new ToolStripMenuItem("&Simple Cartridge...", null, this.mnuWizardSimple_Click);
            this.mnuWizardMoreComplex = new ToolStripMenuItem("&More Complex Cartridge...", null, this.mnuWizardMoreComplex_Click);
            this.mnuWizardGeocaching = new ToolStripMenuItem("&Geocaching Cartridge...", null, this.mnuWizardGeocaching_Click);
            this.mnuWizards.DropDownItems.AddRange(new ToolStripItem[] { this.mnuWizardSimple, this.mnuWizardMoreComplex, this.mnuWizardGeocaching });
            this.menuStrip1.Items.Add(this.mnuWizards);

            this.openFileDialog1.Filter = "Cartridge files (*.lua)|*.lua|All files (*.*)|*.*";
            this.openFileDialog1.Title = "Open a Cartridge";

            this.saveFileDialog1.DefaultExt = "lua";
            this.saveFileDialog1.Filter = "Cartridge files (*.lua)|*.lua";
            this.saveFileDialog1.Title = "Save the Cartridge As";

            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(800, 560);
            base.Controls.Add(this.menuStrip1);
            base.MainMenuStrip = this.menuStrip1;
            base.Name = "frmMain";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Zones Author";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
