#pragma warning disable 1591

namespace Player.Controls
{
    partial class uWigGame
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uWigGame));
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblMyLocation = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblStatusBar = new System.Windows.Forms.Label();
            this.pnlCategories = new System.Windows.Forms.Panel();
            this.pnlCat4 = new System.Windows.Forms.Panel();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.lblLocationItems = new System.Windows.Forms.Label();
            this.lblCat4 = new System.Windows.Forms.Label();
            this.pnlCat3 = new System.Windows.Forms.Panel();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.lblInventoryItems = new System.Windows.Forms.Label();
            this.lblCat3 = new System.Windows.Forms.Label();
            this.pnlCat2 = new System.Windows.Forms.Panel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.lblTaskItems = new System.Windows.Forms.Label();
            this.lblCat2 = new System.Windows.Forms.Label();
            this.pnlCat1 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblYouSeeItems = new System.Windows.Forms.Label();
            this.lblCat1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnlCategories.SuspendLayout();
            this.pnlCat4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.pnlCat3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.pnlCat2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.pnlCat1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            //
            // panel1
            //
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(18)))), ((int)(((byte)(70)))), ((int)(((byte)(120)))));
            this.panel1.Controls.Add(this.lblMyLocation);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 24);
            this.panel1.TabIndex = 2;
            //
            // lblMyLocation
            //
            this.lblMyLocation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMyLocation.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblMyLocation.ForeColor = System.Drawing.Color.White;
            this.lblMyLocation.Location = new System.Drawing.Point(0, 0);
            this.lblMyLocation.Name = "lblMyLocation";
            this.lblMyLocation.Size = new System.Drawing.Size(240, 24);
            this.lblMyLocation.TabIndex = 0;
            this.lblMyLocation.Text = "My Location: Wandering...";
            //
            // panel2
            //
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(18)))), ((int)(((byte)(70)))), ((int)(((byte)(120)))));
            this.panel2.Controls.Add(this.lblStatusBar);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 295);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(240, 25);
            this.panel2.TabIndex = 1;
            //
            // lblStatusBar
            //
            this.lblStatusBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStatusBar.ForeColor = System.Drawing.Color.White;
            this.lblStatusBar.Location = new System.Drawing.Point(0, 0);
            this.lblStatusBar.Name = "lblStatusBar";
            this.lblStatusBar.Size = new System.Drawing.Size(240, 25);
            this.lblStatusBar.TabIndex = 0;
            //
            // pnlCategories
            //
            this.pnlCategories.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(18)))), ((int)(((byte)(70)))), ((int)(((byte)(120)))));
            this.pnlCategories.Controls.Add(this.pnlCat4);
            this.pnlCategories.Controls.Add(this.pnlCat3);
            this.pnlCategories.Controls.Add(this.pnlCat2);
            this.pnlCategories.Controls.Add(this.pnlCat1);
            this.pnlCategories.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCategories.Location = new System.Drawing.Point(0, 24);
            this.pnlCategories.Name = "pnlCategories";
            this.pnlCategories.Size = new System.Drawing.Size(240, 271);
            this.pnlCategories.TabIndex = 0;
            //
            // pnlCat4
            //
            this.pnlCat4.Controls.Add(this.pictureBox4);
            this.pnlCat4.Controls.Add(this.lblLocationItems);
            this.pnlCat4.Controls.Add(this.lblCat4);
            this.pnlCat4.Location = new System.Drawing.Point(0, 0);
            this.pnlCat4.Name = "pnlCat4";
            this.pnlCat4.Size = new System.Drawing.Size(238, 55);
            this.pnlCat4.TabIndex = 0;
            this.pnlCat4.Tag = "locations";
            this.pnlCat4.Click += new System.EventHandler(this.Cat_Click);
            //
            // pictureBox4
            //
            this.pictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox4.Image")));
            this.pictureBox4.Location = new System.Drawing.Point(18, 3);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(32, 32);
            this.pictureBox4.TabIndex = 0;
            this.pictureBox4.TabStop = false;
            this.pictureBox4.Tag = "locations";
            this.pictureBox4.Click += new System.EventHandler(this.Cat_Click);
            //
            // lblLocationItems
            //
            this.lblLocationItems.Location = new System.Drawing.Point(77, 2);
            this.lblLocationItems.Name = "lblLocationItems";
            this.lblLocationItems.Size = new System.Drawing.Size(156, 51);
            this.lblLocationItems.TabIndex = 1;
            this.lblLocationItems.Tag = "locations";
            this.lblLocationItems.Click += new System.EventHandler(this.Cat_Click);
            //
            // lblCat4
            //
            this.lblCat4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lblCat4.Location = new System.Drawing.Point(0, 38);
            this.lblCat4.Name = "lblCat4";
            this.lblCat4.Size = new System.Drawing.Size(79, 14);
            this.lblCat4.TabIndex = 2;
            this.lblCat4.Tag = "Locations (0)";
            this.lblCat4.Text = "Locations (0)";
            this.lblCat4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // pnlCat3
            //
            this.pnlCat3.Controls.Add(this.pictureBox3);
            this.pnlCat3.Controls.Add(this.lblInventoryItems);
            this.pnlCat3.Controls.Add(this.lblCat3);
            this.pnlCat3.Location = new System.Drawing.Point(0, 112);
            this.pnlCat3.Name = "pnlCat3";
            this.pnlCat3.Size = new System.Drawing.Size(238, 55);
            this.pnlCat3.TabIndex = 1;
            this.pnlCat3.Tag = "inventory";
            this.pnlCat3.Click += new System.EventHandler(this.Cat_Click);
            //
            // pictureBox3
            //
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new System.Drawing.Point(18, 3);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(32, 32);
            this.pictureBox3.TabIndex = 0;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Tag = "inventory";
            this.pictureBox3.Click += new System.EventHandler(this.Cat_Click);
            //
            // lblInventoryItems
            //
            this.lblInventoryItems.Location = new System.Drawing.Point(77, 3);
            this.lblInventoryItems.Name = "lblInventoryItems";
            this.lblInventoryItems.Size = new System.Drawing.Size(156, 51);
            this.lblInventoryItems.TabIndex = 1;
            this.lblInventoryItems.Tag = "inventory";
            this.lblInventoryItems.Click += new System.EventHandler(this.Cat_Click);
            //
            // lblCat3
            //
            this.lblCat3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lblCat3.Location = new System.Drawing.Point(0, 38);
            this.lblCat3.Name = "lblCat3";
            this.lblCat3.Size = new System.Drawing.Size(79, 14);
            this.lblCat3.TabIndex = 2;
            this.lblCat3.Tag = "Inventory (0)";
            this.lblCat3.Text = "Inventory (0)";
            this.lblCat3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // pnlCat2
            //
            this.pnlCat2.Controls.Add(this.pictureBox2);
            this.pnlCat2.Controls.Add(this.lblTaskItems);
            this.pnlCat2.Controls.Add(this.lblCat2);
            this.pnlCat2.Location = new System.Drawing.Point(0, 169);
            this.pnlCat2.Name = "pnlCat2";
            this.pnlCat2.Size = new System.Drawing.Size(238, 55);
            this.pnlCat2.TabIndex = 2;
            this.pnlCat2.Tag = "tasks";
            this.pnlCat2.Click += new System.EventHandler(this.Cat_Click);
            //
            // pictureBox2
            //
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(18, 3);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(32, 32);
            this.pictureBox2.TabIndex = 0;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Tag = "tasks";
            this.pictureBox2.Click += new System.EventHandler(this.Cat_Click);
            //
            // lblTaskItems
            //
            this.lblTaskItems.Location = new System.Drawing.Point(77, 0);
            this.lblTaskItems.Name = "lblTaskItems";
            this.lblTaskItems.Size = new System.Drawing.Size(156, 51);
            this.lblTaskItems.TabIndex = 1;
            this.lblTaskItems.Tag = "tasks";
            this.lblTaskItems.Click += new System.EventHandler(this.Cat_Click);
            //
            // lblCat2
            //
            this.lblCat2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lblCat2.Location = new System.Drawing.Point(0, 38);
            this.lblCat2.Name = "lblCat2";
            this.lblCat2.Size = new System.Drawing.Size(79, 14);
            this.lblCat2.TabIndex = 2;
            this.lblCat2.Tag = "Tasks (0)";
            this.lblCat2.Text = "Tasks (0)";
            this.lblCat2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // pnlCat1
            //
            this.pnlCat1.Controls.Add(this.pictureBox1);
            this.pnlCat1.Controls.Add(this.lblYouSeeItems);
            this.pnlCat1.Controls.Add(this.lblCat1);
            this.pnlCat1.Location = new System.Drawing.Point(0, 56);
            this.pnlCat1.Name = "pnlCat1";
            this.pnlCat1.Size = new System.Drawing.Size(238, 55);
            this.pnlCat1.TabIndex = 3;
            this.pnlCat1.Tag = "yousee";
            this.pnlCat1.Click += new System.EventHandler(this.Cat_Click);
            //
            // pictureBox1
            //
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(18, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Tag = "yousee";
            this.pictureBox1.Click += new System.EventHandler(this.Cat_Click);
            //
            // lblYouSeeItems
            //
            this.lblYouSeeItems.Location = new System.Drawing.Point(77, 0);
            this.lblYouSeeItems.Name = "lblYouSeeItems";
            this.lblYouSeeItems.Size = new System.Drawing.Size(156, 51);
            this.lblYouSeeItems.TabIndex = 1;
            this.lblYouSeeItems.Tag = "yousee";
            this.lblYouSeeItems.Click += new System.EventHandler(this.Cat_Click);
            //
            // lblCat1
            //
            this.lblCat1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lblCat1.Location = new System.Drawing.Point(0, 38);
            this.lblCat1.Name = "lblCat1";
            this.lblCat1.Size = new System.Drawing.Size(79, 14);
            this.lblCat1.TabIndex = 2;
            this.lblCat1.Tag = "You See (0)";
            this.lblCat1.Text = "You See (0)";
            this.lblCat1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // uWigGame
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlCategories);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "uWigGame";
            this.Size = new System.Drawing.Size(240, 320);
            this.GotFocus += new System.EventHandler(this.uWigGame_GotFocus);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.pnlCategories.ResumeLayout(false);
            this.pnlCat4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.pnlCat3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.pnlCat2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.pnlCat1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblMyLocation;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblStatusBar;
        private System.Windows.Forms.Panel pnlCategories;
        private System.Windows.Forms.Panel pnlCat4;
        private System.Windows.Forms.Label lblLocationItems;
        private System.Windows.Forms.Label lblCat4;
        private System.Windows.Forms.Panel pnlCat3;
        private System.Windows.Forms.Label lblInventoryItems;
        private System.Windows.Forms.Label lblCat3;
        private System.Windows.Forms.Panel pnlCat2;
        private System.Windows.Forms.Label lblTaskItems;
        private System.Windows.Forms.Label lblCat2;
        private System.Windows.Forms.Panel pnlCat1;
        private System.Windows.Forms.Label lblYouSeeItems;
        private System.Windows.Forms.Label lblCat1;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}

#pragma warning restore 1591
