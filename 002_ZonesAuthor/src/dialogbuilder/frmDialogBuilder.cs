/*
 * Builds a Lua `Wherigo.Dialog` call from an ordered list of message boxes and attaches it to one
 * event script of a cartridge object. The user works down the form in order. Choosing an object
 * type lists the cartridge objects of that class. Choosing an object lists its trigger events and
 * any custom commands, and records which of them already have a condition. Choosing an event
 * starts a fresh message box list. Add, edit, delete and move keep `actionList` and the list view
 * rows in the same order. View Script previews the generated text, and Done writes it into the
 * matching condition, creating the condition if none exists, then closes the form with OK.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ZonesAuthor.templatebuilder;
using ZonesAuthor.conditionbuilder;
using ZonesAuthor.usercontrols;

using ZonesFramework;
using static ZonesFramework.Enums;

namespace ZonesAuthor.dialogbuilder
{
    public partial class frmDialogBuilder : Form
    {
        // container for message box callback functions
        private const string constMsgBoxFn = "MsgBoxCBFuncs";
        /// <summary>
        /// Holds "cart" plus the cartridge's Lua name, a dot and `constMsgBoxFn`; it is filled in
        /// the constructor.
        /// </summary>
        private string MsgBoxCBFuncsLabel = "";

        /// <summary>
        /// The object chosen in `cboCartObj`; the event handler, the custom command step and Done
        /// all read it, so an object must be chosen before an event.
        /// </summary>
        private ZObject SelectedObject;
        /// <summary>
        /// Set when an event is chosen; Done reads the template again from `cboEvents` by index
        /// instead.
        /// </summary>
        private TemplateData SelectedTd;
        /// <summary>
        /// Runs parallel to `cboEvents.Items`: slot i holds the Id of the existing condition for
        /// event i, or `Guid.Empty` if there is none. Every item added to `cboEvents` must add one
        /// slot here, or Done will look up the wrong condition.
        /// </summary>
        private List<Guid> conditionIdTree;
        /// <summary>
        /// Runs parallel to the `lvDialogs` rows; its order is the order of the message boxes in
        /// the generated dialog, so every reorder must change both lists together.
        /// </summary>
        private List<ActionItem> actionList;

        public frmDialogBuilder()
        {
            // Must run first, because `BindKeywords` uses `syntaxRichTextBox1`, which is created
            // here.
            InitializeComponent();

            this.actionList = new List<ActionItem>();
            this.BindKeywords();

            // Reads the cartridge name, so `CartridgeData.Instance.Cartridge` must already be
            // loaded when the form is built.
            MsgBoxCBFuncsLabel = "cart" + LuaOutput.GetLuaName(
                ((ZObject)CartridgeData.Instance.Cartridge).Name) + "." +
                constMsgBoxFn;

            // Starts empty; it is refilled each time an object is chosen.
            conditionIdTree = new List<Guid>();
        }

        /// <summary>
        /// Sets Lua highlighting for the script preview. `CompileKeywords` is called last, after
        /// every keyword and color is set.
        /// </summary>
        private void BindKeywords()
        {
            this.syntaxRichTextBox1.Settings.Keywords.Add("function");
            this.syntaxRichTextBox1.Settings.Keywords.Add("if");
            this.syntaxRichTextBox1.Settings.Keywords.Add("then");
            this.syntaxRichTextBox1.Settings.Keywords.Add("else");
            this.syntaxRichTextBox1.Settings.Keywords.Add("elseif");
            this.syntaxRichTextBox1.Settings.Keywords.Add("end");
            this.syntaxRichTextBox1.Settings.Keywords.Add("true");
            this.syntaxRichTextBox1.Settings.Keywords.Add("false");
            this.syntaxRichTextBox1.Settings.Keywords.Add("Wherigo");

            this.syntaxRichTextBox1.Settings.Comment = "--";
            this.syntaxRichTextBox1.Settings.KeywordColor = Color.Blue;
            this.syntaxRichTextBox1.Settings.CommentColor = Color.Green;
            this.syntaxRichTextBox1.Settings.StringColor = Color.DarkRed;
            this.syntaxRichTextBox1.Settings.IntegerColor = Color.Red;
            this.syntaxRichTextBox1.Settings.EnableStrings = true;
            // Numbers are not colored, although `IntegerColor` is set above.
            this.syntaxRichTextBox1.Settings.EnableIntegers = false;

            this.syntaxRichTextBox1.CompileKeywords();
        }

        #region Form Controls Handlers

        /// <summary>
        /// Moves the selected message box up one place by swapping it with the row above. It does
        /// nothing with no selection, with a single row, or when the first row is selected.
        /// </summary>
        private void btnDialogUp_Click(object sender, EventArgs e)
        {
            ListView lv = null;
            lv = this.lvDialogs;

            if (lv.SelectedIndices.Count == 0) return;
            if (lv.Items.Count == 1) return;

            int idx = lv.SelectedIndices[0];
            if (idx == 0) return;

            // `MoveEventRows` swaps `idx` with `idx - 1`, which here is the row above.
            this.MoveEventRows(lv, idx);
        }

        /// <summary>
        /// Moves the selected row down by passing the index below it, so the same swap with the
        /// previous row does the work. Example: row 2 of 5 selected, so idx becomes 3 and rows 3
        /// and 2 swap. If the last row (4) is selected, idx becomes 5, which is not below 5, so
        /// nothing moves.
        /// </summary>
        private void btnDialogDown_Click(object sender, EventArgs e)
        {
            ListView lv = null;
            lv = this.lvDialogs;

            if (lv.SelectedIndices.Count == 0) return;
            if (lv.Items.Count == 1) return;

            int idx = lv.SelectedIndices[0];
            int maxIdx = lv.Items.Count;
            idx = idx + 1;

            if (idx > 0 && idx < maxIdx)
                this.MoveEventRows(lv, idx);

            return;
        }

        /// <summary>
        /// Swaps row `idx` with row `idx - 1` in both the list view and `actionList`, which keeps
        /// them parallel; it requires 1 &lt;= idx &lt; count. Example idx=3: it removes 3, then 2,
        /// then inserts old row 3 at 2 and old row 2 at 3. The "MessageBox n" captions move with
        /// their rows, and only the next `BindActions` renumbers them.
        /// </summary>
        private void MoveEventRows(ListView lv, int idx)
        {
            // Suspends redrawing so the removes and inserts show as a single change.
            lv.BeginUpdate();
            ListViewItem top = lv.Items[idx];
            ListViewItem bottom = lv.Items[idx - 1];

            ActionItem topAI = actionList[idx];
            ActionItem bottomAI = actionList[idx - 1];

            // The higher index is removed first so that `idx - 1` still points to the same row.
            lv.Items.RemoveAt(idx);
            lv.Items.RemoveAt(idx - 1);

            lv.Items.Insert((idx - 1), top);
            lv.Items.Insert(idx, bottom);

            actionList.RemoveAt(idx);
            actionList.RemoveAt(idx - 1);
            actionList.Insert((idx - 1), topAI);
            actionList.Insert((idx), bottomAI);
            lv.Focus();

            lv.EndUpdate();
        }

        /// <summary>
        /// Opens the message box builder as a modal dialog. Only OK appends its `actionItem` and
        /// rebuilds the list; Cancel leaves the list as it was.
        /// </summary>
        private void btnAddDialog_Click(object sender, EventArgs e)
        {
            frmMessageBoxBuilder floatWin = new frmMessageBoxBuilder(true);
            DialogResult res = floatWin.ShowDialog(this);
            if (res == DialogResult.OK)
            {
                this.actionList.Add(floatWin.actionItem);
                this.BindActions();
            }
        }

        /// <summary>
        /// Asks for confirmation, then removes the selected row's `ActionItem`, found through the
        /// row's `Tag`, and rebuilds the rows from `actionList`.
        /// </summary>
        private void btnDeleteDialog_Click(object sender, EventArgs e)
        {
            if (this.lvDialogs.SelectedItems.Count == 0) return;

            DialogResult res = MessageBox.Show(
                "Delete selected MessageBox?", "Delete MessageBox",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button1
            );

            if (res == DialogResult.Yes)
            {
                ActionItem dia = (ActionItem)this.lvDialogs.SelectedItems[0].Tag;
                this.actionList.Remove(dia);
                this.BindActions();
            }
        }


        /// <summary>
        /// Choosing an event discards any message boxes already built, because the list belongs to
        /// one event. It then shows the "*Script Exists" label if the object already has a
        /// condition with the same name (ignoring case) and a non-empty script. Only the first
        /// condition with a matching name is checked.
        /// </summary>
        private void cboEvents_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cboEvents.SelectedIndex == -1) return;
            this.groupBox2.Enabled = true;
            this.groupBox4.Enabled = true;

            // The list is cleared before `SelectedTd` changes, so message boxes never carry over
            // to another event.
            actionList.Clear();
            this.BindActions();

            SelectedTd = (TemplateData)this.cboEvents.SelectedItem;

            label4.Visible = false;
            foreach (Condition c in (System.Collections.ArrayList)SelectedObject.Conditions)
            {
                if (c.Name.ToLower() == SelectedTd.Key.ToLower())
                {
                    // A null script leaves the label hidden, the same as an empty one.
                    if (c.LuaScript == null)
                        break;

                    if (c.LuaScript.Length > 0)
                    {
                        label4.Visible = true;
                        break;
                    }
                    else
                    {
                        label4.Visible = false;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds every row from `actionList`, numbering the captions from 1 ("MessageBox 1",
        /// "MessageBox 2", ...) and storing each `ActionItem` in its row's `Tag`. The new rows
        /// start unselected, so Delete, Up and Down end up disabled until the user selects a row.
        /// Done is enabled only while at least one row exists.
        /// </summary>
        private void BindActions()
        {
            int idx = 1;
            lvDialogs.Items.Clear();
            ListViewItem lvi;

            foreach (ActionItem ai in this.actionList)
            {
                lvi = new ListViewItem("MessageBox " + idx.ToString());
                lvi.Tag = ai;
                lvDialogs.Items.Add(lvi);
                idx++;
            }

            this.btnViewScript.Enabled = actionList.Count > 0;
            this.btnDeleteDialog.Enabled = lvDialogs.SelectedItems.Count > 0;

            if (lvDialogs.SelectedItems.Count == 0)
            {
                this.btnDialogDown.Enabled = false;
                this.btnDialogUp.Enabled = false;
            }

            btnDone.Enabled = lvDialogs.Items.Count > 0;
        }

        /// <summary>
        /// Lists the cartridge objects of the chosen type. The displayed type is mapped to a
        /// lowercase runtime class name, for example "Media" to "zmedia", and only objects whose
        /// class name equals it exactly are added. The wait cursor plus `DoEvents` repaints the
        /// cursor before the scan.
        /// </summary>
        private void cboCartObjType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            Application.DoEvents();

            cboCartObj.Items.Clear();
            // Events belong to the previous object, so they are cleared along with the object
            // list.
            cboEvents.Items.Clear();

            string selType = this.cboObjectType.SelectedItem.ToString();
            string zOType = "";

            switch (selType.ToLower())
            {
                case "cartridge":
                    zOType = "cartridge";
                    break;
                case "zone":
                    zOType = "zone";
                    break;
                case "item":
                    zOType = "item";
                    break;
                case "character":
                    zOType = "character";
                    break;
                case "task":
                    zOType = "task";
                    break;
                case "media":
                    zOType = "zmedia";
                    break;
                case "timer":
                    zOType = "ztimer";
                    break;
                case "input":
                    zOType = "zinput";
                    break;
                case "variable":
                    zOType = "zvariable";
                    break;
            }

            // The table yields `DictionaryEntry` values, so each object is read from `de.Value`;
            // the combo box follows the table's enumeration order.
            System.Collections.IEnumerator ie = CartridgeData.Instance.Cartridge.ZObjectTable.GetEnumerator();
            ie.Reset();
            while (ie.MoveNext())
            {
                System.Collections.DictionaryEntry de = (System.Collections.DictionaryEntry)ie.Current;
                if (((ZObject)de.Value)
                    .GetType().Name.ToLower() == zOType)
                {
                    cboCartObj.Items.Add((ZObject)de.Value);
                }
            }

            this.Cursor = Cursors.Default;
            Application.DoEvents();
        }

        /// <summary>
        /// Fills `cboEvents` for the chosen object. It adds every Triggers template whose element
        /// type matches the chosen type, with an EType named "zinput" also matching Input, and then
        /// the object's custom commands. It then links existing conditions to events by index in
        /// `conditionIdTree`.
        /// </summary>
        private void cboCartObj_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            Application.DoEvents();

            cboEvents.Items.Clear();
            conditionIdTree.Clear();

            string selType = this.cboObjectType.SelectedItem.ToString();
            this.SelectedObject = (ZObject)cboCartObj.SelectedItem;

            // Defaults to Cartridge when no case matches.
            Template.elementType et = Template.elementType.Cartridge;
            switch (selType.ToLower())
            {
                case "cartridge":
                    et = Template.elementType.Cartridge;
                    break;
                case "zone":
                    et = Template.elementType.Zone;
                    break;
                case "item":
                    et = Template.elementType.Item;
                    break;
                case "character":
                    et = Template.elementType.Character;
                    break;
                case "task":
                    et = Template.elementType.Task;
                    break;
                case "media":
                    et = Template.elementType.Media;
                    break;
                case "timer":
                    et = Template.elementType.Timer;
                    break;
                case "input":
                    et = Template.elementType.Input;
                    break;
                case "variable":
                    et = Template.elementType.Variable;
                    break;
            }

            foreach (TemplateData tmpl in CartridgeData.Instance.Template.TemplateList)
            {
                if (tmpl.TType == Template.templateType.Triggers)
                {
                    if (tmpl.EType == et ||
                        tmpl.EType.ToString().ToLower() == "zinput" && et == Template.elementType.Input)
                    {
                        cboEvents.Items.Add(tmpl);
                        // Adds a slot with no condition yet; the loop below may fill it in.
                        conditionIdTree.Add(Guid.Empty);
                    }
                }
            }

            this.GenerateCustomTemplates();

            // A condition links to the first event whose key equals its name or is contained in
            // it, ignoring case. For example, the key "OnEnter" matches a condition named
            // "OnEnter" and also one named "OnEnterZone". A later condition that matches the same
            // event overwrites the earlier Id.
            foreach (Condition c in (System.Collections.ArrayList)SelectedObject.Conditions)
            {
                int cdx = 0;
                foreach (TemplateData tdx in this.cboEvents.Items)
                {
                    if (tdx.Key.ToLower() == c.Name.ToLower() ||
                        c.Name.ToLower().Contains(tdx.Key.ToLower()))
                    {
                        this.conditionIdTree[cdx] = c.Id;
                        break;
                    }

                    cdx++;
                }
            }

            this.Cursor = Cursors.Default;
            Application.DoEvents();
        }

        /// <summary>
        /// Turns each custom command of an `Item` or a `Character` into an extra event entry,
        /// adding a `Guid.Empty` slot for each. A command with `CmdWith` gets `InternalKey`
        /// "CommandWith" and item/character links, which `GetFunctionHeader` uses to add a `target`
        /// parameter. Any other object type adds nothing.
        /// </summary>
        private void GenerateCustomTemplates()
        {
            if( SelectedObject is Item )
            {
                foreach (ZCommand zcmd in ((Item)this.SelectedObject).ZCommands)
                {
                    if (zcmd.Custom)

                    {
                        TemplateData td = new TemplateData();
                        // The key gets "On" added only if "On" occurs nowhere in it, matched
                        // case-sensitively. "Read" becomes "OnRead", while "TurnOn" stays as it
                        // is.
                        td.Key = LuaOutput.GetLuaName(zcmd.Text);
                        if( td.Key.IndexOf("On") == -1 )
                            td.Key = "On" + td.Key;

                        // `btnDone_Click` copies this id into the condition.
                        td.CustomId = zcmd.Id;
                        if (!zcmd.CmdWith)
                        {
                            td.InternalKey = "Command";
                            td.Sentence = "When [Custom Command] " + zcmd.Text + " occurs";
                            td.TemplateText = "When [Custom Command] " + zcmd.Text + " occurs";
                        }
                        else
                        {
                            td.InternalKey = "CommandWith";
                            td.Sentence = "When [Custom CommandWith] " + zcmd.Text + " occurs with {item, character}";
                            td.TemplateText = "When [Custom CommandWith] " + zcmd.Text + " occurs with another item or character";
                            td.LinkData.Add("item");
                            td.LinkObjectType.Add("Item");
                            td.LinkPropertyOnly.Add(false);
                            td.LinkData.Add("character");
                            td.LinkObjectType.Add("Character");
                            td.LinkPropertyOnly.Add(false);
                        }

                        cboEvents.Items.Add(td);
                        conditionIdTree.Add(Guid.Empty);
                    }
                }
            }
            else if ( SelectedObject is Character )
            {
                // Builds the same entries as the `Item` branch, using the character's commands.
                foreach (ZCommand zcmd in ((Character)this.SelectedObject).ZCommands)
                {
                    if (zcmd.Custom)
                    {
                        TemplateData td = new TemplateData();
                        td.Key = LuaOutput.GetLuaName(zcmd.Text);
                        if (td.Key.IndexOf("On") == -1)
                            td.Key = "On" + td.Key;

                        td.CustomId = zcmd.Id;
                        if (!zcmd.CmdWith)
                        {
                            td.InternalKey = "Command";
                            td.Sentence = "When [Custom Command] " + zcmd.Text + " occurs";
                            td.TemplateText = "When [Custom Command] " + zcmd.Text + " occurs";
                        }
                        else
                        {
                            td.InternalKey = "CommandWith";
                            td.Sentence = "When [Custom CommandWith] " + zcmd.Text + " occurs with {item, character}";
                            td.TemplateText = "When [Custom CommandWith] " + zcmd.Text + " occurs with another item or character";
                            td.LinkData.Add("item");
                            td.LinkObjectType.Add("Item");
                            td.LinkPropertyOnly.Add(false);
                            td.LinkData.Add("character");
                            td.LinkObjectType.Add("Character");
                            td.LinkPropertyOnly.Add(false);
                        }

                        cboEvents.Items.Add(td);
                        conditionIdTree.Add(Guid.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Enables the move buttons according to where the selected row sits: the first row can
        /// only move down, the last only up, and a middle row either way. The click handlers check
        /// the bounds again before moving anything.
        /// </summary>
        private void lvDialogs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.lvDialogs.SelectedIndices.Count == 0)
            {
                this.btnDialogUp.Enabled = false;
                this.btnDialogDown.Enabled = false;
                this.btnDeleteDialog.Enabled = false;
                this.btnEditDialog.Enabled = false;
                return;
            }

            this.btnDeleteDialog.Enabled = true;
            this.btnEditDialog.Enabled = true;

            // A row is selected here, so the list is never empty when this test runs.
            if (this.lvDialogs.SelectedIndices[0] == 0 &&
                this.lvDialogs.Items.Count == 0)
            {
                this.btnDialogDown.Enabled = false;
                this.btnDialogUp.Enabled = false;
            }
            else if (this.lvDialogs.SelectedIndices[0] == 0 &&
                this.lvDialogs.Items.Count > 0)
            {
                this.btnDialogDown.Enabled = true;
                this.btnDialogUp.Enabled = false;
            }
            else if (this.lvDialogs.SelectedIndices[0] > 0 &&
                this.lvDialogs.SelectedIndices[0] < this.lvDialogs.Items.Count - 1)
            {
                this.btnDialogDown.Enabled = true;
                this.btnDialogUp.Enabled = true;
            }
            else if (this.lvDialogs.SelectedIndices[0] ==
                this.lvDialogs.Items.Count - 1)
            {
                this.btnDialogDown.Enabled = false;
                this.btnDialogUp.Enabled = true;
            }
        }

        /// <summary>
        /// Rebuilds the preview from the current rows; `ProcessAllLines` then highlights the whole
        /// new text.
        /// </summary>
        private void btnViewScript_Click(object sender, EventArgs e)
        {
            if (lvDialogs.Items.Count == 0) return;

            syntaxRichTextBox1.Text = BuildScript();
            syntaxRichTextBox1.ProcessAllLines();
        }

        /// <summary>
        /// Joins each row's message box table, in list view order, each followed by a comma, and
        /// wraps the result in `Wherigo.Dialog{ ... }`. With two rows it gives `Wherigo.Dialog{
        /// {Text=[[a]]},{Text=[[b]]}, }`. Lua accepts a trailing comma in a table constructor.
        /// </summary>
        private string BuildScript()
        {
            string s = "";
            for (int i = 0; i < lvDialogs.Items.Count; i++)
            {
                s = s + this.BuildMessageBoxScript(
                    (ActionItem)lvDialogs.Items[i].Tag,
                    lvDialogs.Items[i].Text, i) + ",";
            }

            s = "Wherigo.Dialog{ " + s + " }";
            return s;
        }

        /// <summary>
        /// Produces one Lua table for a message box, with the text inside a long bracket string
        /// `[[...]]`. A `Media` field naming the "zmedia"-prefixed global is added only when
        /// `Source` is a `ZMedia`, for example `{Text=[[Hello]], Media=zmediaMap}`. `Parameter`
        /// must not be null.
        /// </summary>
        private string BuildMessageBoxScript(ActionItem ai, string name, int idx)
        {
            string text = ai.Parameter.ToString();
            string s = "";

            s = s + "{Text=[[" + LuaOutput.GetLuaString(text) + "]]";

            if (ai.Source != null &&
                ai.Source is ZonesFramework.ZMedia)
                s = s + ", Media=zmedia" + LuaOutput.GetLuaName(((ZMedia)ai.Source).Name);

            s = s + "}";

            return s;
        }

        /// <summary>
        /// Passes the selected `ActionItem` to the builder. On OK it stores that same reference
        /// back at the selected index, so any change has to come through the object passed in.
        /// </summary>
        private void btnEditDialog_Click(object sender, EventArgs e)
        {
            if (lvDialogs.SelectedItems.Count == 0) return;

            ActionItem ai = (ActionItem)lvDialogs.SelectedItems[0].Tag;

            frmMessageBoxBuilder floatWin = new frmMessageBoxBuilder(true, ai);

            DialogResult res = floatWin.ShowDialog(this);
            if (res == DialogResult.OK)
            {
                this.actionList[lvDialogs.SelectedIndices[0]] = ai;
                this.BindActions();
            }
        }

        #endregion

        #region Resize routines

        /// <summary>
        /// Stretches the script group to the form's right edge with a 20 px margin, and keeps the
        /// text box 20 px narrower than the group. Example: form width 1000 and group X 469 give a
        /// group width of 511 and a text box width of 491. Heights are not changed.
        /// </summary>
        private void frmDialogBuilder_Resize(object sender, EventArgs e)
        {
            this.groupBox3.Width = this.Width - this.groupBox3.Location.X - 20;
            this.syntaxRichTextBox1.Width = this.groupBox3.Width - 20;
        }

        #endregion

        /// <summary>
        /// Writes the generated dialog into the condition for the chosen event. The condition is
        /// found through `conditionIdTree` at the event's index. If there is none, a new condition
        /// is built with function header, dialog and "end", and added. If its script is non-empty,
        /// the dialog is appended before the last "end". If its script is empty, it is filled like
        /// a new one. Setting `DialogResult` closes the modal form.
        /// </summary>
        private void btnDone_Click(object sender, EventArgs e)
        {
            int idx = cboEvents.SelectedIndex;
            if (idx == -1) return;
            Condition c = SelectedObject.Conditions[conditionIdTree[idx]];
            TemplateData selectedTemplate = (TemplateData)cboEvents.Items[idx];

            string s = BuildScript();

            if (c == null)
            {
                c = new Condition(selectedTemplate.Key);
                c.Target = this.SelectedObject;
                c.Custom = true;
                c.CustomId = selectedTemplate.CustomId;
                c.LuaScript = GetFunctionHeader(c, selectedTemplate) +
                    s + "\r\nend";
                this.SelectedObject.Conditions.Add(c);
            }
            else if (!string.IsNullOrEmpty(c.LuaScript))
            {
                // The script must contain "end" at index 1 or later; otherwise `Substring` gets a
                // negative length and throws.
                int fix = c.LuaScript.LastIndexOf("end");
                // `fix - 1` also drops the character just before "end", which is the line feed
                // when lines end in CRLF. The dialog and a new "end" are then added.
                c.LuaScript = c.LuaScript.Substring(0, fix - 1) + "\r\n" +
                    s + "\r\nend";
            }
            else
            {
                c.Target = this.SelectedObject;
                c.Custom = true;
                c.CustomId = selectedTemplate.CustomId;
                c.LuaScript = GetFunctionHeader(c, selectedTemplate) +
                    s + "\r\nend";
                this.SelectedObject.Conditions.Add(c);
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Builds the Lua function line as "function &lt;type prefix&gt;&lt;object
        /// name&gt;:&lt;condition name&gt;(params)". "On" is added to the name unless it already
        /// starts with "on", ignoring case. Example: a character named "Mr. Smith" with a
        /// CommandWith condition "OnTalk" gives `function zcharacterMrSmith:OnTalk(target)`.
        /// </summary>
        private string GetFunctionHeader(Condition c, TemplateData selectedTemplate)
        {
            StringBuilder sb = new StringBuilder();
            string onText = "";
            if (!c.Name.ToLower().StartsWith("on"))
                onText = "On";
            // A message box object gets a plain function taking `action`, with no method name;
            // `TranslateToLuaName` returns "" for its class, so only the object name remains.
            if( this.SelectedObject is ZMessageBox )
                sb.Append("function " + TranslateToLuaName(c.Target.GetType().Name) +
                    GetLuaName(this.SelectedObject.Name) + "(action)\r\n");
            else if (this.SelectedObject is ZInput)
            {
                sb.Append("function " + TranslateToLuaName(c.Target.GetType().Name) +
                    GetLuaName(this.SelectedObject.Name) + ":" + onText + c.Name +
                    "(input)\r\n");
                // For an input, the typed value is copied into the linked variable, passed through
                // `tonumber` when the variable is a Number. No line is added if the variable is
                // not found.
                ZObject o = CartridgeData.Instance.Cartridge.LookupZObject(
                    ((ZInput)this.SelectedObject).InputVariableId);
                if( o != null && ((ZVariable)o).Type == VariableTypes.Number )
                    sb.Append("    " + GetLuaName(o.Name) + " = tonumber(input)\r\n");
                else if( o != null )
                    sb.Append("    " + GetLuaName(o.Name) + " = input\r\n");
            }
            else if (selectedTemplate.InternalKey != null)
            {
                if (selectedTemplate.InternalKey.ToLower() == "commandwith")
                {
                    sb.Append("function " +
                        TranslateToLuaName(c.Target.GetType().Name) +
                        GetLuaName(this.SelectedObject.Name) + ":" + onText + c.Name +
                        "(target)\r\n");
                }
                else
                {
                    sb.Append("function " +
                        TranslateToLuaName(c.Target.GetType().Name) +
                        GetLuaName(this.SelectedObject.Name) + ":" + onText + c.Name +
                        "()\r\n");
                }
            }
            else
            {
                sb.Append("function " +
                    TranslateToLuaName(c.Target.GetType().Name) +
                    GetLuaName(this.SelectedObject.Name) + ":" + onText + c.Name +
                    "()\r\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Maps a lowercase class name to the Lua global prefix, for example "Item" to "zitem" and
        /// "ZTimer" to "ztimer". Unknown names give "".
        /// </summary>
        private static string TranslateToLuaName(string name)
        {
            string s = "";

            switch (name.ToLower())
            {
                case "cartridge":
                    s = "cart";
                    break;
                case "zone":
                    s = "zone";
                    break;
                case "item":
                    s = "zitem";
                    break;
                case "character":
                    s = "zcharacter";
                    break;
                case "task":
                    s = "ztask";
                    break;
                case "variable":
                case "systemvariable":
                    s = "zvariable";
                    break;
                case "zinput":
                    s = "zinput";
                    break;
                case "media":
                case "zmedia":
                    s = "zmedia";
                    break;
                case "ztimer":
                    s = "ztimer";
                    break;
            }

            return s;
        }

        /// <summary>
        /// Makes an identifier from a name. Non-ASCII characters first become spaces, then spaces
        /// and the listed Lua operator and punctuation characters are removed; letters, digits and
        /// underscores stay. Null gives "". Example: "Café-Bar!" becomes "Caf -Bar!" and then
        /// "CafBar".
        /// </summary>
        private static string GetLuaName(string name)
        {
            if (name == null)
                return "";

            string s = GetLuaString(name);

            s = s.Replace(" ", "");
            s = s.Replace("-", "");
            s = s.Replace("'", "");
            s = s.Replace("!", "");
            s = s.Replace(".", "");
            s = s.Replace(":", "");
            s = s.Replace("(", "");
            s = s.Replace(")", "");
            s = s.Replace(",", "");
            s = s.Replace("+", "");
            s = s.Replace("*", "");
            s = s.Replace("/", "");
            s = s.Replace("%", "");
            s = s.Replace("^", "");
            s = s.Replace("#", "");
            s = s.Replace("==", "");
            s = s.Replace("~=", "");
            s = s.Replace("<=", "");
            s = s.Replace(">=", "");
            s = s.Replace("<", "");
            s = s.Replace(">", "");
            s = s.Replace("=", "");
            s = s.Replace("{", "");
            s = s.Replace("}", "");
            s = s.Replace("[", "");
            s = s.Replace("]", "");
            s = s.Replace(";", "");
            s = s.Replace("..", "");
            s = s.Replace("...", "");

            return s;
        }

        /// <summary>
        /// Replaces every UTF-16 code unit above 127 with a space and keeps the length, so "naïve"
        /// becomes "na ve". A character stored as a surrogate pair becomes two spaces. Null gives
        /// null.
        /// </summary>
        private static string GetLuaString(string s)
        {
            if (s == null)
                return null;

            string sOrig = s;

            string[] charray = new string[sOrig.Length];

            for (int i = 0; i < sOrig.Length; i++)
            {
                if ((int)sOrig[i] > 127)
                {
                    charray[i] = " ";
                    continue;
                }
                charray[i] = Convert.ToString(sOrig[i]);
            }

            string sNew = "";

            for (int i = 0; i < charray.Length; i++)
            {
                sNew = sNew + charray[i];
            }
            return sNew;
        }

    }
}
