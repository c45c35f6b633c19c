using System;
using System.IO;
using System.Windows.Forms;
using ZonesFramework;
using ZonesAuthor.ZObjects;
using ZonesAuthor.admin;

namespace ZonesAuthor
{
    /// <summary>
    /// The builder's main window: the cartridge file (new, open, save, save as, recent files) and a
    /// menu item for each form that nothing else opens.
    /// </summary>
    public partial class frmMain : Form
    {
        /// <summary>
        /// The open trigger builder: modeless, it keeps this window as its owner until it closes.
        /// </summary>
        private Form triggerBuilder;

        /// <summary>
        /// The open emulator: one at a time, as it drives the one cartridge engine; forgotten when it
        /// closes (EmulateClosed).
        /// </summary>
        private emulator.frmEmulator emulatorForm;

        /// <summary>
        /// The open function list: modeless, forgotten when it raises FunctionListClosed.
        /// </summary>
        private frmFunctionList functionList;

        public frmMain()
        {
            this.InitializeComponent();
            CartridgeData.Instance.Clear();
            CartridgeData.Instance.Cartridge = new Cartridge();
            this.SetTitle();
            this.BindRecentFiles();
        }

        /// <summary>
        /// Forgets the open cartridge with its events, scripts and callbacks, and starts a new one
        /// that has no file yet in the cartridge dialog, which makes it the open cartridge.
        /// </summary>
        private void NewCartridge()
        {
            CartridgeData.Instance.Clear();
            new frmCartridge().ShowDialog(this);
            this.SetTitle();
        }

        /// <summary>
        /// Reads a .lua cartridge this builder saved; on failure the open cartridge stays.
        /// </summary>
        public void OpenCartridge(string fileName)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                Cartridge cart = LuaFunctions.ReadLuaCartridge(fileName);
                cart.FileName = fileName;
                CartridgeData.Instance.Cartridge = cart;
                ZIReg.WriteMRUFile(fileName);
                if (template20.wigCartEvents.ErrorObjects.Count > 0)
                    new template20.frmLuaParseErrors().ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Could not open " + fileName + ":\r\n" + ex.Message, "Open a Cartridge", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            this.BindRecentFiles();
            this.SetTitle();
        }

        /// <summary>
        /// Asks for a file name, then writes the cartridge to it. Cancel leaves FileName as it was.
        /// </summary>
        public void SaveAs()
        {
            Cartridge cart = CartridgeData.Instance.Cartridge;
            if (cart.FileName != null)
            {
                this.saveFileDialog1.InitialDirectory = Path.GetDirectoryName(cart.FileName);
                this.saveFileDialog1.FileName = Path.GetFileName(cart.FileName);
            }
            if (this.saveFileDialog1.ShowDialog(this) != DialogResult.OK)
                return;
            cart.FileName = this.saveFileDialog1.FileName;
            this.SaveCartridge();
        }

