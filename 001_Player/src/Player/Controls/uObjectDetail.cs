/*
 * Shows one object. BindObject sets the heading, then stacks picture, finder arrow and decoded
 * description top to bottom in a scrolling panel, the arrow only for located types. SetNavArrow
 * feeds the arrow bearing, distance and heading and redraws it, and being public it can refresh
 * the arrow without rebinding. GetCommands decides what btnCommand does; its click raises
 * OnSubActionEvent or OnActionButtonEvent according to whether Tag holds a CommandDetail. PauseGps
 * and units pass straight through to the Go To button and the arrow.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Jalletra.Wherigo.ZonesEngine;

namespace Player.Controls
{
    /// <summary>
    /// One object: its name, picture, description, a finder arrow with the distance to it, and its
    /// commands. A single enabled command has its own button (OnSubActionEvent, Tag its
    /// uObjectActions.CommandDetail); several sit behind "Actions" (OnActionButtonEvent, Tag null).
    /// While PauseGps is set, "Go To" (OnGoToEvent) moves the player onto the object.
    /// </summary>
    public class uObjectDetail : uBase
    {
        public event EventHandler OnActionButtonEvent;
        public event EventHandler OnSubActionEvent;
        public event EventHandler OnGoToEvent;

        /// <summary>
        /// Stays -1 until BindObject sets it; GetCommands asks the engine for this object's
        /// commands, so BindObject must run first.
        /// </summary>
        public short objIdx = -1;
        public ZonesEngineDll.BZCObjectType objType;
        /// <summary>
        /// Set by the host when the detail was opened straight from the main screen.
        /// </summary>
        public bool bSingleObject;

        private System.Windows.Forms.Label lblHeading;
        private System.Windows.Forms.Panel pnlContent;
        private System.Windows.Forms.PictureBox pbContent;
        private uFinderArrow uFinderArrow1;
        private System.Windows.Forms.Label lblContent;
        private uButton btnCommand;
        private uButton btnGoTo;

        private bool m_pauseGps;
        public bool PauseGps
        {
            get { return m_pauseGps; }
            // The setter also shows or hides the Go To button.
            set { m_pauseGps = value; btnGoTo.Visible = value; }
        }

        private WigUtils.emUnits m_units;
        public WigUtils.emUnits units
        {
            get { return m_units; }
            // Forwarded to the arrow, which draws the distance in these units.
            set { m_units = value; uFinderArrow1.units = value; }
        }

        public uObjectDetail()
        {
            InitializeComponent();
            btnCommand.Click += new EventHandler(btnCommand_Click);
            btnGoTo.Click += new EventHandler(btnGoTo_Click);
        }

        public void BindObject(short objIdx, short mediaIdx, string desc, string name, double heading)
        {
            this.objIdx = objIdx;
            // The type decides below whether the finder arrow shows and where the description
            // starts.
            this.objType = ZonesEngineDll.GetZonesObjectType(objIdx);
            lblHeading.Text = name;

            ShowPicture(pbContent, WigUtils.GetMedia(mediaIdx), lblContent.Width);

            // Only zones, items and characters have a place to point at.
            bool located = (objType == ZonesEngineDll.BZCObjectType.Zone || objType == ZonesEngineDll.BZCObjectType.ZItem || objType == ZonesEngineDll.BZCObjectType.ZCharacter);
            uFinderArrow1.Visible = located;
            uFinderArrow1.Top = pbContent.Bottom + 6;
            ZonesEngineDll.ZObjectDetails details = ZonesEngineDll.GetZObjectDetails(objIdx);
            // The arrow gets the engine's bearing and distance even when it is hidden.
            SetNavArrow(details.CurrentBearingInDegrees, details.CurrentDistanceInMeters, heading);

            lblContent.Text = WigUtils.GMLDecode(desc);
            lblContent.Height = WigUtils.GetTextHeight(lblContent, lblContent.Text, this.CreateGraphics());
            // With no picture, pbContent ends at 6, the 64-pixel arrow spans 12 to 76 and the text
            // starts at 82; an unlocated object's text starts at 12.
            lblContent.Top = (located ? uFinderArrow1.Bottom : pbContent.Bottom) + 6;
            pnlContent.AutoScrollPosition = new Point(0, 0);
        }

        public void SetNavArrow(double bearingDeg, double distMeters, double heading)
        {
            uFinderArrow1.Bearing = bearingDeg;
            uFinderArrow1.DistanceInMeters = distMeters;
            uFinderArrow1.Heading = heading;
            uFinderArrow1.Draw();
        }

        /// <summary>
        /// Reads the object's enabled commands: none hides the command button, one names it, more
        /// make it "Actions".
        /// </summary>
        public void GetCommands()
        {
            short[] cmds = ZonesEngineDll.GetEnabledCommands(objIdx);
            // No commands hide the button (the else branch below still sets it to "Actions"), one
            // names it, two or more make it "Actions".
            btnCommand.Visible = cmds.Length > 0;
            if (cmds.Length == 1)
            {
                uObjectActions.CommandDetail cd = new uObjectActions.CommandDetail();
                cd.idx = cmds[0];
                // targetIdx stays -1; a command with a target is left for the host to resolve.
                cd.IsCommandWith = ZonesEngineDll.GetCommandDetails(objIdx, cmds[0]).IsCommandWith;
                btnCommand.Text = ZonesEngineDll.GetCommandMenuText(objIdx, cmds[0]);
                // A non-null Tag is what btnCommand_Click reads as the single-command case.
                btnCommand.Tag = cd;
            }
            else
            {
                btnCommand.Text = "Actions";
                btnCommand.Tag = null;
            }
        }

        public void SetMenus()
        {
            SetBackMenus();
        }

        public void uObjectDetail_GotFocus(object sender, EventArgs e)
        {
            SetMenus();
        }

        private void btnCommand_Click(object sender, EventArgs e)
        {
            // Tag null means several commands, so the host opens the actions list; otherwise the
            // host runs the one command in Tag.
            EventHandler handler = (btnCommand.Tag == null ? OnActionButtonEvent : OnSubActionEvent);
            if (handler != null)
                handler(sender, e);
        }

        private void btnGoTo_Click(object sender, EventArgs e)
        {
            if (OnGoToEvent != null)
                OnGoToEvent(sender, e);
        }

        /// <summary>
        /// The heading is added last and takes the top; btnGoTo, added after btnCommand, takes the
        /// very bottom with btnCommand above it, and the panel fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlContent = new System.Windows.Forms.Panel();
            this.pbContent = new System.Windows.Forms.PictureBox();
            this.uFinderArrow1 = new uFinderArrow(new System.Drawing.Rectangle(0, 0, 64, 64));
            this.lblContent = new System.Windows.Forms.Label();
            this.btnCommand = new uButton();
            this.btnGoTo = new uButton();
            this.pnlContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlContent
            // 
            this.pnlContent.AutoScroll = true;
            this.pnlContent.Controls.Add(this.lblContent);
            this.pnlContent.Controls.Add(this.uFinderArrow1);
            this.pnlContent.Controls.Add(this.pbContent);
            this.pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // pbContent
            // 
            this.pbContent.Location = new System.Drawing.Point(3, 6);
            this.pbContent.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // uFinderArrow1
            // 
            this.uFinderArrow1.DrawDist = true;
            this.uFinderArrow1.Location = new System.Drawing.Point(88, 12);
            this.uFinderArrow1.Size = new System.Drawing.Size(64, 64);
            // 
            // lblContent
            // 
            this.lblContent.Location = new System.Drawing.Point(3, 82);
            this.lblContent.Size = new System.Drawing.Size(221, 21);
            // 
            // btnCommand
            // 
            this.btnCommand.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnCommand.TabIndex = 1;
            this.btnCommand.Visible = false;
            // 
            // btnGoTo
            // 
            this.btnGoTo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnGoTo.TabIndex = 2;
            this.btnGoTo.Text = "Go To";
            this.btnGoTo.Visible = false;
            // 
            // uObjectDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlContent);
            this.Controls.Add(this.btnCommand);
            this.Controls.Add(this.btnGoTo);
            this.lblHeading = this.AddHeading("");
            this.Name = "uObjectDetail";
            this.Size = new System.Drawing.Size(240, 320);
            this.GotFocus += new System.EventHandler(this.uObjectDetail_GotFocus);
            this.pnlContent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
