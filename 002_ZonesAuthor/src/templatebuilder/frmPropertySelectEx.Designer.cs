using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZonesAuthor.templatebuilder
{
    public partial class frmPropertySelectEx
    {
        private IContainer components;
        private Button button1;
        private Button button2;
        private ListView lvProperties;
        private Label label2;
        private ColumnHeader propertyName;
        private ColumnHeader type;
        private Label lblHeading;
        private PropertyGrid propertyGrid;
        private Label lblStep3;
        private Label label1;
        private ComboBox cboOp;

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
            this.button1 = new Button();
            this.button2 = new Button();
            this.lvProperties = new ListView();
            this.propertyName = new ColumnHeader();
            this.type = new ColumnHeader();
            this.label2 = new Label();
            this.lblHeading = new Label();
            this.propertyGrid = new PropertyGrid();
            this.lblStep3 = new Label();
            this.label1 = new Label();
            this.cboOp = new ComboBox();
            base.SuspendLayout();

            this.button1.Location = new Point(109, 492);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 3;
            this.button1.Text = "Ok";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);

            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new Point(191, 492);
            this.button2.Name = "button2";
            this.button2.Size = new Size(75, 23);
            this.button2.TabIndex = 4;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;

            this.lvProperties.Columns.AddRange(new ColumnHeader[] { this.propertyName, this.type });
            this.lvProperties.FullRowSelect = true;
            this.lvProperties.HideSelection = false;
            this.lvProperties.Location = new Point(28, 67);
            this.lvProperties.Name = "lvProperties";
            this.lvProperties.Size = new Size(346, 185);
            this.lvProperties.TabIndex = 0;
            this.lvProperties.UseCompatibleStateImageBehavior = false;
            this.lvProperties.View = View.Details;
            this.lvProperties.SelectedIndexChanged += new System.EventHandler(this.lvProperties_SelectedIndexChanged);

            this.propertyName.Text = "Name";
            this.propertyName.Width = 224;

            this.type.Text = "Type";
            this.type.Width = 117;

            this.label2.AutoSize = true;
            this.label2.Location = new Point(25, 47);
            this.label2.Name = "label2";
            this.label2.Size = new Size(100, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "1. Select a Property";

            this.lblHeading.Location = new Point(25, 9);
            this.lblHeading.Name = "lblHeading";
            this.lblHeading.Size = new Size(349, 23);
            this.lblHeading.TabIndex = 6;

            this.propertyGrid.Location = new Point(28, 339);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = PropertySort.NoSort;
            this.propertyGrid.Size = new Size(346, 130);
            this.propertyGrid.TabIndex = 2;
            this.propertyGrid.ToolbarVisible = false;

            this.lblStep3.AutoSize = true;
            this.lblStep3.Location = new Point(28, 318);
            this.lblStep3.Name = "lblStep3";
            this.lblStep3.Size = new Size(132, 13);
            this.lblStep3.TabIndex = 8;
            this.lblStep3.Text = "3. Set the Property's Value";

            this.label1.AutoSize = true;
            this.label1.Location = new Point(28, 265);
            this.label1.Name = "label1";
            this.label1.Size = new Size(108, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "2. Select an Operator";

            this.cboOp.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboOp.FormattingEnabled = true;
            this.cboOp.Location = new Point(31, 284);
            this.cboOp.Name = "cboOp";
            this.cboOp.Size = new Size(252, 21);
            this.cboOp.TabIndex = 1;
            this.cboOp.SelectedIndexChanged += new System.EventHandler(this.cboOp_SelectedIndexChanged);

            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(403, 524);
            base.Controls.Add(this.cboOp);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.lblStep3);
            base.Controls.Add(this.propertyGrid);
            base.Controls.Add(this.lblHeading);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.lvProperties);
            base.Controls.Add(this.button2);
            base.Controls.Add(this.button1);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Name = "frmPropertySelectEx";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Select A Property";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
