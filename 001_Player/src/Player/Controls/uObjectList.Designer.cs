namespace Player.Controls
{
    partial class uObjectList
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uObjectList));
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblHeading = new System.Windows.Forms.Label();
            this.pbUp = new System.Windows.Forms.PictureBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pbDown = new System.Windows.Forms.PictureBox();
            this.lblStatusBar = new System.Windows.Forms.Label();
            this.pnlObjectList = new System.Windows.Forms.Panel();
            this.pnlLine5 = new System.Windows.Forms.Panel();
            this.uObjectListLine5 = new Player.Controls.uObjectListLine();
            this.pnlLine4 = new System.Windows.Forms.Panel();
            this.uObjectListLine4 = new Player.Controls.uObjectListLine();
            this.pnlLine3 = new System.Windows.Forms.Panel();
            this.uObjectListLine3 = new Player.Controls.uObjectListLine();
            this.pnlLine2 = new System.Windows.Forms.Panel();
            this.uObjectListLine2 = new Player.Controls.uObjectListLine();
            this.pnlLine1 = new System.Windows.Forms.Panel();
            this.uObjectListLine1 = new Player.Controls.uObjectListLine();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnlObjectList.SuspendLayout();
            this.pnlLine5.SuspendLayout();
            this.pnlLine4.SuspendLayout();
            this.pnlLine3.SuspendLayout();
            this.pnlLine2.SuspendLayout();
            this.pnlLine1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(18, 70, 120);
            this.panel1.Controls.Add(this.lblHeading);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 25);
            // 
            // lblHeading
            // 
            this.lblHeading.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHeading.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblHeading.ForeColor = System.Drawing.Color.White;
            this.lblHeading.Location = new System.Drawing.Point(0, 0);
            this.lblHeading.Name = "lblHeading";
            this.lblHeading.Size = new System.Drawing.Size(240, 25);
            this.lblHeading.Text = "Object Category";
            // 
            // pbUp
            // 
            this.pbUp.Image = ((System.Drawing.Image)(resources.GetObject("pbUp.Image")));
            this.pbUp.Location = new System.Drawing.Point(176, 0);
            this.pbUp.Name = "pbUp";
            this.pbUp.Size = new System.Drawing.Size(32, 25);
            this.pbUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbUp.Tag = "up";
            this.pbUp.Visible = false;
            this.pbUp.Click += new System.EventHandler(this.pbUpDown_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(18, 70, 120);
            this.panel2.Controls.Add(this.pbUp);
            this.panel2.Controls.Add(this.pbDown);
            this.panel2.Controls.Add(this.lblStatusBar);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 295);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(240, 25);
            // 
            // pbDown
            // 
            this.pbDown.Dock = System.Windows.Forms.DockStyle.Right;
            this.pbDown.Image = ((System.Drawing.Image)(resources.GetObject("pbDown.Image")));
            this.pbDown.Location = new System.Drawing.Point(208, 0);
            this.pbDown.Name = "pbDown";
            this.pbDown.Size = new System.Drawing.Size(32, 25);
            this.pbDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbDown.Tag = "down";
            this.pbDown.Visible = false;
            this.pbDown.Click += new System.EventHandler(this.pbUpDown_Click);
            // 
            // lblStatusBar
            // 
            this.lblStatusBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStatusBar.ForeColor = System.Drawing.Color.White;
            this.lblStatusBar.Location = new System.Drawing.Point(0, 0);
            this.lblStatusBar.Name = "lblStatusBar";
            this.lblStatusBar.Size = new System.Drawing.Size(240, 25);
            // 
            // pnlObjectList
            // 
            this.pnlObjectList.BackColor = System.Drawing.Color.FromArgb(18, 70, 120);
            this.pnlObjectList.Controls.Add(this.pnlLine5);
            this.pnlObjectList.Controls.Add(this.pnlLine4);
            this.pnlObjectList.Controls.Add(this.pnlLine3);
            this.pnlObjectList.Controls.Add(this.pnlLine2);
            this.pnlObjectList.Controls.Add(this.pnlLine1);
            this.pnlObjectList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlObjectList.Location = new System.Drawing.Point(0, 25);
            this.pnlObjectList.Name = "pnlObjectList";
            this.pnlObjectList.Size = new System.Drawing.Size(240, 270);
            // 
            // pnlLine5
            // 
            this.pnlLine5.Controls.Add(this.uObjectListLine5);
            this.pnlLine5.Location = new System.Drawing.Point(0, 180);
            this.pnlLine5.Name = "pnlLine5";
            this.pnlLine5.Size = new System.Drawing.Size(240, 44);
            // 
            // uObjectListLine5
            // 
            this.uObjectListLine5.BackColor = System.Drawing.Color.White;
            this.uObjectListLine5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uObjectListLine5.Location = new System.Drawing.Point(0, 0);
            this.uObjectListLine5.Name = "uObjectListLine5";
            this.uObjectListLine5.Size = new System.Drawing.Size(240, 44);
            this.uObjectListLine5.TabIndex = 0;
            this.uObjectListLine5.Tag = "4";
            this.uObjectListLine5.Click += new System.EventHandler(this.Line_Click);
            this.uObjectListLine5.KeyUp += new System.Windows.Forms.KeyEventHandler(this.uObjectListLine1_KeyUp);
            // 
            // pnlLine4
            // 
            this.pnlLine4.Controls.Add(this.uObjectListLine4);
            this.pnlLine4.Location = new System.Drawing.Point(0, 135);
            this.pnlLine4.Name = "pnlLine4";
            this.pnlLine4.Size = new System.Drawing.Size(240, 44);
            // 
            // uObjectListLine4
            // 
            this.uObjectListLine4.BackColor = System.Drawing.Color.White;
            this.uObjectListLine4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uObjectListLine4.Location = new System.Drawing.Point(0, 0);
            this.uObjectListLine4.Name = "uObjectListLine4";
            this.uObjectListLine4.Size = new System.Drawing.Size(240, 44);
            this.uObjectListLine4.TabIndex = 0;
            this.uObjectListLine4.Tag = "3";
            this.uObjectListLine4.Click += new System.EventHandler(this.Line_Click);
            this.uObjectListLine4.KeyUp += new System.Windows.Forms.KeyEventHandler(this.uObjectListLine1_KeyUp);
            // 
            // pnlLine3
            // 
            this.pnlLine3.Controls.Add(this.uObjectListLine3);
            this.pnlLine3.Location = new System.Drawing.Point(0, 90);
            this.pnlLine3.Name = "pnlLine3";
            this.pnlLine3.Size = new System.Drawing.Size(240, 44);
            // 
            // uObjectListLine3
            // 
            this.uObjectListLine3.BackColor = System.Drawing.Color.White;
            this.uObjectListLine3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uObjectListLine3.Location = new System.Drawing.Point(0, 0);
            this.uObjectListLine3.Name = "uObjectListLine3";
            this.uObjectListLine3.Size = new System.Drawing.Size(240, 44);
            this.uObjectListLine3.TabIndex = 0;
            this.uObjectListLine3.Tag = "2";
            this.uObjectListLine3.Click += new System.EventHandler(this.Line_Click);
            this.uObjectListLine3.KeyUp += new System.Windows.Forms.KeyEventHandler(this.uObjectListLine1_KeyUp);
            // 
            // pnlLine2
            // 
            this.pnlLine2.Controls.Add(this.uObjectListLine2);
            this.pnlLine2.Location = new System.Drawing.Point(0, 45);
            this.pnlLine2.Name = "pnlLine2";
            this.pnlLine2.Size = new System.Drawing.Size(240, 44);
            // 
            // uObjectListLine2
            // 
            this.uObjectListLine2.BackColor = System.Drawing.Color.White;
            this.uObjectListLine2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uObjectListLine2.Location = new System.Drawing.Point(0, 0);
            this.uObjectListLine2.Name = "uObjectListLine2";
            this.uObjectListLine2.Size = new System.Drawing.Size(240, 44);
            this.uObjectListLine2.TabIndex = 0;
            this.uObjectListLine2.Tag = "1";
            this.uObjectListLine2.Click += new System.EventHandler(this.Line_Click);
            this.uObjectListLine2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.uObjectListLine1_KeyUp);
            // 
            // pnlLine1
            // 
            this.pnlLine1.Controls.Add(this.uObjectListLine1);
            this.pnlLine1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlLine1.Location = new System.Drawing.Point(0, 0);
            this.pnlLine1.Name = "pnlLine1";
            this.pnlLine1.Size = new System.Drawing.Size(240, 44);
            // 
            // uObjectListLine1
            // 
            this.uObjectListLine1.BackColor = System.Drawing.Color.White;
            this.uObjectListLine1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uObjectListLine1.Location = new System.Drawing.Point(0, 0);
            this.uObjectListLine1.Name = "uObjectListLine1";
            this.uObjectListLine1.Size = new System.Drawing.Size(240, 44);
            this.uObjectListLine1.TabIndex = 0;
            this.uObjectListLine1.Tag = "0";
            this.uObjectListLine1.Click += new System.EventHandler(this.Line_Click);
            this.uObjectListLine1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.uObjectListLine1_KeyUp);
            // 
            // uObjectList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlObjectList);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "uObjectList";
            this.Size = new System.Drawing.Size(240, 320);
            this.GotFocus += new System.EventHandler(this.uObjectList_GotFocus);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.pnlObjectList.ResumeLayout(false);
            this.pnlLine5.ResumeLayout(false);
            this.pnlLine4.ResumeLayout(false);
            this.pnlLine3.ResumeLayout(false);
            this.pnlLine2.ResumeLayout(false);
            this.pnlLine1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        protected System.Windows.Forms.Label lblHeading;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblStatusBar;
        private System.Windows.Forms.Panel pnlObjectList;
        private System.Windows.Forms.Panel pnlLine1;
        private System.Windows.Forms.Panel pnlLine5;
        private System.Windows.Forms.Panel pnlLine4;
        private System.Windows.Forms.Panel pnlLine3;
        private System.Windows.Forms.Panel pnlLine2;
        private System.Windows.Forms.PictureBox pbUp;
        private System.Windows.Forms.PictureBox pbDown;
        private uObjectListLine uObjectListLine3;
        private uObjectListLine uObjectListLine2;
        private uObjectListLine uObjectListLine1;
        private uObjectListLine uObjectListLine5;
        private uObjectListLine uObjectListLine4;
    }
}
