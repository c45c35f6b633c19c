/*
 * Lets the user build one action or condition from sentence templates. Templates of the requested
 * kind are grouped by element type in a list view, and choosing one draws its sentence in a rich
 * text box whose underlined words are links. Clicking a link opens a picker dialog, stores the
 * choice in the template's LinkData slot for that link and redraws the sentence. In edit mode the
 * passed ActionItem or Evaluate is matched to its template and loaded through TemplateUtils. On
 * Ok, BindResult turns the selected template's LinkData into the public actionItem or evaluate,
 * plus a plain sentence the caller reads; the form's Tag string ("action", "evaluate" or empty) is
 * the mode that decides what the loaders match against.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZonesFramework;
using static ZonesFramework.Enums;
using ZonesAuthor.templatebuilder;

namespace ZonesAuthor.templatebuilder
{
    public class frmConditionActionSelect : Form
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Template now shown in rtSentence and bound on Ok; its LinkData collects the link
        /// choices. It is set from the selected list item's Tag, which is a tlist object or a
        /// custom-command template, and LoadTemplateWithData may swap it because it is passed by
        /// ref.
        /// </summary>
        private TemplateData selectedTemplateData = null;
        /// <summary>
        /// Kind of template listed; Conditions also pulls in Compares templates, and BindResult
        /// only binds for Actions or Conditions.
        /// </summary>
        private Template.templateType templateType;
        /// <summary>
        /// Caller's templates. LoadSentences writes into the LinkData of those it shows, so these
        /// shared objects carry this dialog's choices.
        /// </summary>
        private List<TemplateData> tlist;

        /// <summary>
        /// Input when editing an action and the result after Ok; BindResult or one of the action
        /// pickers creates it when null.
        /// </summary>
        public ActionItem actionItem = null;
        /// <summary>
        /// Input when editing a condition and the result after Ok; BindResult creates it when null.
        /// </summary>
        public Evaluate evaluate = null;
        /// <summary>
        /// Visible sentence text with the hidden link data taken out, set by BindResult for
        /// actions; evaluateSentenceData is the same for conditions.
        /// </summary>
        public string actionSentenceData;
        public string evaluateSentenceData;
        /// <summary>
        /// Item or Character whose custom commands are offered; custom condition templates also
        /// take their Source from its Id, so BindResult needs it set for them.
        /// </summary>
        public ZObject source = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private ZonesAuthor.usercontrols.RichTextBoxLinks.RichTextBoxEx rtSentence;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.ListView lstSentenceGroups;
        private System.Windows.Forms.ColumnHeader templateText;
        private System.Windows.Forms.ListBox lstJump;
        private System.Windows.Forms.Label label3;

        /// <summary>
        /// Clean up any resources being used.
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
		/// button2 carries DialogResult Cancel and closes the dialog by itself, while button1 has
		/// none, so button1_Click chooses the result and can keep the form open while links are
		/// unset. The sentence list allows one row at a time, hides its header and uses a single
		/// wide column; HideSelection false keeps the chosen row highlighted while another control
		/// has focus.
		/// </summary>
		void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.rtSentence = new ZonesAuthor.usercontrols.RichTextBoxLinks.RichTextBoxEx();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lblDescription = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.lstSentenceGroups = new System.Windows.Forms.ListView();
			this.templateText = new System.Windows.Forms.ColumnHeader();
			this.lstJump = new System.Windows.Forms.ListBox();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(125, 18);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(152, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Select a sentence from the list.";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(125, 274);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(242, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Text (Click the underlined words to set the values)";
			// 
			// rtSentence
			// 
			this.rtSentence.Location = new System.Drawing.Point(128, 300);
			this.rtSentence.Name = "rtSentence";
			this.rtSentence.Size = new System.Drawing.Size(458, 137);
			this.rtSentence.TabIndex = 3;
			this.rtSentence.Text = "";
			this.rtSentence.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.rtSentence_LinkClicked);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lblDescription);
			this.groupBox1.Location = new System.Drawing.Point(128, 448);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(458, 100);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Description";
			// 
			// lblDescription
			// 
			this.lblDescription.Location = new System.Drawing.Point(13, 27);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(439, 58);
			this.lblDescription.TabIndex = 0;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(254, 563);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 5;
			this.button1.Text = "Ok";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(348, 563);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 23);
			this.button2.TabIndex = 6;
			this.button2.Text = "Cancel";
			this.button2.UseVisualStyleBackColor = true;
			// 
			// lstSentenceGroups
			// 
			this.lstSentenceGroups.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.templateText});
			this.lstSentenceGroups.FullRowSelect = true;
			this.lstSentenceGroups.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lstSentenceGroups.HideSelection = false;
			this.lstSentenceGroups.Location = new System.Drawing.Point(128, 39);
			this.lstSentenceGroups.MultiSelect = false;
			this.lstSentenceGroups.Name = "lstSentenceGroups";
			this.lstSentenceGroups.Size = new System.Drawing.Size(458, 221);
			this.lstSentenceGroups.TabIndex = 7;
			this.lstSentenceGroups.UseCompatibleStateImageBehavior = false;
			this.lstSentenceGroups.View = System.Windows.Forms.View.Details;
			this.lstSentenceGroups.SelectedIndexChanged += new System.EventHandler(this.lstSentenceGroups_SelectedIndexChanged);
			// 
			// templateText
			// 
			this.templateText.Width = 761;
			// 
			// lstJump
			// 
			this.lstJump.BackColor = System.Drawing.SystemColors.MenuBar;
			this.lstJump.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lstJump.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lstJump.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.lstJump.FormattingEnabled = true;
			this.lstJump.Location = new System.Drawing.Point(4, 62);
			this.lstJump.Name = "lstJump";
			this.lstJump.Size = new System.Drawing.Size(120, 169);
			this.lstJump.TabIndex = 8;
			this.lstJump.SelectedIndexChanged += new System.EventHandler(this.lstJump_SelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label3.Location = new System.Drawing.Point(13, 43);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(99, 13);
			this.label3.TabIndex = 9;
			this.label3.Text = "Jump to an Area";
			// 
			// frmConditionActionSelect
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(596, 598);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.lstJump);
			this.Controls.Add(this.lstSentenceGroups);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.rtSentence);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmConditionActionSelect";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#region Constructors

        /// <summary>
        /// Use to show a new action or evaluate sentence
        /// </summary>
        public frmConditionActionSelect(List<TemplateData> tlist, Template.templateType templateType, string title)
        {
            // Tag is emptied before LoadSentences so no template is matched against actionItem or
            // evaluate, which are both null here; the real mode is written only afterwards.
            // Items[0] needs at least one template of this kind, and an empty match list throws
            // ArgumentOutOfRangeException.
            InitializeComponent();
            this.Text = title + " [New]";
            this.templateType = templateType;
            this.tlist = tlist;
            this.Tag = "";
            this.LoadSentences();

            // Starts the dialog with the first sentence chosen.
            lstSentenceGroups.Items[0].Selected = true;
            lstSentenceGroups.Focus();

            if (templateType == Template.templateType.Actions)
                this.Tag = "action";
            else
                this.Tag = "evaluate";
        }

        /// <summary>
        /// Same as the constructor above, plus the source's custom commands in their own group.
        /// </summary>
        public frmConditionActionSelect(List<TemplateData> tlist, Template.templateType templateType, string title, ZObject source)
        {
            InitializeComponent();
            this.Text = title + " [New]";
            this.templateType = templateType;
            this.tlist = tlist;
            this.Tag = "";
            this.source = source;

            this.LoadSentences();
            lstSentenceGroups.Items[0].Selected = true;
            lstSentenceGroups.Focus();
            // Runs while Tag is still empty, so no custom command is matched and the null evaluate
            // is never read.
            LoadCustomCommandSentences();

            if (templateType == Template.templateType.Actions)
                this.Tag = "action";
            else
                this.Tag = "evaluate";
        }

        /// <summary>
        /// Pass in an action or evaluate object to edit it
        /// </summary>
        public frmConditionActionSelect(object action_evaluate, List<TemplateData> tlist, Template.templateType templateType, string title)
        {
            // Tag is set before LoadSentences so the passed object is matched to its template and
            // its values loaded. Any argument that is not an ActionItem is cast to Evaluate, so
            // another type throws InvalidCastException.
            InitializeComponent();
            this.Text = title + " [Edit]";
            this.templateType = templateType;
            this.tlist = tlist;

            if (action_evaluate is ActionItem)
            {
                this.actionItem = (ActionItem)action_evaluate;
                this.Tag = "action";
            }
            else
            {
                this.evaluate = (Evaluate)action_evaluate;
                this.Tag = "evaluate";
            } 

            LoadSentences();

            // The template cannot be switched while editing; only its links can be changed.
            lstSentenceGroups.Enabled = false;
            lstJump.Enabled = false;           
        }

        /// <summary>
        /// Edit mode with custom commands.
        /// </summary>
        public frmConditionActionSelect(object action_evaluate, List<TemplateData> tlist, Template.templateType templateType, string title, ZObject source)
        {
            InitializeComponent();
            this.Text = title + " [Edit]";
            this.templateType = templateType;
            this.tlist = tlist;

            if (action_evaluate is ActionItem)
            {
                this.actionItem = (ActionItem)action_evaluate;
                this.Tag = "action";
            }
            else
            {
                this.evaluate = (Evaluate)action_evaluate;
                this.Tag = "evaluate";
            }

            LoadSentences();
            // source must be set before LoadCustomCommandSentences, which reads it; custom
            // commands are only matched in evaluate mode.
            this.source = source;
            LoadCustomCommandSentences();

            lstSentenceGroups.Enabled = false;
            lstJump.Enabled = false;  
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Adds a "Custom Commands" group. For an Item or Character source, each ZCommand flagged
        /// Custom becomes a template through GetCustomTemplateData; any other source, null
        /// included, leaves the group empty, and the group gets no lstJump entry. In evaluate mode
        /// a template whose Key (the command text) equals evaluate.Keyword is selected and loaded,
        /// since BindResult stored that Key as the Keyword. When Tag is empty the &amp;&amp; stops
        /// before evaluate is read.
        /// </summary>
        private void LoadCustomCommandSentences()
        {
            ListViewGroup lvg = new ListViewGroup("Custom Commands", HorizontalAlignment.Left);
            lstSentenceGroups.Groups.Add(lvg);
            TemplateData td = null;
            ListViewItem lvi = null;
            TemplateData td2 = null;
            ListViewItem lvi2 = null;
            // The Item and Character branches do the same work and differ only in the cast.
            if (source is Item)
            {
                foreach (ZCommand zc in ((Item)source).ZCommands)
                {
                    if (zc.Custom)
                    {
                        td = GetCustomTemplateData(zc);
                        lvi = new ListViewItem(td.TemplateText, 0, lvg);
                        lvi.Tag = td;
                        lvi.SubItems.Add(td.TemplateText);
                        if (this.Tag.ToString() == "evaluate" && td.Key == evaluate.Keyword)
                        {
                            selectedTemplateData = td;

                            lvi.Selected = true;
                            lvi.EnsureVisible();

                            LoadTemplateWithData();
                        }
                        lstSentenceGroups.Items.Add(lvi);
                    }
                }
            }
            else if (source is Character)
            {
                foreach (ZCommand zc in ((Character)source).ZCommands)
                {
                    if (zc.Custom)
                    {
                        td2 = GetCustomTemplateData(zc);
                        lvi2 = new ListViewItem(td2.TemplateText, 0, lvg);
                        lvi2.Tag = td2;
                        lvi2.SubItems.Add(td2.TemplateText);
                        if (this.Tag.ToString() == "evaluate" && td2.Key == evaluate.Keyword)
                        {
                            selectedTemplateData = td2;

                            lvi2.Selected = true;
                            lvi2.EnsureVisible();

                            LoadTemplateWithData();
                        }
                        lstSentenceGroups.Items.Add(lvi2);
                    }
                }
            }
        }

        /// <summary>
        /// Key is the command text, which is how an edited evaluate is matched back, and CustomId
        /// the command's id, which the saved evaluate refers to. InternalKey
        /// "Command" or "CommandWith" marks the template as custom for BindResult and
        /// SetEvaluateData.
        /// </summary>
        private TemplateData GetCustomTemplateData(ZCommand zc)
        {
            TemplateData td2 = new TemplateData();
            td2.Key = zc.Text;
            td2.CustomId = zc.Id;
            // Plain commands have no links, so button1_Click accepts them at once. A CmdWith
            // command gets one link with no data that is not property-only; the four link lists
            // stay parallel, one entry per link.
            if (!zc.CmdWith)
            {
                td2.InternalKey = "Command";
                td2.Sentence = "If [Custom Command] " + zc.Text + " occurs";
                td2.TemplateText = "If [Custom Command] " + zc.Text + " occurs";
            }
            else
            {
                td2.InternalKey = "CommandWith";
                td2.Sentence = "If [Custom CommandWith] " + zc.Text + " occurs with {item, character}";
                td2.TemplateText = "If [Custom CommandWith] " + zc.Text + " occurs with another item or character";
                td2.Links.Add("item, character");
                td2.LinkData.Add(null);
                td2.LinkObjectType.Add("Item, Character");
                td2.LinkPropertyOnly.Add(false);
            }
            return td2;
        }

        /// <summary>
        /// Shows each template whose TType equals templateType, plus Compares templates when
        /// listing Conditions, in tlist order. A new group and lstJump entry start whenever EType
        /// differs from that of the previous shown template, so grouping relies on tlist being
        /// ordered by element type; a type that returns after another gets a second group with the
        /// same name. i only marks the first shown template, forcing a group even when its type is
        /// General, the start value. Items and groups are cleared here; lstJump is not.
        /// </summary>
        private void LoadSentences()
        {
            lstSentenceGroups.Items.Clear();
            lstSentenceGroups.Groups.Clear();
            Template.elementType currElementType = Template.elementType.General;
            ListViewGroup lvg = new ListViewGroup();
            int i = 0;
            foreach (TemplateData td in tlist)
            {
                if (td.TType == templateType ||
                    (td.TType == Template.templateType.Compares && templateType == Template.templateType.Conditions))
                {
                    // Opens a new group on the first shown template or on a change of element
                    // type.
                    if (currElementType != td.EType || i == 0)
                    {
                        i++;
                        lvg = new ListViewGroup(td.EType.ToString(), HorizontalAlignment.Left);
                        lstSentenceGroups.Groups.Add(lvg);
                        currElementType = td.EType;
                        lstJump.Items.Add(td.EType.ToString());
                    }

                    // Every link starts unset each time the dialog opens: LinkData slots become
                    // null and object types empty, while the list lengths stay the same.
                    for (int j = 0; j < td.LinkData.Count; j++)
                    {
                        td.LinkData[j] = null;
                        td.LinkObjectType[j] = string.Empty;
                    }

                    ListViewItem lvi = new ListViewItem(td.TemplateText, 0, lvg);
                    lvi.Tag = td;
                    lvi.SubItems.Add(td.TemplateText);

                    // Edit-mode match for actions, first on Key equal to EventName. The second
                    // test handles compound keys: InternalKey equals EventName and Key equals
                    // EventName plus Parameter, ignoring case. For example, EventName "State" with
                    // Parameter "Active" matches Key "StateActive", the key BindResult splits into
                    // those two values.
                    if (this.Tag.ToString() == "action")
                    {
                        if (td.Key == actionItem.EventName)
                        {
                            selectedTemplateData = td;

                            lvi.Selected = true;
                            lvi.EnsureVisible();

                            LoadTemplateWithData();
                        }
                        if (td.InternalKey != null && 
                            td.InternalKey == actionItem.EventName &&
                            td.Key.ToLower() == actionItem.EventName.ToLower() + actionItem.Parameter.ToString().ToLower())
                        {
                            selectedTemplateData = td;

                            lvi.Selected = true;
                            lvi.EnsureVisible();

                            LoadTemplateWithData();
                        }
                    }
                    // Edit-mode match for conditions: the template Key equals the stored Keyword.
                    if (this.Tag.ToString() == "evaluate" && td.Key == evaluate.Keyword)
                    {
                        selectedTemplateData = td;

                        lvi.Selected = true;
                        lvi.EnsureVisible();

                        LoadTemplateWithData();
                    }

                    lstSentenceGroups.Items.Add(lvi);
                }
            }
        }

        /// <summary>
        /// Redraws rtSentence from td.Sentence, where link names sit in braces. Splitting on the
        /// braces gives plain and link pieces; a piece whose trimmed lowercase text equals a link
        /// name becomes a link, numbered in order of appearance, so LinkData[n] must belong to the
        /// nth link in the sentence. For "If [Custom CommandWith] Open occurs with {item,
        /// character}" this gives one plain piece and link 0 named "item, character".
        /// </summary>
        private void SetSentenceRtf(TemplateData td)
        {
            rtSentence.Text = "";

            // startn is the text length after the last plain piece; each link is inserted there,
            // while plain text is appended at the end.
            int startn = 0;
            bool isLink = false;
            int linkCount = 0;

            string[] sentences = td.Sentence.Split(new String[] { "{", "}" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string str in sentences)
            {
                isLink = false;
                foreach (string link in td.Links)
                {
                    if (str.ToLower().Trim() == link.ToLower().Trim())
                    {
                        // Shown text is a chosen ZObject as "[TypeName]" plus its ToString, any
                        // other value through ToString, or the lowercased name padded with spaces
                        // while unset. The second argument, "index,name#", is what
                        // rtSentence_LinkClicked finds after "#" in the link text; for the example
                        // above it is "0,item, character#".
                        if (td.LinkData.Count > 0)
                        {
                            if (td.LinkData[linkCount] != null)
                            {
                                //this is an object
                                if (td.LinkData[linkCount] is ZObject)
                                    rtSentence.InsertLink("[" + td.LinkData[linkCount].GetType().Name + "]" + td.LinkData[linkCount].ToString() , linkCount + "," + link.Trim().ToLower() + "#", startn);
                                //this is a property, or value
                                else
                                    rtSentence.InsertLink(td.LinkData[linkCount].ToString() + "", linkCount + "," + link.Trim().ToLower() + "#", startn);
                            }
                            else
                                rtSentence.InsertLink(" " + link.Trim().ToLower() + " ", linkCount + "," + link.Trim().ToLower() + "#", startn);
                        }
                        else
                            rtSentence.InsertLink(" " + link.Trim().ToLower() + " ", linkCount + "," + link.Trim().ToLower() + "#", startn);

                        isLink = true;
                        linkCount++;
                        break;
                    }
                }
                // Only plain pieces move the insertion point.
                if (!isLink)
                {
                    rtSentence.AppendText(str);
                    startn = rtSentence.Text.Length;
                }
            }
            // The click handler reads the template back from here.
            rtSentence.Tag = td;
        }
        
        /// <summary>
        /// The selected template becomes current and is redrawn with whatever LinkData it already
        /// holds.
        /// </summary>
        private void lstSentenceGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The event also fires when the old row is deselected, with nothing selected yet; that
            // call is ignored.
            if (lstSentenceGroups.SelectedItems.Count == 0)
                return;

            TemplateData td = (TemplateData)lstSentenceGroups.SelectedItems[0].Tag;
            selectedTemplateData = td;

            this.SetSentenceRtf(td);

            lblDescription.Text = td.TemplateText;
        }

        /// <summary>
        /// Ok is accepted only when every LinkData slot is filled; otherwise DialogResult None
        /// keeps the dialog open without a message. Setting DialogResult OK closes the modal form.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            bool close = true;
            int i = 0;
            foreach (object o in this.selectedTemplateData.LinkData)
            {
                if (o == null)
                    close = false;

                // MessageBox is exempt for its first two slots: a null at index 0 clears close,
                // but reaching index 1 sets it back, so only slots from index 2 on count.
                // MessageBox with [null, null] closes, while any other key with [item, null] stays
                // open. A template without links closes at once.
                if (selectedTemplateData.Key == "MessageBox" && i == 1)
                    close = true;

                i++;
            }

            if (close)
            {
                BindResult();
                this.DialogResult = DialogResult.OK;
            }
            else
                this.DialogResult = DialogResult.None;
        }

        /// <summary>
        /// Gives the mode string and the action or evaluate to TemplateUtils.GetTemplateWithData,
        /// which fills selectedTemplateData from the existing object. The screen, command, status
        /// text, notify and message box pickers write actionItem first and call this to bring the
        /// template up to date.
        /// </summary>
        private void LoadTemplateWithData()
        {
            if (this.Tag.ToString() == "action")
            {
                TemplateUtils.GetTemplateWithData(this.Tag.ToString(), actionItem, ref selectedTemplateData);
            }
            else
            {
                TemplateUtils.GetTemplateWithData(this.Tag.ToString(), evaluate, ref selectedTemplateData);
            }
        }

        /// <summary>
        /// Copies selectedTemplateData into actionItem or evaluate, then rebuilds the visible
        /// sentence. For actions the general rules run first and the key-specific blocks after them
        /// override their fields, so their order matters. Template types other than Actions and
        /// Conditions bind nothing.
        /// </summary>
        private void BindResult()
        {
            if (templateType == Template.templateType.Actions)
            {
                if (actionItem == null)
                    actionItem = new ActionItem();

                actionItem.EventName = this.selectedTemplateData.Key;
                actionItem.Reciprocal = false;
                // Slot 0 becomes Source only when it holds an object; strings in slot 0 are left
                // to the key-specific blocks.
                if (this.selectedTemplateData.LinkData.Count > 0 &&
                    this.selectedTemplateData.LinkData[0] is ZObject)
                    actionItem.Source = (ZObject)this.selectedTemplateData.LinkData[0];

                // Slot 1 becomes Parameter when it reads "Player" and Target otherwise. MessageBox
                // is skipped because GetMessage fills its fields through frmMessageBoxBuilder.
                if (this.selectedTemplateData.LinkData.Count > 1 &&
                    this.selectedTemplateData.Key != "MessageBox" &&
                    this.selectedTemplateData.LinkData[1] != null)
                {
                    if (this.selectedTemplateData.LinkData[1].ToString() == "Player")
                        actionItem.Parameter = this.selectedTemplateData.LinkData[1].ToString();
                    else
                        actionItem.Target = this.selectedTemplateData.LinkData[1];
                }

                if (this.selectedTemplateData.Key == "ShowScreen")
                    actionItem.Target = this.selectedTemplateData.LinkData[0];

                // Counters and flags keep slot 1 as Parameter and have no Target.
                if (this.selectedTemplateData.Key == "Increment" ||
                    this.selectedTemplateData.Key == "Decrement")
                {
                    actionItem.Parameter = this.selectedTemplateData.LinkData[1];
                    actionItem.Target = null;
                }

                if (this.selectedTemplateData.Key == "SetFlag")
                {
                    actionItem.Parameter = this.selectedTemplateData.LinkData[1];
                    actionItem.Target = null;
                }

                // Slot 1 holds "property,operator,data" from GetProperty or GetPropertyEx.
                // "Score,Equal,10" gives Target "Score" and Parameter "10"; a property-only
                // "Score" has one piece and leaves Parameter as set above.
                if (this.selectedTemplateData.Key == "SetProperty")
                {
                    string[] s1 = this.selectedTemplateData.LinkData[1].ToString().Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    actionItem.Target = s1[0];
                    if (s1.Length > 2)
                        actionItem.Parameter = s1[2];
                }

                // Keeps only the data piece, so slot 1 needs all three parts or the index throws.
                if (this.selectedTemplateData.Key == "Set")
                {
                    string[] s1 = this.selectedTemplateData.LinkData[1].ToString().Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    actionItem.Target = null;
                    actionItem.Parameter = s1[2];
                }

                // Slot 2 must hold a ZObject; its Id is stored as text.
                if (this.selectedTemplateData.Key == "Move")
                    actionItem.Parameter = ((ZObject)this.selectedTemplateData.LinkData[2]).Id.ToString();

                // Any key containing "Visible" becomes the "Visible" event, with "true" when the
                // key also contains "True" and "false" otherwise.
                if (this.selectedTemplateData.Key.Contains("Visible"))
                {
                    actionItem.EventName = "Visible";
                    if (this.selectedTemplateData.Key.Contains("True"))
                        actionItem.Parameter = "true";
                    else
                        actionItem.Parameter = "false";
                }

                // Compound keys split into an event name and a parameter, e.g. "StateActive" into
                // "State" and "Active".
                if (this.selectedTemplateData.Key == "StateActive")
                {
                    actionItem.EventName = "State";
                    actionItem.Parameter = "Active";
                }

                if (this.selectedTemplateData.Key == "StateInactive")
                {
                    actionItem.EventName = "State";
                    actionItem.Parameter = "Inactive";
                }

                if (this.selectedTemplateData.Key == "ZoneStateActive")
                {
                    actionItem.EventName = "ZoneState";
                    actionItem.Parameter = "Active";
                }

                if (this.selectedTemplateData.Key == "ZoneStateInactive")
                {
                    actionItem.EventName = "ZoneState";
                    actionItem.Parameter = "Inactive";
                }

                if (this.selectedTemplateData.Key == "CorrectCorrect")
                {
                    actionItem.EventName = "Correct";
                    actionItem.Parameter = "Correct";
                }

                if (this.selectedTemplateData.Key == "CorrectIncorrect")
                {
                    actionItem.EventName = "Correct";
                    actionItem.Parameter = "NotCorrect";
                }

                if (this.selectedTemplateData.Key == "StatusComplete")
                {
                    actionItem.EventName = "Status";
                    actionItem.Parameter = "Complete";
                }

                if (this.selectedTemplateData.Key == "StatusIncomplete")
                {
                    actionItem.EventName = "Status";
                    actionItem.Parameter = "Incomplete";
                }

                if (this.selectedTemplateData.Key == "OpenStateOpened")
                {
                    actionItem.EventName = "OpenState";
                    actionItem.Parameter = "Opened";
                }

                if (this.selectedTemplateData.Key == "OpenStateClosed")
                {
                    actionItem.EventName = "OpenState";
                    actionItem.Parameter = "Closed";
                }

                if (this.selectedTemplateData.Key == "StatusLocked")
                {
                    actionItem.EventName = "ItemStatus";
                    actionItem.Parameter = "Locked";
                }

                if (this.selectedTemplateData.Key == "StatusUnlocked")
                {
                    actionItem.EventName = "ItemStatus";
                    actionItem.Parameter = "Unlocked";
                }

                // Each link appears in the text as shown text, "#", "index,name", "#", so
                // splitting on "#" alternates visible and hidden pieces and the even indices are
                // the visible ones. "Move  item #0,item# here" splits into "Move  item ", "0,item"
                // and " here", giving "Move  item  here".
                string[] result = rtSentence.Text.Split(new string[] { "#" }, StringSplitOptions.RemoveEmptyEntries);
                string sentence = string.Empty;
                for (int i = 0; i < result.Length; i++)
                {
                    if (i % 2 == 0)
                    {
                        sentence += result[i];
                    }
                }

                actionSentenceData = sentence;
            }
            // Custom command templates are recognised by InternalKey; their Source is the owner's
            // Id, so source must be set. SetEvaluateData may overwrite these fields.
            if (templateType == Template.templateType.Conditions)
            {
                if (this.evaluate == null)
                    this.evaluate = new Evaluate();

                this.evaluate.Keyword = this.selectedTemplateData.Key;
                if (this.selectedTemplateData.InternalKey == "Command" ||
                    this.selectedTemplateData.InternalKey == "CommandWith")
                {
                    this.evaluate.Custom = true;
                    this.evaluate.CustomId = this.selectedTemplateData.CustomId;
                    // The command is found again through the object it belongs to.
                    this.evaluate.Source = this.source.Id;
                }

                // Runs after Keyword is set because it dispatches on Keyword.
                SetEvaluateData();

                string[] result = rtSentence.Text.Split(new string[] { "#" }, StringSplitOptions.RemoveEmptyEntries);
                string sentence = string.Empty;
                for (int i = 0; i < result.Length; i++)
                {
                    if (i % 2 == 0)
                    {
                        sentence += result[i];
                    }
                }

                evaluateSentenceData = sentence;
            }
        }

        /// <summary>
        /// Fills evaluate's Source, SourceType, Parameter and Op from LinkData by Keyword. Object
        /// slots are cast to ZObject for their Id, and SourceType comes from LinkObjectType, which
        /// the click handler fills when a ZObject is picked. Keywords not listed keep only their
        /// Keyword and custom fields.
        /// </summary>
        private void SetEvaluateData()
        {
            if (this.evaluate.Keyword == "Use" ||
                this.evaluate.Keyword == "Give" ||
                this.evaluate.Keyword == "TakeObject")
            {
                this.evaluate.Source = ((ZObject)this.selectedTemplateData.LinkData[0]).Id;
                this.evaluate.SourceType = this.selectedTemplateData.LinkObjectType[0];
            }

            if (this.evaluate.Keyword == "InZone" || 
                this.evaluate.Keyword == "NotInZone" || 
                this.evaluate.Keyword == "InProximity" || 
                this.evaluate.Keyword == "NotInProximity" ||
                this.evaluate.Keyword == "InDistance" ||
                this.evaluate.Keyword == "NotInDistance" ||
                this.evaluate.Keyword == "Has" ||
                this.evaluate.Keyword == "NotHas")
            {
                // A slot 0 that is not a ZObject, a string from the object picker, stands for the
                // player; slot 1 must still hold a ZObject.
                if (this.selectedTemplateData.LinkData[0] is ZObject)
                {
                    this.evaluate.Source = ((ZObject)this.selectedTemplateData.LinkData[0]).Id;
                    this.evaluate.SourceType = this.selectedTemplateData.LinkObjectType[0];
                    this.evaluate.Parameter = ((ZObject)this.selectedTemplateData.LinkData[1]).Id;
                }
                else
                {
                    this.evaluate.Source = "Player";
                    this.evaluate.SourceType = "Player";
                    this.evaluate.Parameter = ((ZObject)this.selectedTemplateData.LinkData[1]).Id;
                }
            }

            // Slot 1 holds "property,operator,data". "Score,Equal,10" gives Parameter "Score.10"
            // and Op parsed from "Equal", ignoring case. GetPropertyEx reads "Score.10" back as
            // property and data with Equal.
            if (this.evaluate.Keyword == "Compare")
            {
                this.evaluate.Source = ((ZObject)this.selectedTemplateData.LinkData[0]).Id;
                this.evaluate.SourceType = this.selectedTemplateData.LinkObjectType[0];

                string link = this.selectedTemplateData.LinkData[1].ToString();
                string[] fulllink = link.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                this.evaluate.Parameter = fulllink[0] + "." + fulllink[2];
                // An operator name missing from Operators makes Enum.Parse throw.
                this.evaluate.Op = (Operators)System.Enum.Parse(typeof(Operators), fulllink[1].ToString(), true);
            }

            if (this.evaluate.Keyword == "GiveObject")
            {
                this.evaluate.Source = ((ZObject)this.selectedTemplateData.LinkData[0]).Id;
                this.evaluate.SourceType = this.selectedTemplateData.LinkObjectType[0];
            }

            if (this.evaluate.Keyword == "GiveObjectTo")
            {
                this.evaluate.Source = ((ZObject)this.selectedTemplateData.LinkData[0]).Id;
                this.evaluate.SourceType = this.selectedTemplateData.LinkObjectType[0];
                this.evaluate.Parameter = ((ZObject)this.selectedTemplateData.LinkData[1]).Id;
            }

            if (this.evaluate.Keyword == "UseObject")
            {
                this.evaluate.Source = ((ZObject)this.selectedTemplateData.LinkData[0]).Id;
                this.evaluate.SourceType = this.selectedTemplateData.LinkObjectType[0];
                this.evaluate.Parameter = ((ZObject)this.selectedTemplateData.LinkData[1]).Id;
            }

            if (this.evaluate.Keyword == "UseObjectWith")
            {
                this.evaluate.Source = ((ZObject)this.selectedTemplateData.LinkData[0]).Id;
                this.evaluate.SourceType = this.selectedTemplateData.LinkObjectType[0];
                this.evaluate.Parameter = ((ZObject)this.selectedTemplateData.LinkData[1]).Id;
            }

            if (this.evaluate.Keyword == "Contains" || this.evaluate.Keyword == "NotContains")
            {
                this.evaluate.Source = ((ZObject)this.selectedTemplateData.LinkData[0]).Id;
                this.evaluate.SourceType = this.selectedTemplateData.LinkObjectType[0];
                this.evaluate.Parameter = ((ZObject)this.selectedTemplateData.LinkData[1]).Id;
            }

            //source is the object or character the custom command is for.
            if (this.selectedTemplateData.InternalKey == "CommandWith")
            {
                // Runs last, so it overrides any block above. SourceType is the runtime type name
                // of source, Item or Character, the only types given custom commands; slot 0 is
                // the other item or character.
                this.evaluate.Source = this.source.Id;
                this.evaluate.SourceType = this.source.GetType().Name;
                this.evaluate.Custom = true;
                this.evaluate.CustomId = this.selectedTemplateData.CustomId;
                this.evaluate.Parameter = ((ZObject)this.selectedTemplateData.LinkData[0]).Id;
            }
        }

        /// <summary>
        /// Splits the link text on "#": link[0] is the shown text and link[1] is "index,name",
        /// whose pieces land in linkparts. The text checks run first, in the order messagebox,
        /// text, command, screen, against the whole link text, shown value included. Otherwise the
        /// link name picks a dialog. Names matched nowhere open the object picker, and the second
        /// switch routes the rest to their dialogs.
        /// </summary>
        private void rtSentence_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            string[] link = e.LinkText.Split(new string[] { "#" }, StringSplitOptions.RemoveEmptyEntries);

            string[] linkparts = link[1].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            TemplateData td = (TemplateData)rtSentence.Tag;

            string linkString = string.Empty;

            bool getLinkData = true;

            if (e.LinkText.Contains("messagebox"))
            {
                getLinkData = false;
                linkString = "messagebox";
            }
            else if (e.LinkText.Contains("text"))
            {
                getLinkData = false;
                linkString = "showstatustext";
            }
            else if (e.LinkText.Contains("command"))
            {
                // Routes by the template Key; only ShowCommand and HideCommand have a case below,
                // so other keys do nothing.
                getLinkData = false;
                linkString = td.Key;
            }
            else if (e.LinkText.Contains("screen"))
            {
                getLinkData = false;
                linkString = "showscreen";
            }
            else
            {
                // The name is the second piece: "0,item, character" gives "item".
                string lstring = linkparts[1].ToLower().Trim();
                switch (lstring)
                {
                    case "value":
                        getLinkData = false;
                        linkString = lstring;
                        break;
                    case "property":
                        getLinkData = false;
                        linkString = lstring;
                        break;
                    case "propertyoperandvalue":
                        getLinkData = false;
                        linkString = lstring;
                        break;
                    case "number":
                        getLinkData = false;
                        linkString = lstring;
                        break;
                    case "truefalse":
                    case "visible":
                        getLinkData = false;
                        linkString = lstring;
                        break;
                    case "messagebox":
                        getLinkData = false;
                        linkString = lstring;
                        break;
                    // An "equals" link opens the operator dialog through GetOp.
                    case "equals":
                        getLinkData = false;
                        linkString = "compare";
                        break;
                    case "notifymessage":
                        getLinkData = false;
                        linkString = lstring;
                        break;
                }
            }

            if (getLinkData)
            {
                // Every type the link names is offered; its leading index matches none.
                frmObjectSelect os = new frmObjectSelect(link[1].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries),
                    td.TemplateText, td.Key);
                if (os.ShowDialog(this) == DialogResult.OK)
                {
                    // Cancelling with nothing chosen leaves the slot as it was.
                    object guidorstring = os.selectedObject;
                    if (guidorstring == null)
                        return;

                    string[] parts = link[1].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    int linkindex = Convert.ToInt32(parts[0]);
                    // An object is stored with its type name, which SetEvaluateData uses as
                    // SourceType; anything else is stored as a string, which SetEvaluateData takes
                    // as the player when it sits in slot 0.
                    if (guidorstring is ZObject)
                    {
                        td.LinkData[linkindex] = guidorstring;
                        td.LinkObjectType[linkindex] = guidorstring.GetType().Name;
                    }
                    else
                        td.LinkData[linkindex] = guidorstring.ToString();

                    // Links named exactly "property" are cleared because a property picked before
                    // belonged to the earlier object; button1_Click then asks for it again.
                    for (int i = 0; i < td.Links.Count; i++)
                    {
                        if (td.Links[i] == "property")
                            td.LinkData[i] = null;
                    }

                    SetSentenceRtf(td);
                }
            }
            else
            {
                // Routes each named link to its dialog; names with no case fall to default and do
                // nothing.
                switch (linkString)
                {
                    case "value":
                        // Set templates start the property dialog with "Data"; the others pass
                        // their Key.
                        if (td.Key != "Set")
                            GetProperty(link, linkparts, td, td.Key);
                        else
                            GetProperty(link, linkparts, td, "Data");
                        break;
                    case "property":
                        GetPropertyEx(link, td);
                        break;
                    case "propertyoperandvalue":
                        GetPropertyEx(link, td);
                        break;
                    case "number":
                        GetNumber(link, td);
                        break;
                    case "truefalse":
                        GetTrueFalse(link, td);
                        break;
                    case "messagebox":
                        GetMessage();
                        break;
                    case "compare":
                        GetOp(link, td);
                        break;
                    case "notifymessage":
                        GetNotify();
                        break;
                    case "showstatustext":
                        GetStatusText();
                        break;
                    case "ShowCommand":
                    case "HideCommand":
                        GetCommand(linkString);
                        break;
                    case "showscreen":
                        GetScreen();
                        break;
                    case "showdetailscreen":
                        GetDetailScreen(link, td);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the screen straight into actionItem, creating it when needed, with the dialog
        /// preset to the current Target. LoadTemplateWithData then rebuilds the template from
        /// actionItem before the redraw.
        /// </summary>
        private void GetScreen()
        {
            frmScreenSelect scrsel = null;
            if (actionItem == null)
                scrsel = new frmScreenSelect();
            else
                scrsel = new frmScreenSelect(Convert.ToString(actionItem.Target));

            if (scrsel.ShowDialog(this) == DialogResult.OK)
            {
                if (actionItem == null)
                    actionItem = new ActionItem();
                actionItem.EventName = "ShowScreen";
                actionItem.Target = scrsel.SelectedScreen.ToString();

                LoadTemplateWithData();

                this.SetSentenceRtf(selectedTemplateData);
            }
        }

        /// <summary>
        /// Same as the object-picking branch of rtSentence_LinkClicked; linkparts here is the whole
        /// "#"-split link array.
        /// </summary>
        private void GetDetailScreen(string[] linkparts, TemplateData td)
        {
            frmObjectSelect os = new frmObjectSelect(linkparts[1].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries),
                    td.TemplateText, td.Key);
            if (os.ShowDialog(this) == DialogResult.OK)
            {
                object guidorstring = os.selectedObject;
                if (guidorstring == null)
                    return;

                string[] parts = linkparts[1].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                int linkindex = Convert.ToInt32(parts[0]);
                if (guidorstring is ZObject)
                {
                    td.LinkData[linkindex] = guidorstring;
                    td.LinkObjectType[linkindex] = guidorstring.GetType().Name;
                }
                else
                    td.LinkData[linkindex] = guidorstring.ToString();

                for (int i = 0; i < td.Links.Count; i++)
                {
                    if (td.Links[i] == "property")
                        td.LinkData[i] = null;
                }

                SetSentenceRtf(td);
            }
        }

        /// <summary>
        /// Writes into actionItem, with EventName set to the template key ShowCommand or
        /// HideCommand and Source set to the chosen object. The dialog is preset with the current
        /// Source and action when editing.
        /// </summary>
        private void GetCommand(string link)
        {
            frmObjectCommandSelect cmdsel = null;
            if (actionItem == null)
                cmdsel = new frmObjectCommandSelect();
            else
                cmdsel = new frmObjectCommandSelect(actionItem.Source, actionItem);

            if (cmdsel.ShowDialog(this) == DialogResult.OK)
            {
                if (actionItem == null)
                    actionItem = new ActionItem();

                // A chosen ZCommand is stored by Id in Target; with none, the dialog's
                // selectedCommand is stored instead.
                if (cmdsel.selectedZCommand != null)
                {
                    ZCommand zc = cmdsel.selectedZCommand;
                    actionItem.EventName = link;
                    actionItem.Source = cmdsel.selectedZObject;
                    actionItem.Target = zc.Id;
                }
                else
                {
                    actionItem.EventName = link;
                    actionItem.Source = cmdsel.selectedZObject;
                    actionItem.Target = cmdsel.selectedCommand;
                }
                LoadTemplateWithData();

                this.SetSentenceRtf(selectedTemplateData);
            }
        }

        /// <summary>
        /// Status text is capped at 40 characters by frmGetText and preset from the current
        /// Parameter.
        /// </summary>
        private void GetStatusText()
        {
            int maxLength = 40;
            frmGetText getText = null;
            if (actionItem == null)
                getText = new frmGetText(maxLength);
            else
                getText = new frmGetText(Convert.ToString(actionItem.Parameter), maxLength);

            if (getText.ShowDialog(this) == DialogResult.OK)
            {
                if (actionItem == null)
                    actionItem = new ActionItem();

                actionItem.EventName = "ShowStatusText";
                actionItem.Parameter = getText.TextMessage;
                LoadTemplateWithData();

                this.SetSentenceRtf(selectedTemplateData);
            }
        }

        /// <summary>
        /// Same as GetStatusText for the Notify event, without a length cap.
        /// </summary>
        private void GetNotify()
        {
            frmGetText getText = null;
            if (actionItem == null)
                getText = new frmGetText();
            else
                getText = new frmGetText(Convert.ToString(actionItem.Parameter));

            if (getText.ShowDialog(this) == DialogResult.OK)
            {
                if (actionItem == null)
                    actionItem = new ActionItem();

                actionItem.EventName = "Notify";
                actionItem.Parameter = getText.TextMessage;
                LoadTemplateWithData();

                this.SetSentenceRtf(selectedTemplateData);
            }
        }

        /// <summary>
        /// The builder gets the current action when editing and returns a whole ActionItem, which
        /// replaces actionItem.
        /// </summary>
        private void GetMessage()
        {
            ZonesAuthor.conditionbuilder.frmMessageBoxBuilder mbb = null;
            if (actionItem == null)
                mbb = new ZonesAuthor.conditionbuilder.frmMessageBoxBuilder();
            else
                mbb = new ZonesAuthor.conditionbuilder.frmMessageBoxBuilder(this.actionItem);

            if (mbb.ShowDialog(this) == DialogResult.OK)
            {
                this.actionItem = mbb.actionItem;
                LoadTemplateWithData();
                this.SetSentenceRtf(selectedTemplateData);
            }
        }

        /// <summary>
        /// Needs the object in LinkData[0] first. linkparts[0] is the link's shown text, which
        /// after an earlier pick is the stored "property,operator,data" string and seeds the
        /// dialog: "Score.10" or "Score,10" imply "Equal", three pieces give the operator too. An
        /// untouched placeholder opens it with nothing chosen.
        /// </summary>
        private void GetPropertyEx(string[] linkparts, TemplateData td)
        {
            if (td.LinkData[0] == null)
            {
                System.Windows.Forms.MessageBox.Show("Choose a cartridge item first.", "Choose a Cartridge Item");
                return;
            }

            // The shown text of the link, not its hidden part, seeds the dialog.
            string s = linkparts[0];
            string[] sSplit = s.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            frmPropertySelectEx os = null;
            if (sSplit.Length == 1)
            {
                if (sSplit[0].Contains("."))
                {
                    string[] s2 = sSplit[0].Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                    os = new frmPropertySelectEx((ZObject)td.LinkData[0], s2[0], "Equal", s2[1]);
                }
                else
                    os = new frmPropertySelectEx((ZObject)td.LinkData[0], string.Empty);
            }
            else if (sSplit.Length == 2)
                os = new frmPropertySelectEx((ZObject)td.LinkData[0], sSplit[0], "Equal", sSplit[1]);
            else
                os = new frmPropertySelectEx((ZObject)td.LinkData[0], sSplit[0], sSplit[1], sSplit[2]);

            if (os.ShowDialog(this) == DialogResult.OK)
            {
                // The result goes into the clicked slot as "property,operator,data", the
                // three-piece form that BindResult and SetEvaluateData split.
                string s1 = linkparts[1];
                string[] parts = s1.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                int linkindex = Convert.ToInt32(parts[0]);
                string newlinkdata = string.Empty;
                newlinkdata = os.selectedObject + "," + os.selectedOperator + "," + os.propertyData;
                td.LinkData[linkindex] = newlinkdata;
                this.SetSentenceRtf(td);
            }
        }

        /// <summary>
        /// Needs an object in LinkData[0] first. linkparts and linkparts1 both give the clicked
        /// slot's index. LinkPropertyOnly for that slot decides the dialog's third argument and
        /// what is stored: only the property name, or "name,Equal,data". Selecting "Score" with
        /// data "10" stores "Score,Equal,10", which BindResult turns into Target "Score" and
        /// Parameter "10" for SetProperty.
        /// </summary>
        private void GetProperty(string[] linkparts, string[] linkparts1, TemplateData td, string property)
        {
            if (td.LinkData[0] == null)
            {
                System.Windows.Forms.MessageBox.Show("Choose a cartridge item first.", "Choose a Cartridge Item");
                return;
            }

            int newlinkindex = Convert.ToInt32(linkparts1[0]);
            frmPropertySelect os = null;
            // With an empty property name the dialog always gets true as its third argument.
            if (property != string.Empty)
            {
                if (td.LinkPropertyOnly[newlinkindex])
                    os = new frmPropertySelect((ZObject)td.LinkData[0], property, true);
                else
                    os = new frmPropertySelect((ZObject)td.LinkData[0], property);
            }
            else
            {
                if (td.LinkPropertyOnly[newlinkindex])
                    os = new frmPropertySelect((ZObject)td.LinkData[0], string.Empty, true);
                else
                    os = new frmPropertySelect((ZObject)td.LinkData[0], property, true);
            }
            if (os.ShowDialog(this) == DialogResult.OK)
            {
                string s = linkparts[1];
                string[] parts = s.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                int linkindex = Convert.ToInt32(parts[0]);
                string newlinkdata = string.Empty;
                // Property-only links store just the name, so BindResult's SetProperty split
                // yields a single piece.
                if (td.LinkPropertyOnly[newlinkindex])
                    newlinkdata = os.selectedObject;
                else
                    newlinkdata = os.selectedObject + ",Equal," + os.propertyData;
                td.LinkData[linkindex] = newlinkdata;
                this.SetSentenceRtf(td);
            }
        }

        /// <summary>
        /// Stores the chosen operator's name as a string in the clicked slot.
        /// </summary>
        private void GetOp(string[] linkparts, TemplateData td)
        {
            frmCompareDialog compare = new frmCompareDialog();
            if (compare.ShowDialog(this) == DialogResult.OK)
            {
                string s = linkparts[1];
                string[] parts = s.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                int linkindex = Convert.ToInt32(parts[0]);

                td.LinkData[linkindex] = compare.SelectedOp.ToString();

                this.SetSentenceRtf(td);
            }
        }

        private void GetTrueFalse(string[] linkparts, TemplateData td)
        {
            frmValueDialog valueDialog = null;

            // The dialog is preset from slot 1, whichever link was clicked; the result goes into
            // the clicked slot. GetNumber follows the same pattern.
            if (td.LinkData[1] != null)
                valueDialog = new frmValueDialog("truefalse", td.LinkData[1].ToString());
            else
                valueDialog = new frmValueDialog("truefalse");

            if (valueDialog.ShowDialog(this) == DialogResult.OK)
            {
                string s = linkparts[1];
                string[] parts = s.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                int linkindex = Convert.ToInt32(parts[0]);

                string tfvalue = valueDialog.TrueFalse.ToString();

                td.LinkData[linkindex] = tfvalue;

                this.SetSentenceRtf(td);
            }
        }

        private void GetNumber(string[] linkparts, TemplateData td)
        {
            frmValueDialog valueDialog = null;

            // Preset from slot 1, as in GetTrueFalse.
            if (td.LinkData[1] != null)
                valueDialog = new frmValueDialog("number", td.LinkData[1].ToString());
            else
                valueDialog = new frmValueDialog("number");

            if (valueDialog.ShowDialog(this) == DialogResult.OK)
            {
                string s = linkparts[1];
                string[] parts = s.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                int linkindex = Convert.ToInt32(parts[0]);

                td.LinkData[linkindex] = valueDialog.Value.ToString();

                this.SetSentenceRtf(td);
            }
        }
        
        /// <summary>
        /// Jumps to the group named in lstJump. ListViewGroup.ToString returns the header, and the
        /// first group with that name is used.
        /// </summary>
        private void lstJump_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstJump.SelectedIndex == -1)
                return;

            string elemType = lstJump.SelectedItem.ToString();
            foreach (ListViewGroup lvg in lstSentenceGroups.Groups)
            {
                // Selecting the first item redraws its sentence through the list's selection
                // handler.
                if (elemType == lvg.ToString())
                {
                    lvg.Items[0].Selected = true;
                    // Scrolling to the fifth item brings more of a long group into view; the
                    // General group is then turned back to its first item.
                    if (lvg.Items.Count > 4)
                        lvg.Items[4].EnsureVisible();
                    else
                        lvg.Items[0].EnsureVisible();

                    if (lvg.ToString() == "General")
                        lvg.Items[0].EnsureVisible();

                    lstSentenceGroups.Focus();
                    break;
                }
            }
        }
        #endregion
    }
}
