using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZonesAuthor.usercontrols;

namespace ZonesAuthor.templatebuilder
{
    public partial class frmLuaScriptEditor
    {
        private IContainer components;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private Panel panel4;
        private Button btnCallbackScript;
        private ComboBox cboCallbacks;
        private Button btnCancel;
        private Button btnOk;
        private Label lblData;
        private PictureBox pictureBox1;
        private Splitter splitter1;
        private SyntaxRichTextBox syntaxRichTextBox;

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
            this.panel1 = new Panel();
            this.panel4 = new Panel();
            this.btnCallbackScript = new Button();
            this.pictureBox1 = new PictureBox();
            this.panel3 = new Panel();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.lblData = new Label();
            this.splitter1 = new Splitter();
            this.panel2 = new Panel();
            this.cboCallbacks = new ComboBox();
            this.syntaxRichTextBox = new SyntaxRichTextBox();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            ((ISupportInitialize) this.pictureBox1).BeginInit();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            base.SuspendLayout();

            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.lblData);
            this.panel1.Dock = DockStyle.Left;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(284, 0x250);
            this.panel1.TabIndex = 0;

            this.panel4.Controls.Add(this.cboCallbacks);
            this.panel4.Controls.Add(this.btnCallbackScript);
            this.panel4.Controls.Add(this.pictureBox1);
            this.panel4.Dock = DockStyle.Top;
            this.panel4.Location = new Point(0, 260);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(284, 0xd7);
            this.panel4.TabIndex = 4;

            this.btnCallbackScript.Location = new Point(0x4c, 0x7d);
            this.btnCallbackScript.Name = "btnCallbackScript";
            this.btnCallbackScript.Size = new Size(0x7c, 0x17);
            this.btnCallbackScript.TabIndex = 1;
            this.btnCallbackScript.Text = "Edit Callback Script...";
            this.btnCallbackScript.UseVisualStyleBackColor = true;
            this.btnCallbackScript.Visible = false;
            this.btnCallbackScript.Click += new System.EventHandler(this.btnCallbackScript_Click);

            this.pictureBox1.BorderStyle = BorderStyle.FixedSingle;
            this.pictureBox1.Location = new Point(0x6b, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(80, 80);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;

            this.panel3.Controls.Add(this.btnOk);
            this.panel3.Controls.Add(this.btnCancel);
            this.panel3.Dock = DockStyle.Bottom;
            this.panel3.Location = new Point(0, 0x218);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(284, 0x38);
            this.panel3.TabIndex = 3;

            this.btnOk.Location = new Point(0x1f, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(0x4b, 0x17);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);

            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(0x70, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x4b, 0x17);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;

            this.lblData.BorderStyle = BorderStyle.Fixed3D;
            this.lblData.Dock = DockStyle.Top;
            this.lblData.FlatStyle = FlatStyle.Flat;
            this.lblData.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblData.Location = new Point(0, 0);
            this.lblData.Name = "lblData";
            this.lblData.Size = new Size(0x11c, 260);
            this.lblData.TabIndex = 0;

            this.splitter1.Location = new Point(0x11c, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new Size(3, 0x250);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;

            this.panel2.Controls.Add(this.syntaxRichTextBox);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(0x11f, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(0x209, 0x250);
            this.panel2.TabIndex = 2;

            this.cboCallbacks.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboCallbacks.FormattingEnabled = true;
            this.cboCallbacks.Location = new Point(12, 0x99);
            this.cboCallbacks.Name = "cboCallbacks";
            this.cboCallbacks.Size = new Size(0x10a, 0x15);
            this.cboCallbacks.TabIndex = 2;
            this.cboCallbacks.Visible = false;
            this.cboCallbacks.SelectedIndexChanged += new System.EventHandler(this.cboCallbacks_SelectedIndexChanged);

            this.syntaxRichTextBox.AcceptsTab = true;
            this.syntaxRichTextBox.Dock = DockStyle.Fill;
            this.syntaxRichTextBox.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.syntaxRichTextBox.HideSelection = false;
            this.syntaxRichTextBox.Location = new Point(0, 0);
            this.syntaxRichTextBox.Name = "syntaxRichTextBox";
            this.syntaxRichTextBox.Size = new Size(0x209, 0x250);
            this.syntaxRichTextBox.TabIndex = 0;
            this.syntaxRichTextBox.Text = "";
            this.syntaxRichTextBox.WordWrap = false;

            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x328, 0x250);
            base.Controls.Add(this.panel2);
            base.Controls.Add(this.splitter1);
            base.Controls.Add(this.panel1);
            base.MinimizeBox = false;
            base.Name = "frmLuaScriptEditor";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Edit a Script";
            base.Activated += new System.EventHandler(this.frmLuaScriptEditor_Activated);
            this.panel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((ISupportInitialize) this.pictureBox1).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
