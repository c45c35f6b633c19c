namespace ZonesAuthor.template20
{
    partial class frmActionSelect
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

        private void InitializeComponent()
        {
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.lblHeading2 = new System.Windows.Forms.Label();
            this.lvActions = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.gbObjectProperty = new System.Windows.Forms.GroupBox();
            this.cboPropEnum = new System.Windows.Forms.ComboBox();
            this.numericUpDownValue = new System.Windows.Forms.NumericUpDown();
            this.cboTrueFalseValue = new System.Windows.Forms.ComboBox();
            this.uPropertyPicker1 = new ZonesAuthor.usercontrols.uPropertyPicker();
            this.txtValue = new System.Windows.Forms.TextBox();
            this.rbValue = new System.Windows.Forms.RadioButton();
            this.lblVariable = new System.Windows.Forms.Label();
            this.btnGetVariable = new System.Windows.Forms.Button();
            this.btnObjectPropCancel = new System.Windows.Forms.Button();
            this.btnObjectPropOk = new System.Windows.Forms.Button();
            this.rbVariable = new System.Windows.Forms.RadioButton();
            this.rbObjectProperty = new System.Windows.Forms.RadioButton();
            this.gbOption = new System.Windows.Forms.GroupBox();
            this.btnOptionCancel = new System.Windows.Forms.Button();
            this.btnOptionOk = new System.Windows.Forms.Button();
            this.cboOptions = new System.Windows.Forms.ComboBox();
            this.gbCommands = new System.Windows.Forms.GroupBox();
            this.btnCommandCancel = new System.Windows.Forms.Button();
            this.btnCommandOk = new System.Windows.Forms.Button();
            this.cboCommands = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.uCommandObjectPicker = new ZonesAuthor.usercontrols.uObjectIdPicker();
            this.gbNumericValue = new System.Windows.Forms.GroupBox();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.btnNumericCancel = new System.Windows.Forms.Button();
            this.btnNumericOk = new System.Windows.Forms.Button();
            this.lblStatement = new System.Windows.Forms.Label();
            this.gbText = new System.Windows.Forms.GroupBox();
            this.lblTextValueHeading = new System.Windows.Forms.Label();
            this.txtData = new System.Windows.Forms.TextBox();
            this.btnTextValueCancel = new System.Windows.Forms.Button();
            this.btnTextValueOk = new System.Windows.Forms.Button();
            this.rtAction = new ZonesAuthor.usercontrols.RichTextBoxLinks.RichTextBoxEx();
            this.gbObjectProperty.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownValue)).BeginInit();
            this.gbOption.SuspendLayout();
            this.gbCommands.SuspendLayout();
            this.gbNumericValue.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.gbText.SuspendLayout();
            this.SuspendLayout();
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(661, 670);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(130, 29);
            this.button2.TabIndex = 14;
            this.button2.Text = "Cancel My Changes";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(517, 670);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(138, 29);
            this.button1.TabIndex = 13;
            this.button1.Text = "Ok (save my changes)";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // lblHeading2
            // 
            this.lblHeading2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeading2.Location = new System.Drawing.Point(367, 24);
            this.lblHeading2.Name = "lblHeading2";
            this.lblHeading2.Size = new System.Drawing.Size(461, 23);
            this.lblHeading2.TabIndex = 12;
            this.lblHeading2.Text = "2. Fill in Selected Action Fields (click underlined words to set values)";
            // 
            // lvActions
            // 
            this.lvActions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvActions.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvActions.FullRowSelect = true;
            this.lvActions.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvActions.HideSelection = false;
            this.lvActions.Location = new System.Drawing.Point(15, 50);
            this.lvActions.MultiSelect = false;
            this.lvActions.Name = "lvActions";
            this.lvActions.Size = new System.Drawing.Size(347, 649);
            this.lvActions.TabIndex = 10;
            this.lvActions.UseCompatibleStateImageBehavior = false;
            this.lvActions.View = System.Windows.Forms.View.Details;
            this.lvActions.SelectedIndexChanged += new System.EventHandler(this.lvActions_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(225, 23);
            this.label1.TabIndex = 9;
            this.label1.Text = "1. Select from a List of Actions";
            // 
            // gbObjectProperty
            // 
            this.gbObjectProperty.Controls.Add(this.cboPropEnum);
            this.gbObjectProperty.Controls.Add(this.numericUpDownValue);
            this.gbObjectProperty.Controls.Add(this.cboTrueFalseValue);
            this.gbObjectProperty.Controls.Add(this.uPropertyPicker1);
            this.gbObjectProperty.Controls.Add(this.txtValue);
            this.gbObjectProperty.Controls.Add(this.rbValue);
            this.gbObjectProperty.Controls.Add(this.lblVariable);
            this.gbObjectProperty.Controls.Add(this.btnGetVariable);
            this.gbObjectProperty.Controls.Add(this.btnObjectPropCancel);
            this.gbObjectProperty.Controls.Add(this.btnObjectPropOk);
            this.gbObjectProperty.Controls.Add(this.rbVariable);
            this.gbObjectProperty.Controls.Add(this.rbObjectProperty);
            this.gbObjectProperty.Location = new System.Drawing.Point(370, 133);
            this.gbObjectProperty.Name = "gbObjectProperty";
            this.gbObjectProperty.Size = new System.Drawing.Size(358, 450);
            this.gbObjectProperty.TabIndex = 15;
            this.gbObjectProperty.TabStop = false;
            this.gbObjectProperty.Text = "Select an Object Property, Variable or Value";
            this.gbObjectProperty.Visible = false;
            // 
            // cboPropEnum
            // 
            this.cboPropEnum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPropEnum.FormattingEnabled = true;
            this.cboPropEnum.Location = new System.Drawing.Point(147, 315);
            this.cboPropEnum.Name = "cboPropEnum";
            this.cboPropEnum.Size = new System.Drawing.Size(192, 21);
            this.cboPropEnum.TabIndex = 15;
            this.cboPropEnum.Visible = false;
            // 
            // numericUpDownValue
            // 
            this.numericUpDownValue.Location = new System.Drawing.Point(254, 342);
            this.numericUpDownValue.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.numericUpDownValue.Minimum = new decimal(new int[] {
            2147483647,
            0,
            0,
            -2147483648});
            this.numericUpDownValue.Name = "numericUpDownValue";
            this.numericUpDownValue.Size = new System.Drawing.Size(98, 20);
            this.numericUpDownValue.TabIndex = 14;
            this.numericUpDownValue.Visible = false;
            // 
            // cboTrueFalseValue
            // 
            this.cboTrueFalseValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTrueFalseValue.FormattingEnabled = true;
            this.cboTrueFalseValue.Items.AddRange(new object[] {
            "true",
            "false"});
            this.cboTrueFalseValue.Location = new System.Drawing.Point(147, 342);
            this.cboTrueFalseValue.Name = "cboTrueFalseValue";
            this.cboTrueFalseValue.Size = new System.Drawing.Size(100, 21);
            this.cboTrueFalseValue.TabIndex = 13;
            this.cboTrueFalseValue.Visible = false;
            // 
            // uPropertyPicker1
            // 
            this.uPropertyPicker1.Location = new System.Drawing.Point(41, 48);
            this.uPropertyPicker1.Name = "uPropertyPicker1";
            this.uPropertyPicker1.Size = new System.Drawing.Size(272, 176);
            this.uPropertyPicker1.TabIndex = 12;
            // 
            // txtValue
            // 
            this.txtValue.Location = new System.Drawing.Point(14, 369);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new System.Drawing.Size(325, 20);
            this.txtValue.TabIndex = 11;
            // 
            // rbValue
            // 
            this.rbValue.AutoSize = true;
            this.rbValue.Location = new System.Drawing.Point(11, 335);
            this.rbValue.Name = "rbValue";
            this.rbValue.Size = new System.Drawing.Size(52, 17);
            this.rbValue.TabIndex = 10;
            this.rbValue.TabStop = true;
            this.rbValue.Text = "Value";
            this.rbValue.UseVisualStyleBackColor = true;
            this.rbValue.CheckedChanged += new System.EventHandler(this.rbValue_CheckedChanged);
            // 
            // lblVariable
            // 
            this.lblVariable.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVariable.Location = new System.Drawing.Point(11, 286);
            this.lblVariable.Name = "lblVariable";
            this.lblVariable.Size = new System.Drawing.Size(341, 23);
            this.lblVariable.TabIndex = 6;
            this.lblVariable.Text = "No Variable Selected...";
            this.lblVariable.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnGetVariable
            // 
            this.btnGetVariable.Enabled = false;
            this.btnGetVariable.Location = new System.Drawing.Point(41, 251);
            this.btnGetVariable.Name = "btnGetVariable";
            this.btnGetVariable.Size = new System.Drawing.Size(275, 23);
            this.btnGetVariable.TabIndex = 5;
            this.btnGetVariable.Text = "Get A Variable";
            this.btnGetVariable.UseVisualStyleBackColor = true;
            this.btnGetVariable.Click += new System.EventHandler(this.btnGetVariable_Click);
            // 
            // btnObjectPropCancel
            // 
            this.btnObjectPropCancel.Location = new System.Drawing.Point(193, 416);
            this.btnObjectPropCancel.Name = "btnObjectPropCancel";
            this.btnObjectPropCancel.Size = new System.Drawing.Size(75, 23);
            this.btnObjectPropCancel.TabIndex = 4;
            this.btnObjectPropCancel.Text = "Cancel";
            this.btnObjectPropCancel.UseVisualStyleBackColor = true;
            this.btnObjectPropCancel.Click += new System.EventHandler(this.btnObjectPropCancel_Click);
            // 
            // btnObjectPropOk
            // 
            this.btnObjectPropOk.Location = new System.Drawing.Point(96, 416);
            this.btnObjectPropOk.Name = "btnObjectPropOk";
            this.btnObjectPropOk.Size = new System.Drawing.Size(75, 23);
            this.btnObjectPropOk.TabIndex = 3;
            this.btnObjectPropOk.Text = "Ok";
            this.btnObjectPropOk.UseVisualStyleBackColor = true;
            this.btnObjectPropOk.Click += new System.EventHandler(this.btnObjectPropOk_Click);
            // 
            // rbVariable
            // 
            this.rbVariable.AutoSize = true;
            this.rbVariable.Location = new System.Drawing.Point(11, 228);
            this.rbVariable.Name = "rbVariable";
            this.rbVariable.Size = new System.Drawing.Size(63, 17);
            this.rbVariable.TabIndex = 1;
            this.rbVariable.Text = "Variable";
            this.rbVariable.UseVisualStyleBackColor = true;
            this.rbVariable.CheckedChanged += new System.EventHandler(this.rbVariable_CheckedChanged);
            // 
            // rbObjectProperty
            // 
            this.rbObjectProperty.AutoSize = true;
            this.rbObjectProperty.Checked = true;
            this.rbObjectProperty.Location = new System.Drawing.Point(11, 25);
            this.rbObjectProperty.Name = "rbObjectProperty";
            this.rbObjectProperty.Size = new System.Drawing.Size(98, 17);
            this.rbObjectProperty.TabIndex = 0;
            this.rbObjectProperty.TabStop = true;
            this.rbObjectProperty.Text = "Object Property";
            this.rbObjectProperty.UseVisualStyleBackColor = true;
            this.rbObjectProperty.CheckedChanged += new System.EventHandler(this.rbObjectProperty_CheckedChanged);
            // 
            // gbOption
            // 
            this.gbOption.Controls.Add(this.btnOptionCancel);
            this.gbOption.Controls.Add(this.btnOptionOk);
            this.gbOption.Controls.Add(this.cboOptions);
            this.gbOption.Location = new System.Drawing.Point(746, 361);
            this.gbOption.Name = "gbOption";
            this.gbOption.Size = new System.Drawing.Size(227, 100);
            this.gbOption.TabIndex = 16;
            this.gbOption.TabStop = false;
            this.gbOption.Text = "Select an Option";
            this.gbOption.Visible = false;
            // 
            // btnOptionCancel
            // 
            this.btnOptionCancel.Location = new System.Drawing.Point(116, 60);
            this.btnOptionCancel.Name = "btnOptionCancel";
            this.btnOptionCancel.Size = new System.Drawing.Size(75, 23);
            this.btnOptionCancel.TabIndex = 5;
            this.btnOptionCancel.Text = "Cancel";
            this.btnOptionCancel.UseVisualStyleBackColor = true;
            this.btnOptionCancel.Click += new System.EventHandler(this.btnOptionCancel_Click);
            // 
            // btnOptionOk
            // 
            this.btnOptionOk.Enabled = false;
            this.btnOptionOk.Location = new System.Drawing.Point(35, 60);
            this.btnOptionOk.Name = "btnOptionOk";
            this.btnOptionOk.Size = new System.Drawing.Size(75, 23);
            this.btnOptionOk.TabIndex = 4;
            this.btnOptionOk.Text = "Ok";
            this.btnOptionOk.UseVisualStyleBackColor = true;
            this.btnOptionOk.Click += new System.EventHandler(this.btnOptionOk_Click);
            // 
            // cboOptions
            // 
            this.cboOptions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboOptions.FormattingEnabled = true;
            this.cboOptions.Items.AddRange(new object[] {
            "is",
            "is Not"});
            this.cboOptions.Location = new System.Drawing.Point(6, 25);
            this.cboOptions.Name = "cboOptions";
            this.cboOptions.Size = new System.Drawing.Size(215, 21);
            this.cboOptions.TabIndex = 3;
            this.cboOptions.SelectedIndexChanged += new System.EventHandler(this.cboOptions_SelectedIndexChanged);
            // 
            // gbCommands
            // 
            this.gbCommands.Controls.Add(this.btnCommandCancel);
            this.gbCommands.Controls.Add(this.btnCommandOk);
            this.gbCommands.Controls.Add(this.cboCommands);
            this.gbCommands.Controls.Add(this.label2);
            this.gbCommands.Controls.Add(this.uCommandObjectPicker);
            this.gbCommands.Location = new System.Drawing.Point(749, 133);
            this.gbCommands.Name = "gbCommands";
            this.gbCommands.Size = new System.Drawing.Size(239, 217);
            this.gbCommands.TabIndex = 17;
            this.gbCommands.TabStop = false;
            this.gbCommands.Text = "Select an Object Command";
            this.gbCommands.Visible = false;
            // 
            // btnCommandCancel
            // 
            this.btnCommandCancel.Location = new System.Drawing.Point(132, 188);
            this.btnCommandCancel.Name = "btnCommandCancel";
            this.btnCommandCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCommandCancel.TabIndex = 6;
            this.btnCommandCancel.Text = "Cancel";
            this.btnCommandCancel.UseVisualStyleBackColor = true;
            this.btnCommandCancel.Click += new System.EventHandler(this.btnCommandCancel_Click);
            // 
            // btnCommandOk
            // 
            this.btnCommandOk.Enabled = false;
            this.btnCommandOk.Location = new System.Drawing.Point(35, 188);
            this.btnCommandOk.Name = "btnCommandOk";
            this.btnCommandOk.Size = new System.Drawing.Size(75, 23);
            this.btnCommandOk.TabIndex = 5;
            this.btnCommandOk.Text = "Ok";
            this.btnCommandOk.UseVisualStyleBackColor = true;
            this.btnCommandOk.Click += new System.EventHandler(this.btnCommandOk_Click);
            // 
            // cboCommands
            // 
            this.cboCommands.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCommands.FormattingEnabled = true;
            this.cboCommands.Location = new System.Drawing.Point(9, 143);
            this.cboCommands.Name = "cboCommands";
            this.cboCommands.Size = new System.Drawing.Size(221, 21);
            this.cboCommands.TabIndex = 2;
            this.cboCommands.SelectedIndexChanged += new System.EventHandler(this.cboCommands_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 126);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(87, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Pick a Command";
            // 
            // uCommandObjectPicker
            // 
            this.uCommandObjectPicker.FilterVariableType = null;
            this.uCommandObjectPicker.Location = new System.Drawing.Point(6, 18);
            this.uCommandObjectPicker.Name = "uCommandObjectPicker";
            this.uCommandObjectPicker.Size = new System.Drawing.Size(224, 104);
            this.uCommandObjectPicker.TabIndex = 0;
            this.uCommandObjectPicker.ObjectSelected += new System.EventHandler(this.uCommandObjectPicker_ObjectSelected);
            // 
            // gbNumericValue
            // 
            this.gbNumericValue.Controls.Add(this.numericUpDown1);
            this.gbNumericValue.Controls.Add(this.btnNumericCancel);
            this.gbNumericValue.Controls.Add(this.btnNumericOk);
            this.gbNumericValue.Location = new System.Drawing.Point(734, 483);
            this.gbNumericValue.Name = "gbNumericValue";
            this.gbNumericValue.Size = new System.Drawing.Size(239, 100);
            this.gbNumericValue.TabIndex = 18;
            this.gbNumericValue.TabStop = false;
            this.gbNumericValue.Text = "Enter a Numeric Value";
            this.gbNumericValue.Visible = false;
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new System.Drawing.Point(12, 29);
            this.numericUpDown1.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.numericUpDown1.Minimum = new decimal(new int[] {
            2147483647,
            0,
            0,
            -2147483648});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(113, 20);
            this.numericUpDown1.TabIndex = 9;
            // 
            // btnNumericCancel
            // 
            this.btnNumericCancel.Location = new System.Drawing.Point(132, 66);
            this.btnNumericCancel.Name = "btnNumericCancel";
            this.btnNumericCancel.Size = new System.Drawing.Size(75, 23);
            this.btnNumericCancel.TabIndex = 8;
            this.btnNumericCancel.Text = "Cancel";
            this.btnNumericCancel.UseVisualStyleBackColor = true;
            this.btnNumericCancel.Click += new System.EventHandler(this.btnNumericCancel_Click);
            // 
            // btnNumericOk
            // 
            this.btnNumericOk.Location = new System.Drawing.Point(35, 66);
            this.btnNumericOk.Name = "btnNumericOk";
            this.btnNumericOk.Size = new System.Drawing.Size(75, 23);
            this.btnNumericOk.TabIndex = 7;
            this.btnNumericOk.Text = "Ok";
            this.btnNumericOk.UseVisualStyleBackColor = true;
            this.btnNumericOk.Click += new System.EventHandler(this.btnNumericOk_Click);
            // 
            // lblStatement
            // 
            this.lblStatement.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatement.Location = new System.Drawing.Point(368, 110);
            this.lblStatement.Name = "lblStatement";
            this.lblStatement.Size = new System.Drawing.Size(545, 23);
            this.lblStatement.TabIndex = 19;
            this.lblStatement.Visible = false;
            // 
            // gbText
            // 
            this.gbText.Controls.Add(this.lblTextValueHeading);
            this.gbText.Controls.Add(this.txtData);
            this.gbText.Controls.Add(this.btnTextValueCancel);
            this.gbText.Controls.Add(this.btnTextValueOk);
            this.gbText.Location = new System.Drawing.Point(496, 589);
            this.gbText.Name = "gbText";
            this.gbText.Size = new System.Drawing.Size(483, 100);
            this.gbText.TabIndex = 20;
            this.gbText.TabStop = false;
            this.gbText.Text = "Enter a Text Value";
            this.gbText.Visible = false;
            // 
            // lblTextValueHeading
            // 
            this.lblTextValueHeading.AutoSize = true;
            this.lblTextValueHeading.Location = new System.Drawing.Point(7, 20);
            this.lblTextValueHeading.Name = "lblTextValueHeading";
            this.lblTextValueHeading.Size = new System.Drawing.Size(0, 13);
            this.lblTextValueHeading.TabIndex = 8;
            // 
            // txtData
            // 
            this.txtData.Location = new System.Drawing.Point(6, 42);
            this.txtData.Name = "txtData";
            this.txtData.Size = new System.Drawing.Size(471, 20);
            this.txtData.TabIndex = 7;
            this.txtData.TextChanged += new System.EventHandler(this.txtData_TextChanged);
            // 
            // btnTextValueCancel
            // 
            this.btnTextValueCancel.Location = new System.Drawing.Point(248, 71);
            this.btnTextValueCancel.Name = "btnTextValueCancel";
            this.btnTextValueCancel.Size = new System.Drawing.Size(75, 23);
            this.btnTextValueCancel.TabIndex = 6;
            this.btnTextValueCancel.Text = "Cancel";
            this.btnTextValueCancel.UseVisualStyleBackColor = true;
            this.btnTextValueCancel.Click += new System.EventHandler(this.btnTextValueCancel_Click);
            // 
            // btnTextValueOk
            // 
            this.btnTextValueOk.Location = new System.Drawing.Point(151, 71);
            this.btnTextValueOk.Name = "btnTextValueOk";
            this.btnTextValueOk.Size = new System.Drawing.Size(75, 23);
            this.btnTextValueOk.TabIndex = 5;
            this.btnTextValueOk.Text = "Ok";
            this.btnTextValueOk.UseVisualStyleBackColor = true;
            this.btnTextValueOk.Click += new System.EventHandler(this.btnTextValueOk_Click);
            // 
            // rtAction
            // 
            this.rtAction.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtAction.Location = new System.Drawing.Point(368, 50);
            this.rtAction.Name = "rtAction";
            this.rtAction.Size = new System.Drawing.Size(573, 56);
            this.rtAction.TabIndex = 11;
            this.rtAction.Text = "";
            this.rtAction.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.rtAction_LinkClicked);
            // 
            // frmActionSelect
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(1000, 711);
            this.Controls.Add(this.gbText);
            this.Controls.Add(this.lblStatement);
            this.Controls.Add(this.gbNumericValue);
            this.Controls.Add(this.gbCommands);
            this.Controls.Add(this.gbOption);
            this.Controls.Add(this.gbObjectProperty);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.lblHeading2);
            this.Controls.Add(this.rtAction);
            this.Controls.Add(this.lvActions);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmActionSelect";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Build an Action";
            this.gbObjectProperty.ResumeLayout(false);
            this.gbObjectProperty.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownValue)).EndInit();
            this.gbOption.ResumeLayout(false);
            this.gbCommands.ResumeLayout(false);
            this.gbCommands.PerformLayout();
            this.gbNumericValue.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.gbText.ResumeLayout(false);
            this.gbText.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label lblHeading2;
        private ZonesAuthor.usercontrols.RichTextBoxLinks.RichTextBoxEx rtAction;
        private System.Windows.Forms.ListView lvActions;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox gbObjectProperty;
        private ZonesAuthor.usercontrols.uPropertyPicker uPropertyPicker1;
        private System.Windows.Forms.TextBox txtValue;
        private System.Windows.Forms.RadioButton rbValue;
        private System.Windows.Forms.Label lblVariable;
        private System.Windows.Forms.Button btnGetVariable;
        private System.Windows.Forms.Button btnObjectPropCancel;
        private System.Windows.Forms.Button btnObjectPropOk;
        private System.Windows.Forms.RadioButton rbVariable;
        private System.Windows.Forms.RadioButton rbObjectProperty;
        private System.Windows.Forms.GroupBox gbOption;
        private System.Windows.Forms.Button btnOptionCancel;
        private System.Windows.Forms.Button btnOptionOk;
        private System.Windows.Forms.ComboBox cboOptions;
        private System.Windows.Forms.GroupBox gbCommands;
        private System.Windows.Forms.Button btnCommandCancel;
        private System.Windows.Forms.Button btnCommandOk;
        private System.Windows.Forms.ComboBox cboCommands;
        private System.Windows.Forms.Label label2;
        private ZonesAuthor.usercontrols.uObjectIdPicker uCommandObjectPicker;
        private System.Windows.Forms.GroupBox gbNumericValue;
        private System.Windows.Forms.Button btnNumericCancel;
        private System.Windows.Forms.Button btnNumericOk;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.Label lblStatement;
        private System.Windows.Forms.GroupBox gbText;
        private System.Windows.Forms.Label lblTextValueHeading;
        private System.Windows.Forms.TextBox txtData;
        private System.Windows.Forms.Button btnTextValueCancel;
        private System.Windows.Forms.Button btnTextValueOk;
        private System.Windows.Forms.NumericUpDown numericUpDownValue;
        private System.Windows.Forms.ComboBox cboTrueFalseValue;
        private System.Windows.Forms.ComboBox cboPropEnum;
    }
}
