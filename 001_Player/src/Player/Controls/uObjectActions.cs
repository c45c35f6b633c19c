/*
 * Lists an object's commands as buttons in a scrolling panel. BindActions fills the panel from the
 * engine's enabled commands and stores each command's CommandDetail in its button's Tag. Clicking
 * a command that needs a target refills the same panel with target objects through ShowSubActions,
 * which sets IsShowingTargetObjects, so the next click raises OnButtonEvent instead. Clear empties
 * the panel and heading and resets that flag; both binding methods call it first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Jalletra.Wherigo.ZonesEngine;

namespace Player.Controls
{
    /// <summary>
    /// The enabled commands of an object, one button each. A command that needs a target ("command
    /// with") lists its target objects next; choosing a plain command or a target raises OnButtonEvent.
    /// </summary>
    public class uObjectActions : uBase
    {
        /// <summary>
        /// A command of an object, text its menu text; targetIdx is -1 when the command has no target.
        /// </summary>
        public class CommandDetail
        {
            public string text;
            public short idx;
            /// <summary>
            /// Left at -1 for a plain command; ShowSubActions sets it to one target per button.
            /// </summary>
            public short targetIdx = -1;
            /// <summary>
            /// True means a click lists targets before OnButtonEvent is raised.
            /// </summary>
            public bool IsCommandWith;
        }

        public delegate void ButtonEventHandler(CommandDetail cmdDetail);
        public event ButtonEventHandler OnButtonEvent;

        private System.Windows.Forms.Label lblHeading;
        private System.Windows.Forms.Panel pnlButtons;

        /// <summary>
        /// Stays -1 until BindActions sets it; ShowSubActions asks the engine for targets of this
        /// object, so BindActions must run first.
        /// </summary>
        private short m_objectIdx = -1;
        public short ObjectIdx
        {
            get { return m_objectIdx; }
            set { m_objectIdx = value; }
        }

        /// <summary>
        /// Tells button_Click whether a click chooses a target (raise the event) or a command
        /// (maybe list targets first).
        /// </summary>
        private bool m_isShowingTargetObjects;
        public bool IsShowingTargetObjects
        {
            get { return m_isShowingTargetObjects; }
        }

        public uObjectActions()
        {
            InitializeComponent();
        }

        public void BindActions(short objIdx)
        {
            // Clear also resets the target flag, so clicks on the new list count as command
            // choices.
            Clear();
            ObjectIdx = objIdx;
            lblHeading.Text = ZonesEngineDll.GetZObjectName(objIdx);
            short[] cmds = ZonesEngineDll.GetEnabledCommands(objIdx);
            // Buttons docked Top stack above the earlier ones, so they are added last to first.
            for (int i = cmds.Length - 1; i >= 0; i--)
            {
                // For commands {5, 7, 9} the buttons are added as 9, 7, 5; 5, added last, sits on
                // top, so the list reads in engine order.
                CommandDetail cd = new CommandDetail();
                cd.idx = cmds[i];
                cd.IsCommandWith = ZonesEngineDll.GetCommandDetails(objIdx, cmds[i]).IsCommandWith;
                cd.text = ZonesEngineDll.GetCommandMenuText(objIdx, cmds[i]);
                AddButton(cd.text, cd);
            }
        }

        /// <summary>
        /// Lists the objects the command can be used with, or the cartridge's text for none.
        /// </summary>
        public void ShowSubActions(CommandDetail cmdDetail)
        {
            Clear();
            // Set after Clear, which would reset it.
            m_isShowingTargetObjects = true;
            lblHeading.Text = ZonesEngineDll.GetCommandMenuText(ObjectIdx, cmdDetail.idx);
            short[] targets = ZonesEngineDll.GetCommandTargetObjects(ObjectIdx, cmdDetail.idx);
            // With no targets the label fills the panel and the loop below adds nothing.
            if (targets.Length == 0)
            {
                Label empty = new Label();
                empty.Text = ZonesEngineDll.GetEmptyCommandTargetObjectsListText(ObjectIdx, cmdDetail.idx);
                empty.Dock = DockStyle.Fill;
                pnlButtons.Controls.Add(empty);
            }
            for (int i = targets.Length - 1; i >= 0; i--)
            {
                CommandDetail cd = new CommandDetail();
                cd.idx = cmdDetail.idx;
                cd.targetIdx = targets[i];
                // Each target button carries the parent command's idx and text and differs only in
                // targetIdx.
                cd.text = cmdDetail.text;
                cd.IsCommandWith = true;
                AddButton(ZonesEngineDll.GetZObjectName(targets[i]), cd);
            }
        }

        public void Clear()
        {
            pnlButtons.Controls.Clear();
            lblHeading.Text = "";
            m_isShowingTargetObjects = false;
        }

        private void AddButton(string text, CommandDetail cd)
        {
            uButton b = new uButton();
            b.Text = text;
            b.Tag = cd;
            b.Dock = DockStyle.Top;
            b.Click += new EventHandler(button_Click);
            pnlButtons.Controls.Add(b);
        }

        private void button_Click(object sender, EventArgs e)
        {
            CommandDetail cd = (CommandDetail)((uButton)sender).Tag;
            // A command with a target opens its target list; a plain command, or any target chosen
            // from that list, raises OnButtonEvent.
            if (cd.IsCommandWith && !IsShowingTargetObjects)
                ShowSubActions(cd);
            else if (OnButtonEvent != null)
                OnButtonEvent(cd);
        }

        private void uObjectActions_GotFocus(object sender, EventArgs e)
        {
            SetBackMenus();
        }

        /// <summary>
        /// pnlButtons is added before the heading, so the heading takes the top edge and the panel
        /// fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pnlButtons
            // 
            this.pnlButtons.AutoScroll = true;
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // uObjectActions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlButtons);
            this.lblHeading = this.AddHeading("");
            this.Name = "uObjectActions";
            this.Size = new System.Drawing.Size(240, 320);
            this.GotFocus += new System.EventHandler(this.uObjectActions_GotFocus);
            this.ResumeLayout(false);
        }
    }
}
