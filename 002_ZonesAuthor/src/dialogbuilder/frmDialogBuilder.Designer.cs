namespace ZonesAuthor.dialogbuilder
{
    partial class frmDialogBuilder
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDialogBuilder));
            this.btnDone = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cboCartObj = new System.Windows.Forms.ComboBox();
            this.cboEvents = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cboObjectType = new System.Windows.Forms.ComboBox();
            this.lvDialogs = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnEditDialog = new System.Windows.Forms.Button();
            this.btnViewScript = new System.Windows.Forms.Button();
            this.btnDialogDown = new System.Windows.Forms.Button();
            this.btnDialogUp = new System.Windows.Forms.Button();
            this.btnDeleteDialog = new System.Windows.Forms.Button();
            this.btnAddDialog = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.button2 = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.syntaxRichTextBox1 = new ZonesAuthor.usercontrols.SyntaxRichTextBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnDone
            // 
            this.btnDone.Enabled = false;
            this.btnDone.Location = new System.Drawing.Point(283, 617);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(211, 23);
            this.btnDone.TabIndex = 0;
            this.btnDone.Text = "Done (Add script to Object Event)";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.cboCartObj);
            this.groupBox1.Controls.Add(this.cboEvents);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cboObjectType);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(451, 176);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Pick an Object and Event";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(68, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Object Type:";
            // 
            // cboCartObj
            // 
            this.cboCartObj.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCartObj.FormattingEnabled = true;
            this.cboCartObj.Location = new System.Drawing.Point(7, 86);
            this.cboCartObj.Name = "cboCartObj";
            this.cboCartObj.Size = new System.Drawing.Size(418, 21);
            this.cboCartObj.TabIndex = 4;
            this.cboCartObj.SelectedIndexChanged += new System.EventHandler(this.cboCartObj_SelectedIndexChanged);
            // 
            // cboEvents
            // 
            this.cboEvents.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboEvents.FormattingEnabled = true;
            this.cboEvents.Location = new System.Drawing.Point(7, 129);
            this.cboEvents.Name = "cboEvents";
            this.cboEvents.Size = new System.Drawing.Size(421, 21);
            this.cboEvents.TabIndex = 3;
            this.cboEvents.SelectedIndexChanged += new System.EventHandler(this.cboEvents_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 112);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Available Events:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 70);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Object:";
            // 
            // cboObjectType
            // 
            this.cboObjectType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboObjectType.FormattingEnabled = true;
            this.cboObjectType.Items.AddRange(new object[] {
            "Cartridge",
            "Zone",
            "Item",
            "Character",
            "Task",
            "Media",
            "Timer",
            "Input"});
            this.cboObjectType.Location = new System.Drawing.Point(7, 38);
            this.cboObjectType.Name = "cboObjectType";
            this.cboObjectType.Size = new System.Drawing.Size(289, 21);
            this.cboObjectType.TabIndex = 0;
            this.cboObjectType.SelectedIndexChanged += new System.EventHandler(this.cboCartObjType_SelectedIndexChanged);
            // 
            // lvDialogs
            // 
            this.lvDialogs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvDialogs.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvDialogs.FullRowSelect = true;
            this.lvDialogs.GridLines = true;
            this.lvDialogs.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvDialogs.HideSelection = false;
            this.lvDialogs.Location = new System.Drawing.Point(10, 19);
            this.lvDialogs.MultiSelect = false;
            this.lvDialogs.Name = "lvDialogs";
            this.lvDialogs.Size = new System.Drawing.Size(388, 160);
            this.lvDialogs.TabIndex = 2;
            this.lvDialogs.UseCompatibleStateImageBehavior = false;
            this.lvDialogs.View = System.Windows.Forms.View.Details;
            this.lvDialogs.SelectedIndexChanged += new System.EventHandler(this.lvDialogs_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Dialog";
            this.columnHeader1.Width = 383;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnEditDialog);
            this.groupBox2.Controls.Add(this.btnViewScript);
            this.groupBox2.Controls.Add(this.btnDialogDown);
            this.groupBox2.Controls.Add(this.btnDialogUp);
            this.groupBox2.Controls.Add(this.btnDeleteDialog);
            this.groupBox2.Controls.Add(this.btnAddDialog);
            this.groupBox2.Controls.Add(this.lvDialogs);
            this.groupBox2.Enabled = false;
            this.groupBox2.Location = new System.Drawing.Point(12, 192);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(451, 217);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Dialogs";
            // 
            // btnEditDialog
            // 
            this.btnEditDialog.Location = new System.Drawing.Point(120, 183);
            this.btnEditDialog.Name = "btnEditDialog";
            this.btnEditDialog.Size = new System.Drawing.Size(104, 23);
            this.btnEditDialog.TabIndex = 36;
            this.btnEditDialog.Text = "Edit MsgBox...";
            this.btnEditDialog.UseVisualStyleBackColor = true;
            this.btnEditDialog.Click += new System.EventHandler(this.btnEditDialog_Click);
            // 
            // btnViewScript
            // 
            this.btnViewScript.Enabled = false;
            this.btnViewScript.Location = new System.Drawing.Point(349, 183);
            this.btnViewScript.Name = "btnViewScript";
            this.btnViewScript.Size = new System.Drawing.Size(96, 23);
            this.btnViewScript.TabIndex = 8;
            this.btnViewScript.Text = "View Script ==>";
            this.btnViewScript.UseVisualStyleBackColor = true;
            this.btnViewScript.Click += new System.EventHandler(this.btnViewScript_Click);
            // 
            // btnDialogDown
            // 
            this.btnDialogDown.Enabled = false;
            this.btnDialogDown.Image = ((System.Drawing.Image)(resources.GetObject("btnDialogDown.Image")));
            this.btnDialogDown.Location = new System.Drawing.Point(404, 54);
            this.btnDialogDown.Name = "btnDialogDown";
            this.btnDialogDown.Size = new System.Drawing.Size(24, 32);
            this.btnDialogDown.TabIndex = 35;
            this.btnDialogDown.Click += new System.EventHandler(this.btnDialogDown_Click);
            // 
            // btnDialogUp
            // 
            this.btnDialogUp.Enabled = false;
            this.btnDialogUp.Image = ((System.Drawing.Image)(resources.GetObject("btnDialogUp.Image")));
            this.btnDialogUp.Location = new System.Drawing.Point(404, 19);
            this.btnDialogUp.Name = "btnDialogUp";
            this.btnDialogUp.Size = new System.Drawing.Size(24, 32);
            this.btnDialogUp.TabIndex = 34;
            this.btnDialogUp.Click += new System.EventHandler(this.btnDialogUp_Click);
            // 
            // btnDeleteDialog
            // 
            this.btnDeleteDialog.Enabled = false;
            this.btnDeleteDialog.Location = new System.Drawing.Point(236, 183);
            this.btnDeleteDialog.Name = "btnDeleteDialog";
            this.btnDeleteDialog.Size = new System.Drawing.Size(104, 23);
            this.btnDeleteDialog.TabIndex = 4;
            this.btnDeleteDialog.Text = "Delete MsgBox...";
            this.btnDeleteDialog.UseVisualStyleBackColor = true;
            this.btnDeleteDialog.Click += new System.EventHandler(this.btnDeleteDialog_Click);
            // 
            // btnAddDialog
            // 
            this.btnAddDialog.Location = new System.Drawing.Point(10, 183);
            this.btnAddDialog.Name = "btnAddDialog";
            this.btnAddDialog.Size = new System.Drawing.Size(104, 23);
            this.btnAddDialog.TabIndex = 3;
            this.btnAddDialog.Text = "Add MsgBox...";
            this.btnAddDialog.UseVisualStyleBackColor = true;
            this.btnAddDialog.Click += new System.EventHandler(this.btnAddDialog_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.syntaxRichTextBox1);
            this.groupBox3.Location = new System.Drawing.Point(469, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(466, 593);
            this.groupBox3.TabIndex = 6;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Script View";
            // 
            // groupBox4
            // 
            this.groupBox4.Enabled = false;
            this.groupBox4.Location = new System.Drawing.Point(13, 415);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(450, 190);
            this.groupBox4.TabIndex = 7;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Optional: Add Conditions and Actions to the End";
            this.groupBox4.Visible = false;
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(511, 617);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 8;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Red;
            this.label4.Location = new System.Drawing.Point(13, 155);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(82, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "*Script Exists";
            this.label4.Visible = false;
            // 
            // syntaxRichTextBox1
            // 
            this.syntaxRichTextBox1.AcceptsTab = true;
            this.syntaxRichTextBox1.Location = new System.Drawing.Point(6, 20);
            this.syntaxRichTextBox1.Name = "syntaxRichTextBox1";
            this.syntaxRichTextBox1.ReadOnly = true;
            this.syntaxRichTextBox1.Size = new System.Drawing.Size(454, 567);
            this.syntaxRichTextBox1.TabIndex = 5;
            this.syntaxRichTextBox1.Text = "";
            this.syntaxRichTextBox1.WordWrap = false;
            // 
            // frmDialogBuilder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(947, 652);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnDone);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDialogBuilder";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Generate Dialog Script for an Object Event";
            this.Resize += new System.EventHandler(this.frmDialogBuilder_Resize);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btnDone;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboObjectType;
        private System.Windows.Forms.ComboBox cboEvents;
        private System.Windows.Forms.ListView lvDialogs;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnDeleteDialog;
        private System.Windows.Forms.Button btnAddDialog;
        private System.Windows.Forms.Button btnDialogDown;
        private System.Windows.Forms.Button btnDialogUp;
        private ZonesAuthor.usercontrols.SyntaxRichTextBox syntaxRichTextBox1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button btnViewScript;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cboCartObj;
        private System.Windows.Forms.Button btnEditDialog;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label4;
    }
}
