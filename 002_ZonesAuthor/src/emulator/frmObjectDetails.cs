/*
 * Shows the details of one engine object in a dialog. The constructor asks the engine for the
 * object's details and description. It wraps the description into a label whose height comes from
 * its line count. When the object has media of an image type, it loads that image into the picture
 * box in the scrollable top panel. Engine errors are reported in a message box, and the form keeps
 * whatever was already filled in.
 */
using System;
using System.Windows.Forms;
using Jalletra.Wherigo.ZonesEngine;
using System.IO;
using System.Drawing;
using Player;

namespace ZonesAuthor.emulator
{
    public class frmObjectDetails : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Button button1;
        private Panel panel1;
        private PictureBox pbContent;
        private Panel panel2;
        private Label lblContent;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmObjectDetails));
            this.button1 = new Button();
            this.panel1 = new Panel();
            this.pbContent = new PictureBox();
            this.panel2 = new Panel();
            this.lblContent = new Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbContent)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.DialogResult = DialogResult.OK;
            this.button1.Location = new Point(163, 466);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Ok";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.pbContent);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(412, 198);
            this.panel1.TabIndex = 1;
            // 
            // pbContent
            // 
            this.pbContent.Location = new Point(3, 3);
            this.pbContent.Name = "pbContent";
            this.pbContent.Size = new Size(406, 184);
            this.pbContent.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pbContent.TabIndex = 0;
            this.pbContent.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.lblContent);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 198);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(412, 250);
            this.panel2.TabIndex = 2;
            // 
            // lblContent
            // 
            this.lblContent.Location = new Point(7, 5);
            this.lblContent.Name = "lblContent";
            this.lblContent.Size = new Size(396, 13);
            this.lblContent.TabIndex = 0;
            // 
            // frmObjectDetails
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(412, 501);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.button1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "frmObjectDetails";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Object Details";
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbContent)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public frmObjectDetails(short objectId)
        {
            InitializeComponent();
            try
            {
                ZonesEngineDll.ZObjectDetails objDetails = ZonesEngineDll.GetZObjectDetails(objectId);
                string desc = ZonesEngineDll.GetZObjectDescription(objectId);
                lblContent.Text = WigUtils.WrapText(desc, 35, "\r\n");

                // The height is an estimate: each CRLF and each "\n\n" pair counts as one line,
                // four spare lines are added, and the total is multiplied by the font height
                // truncated to whole pixels. For example, two CRLFs and a 13.8 px font give
                // (2+4)*13 = 78.
                float fontHeight = lblContent.Font.GetHeight();
                int numLines = 0;
                int index = lblContent.Text.IndexOf("\r\n");
                while (index > -1)
                {
                    numLines++;
                    index = lblContent.Text.IndexOf("\r\n", index + 2);
                }
                index = lblContent.Text.IndexOf("\n\n");
                while (index > -1)
                {
                    numLines++;
                    index = lblContent.Text.IndexOf("\n\n", index + 2);
                }

                numLines += 4;
                lblContent.Height = numLines * (int)fontHeight;

                // A media index of -1 marks an object with no media, and the picture box then
                // stays empty.
                if (objDetails.MediaObjectIdx != -1)
                {
                    ZonesEngineDll.MediaType type = ZonesEngineDll.MediaType.Unknown;
                    byte[] img = ZonesEngineDll.GetZMediaData(objDetails.MediaObjectIdx, 0, out type);

                    // Only these four image types are decoded, so any other media type leaves the
                    // picture box without an image.
                    switch (type)
                    {
                        case ZonesEngineDll.MediaType.BMP:
                        case ZonesEngineDll.MediaType.GIF:
                        case ZonesEngineDll.MediaType.JPG:
                        case ZonesEngineDll.MediaType.PNG:
                            {
                                Bitmap bitmap = (Bitmap)Bitmap.FromStream(new MemoryStream(img));
                                // The picture box takes the image's full size so the
                                // auto-scrolling panel can scroll an image larger than its 412x198
                                // area.
                                pbContent.Width = bitmap.Width;
                                pbContent.Height = bitmap.Height;
                                pbContent.Image = bitmap;
                                break;
                            }
                    }

                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Error calling the engine.\r\n" + ex.Message);
            }
        }
    }
}
