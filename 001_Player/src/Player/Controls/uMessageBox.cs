/*
 * Shows one cartridge message. BindContent decodes the text, sizes the label to it, puts the
 * picture above the label and picks which buttons show. Both button clicks go to one handler that
 * raises OnButtonEvent with the button's name. Docked parts are added as panel, button1, button2,
 * heading, so button2 takes the very bottom edge with button1 above it, and the panel fills what
 * is left.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Player.Controls
{
    /// <summary>
    /// A message from the cartridge: text, an optional picture and up to two buttons. The answer is
    /// reported as "button1", "button2" or, from the host's back key, "cancel".
    /// </summary>
    public class uMessageBox : uBase
    {
        /// <summary>
        /// The string is "button1" or "button2" from this control's handler.
        /// </summary>
        public delegate void ButtonEventHandler(string button);
        public event ButtonEventHandler OnButtonEvent;

        private System.Windows.Forms.Panel pnlContent;
        private System.Windows.Forms.PictureBox pbContent;
        private System.Windows.Forms.Label lblContent;
        private uButton button1;
        private uButton button2;

        public uMessageBox()
        {
            InitializeComponent();
            // Both buttons share one handler, which tells them apart by sender.
            button1.Click += new EventHandler(button_Click);
            button2.Click += new EventHandler(button_Click);
        }

        /// <summary>
        /// A null or empty button text hides that button; with neither given, button1 shows "OK".
        /// </summary>
        public void BindContent(string msg, short mediaIdx, string button1Text, string button2Text)
        {
            lblContent.Text = WigUtils.GMLDecode(msg == null ? "" : msg);
            // The label's height follows its text so that the auto-scrolling panel can scroll a
            // long message.
            lblContent.Height = WigUtils.GetTextHeight(lblContent, lblContent.Text, this.CreateGraphics());

            ShowPicture(pbContent, WigUtils.GetMedia(mediaIdx), lblContent.Width);
            // With no picture, pbContent is 0 high at y 6, so the label goes to 12; a
            // 100-pixel-high picture puts it at 112.
            lblContent.Top = pbContent.Bottom + 6;

            bool hasButton1 = !string.IsNullOrEmpty(button1Text);
            bool hasButton2 = !string.IsNullOrEmpty(button2Text);
            // ("Yes", "No") shows both buttons, (null, "No") shows only button2, and (null, null)
            // shows button1 as "OK".
            button1.Text = hasButton1 ? button1Text : "OK";
            button1.Visible = hasButton1 || !hasButton2;
            button2.Text = button2Text;
            button2.Visible = hasButton2;
            // Scrolls back to the top so a new message does not open at the previous message's
            // offset.
            pnlContent.AutoScrollPosition = new Point(0, 0);
        }

        public void ClearContents()
        {
            // Only the text and picture are dropped; the next BindContent sets sizes, positions
            // and buttons again.
            lblContent.Text = "";
            pbContent.Image = null;
        }

        /// <summary>
        /// The soft-key menus are frmMain's; hosted on any other form there are none to set.
        /// </summary>
        public void uMessageBox_GotFocus(object sender, EventArgs e)
        {
            frmMain f = this.FindForm() as frmMain;
            if (f == null)
                return;
            // Unlike the Back soft keys of other screens, Close and Exit are disabled and Home is
            // hidden while a message is up.
            f.menuClose.Enabled = false;
            f.menuExit.Enabled = false;
            f.menuRightSoftKey.Enabled = true;
            f.BtnBackVisible(true);
            f.menuRightSoftKey.Text = "Back";
            f.pbHome.Visible = false;
        }

        private void button_Click(object sender, EventArgs e)
        {
            if (OnButtonEvent != null)
                OnButtonEvent(sender == button1 ? "button1" : "button2");
        }

        private void InitializeComponent()
        {
            this.pnlContent = new System.Windows.Forms.Panel();
            this.pbContent = new System.Windows.Forms.PictureBox();
            this.lblContent = new System.Windows.Forms.Label();
            this.button1 = new uButton();
            this.button2 = new uButton();
            this.pnlContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlContent
            // 
            this.pnlContent.AutoScroll = true;
            this.pnlContent.Controls.Add(this.lblContent);
            this.pnlContent.Controls.Add(this.pbContent);
            this.pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // pbContent
            // 
            this.pbContent.Location = new System.Drawing.Point(3, 6);
            this.pbContent.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // lblContent
            // 
            this.lblContent.Location = new System.Drawing.Point(3, 12);
            this.lblContent.Size = new System.Drawing.Size(221, 21);
            // 
            // button1, button2
            // 
            this.button1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.button1.TabIndex = 1;
            this.button2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.button2.TabIndex = 2;
            // 
            // uMessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlContent);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.AddHeading("Message");
            this.Name = "uMessageBox";
            this.Size = new System.Drawing.Size(240, 320);
            this.GotFocus += new System.EventHandler(this.uMessageBox_GotFocus);
            this.pnlContent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
