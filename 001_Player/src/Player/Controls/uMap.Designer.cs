namespace Player.Controls
{
    partial class uMap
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uMap));
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnCompass = new System.Windows.Forms.PictureBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.lblRange = new System.Windows.Forms.Label();
            this.pbZoomIn = new System.Windows.Forms.PictureBox();
            this.pbZoomOut = new System.Windows.Forms.PictureBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pbMap = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnCompass)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbZoomIn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbZoomOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMap)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.btnCompass);
            this.panel1.Controls.Add(this.checkBox1);
            this.panel1.Controls.Add(this.lblRange);
            this.panel1.Controls.Add(this.pbZoomIn);
            this.panel1.Controls.Add(this.pbZoomOut);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 295);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 25);
            this.panel1.TabIndex = 3;
            // 
            // btnCompass
            // 
            this.btnCompass.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.btnCompass.Image = ((System.Drawing.Image)(resources.GetObject("btnCompass.Image")));
            this.btnCompass.Location = new System.Drawing.Point(154, 1);
            this.btnCompass.Name = "btnCompass";
            this.btnCompass.Size = new System.Drawing.Size(20, 20);
            this.btnCompass.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.btnCompass.TabIndex = 4;
            this.btnCompass.TabStop = false;
            this.btnCompass.Tag = "1";
            this.btnCompass.Visible = false;
            this.btnCompass.Click += new System.EventHandler(this.btnCompass_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox1.Location = new System.Drawing.Point(182, 3);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(59, 17);
            this.checkBox1.TabIndex = 3;
            this.checkBox1.Text = "Names";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // lblRange
            // 
            this.lblRange.Location = new System.Drawing.Point(54, 3);
            this.lblRange.Name = "lblRange";
            this.lblRange.Size = new System.Drawing.Size(93, 17);
            this.lblRange.TabIndex = 2;
            this.lblRange.Visible = false;
            // 
            // pbZoomIn
            // 
            this.pbZoomIn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("pbZoomIn.Image")));
            this.pbZoomIn.Location = new System.Drawing.Point(28, 2);
            this.pbZoomIn.Name = "pbZoomIn";
            this.pbZoomIn.Size = new System.Drawing.Size(20, 20);
            this.pbZoomIn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbZoomIn.TabIndex = 1;
            this.pbZoomIn.TabStop = false;
            this.pbZoomIn.Tag = "-1";
            this.pbZoomIn.Click += new System.EventHandler(this.pbZoom_Click);
            // 
            // pbZoomOut
            // 
            this.pbZoomOut.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("pbZoomOut.Image")));
            this.pbZoomOut.Location = new System.Drawing.Point(4, 2);
            this.pbZoomOut.Name = "pbZoomOut";
            this.pbZoomOut.Size = new System.Drawing.Size(20, 20);
            this.pbZoomOut.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbZoomOut.TabIndex = 0;
            this.pbZoomOut.TabStop = false;
            this.pbZoomOut.Tag = "1";
            this.pbZoomOut.Click += new System.EventHandler(this.pbZoom_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(18)))), ((int)(((byte)(70)))), ((int)(((byte)(120)))));
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(240, 25);
            this.panel2.TabIndex = 4;
            // 
            // pbMap
            // 
            this.pbMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbMap.Location = new System.Drawing.Point(0, 25);
            this.pbMap.Name = "pbMap";
            this.pbMap.Size = new System.Drawing.Size(240, 270);
            this.pbMap.TabIndex = 5;
            this.pbMap.TabStop = false;
            this.pbMap.Resize += new System.EventHandler(this.uMap_Resize);
            // 
            // uMap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pbMap);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "uMap";
            this.Size = new System.Drawing.Size(240, 320);
            this.GotFocus += new System.EventHandler(this.uMap_GotFocus);
            this.Resize += new System.EventHandler(this.uMap_Resize);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnCompass)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbZoomIn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbZoomOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMap)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.PictureBox pbMap;
        private System.Windows.Forms.PictureBox pbZoomIn;
        private System.Windows.Forms.PictureBox pbZoomOut;
        private System.Windows.Forms.Label lblRange;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.PictureBox btnCompass;
    }
}