        /// <summary>
        /// Writes the cartridge to its FileName as Lua and puts the file first in the recent files.
        /// </summary>
        private void SaveCartridge()
        {
            Cartridge cart = CartridgeData.Instance.Cartridge;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                new LuaOutput(cart).WriteData();
                ZIReg.WriteMRUFile(cart.FileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Could not save " + cart.FileName + ":\r\n" + ex.Message, "Save the Cartridge", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            this.BindRecentFiles();
            this.SetTitle();
        }

        /// <summary>
        /// frmTriggerBuilder calls it when it closes, whatever its result.
        /// </summary>
        public void TriggerBuilderClosing()
        {
            this.triggerBuilder = null;
        }

        private void SetTitle()
        {
            Cartridge cart = CartridgeData.Instance.Cartridge;
            string name = cart == null || String.IsNullOrEmpty(cart.Name) ? "(unnamed cartridge)" : cart.Name;
            this.Text = "Zones Author - " + name + (cart != null && cart.FileName != null ? " - " + cart.FileName : "");
        }

        /// <summary>
        /// The recent files stand between the two separators of the File menu, newest first.
        /// </summary>
        private void BindRecentFiles()
        {
            int i = this.mnuFile.DropDownItems.IndexOf(this.mnuRecentStart) + 1;
            while (this.mnuFile.DropDownItems[i] != this.mnuRecentEnd)
                this.mnuFile.DropDownItems.RemoveAt(i);
            MRUFile[] files = ZIReg.GetMRUFiles();
            if (files != null)
            {
                foreach (MRUFile file in files)
                {
                    ToolStripMenuItem mi = new ToolStripMenuItem("&" + file.key + " " + file.file);
                    mi.Tag = file.file;
                    mi.Click += new EventHandler(this.mnuRecentFile_Click);
                    this.mnuFile.DropDownItems.Insert(i++, mi);
                }
            }
            this.mnuRecentEnd.Visible = files != null;
        }

        private void mnuNew_Click(object sender, EventArgs e)
        {
            this.NewCartridge();
        }

        private void mnuOpen_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog1.ShowDialog(this) == DialogResult.OK)
                this.OpenCartridge(this.openFileDialog1.FileName);
        }

        private void mnuSave_Click(object sender, EventArgs e)
        {
            if (CartridgeData.Instance.Cartridge.FileName == null)
                this.SaveAs();
            else
                this.SaveCartridge();
        }

        private void mnuSaveAs_Click(object sender, EventArgs e)
        {
            this.SaveAs();
        }

        private void mnuRecentFile_Click(object sender, EventArgs e)
        {
            this.OpenCartridge((string)((ToolStripMenuItem)sender).Tag);
        }

        /// <summary>
        /// Saves the cartridge, then zips it with its media into a .gwz beside it and uploads that
        /// with the user name and password asked for.
        /// </summary>
        private void mnuPublish_Click(object sender, EventArgs e)
        {
            this.mnuSave_Click(sender, e);
            Cartridge cart = CartridgeData.Instance.Cartridge;
            frmSignIn signIn = new frmSignIn("Publish the Cartridge");
            if (cart.FileName == null || signIn.ShowDialog(this) != DialogResult.OK)
                return;
            CartridgeUploadService.UploadResult result = null;
            try
            {
                PublishUtils.CompactPublish(cart, cart.FileName, false, false, signIn.UserName, signIn.Password, ref result);
                MessageBox.Show(this, result.Message, "Publish the Cartridge", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Publish the Cartridge", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void mnuSignIn_Click(object sender, EventArgs e)
        {
            frmSignIn signIn = new frmSignIn("Sign In");
            if (signIn.ShowDialog(this) != DialogResult.OK)
                return;
            if (UserInfo.Instance.Login(UserInfo.Instance, signIn.UserName, signIn.Password))
                MessageBox.Show(this, "Signed in as " + signIn.UserName + ".", "Sign In");
            else
                MessageBox.Show(this, "The service opened no session for " + signIn.UserName + ": the account is locked, invalid or expired.", "Sign In", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void mnuSignOut_Click(object sender, EventArgs e)
        {
            UserInfo.Instance.Logout(UserInfo.Instance);
        }

        private void mnuEmulator_Click(object sender, EventArgs e)
        {
            if (this.emulatorForm == null)
            {
                this.emulatorForm = new emulator.frmEmulator();
                this.emulatorForm.EmulateClosed += delegate { this.emulatorForm = null; };
                this.emulatorForm.Show(this);
            }
            this.emulatorForm.Activate();
        }

        private void mnuTriggerBuilder_Click(object sender, EventArgs e)
        {
            if (this.triggerBuilder == null)
            {
                this.triggerBuilder = new templatebuilder.frmTriggerBuilder(this);
                this.triggerBuilder.Show(this);
            }
            this.triggerBuilder.Activate();
        }

        /// <summary>
        /// The scenario builder adds its rules to one object, chosen first.
        /// </summary>
        private void mnuScenarioBuilder_Click(object sender, EventArgs e)
        {
            scenariobuilder.frmObjectDialog picker = new scenariobuilder.frmObjectDialog("Build scenarios for", Cartridge.GetZObjects());
            if (picker.ShowDialog(this) == DialogResult.OK && picker.SelectedObject != null)
                new scenariobuilder.frmScenarioBuilder(picker.SelectedObject).ShowDialog(this);
        }

        private void mnuDialogBuilder_Click(object sender, EventArgs e)
        {
            new dialogbuilder.frmDialogBuilder().ShowDialog(this);
        }

        private void mnuCopyEvents_Click(object sender, EventArgs e)
        {
            new frmCopyEvents().ShowDialog(this);
        }

        /// <summary>
        /// The function list reads the saved cartridge file, so the cartridge must have one.
        /// </summary>
        private void mnuFunctionList_Click(object sender, EventArgs e)
        {
            if (CartridgeData.Instance.Cartridge.FileName == null)
            {
                MessageBox.Show(this, "Save the cartridge first.", "Function List", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (this.functionList == null)
            {
                this.functionList = new frmFunctionList();
                this.functionList.FunctionListClosed += delegate { this.functionList = null; };
                this.functionList.BindFunctions();
                this.functionList.Show(this);
            }
            this.functionList.Activate();
        }

        private void mnuMessageBoxCallbacks_Click(object sender, EventArgs e)
        {
            new template20.frmMessageBoxCallbacksMap().ShowDialog(this);
        }

        /// <summary>
        /// The events of the open cartridge whose Lua did not parse; opening one also lists them.
        /// </summary>
        private void mnuLuaParseErrors_Click(object sender, EventArgs e)
        {
            new template20.frmLuaParseErrors().ShowDialog(this);
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void mnuProperties_Click(object sender, EventArgs e)
        {
            new frmCartridge(CartridgeData.Instance.Cartridge).ShowDialog(this);
            this.SetTitle();
        }

        private void mnuObjects_Click(object sender, EventArgs e)
        {
            new frmZObjectList().ShowDialog(this);
        }

        private void mnuXRef_Click(object sender, EventArgs e)
        {
            new frmXRef().ShowDialog(this);
        }

        private void mnuMap_Click(object sender, EventArgs e)
        {
            new map.frmMap().ShowDialog(this);
        }

        /// <summary>
        /// The simple wizard makes the open cartridge without a file.
        /// </summary>
        private void mnuWizardSimple_Click(object sender, EventArgs e)
        {
            new wizards.frmBuildCartridge_Simple().ShowDialog(this);
            this.SetTitle();
        }

        /// <summary>
        /// The more complex wizard makes the open cartridge and saves it through SaveAs.
        /// </summary>
        private void mnuWizardMoreComplex_Click(object sender, EventArgs e)
        {
            new wizards.Complex.frmBuildCartridge_MoreComplex(this).ShowDialog(this);
        }

        /// <summary>
        /// The geocaching wizard's Save makes its cartridge the open one and writes it.
        /// </summary>
        private void mnuWizardGeocaching_Click(object sender, EventArgs e)
        {
            wizards.Geocaching.frmGeoCartridge geo = new wizards.Geocaching.frmGeoCartridge();
            geo.ShowDialog(this);
            if (geo.FileSaved)
            {
                this.BindRecentFiles();
                this.SetTitle();
            }
        }
    }
}
