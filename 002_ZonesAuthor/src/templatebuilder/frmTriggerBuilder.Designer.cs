namespace ZonesAuthor.templatebuilder
{
    partial class frmTriggerBuilder
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTriggerBuilder));
            this.label1 = new System.Windows.Forms.Label();
            this.lstTriggers = new System.Windows.Forms.ListView();
            this.trigger = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnNewTrigger = new System.Windows.Forms.Button();
            this.btnDeleteTrigger = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.lstConditions = new System.Windows.Forms.ListView();
            this.condition = new System.Windows.Forms.ColumnHeader();
            this.btnNewCondition = new System.Windows.Forms.Button();
            this.btnModifyCondition = new System.Windows.Forms.Button();
            this.btnDeleteCondition = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabActionTrue = new System.Windows.Forms.TabPage();
            this.lstActionsTrue = new System.Windows.Forms.ListView();
            this.actionTrue = new System.Windows.Forms.ColumnHeader();
            this.tabActionFalse = new System.Windows.Forms.TabPage();
            this.lstActionsFalse = new System.Windows.Forms.ListView();
            this.actionFalse = new System.Windows.Forms.ColumnHeader();
            this.btnNewAction = new System.Windows.Forms.Button();
            this.btnModifyAction = new System.Windows.Forms.Button();
            this.btnDeleteAction = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.cboObjects = new System.Windows.Forms.ComboBox();
            this.lblObjects = new System.Windows.Forms.Label();
            this.cboCartridgeObjects = new System.Windows.Forms.ComboBox();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnEventDown = new System.Windows.Forms.Button();
            this.btnEventUp = new System.Windows.Forms.Button();
            this.contextMenuStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabActionTrue.SuspendLayout();
            this.tabActionFalse.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 61);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(268, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Events (something happens when playing the cartridge)";
            // 
            // lstTriggers
            // 
            this.lstTriggers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.trigger});
            this.lstTriggers.ContextMenuStrip = this.contextMenuStrip1;
            this.lstTriggers.FullRowSelect = true;
            this.lstTriggers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lstTriggers.HideSelection = false;
            this.lstTriggers.Location = new System.Drawing.Point(16, 78);
            this.lstTriggers.MultiSelect = false;
            this.lstTriggers.Name = "lstTriggers";
            this.lstTriggers.Size = new System.Drawing.Size(514, 126);
            this.lstTriggers.TabIndex = 1;
            this.lstTriggers.UseCompatibleStateImageBehavior = false;
            this.lstTriggers.View = System.Windows.Forms.View.Details;
            this.lstTriggers.SelectedIndexChanged += new System.EventHandler(this.lstTriggers_SelectedIndexChanged);
            // 
            // trigger
            // 
            this.trigger.Text = "trigger";
            this.trigger.Width = 514;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(151, 48);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("copyToolStripMenuItem.Image")));
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("pasteToolStripMenuItem.Image")));
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // btnNewTrigger
            // 
            this.btnNewTrigger.Location = new System.Drawing.Point(536, 80);
            this.btnNewTrigger.Name = "btnNewTrigger";
            this.btnNewTrigger.Size = new System.Drawing.Size(75, 23);
            this.btnNewTrigger.TabIndex = 2;
            this.btnNewTrigger.Text = "New...";
            this.btnNewTrigger.UseVisualStyleBackColor = true;
            this.btnNewTrigger.Click += new System.EventHandler(this.btnNewTrigger_Click);
            // 
            // btnDeleteTrigger
            // 
            this.btnDeleteTrigger.Location = new System.Drawing.Point(536, 105);
            this.btnDeleteTrigger.Name = "btnDeleteTrigger";
            this.btnDeleteTrigger.Size = new System.Drawing.Size(75, 23);
            this.btnDeleteTrigger.TabIndex = 4;
            this.btnDeleteTrigger.Text = "Delete...";
            this.btnDeleteTrigger.UseVisualStyleBackColor = true;
            this.btnDeleteTrigger.Click += new System.EventHandler(this.btnDeleteTrigger_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 224);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(329, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Conditions (rules to apply when choosing which action(s) to execute)";
            // 
            // lstConditions
            // 
            this.lstConditions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.condition});
            this.lstConditions.ContextMenuStrip = this.contextMenuStrip1;
            this.lstConditions.FullRowSelect = true;
            this.lstConditions.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lstConditions.HideSelection = false;
            this.lstConditions.Location = new System.Drawing.Point(16, 240);
            this.lstConditions.MultiSelect = false;
            this.lstConditions.Name = "lstConditions";
            this.lstConditions.Size = new System.Drawing.Size(514, 145);
            this.lstConditions.TabIndex = 6;
            this.lstConditions.UseCompatibleStateImageBehavior = false;
            this.lstConditions.View = System.Windows.Forms.View.Details;
            // 
            // condition
            // 
            this.condition.Text = "Condition";
            this.condition.Width = 514;
            // 
            // btnNewCondition
            // 
            this.btnNewCondition.Location = new System.Drawing.Point(536, 263);
            this.btnNewCondition.Name = "btnNewCondition";
            this.btnNewCondition.Size = new System.Drawing.Size(75, 23);
            this.btnNewCondition.TabIndex = 7;
            this.btnNewCondition.Text = "New...";
            this.btnNewCondition.UseVisualStyleBackColor = true;
            this.btnNewCondition.Click += new System.EventHandler(this.btnNewCondition_Click);
            // 
            // btnModifyCondition
            // 
            this.btnModifyCondition.Location = new System.Drawing.Point(536, 292);
            this.btnModifyCondition.Name = "btnModifyCondition";
            this.btnModifyCondition.Size = new System.Drawing.Size(75, 23);
            this.btnModifyCondition.TabIndex = 8;
            this.btnModifyCondition.Text = "Modify...";
            this.btnModifyCondition.UseVisualStyleBackColor = true;
            this.btnModifyCondition.Click += new System.EventHandler(this.btnModifyCondition_Click);
            // 
            // btnDeleteCondition
            // 
            this.btnDeleteCondition.Location = new System.Drawing.Point(536, 321);
            this.btnDeleteCondition.Name = "btnDeleteCondition";
            this.btnDeleteCondition.Size = new System.Drawing.Size(75, 23);
            this.btnDeleteCondition.TabIndex = 9;
            this.btnDeleteCondition.Text = "Delete...";
            this.btnDeleteCondition.UseVisualStyleBackColor = true;
            this.btnDeleteCondition.Click += new System.EventHandler(this.btnDeleteCondition_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabActionTrue);
            this.tabControl1.Controls.Add(this.tabActionFalse);
            this.tabControl1.Location = new System.Drawing.Point(16, 410);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(514, 198);
            this.tabControl1.TabIndex = 10;
            // 
            // tabActionTrue
            // 
            this.tabActionTrue.Controls.Add(this.lstActionsTrue);
            this.tabActionTrue.Location = new System.Drawing.Point(4, 22);
            this.tabActionTrue.Name = "tabActionTrue";
            this.tabActionTrue.Padding = new System.Windows.Forms.Padding(3);
            this.tabActionTrue.Size = new System.Drawing.Size(506, 172);
            this.tabActionTrue.TabIndex = 0;
            this.tabActionTrue.Text = "Actions(True)";
            this.tabActionTrue.UseVisualStyleBackColor = true;
            // 
            // lstActionsTrue
            // 
            this.lstActionsTrue.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.actionTrue});
            this.lstActionsTrue.ContextMenuStrip = this.contextMenuStrip1;
            this.lstActionsTrue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstActionsTrue.FullRowSelect = true;
            this.lstActionsTrue.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lstActionsTrue.Location = new System.Drawing.Point(3, 3);
            this.lstActionsTrue.MultiSelect = false;
            this.lstActionsTrue.Name = "lstActionsTrue";
            this.lstActionsTrue.Size = new System.Drawing.Size(500, 166);
            this.lstActionsTrue.TabIndex = 0;
            this.lstActionsTrue.UseCompatibleStateImageBehavior = false;
            this.lstActionsTrue.View = System.Windows.Forms.View.Details;
            this.lstActionsTrue.SelectedIndexChanged += new System.EventHandler(this.lstActionsTrue_SelectedIndexChanged);
            // 
            // actionTrue
            // 
            this.actionTrue.Text = "Action";
            this.actionTrue.Width = 514;
            // 
            // tabActionFalse
            // 
            this.tabActionFalse.Controls.Add(this.lstActionsFalse);
            this.tabActionFalse.Location = new System.Drawing.Point(4, 22);
            this.tabActionFalse.Name = "tabActionFalse";
            this.tabActionFalse.Padding = new System.Windows.Forms.Padding(3);
            this.tabActionFalse.Size = new System.Drawing.Size(506, 172);
            this.tabActionFalse.TabIndex = 1;
            this.tabActionFalse.Text = "Actions(False)";
            this.tabActionFalse.UseVisualStyleBackColor = true;
            // 
            // lstActionsFalse
            // 
            this.lstActionsFalse.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.actionFalse});
            this.lstActionsFalse.ContextMenuStrip = this.contextMenuStrip1;
            this.lstActionsFalse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstActionsFalse.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lstActionsFalse.Location = new System.Drawing.Point(3, 3);
            this.lstActionsFalse.MultiSelect = false;
            this.lstActionsFalse.Name = "lstActionsFalse";
            this.lstActionsFalse.Size = new System.Drawing.Size(500, 166);
            this.lstActionsFalse.TabIndex = 0;
            this.lstActionsFalse.UseCompatibleStateImageBehavior = false;
            this.lstActionsFalse.View = System.Windows.Forms.View.Details;
            this.lstActionsFalse.SelectedIndexChanged += new System.EventHandler(this.lstActionsFalse_SelectedIndexChanged);
            // 
            // actionFalse
            // 
            this.actionFalse.Text = "Action";
            this.actionFalse.Width = 514;
            // 
            // btnNewAction
            // 
            this.btnNewAction.Location = new System.Drawing.Point(536, 436);
            this.btnNewAction.Name = "btnNewAction";
            this.btnNewAction.Size = new System.Drawing.Size(75, 23);
            this.btnNewAction.TabIndex = 11;
            this.btnNewAction.Text = "New...";
            this.btnNewAction.UseVisualStyleBackColor = true;
            this.btnNewAction.Click += new System.EventHandler(this.btnNewAction_Click);
            // 
            // btnModifyAction
            // 
            this.btnModifyAction.Location = new System.Drawing.Point(536, 465);
            this.btnModifyAction.Name = "btnModifyAction";
            this.btnModifyAction.Size = new System.Drawing.Size(75, 23);
            this.btnModifyAction.TabIndex = 12;
            this.btnModifyAction.Text = "Modify...";
            this.btnModifyAction.UseVisualStyleBackColor = true;
            this.btnModifyAction.Click += new System.EventHandler(this.btnModifyAction_Click);
            // 
            // btnDeleteAction
            // 
            this.btnDeleteAction.Location = new System.Drawing.Point(536, 494);
            this.btnDeleteAction.Name = "btnDeleteAction";
            this.btnDeleteAction.Size = new System.Drawing.Size(75, 23);
            this.btnDeleteAction.TabIndex = 13;
            this.btnDeleteAction.Text = "Delete...";
            this.btnDeleteAction.UseVisualStyleBackColor = true;
            this.btnDeleteAction.Click += new System.EventHandler(this.btnDeleteAction_Click);
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(193, 615);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 14;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Visible = false;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(289, 615);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // cboObjects
            // 
            this.cboObjects.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboObjects.FormattingEnabled = true;
            this.cboObjects.Location = new System.Drawing.Point(107, 19);
            this.cboObjects.Name = "cboObjects";
            this.cboObjects.Size = new System.Drawing.Size(182, 21);
            this.cboObjects.TabIndex = 16;
            this.cboObjects.SelectedIndexChanged += new System.EventHandler(this.cboObjects_SelectedIndexChanged);
            // 
            // lblObjects
            // 
            this.lblObjects.AutoSize = true;
            this.lblObjects.Location = new System.Drawing.Point(6, 22);
            this.lblObjects.Name = "lblObjects";
            this.lblObjects.Size = new System.Drawing.Size(95, 13);
            this.lblObjects.TabIndex = 17;
            this.lblObjects.Text = "Choose an Object:";
            // 
            // cboCartridgeObjects
            // 
            this.cboCartridgeObjects.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCartridgeObjects.FormattingEnabled = true;
            this.cboCartridgeObjects.Location = new System.Drawing.Point(295, 19);
            this.cboCartridgeObjects.Name = "cboCartridgeObjects";
            this.cboCartridgeObjects.Size = new System.Drawing.Size(316, 21);
            this.cboCartridgeObjects.TabIndex = 18;
            this.cboCartridgeObjects.SelectedIndexChanged += new System.EventHandler(this.cboCartridgeObjects_SelectedIndexChanged);
            // 
            // btnDown
            // 
            this.btnDown.Enabled = false;
            this.btnDown.Image = ((System.Drawing.Image)(resources.GetObject("btnDown.Image")));
            this.btnDown.Location = new System.Drawing.Point(536, 572);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(24, 32);
            this.btnDown.TabIndex = 31;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.Enabled = false;
            this.btnUp.Image = ((System.Drawing.Image)(resources.GetObject("btnUp.Image")));
            this.btnUp.Location = new System.Drawing.Point(536, 532);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(24, 32);
            this.btnUp.TabIndex = 30;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnEventDown
            // 
            this.btnEventDown.Enabled = false;
            this.btnEventDown.Image = ((System.Drawing.Image)(resources.GetObject("btnEventDown.Image")));
            this.btnEventDown.Location = new System.Drawing.Point(539, 169);
            this.btnEventDown.Name = "btnEventDown";
            this.btnEventDown.Size = new System.Drawing.Size(24, 32);
            this.btnEventDown.TabIndex = 33;
            this.btnEventDown.Click += new System.EventHandler(this.btnEventDown_Click);
            // 
            // btnEventUp
            // 
            this.btnEventUp.Enabled = false;
            this.btnEventUp.Image = ((System.Drawing.Image)(resources.GetObject("btnEventUp.Image")));
            this.btnEventUp.Location = new System.Drawing.Point(539, 134);
            this.btnEventUp.Name = "btnEventUp";
            this.btnEventUp.Size = new System.Drawing.Size(24, 32);
            this.btnEventUp.TabIndex = 32;
            this.btnEventUp.Click += new System.EventHandler(this.btnEventUp_Click);
            // 
            // frmTriggerBuilder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(627, 643);
            this.Controls.Add(this.btnEventDown);
            this.Controls.Add(this.btnEventUp);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.cboCartridgeObjects);
            this.Controls.Add(this.lblObjects);
            this.Controls.Add(this.cboObjects);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnDeleteAction);
            this.Controls.Add(this.btnModifyAction);
            this.Controls.Add(this.btnNewAction);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnDeleteCondition);
            this.Controls.Add(this.btnModifyCondition);
            this.Controls.Add(this.btnNewCondition);
            this.Controls.Add(this.lstConditions);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnDeleteTrigger);
            this.Controls.Add(this.btnNewTrigger);
            this.Controls.Add(this.lstTriggers);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmTriggerBuilder";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Events, Conditions and Actions - Story Builder";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmTriggerBuilder_FormClosing);
            this.contextMenuStrip1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabActionTrue.ResumeLayout(false);
            this.tabActionFalse.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView lstTriggers;
        private System.Windows.Forms.ColumnHeader trigger;
        private System.Windows.Forms.Button btnNewTrigger;
        private System.Windows.Forms.Button btnDeleteTrigger;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListView lstConditions;
        private System.Windows.Forms.Button btnNewCondition;
        private System.Windows.Forms.Button btnModifyCondition;
        private System.Windows.Forms.Button btnDeleteCondition;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabActionTrue;
        private System.Windows.Forms.TabPage tabActionFalse;
        private System.Windows.Forms.Button btnNewAction;
        private System.Windows.Forms.Button btnModifyAction;
        private System.Windows.Forms.Button btnDeleteAction;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ListView lstActionsTrue;
        private System.Windows.Forms.ListView lstActionsFalse;
        private System.Windows.Forms.ColumnHeader condition;
        private System.Windows.Forms.ColumnHeader actionTrue;
        private System.Windows.Forms.ColumnHeader actionFalse;
        private System.Windows.Forms.ComboBox cboObjects;
        private System.Windows.Forms.Label lblObjects;
        private System.Windows.Forms.ComboBox cboCartridgeObjects;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnEventDown;
        private System.Windows.Forms.Button btnEventUp;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
    }
}
