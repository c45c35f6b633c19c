/*
 * Edits Lua script text in a syntax-highlighting box, in one of two modes chosen by the
 * constructor: a single condition's script for a cartridge object, or the shared callback scripts
 * picked through a combo box. Ok writes the text back either to the condition or to the selected
 * callback entry, and editingCallBacks decides which. Each constructor binds the keywords and
 * colors, but the full coloring pass waits for the first Activated event or a callback selection.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using ZonesFramework;
using ZonesAuthor.usercontrols;
using ZonesAuthor.scenariobuilder;

namespace ZonesAuthor.templatebuilder
{
    public partial class frmLuaScriptEditor : Form
    {
        private ZObject zObject;
        private Condition c;
        private string templateText;
        /// <summary>
        /// False for the condition constructor and true for both callback constructors; btnOk_Click
        /// reads it to choose where the edited text is stored.
        /// </summary>
        private bool editingCallBacks = false;
        private string m_callbackScript;
        public string OutCallbackScript;

        public frmLuaScriptEditor(ZObject zObject, Condition c, string templateText)
        {
            this.InitializeComponent();
            this.zObject = zObject;
            this.c = c;
            this.templateText = templateText;
            // The label stacks the object's runtime type name and name, for example "Zone:Start
            // Area", then a blank line, then the template text.
            this.lblData.Text = "Editing script for:\r\n" + zObject.GetType().Name + ":" + zObject.Name + "\r\n\r\n" + templateText;
            this.LoadObjectPicture();
            this.BindKeywords();

            //set the syntaxeditor's text
            this.syntaxRichTextBox.Text = c.LuaScript;
            // The callback button is shown only when the script contains the exact, case-sensitive
            // substring MsgBoxCB.
            this.btnCallbackScript.Visible = c.LuaScript.Contains("MsgBoxCB");
        }

        public frmLuaScriptEditor(string callbackScript)
        {
            this.InitializeComponent();
            this.lblData.Text = "Editing callback scripts";
            this.BindKeywords();
            this.m_callbackScript = callbackScript;
            this.btnCallbackScript.Visible = false;
            this.pictureBox1.Hide();
            // Binding the combo to CallBackList makes combo indexes line up with list indexes,
            // which btnOk_Click relies on when it saves.
            cboCallbacks.DataSource = CartridgeData.Instance.CallBackList;
            this.cboCallbacks.Visible = true;
            editingCallBacks = true;
        }

        public frmLuaScriptEditor(CartridgeData.CallBackData cd)
        {
            this.InitializeComponent();
            this.lblData.Text = "Editing callback script";
            this.BindKeywords();
            this.btnCallbackScript.Visible = false;
            this.pictureBox1.Hide();
            this.cboCallbacks.Visible = false;
            // The combo stays hidden in this mode but is still bound, so the entry whose header
            // matches cd can be selected and saving in btnOk_Click targets that entry.
            this.cboCallbacks.DataSource = CartridgeData.Instance.CallBackList;
            int i = 0;
            foreach (CartridgeData.CallBackData data in this.cboCallbacks.Items)
            {
                if (data.header == cd.header)
                {
                    this.cboCallbacks.SelectedIndex = i;
                    break;
                }
                i++;
            }
            editingCallBacks = true;
        }

        private void LoadObjectPicture()
        {
            if (this.zObject.MediaId != Guid.Empty)
            {
                ZMediaObject iconMedia = ZObject.GetDefaultMediaObject(CartridgeData.Instance.Cartridge, this.zObject);

                if (iconMedia != null && iconMedia.Filename != null)
                {
                    // Any failure reading or decoding the file is swallowed, which leaves the
                    // picture box empty instead of stopping the editor from opening.
                    try
                    {
                        this.pictureBox1.Image = Image.FromFile(iconMedia.Filename);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Configures highlighting for Lua text: a few keywords plus Wherigo, double-dash comments
        /// and colored strings, with integer coloring switched off.
        /// </summary>
        private void BindKeywords()
        {
            syntaxRichTextBox.Settings.Keywords.Add("function");
            syntaxRichTextBox.Settings.Keywords.Add("if");
            syntaxRichTextBox.Settings.Keywords.Add("then");
            syntaxRichTextBox.Settings.Keywords.Add("else");
            syntaxRichTextBox.Settings.Keywords.Add("elseif");
            syntaxRichTextBox.Settings.Keywords.Add("end");
            syntaxRichTextBox.Settings.Keywords.Add("true");
            syntaxRichTextBox.Settings.Keywords.Add("false");
            syntaxRichTextBox.Settings.Keywords.Add("Wherigo");
            syntaxRichTextBox.Settings.Comment = "--";
            syntaxRichTextBox.Settings.KeywordColor = Color.Blue;
            syntaxRichTextBox.Settings.CommentColor = Color.Green;
            syntaxRichTextBox.Settings.StringColor = Color.DarkRed;
            syntaxRichTextBox.Settings.IntegerColor = Color.Red;
            syntaxRichTextBox.Settings.EnableStrings = true;
            syntaxRichTextBox.Settings.EnableIntegers = false;
            syntaxRichTextBox.CompileKeywords();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (editingCallBacks == false)
            {
                // Setting DialogResult closes the modal dialog; the condition is changed in place,
                // so the caller sees the new script on the object it passed in.
                this.c.LuaScript = this.syntaxRichTextBox.Text;
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                // With no callback selected nothing is saved, yet the dialog still closes with OK.
                if (this.cboCallbacks.SelectedIndex != -1)
                    CartridgeData.Instance.CallBackList[this.cboCallbacks.SelectedIndex].script = this.syntaxRichTextBox.Text;
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Builds one text from every message box's script header and body, each ending in a line
        /// break, then a blank line if any were added, then the cartridge's extra callback scripts,
        /// and shows it in a callback-mode editor.
        /// </summary>
        private void btnCallbackScript_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();

            foreach (ZMessageBox zm in CartridgeData.Instance.ZMessageBoxList)
            {
                sb.Append(zm.LuaScriptHeader + zm.LuaScript + "\r\n");
            }

            if (sb.Length > 0)
            {
                sb.Append("\r\n");
            }

            if (CartridgeData.Instance.CallbackScripts != null)
            {
                sb.Append(CartridgeData.Instance.CallbackScripts);
            }

            frmLuaScriptEditor f = new frmLuaScriptEditor(sb.ToString());
            // The dialog result is not read here; that editor stores its edits straight into
            // CallBackList when its Ok is pressed.
            f.ShowDialog(this);
        }

        /// <summary>
        /// Guards the one-time coloring pass, because Activated fires again whenever the form
        /// regains focus.
        /// </summary>
        private bool bActivated;

        private void frmLuaScriptEditor_Activated(object sender, EventArgs e)
        {
            if (!this.bActivated)
            {
                //do the color stuff only when visible..
                this.Cursor = Cursors.WaitCursor;
                // The box is hidden while every line is colored, and DoEvents lets the hide and
                // the wait cursor paint first, so the user sees a busy state instead of text
                // recoloring line by line.
                this.syntaxRichTextBox.Hide();
                Application.DoEvents();
                this.syntaxRichTextBox.ProcessAllLines();
                this.syntaxRichTextBox.Show();
                this.Cursor = Cursors.Default;
                Application.DoEvents();

                this.bActivated = true;
            }
        }

        private void cboCallbacks_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1 means nothing is selected, so the editor is cleared instead of
            // keeping the previous entry's script.
            if (this.cboCallbacks.SelectedIndex == -1)
            {
                this.syntaxRichTextBox.Text = "";
                return;
            }

            CartridgeData.CallBackData cd = (CartridgeData.CallBackData)this.cboCallbacks.SelectedItem;
            // Assigning Text replaces the whole content, so the coloring pass has to run again for
            // the newly loaded script.
            this.syntaxRichTextBox.Text = cd.script;
            this.Cursor = Cursors.WaitCursor;
            this.syntaxRichTextBox.Hide();
            Application.DoEvents();
            this.syntaxRichTextBox.ProcessAllLines();
            this.syntaxRichTextBox.Show();
            this.Cursor = Cursors.Default;
            Application.DoEvents();
        }
    }
}
