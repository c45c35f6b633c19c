/*
 * Lists the events whose conditions contain a MessageBox action, and shows as a tree which
 * callback events those message boxes lead to. The constructor scans the WigEvent-type events once
 * into messageBoxDataList. LoadList sorts that list and groups it by owning object, and selecting
 * an entry walks that entry's condition script to build the tree. GetCallbackEvents recurses
 * through callback keys and uses callbackPath to stop cycles. A double-click on a node, or the
 * view button, opens the node's event in frmEventView.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZonesFramework;

namespace ZonesAuthor.template20
{
    public class frmMessageBoxCallbacksMap : Form
    {
        /// <summary>
        /// One entry per event: the condition and script-line position of the first MessageBox
        /// found in that event, and whether that MessageBox carries callback data.
        /// </summary>
        internal class MessageBoxData
        {
            internal wigEvent wigEvent = null;
            internal wigConditions wigConditions = null;
            internal int scriptline = 0;
            internal bool hasCallback = false;

            /// <summary>
            /// Matches by reference equality on the event, so only the same instance counts; a
            /// linear scan of the list.
            /// </summary>
            internal static bool EventExists(MessageBoxData mbd, List<MessageBoxData> msgBoxes)
            {
                foreach (MessageBoxData mb in msgBoxes)
                {
                    if (mbd.wigEvent == mb.wigEvent)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        internal class MessageBoxDataCompare : IComparer<MessageBoxData>
        {
            /// <summary>
            /// Orders by owning object name with null names first: both null gives 0 and x null
            /// gives -1; when only y is null, string.CompareTo(null) is positive, so x sorts after
            /// it.
            /// </summary>
            int IComparer<MessageBoxData>.Compare(MessageBoxData x, MessageBoxData y)
            {
                if (x.wigEvent.ObjectName == null)
                {
                    return y.wigEvent.ObjectName == null ? 0 : -1;
                }
                return x.wigEvent.ObjectName.CompareTo(y.wigEvent.ObjectName);
            }
        }

        private IContainer components = null;
        private Button button1;
        private ListView lvMessageBoxes;
        private Label label1;
        private ColumnHeader columnHeader1;
        private TreeView tvCallbacks;
        private Label lblCallbackHeading;
        private Button btnEdit;
        private Label label2;
        private Label label3;

        private List<MessageBoxData> messageBoxDataList;
        private List<wigEvent> callbackPath = new List<wigEvent>();

        public frmMessageBoxCallbacksMap()
        {
            InitializeComponent();

            messageBoxDataList = new List<MessageBoxData>();

            // Only the first MessageBox of each event is kept; later ones in the same event, or in
            // its other conditions, add no entry.
            foreach (wigEvent e in CartridgeData.Instance.WigCartEvents.GetEventsByType(wigCartEvents.EventTypes.WigEvent))
            {
                foreach (wigConditions cond in e.WigConditions)
                {
                    int scriptlines = 0;
                    foreach (object line in cond.ScriptLines)
                    {
                        if (line is wigAction && ((wigAction)line).Name == "MessageBox")
                        {
                            MessageBoxData mbd = new MessageBoxData();
                            // The counter advances on every script line, not only actions, so this
                            // is the index within ScriptLines.
                            mbd.scriptline = scriptlines;
                            mbd.wigConditions = cond;
                            mbd.wigEvent = e;

                            foreach (wigParm wp in ((wigAction)line).Parms)
                            {
                                // A MessageBox counts as having a callback when any parameter's
                                // OptionalData contains the text "callbackeventkey=".
                                if (wp.OptionalData != null && wp.OptionalData.Contains("callbackeventkey="))
                                {
                                    mbd.hasCallback = true;
                                    break;
                                }
                            }

                            if (!MessageBoxData.EventExists(mbd, messageBoxDataList))
                            {
                                messageBoxDataList.Add(mbd);
                            }
                        }
                        scriptlines++;
                    }
                }
            }

            LoadList();

            if (lvMessageBoxes.Items.Count > 0)
            {
                // The column is sized to its content only when there are rows.
                lvMessageBoxes.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            }
        }

        private void LoadList()
        {
            lvMessageBoxes.BeginUpdate();
            lvMessageBoxes.Items.Clear();

            // Sorting first puts equal object names next to each other, so one group per run is
            // enough.
            messageBoxDataList.Sort(new MessageBoxDataCompare());

            int groupIndex = 0;
            string groupName = "";
            string lastGroupName = "";

            foreach (MessageBoxData mbd in messageBoxDataList)
            {
                // A new group starts whenever the owning name changes; e.g. names null, null,
                // "Zone1", "Zone1" give the groups "No Object" and "Zone1".
                if (lastGroupName != mbd.wigEvent.ObjectName)
                {
                    groupName = mbd.wigEvent.ObjectName;
                    if (groupName == null)
                    {
                        groupName = "No Object";
                    }
                    lastGroupName = mbd.wigEvent.ObjectName;
                    groupIndex = lvMessageBoxes.Groups.Add(new ListViewGroup(groupName, groupName));
                }

                ListViewItem li = new ListViewItem();
                li.Font = new Font("Sans Serif", 10, FontStyle.Regular);
                li.ForeColor = Color.Black;
                // Entries with callback data are shown in blue, others in black.
                if (mbd.hasCallback)
                {
                    li.Font = new Font("Sans Serif", 10, FontStyle.Regular);
                    li.ForeColor = Color.Blue;
                }
                li.Tag = mbd;
                li.Text = mbd.wigEvent.Name;
                lvMessageBoxes.Items.Add(li);
                lvMessageBoxes.Items[lvMessageBoxes.Items.Count - 1].Group = lvMessageBoxes.Groups[groupIndex];
            }
            lvMessageBoxes.EndUpdate();
        }

        private void lvMessageBoxes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the selection empties the tree.
            if (lvMessageBoxes.SelectedIndices.Count == 0)
            {
                tvCallbacks.Nodes.Clear();
                return;
            }
            MessageBoxData mbd = (MessageBoxData)lvMessageBoxes.Items[lvMessageBoxes.SelectedIndices[0]].Tag;
            lblCallbackHeading.Text = "Event: " + mbd.wigEvent.ObjectName + ":" + mbd.wigEvent.Name;

            tvCallbacks.BeginUpdate();
            // The cycle guard starts empty for each fresh tree.
            callbackPath.Clear();
            int scriptlines = 0;
            // Every MessageBox in this condition gets a root node, not only the one recorded, and
            // each node is tagged with the owning event so double-click can open it.
            foreach (object line in mbd.wigConditions.ScriptLines)
            {
                if (line is wigAction && ((wigAction)line).Name == "MessageBox")
                {
                    tvCallbacks.Nodes.Add(((wigAction)line).GetTemplateWithData());
                    tvCallbacks.Nodes[tvCallbacks.Nodes.Count - 1].Tag = mbd.wigEvent;
                    foreach (wigParm wp in ((wigAction)line).Parms)
                    {
                        // Only a MessageBox with callback data turns blue and is expanded into a
                        // callback subtree.
                        if (wp.OptionalData != null && wp.OptionalData.Contains("callbackeventkey="))
                        {
                            tvCallbacks.Nodes[tvCallbacks.Nodes.Count - 1].ForeColor = Color.Blue;
                            tvCallbacks.Nodes[tvCallbacks.Nodes.Count - 1].Tag = mbd.wigEvent;
                            GetCallbackEvents(tvCallbacks.Nodes[tvCallbacks.Nodes.Count - 1], (wigAction)line);
                            break;
                        }
                    }
                }
                scriptlines++;
            }
            tvCallbacks.ExpandAll();
            tvCallbacks.EndUpdate();
        }

        /// <summary>
        /// Reads the optional data of the action's first parameter, looks up the events registered
        /// for its callbackeventkey, and adds one child node per event, tagged with that event. If
        /// the data has entries but no callbackeventkey, -1 stops here; if it is null or empty, the
        /// key stays 0 and the events for key 0 are looked up.
        /// </summary>
        private void GetCallbackEvents(TreeNode treeNode, wigAction wigAction)
        {
            int callbackEventKey = 0;
            Dictionary<string, string> optionalData = wigParm.GetOptionalParm(wigAction.Parms[0]);
            if (optionalData != null && optionalData.Count > 0)
            {
                if (optionalData.ContainsKey("callbackeventkey"))
                {
                    callbackEventKey = Convert.ToInt32(optionalData["callbackeventkey"]);
                }
                else
                {
                    callbackEventKey = -1;
                }
            }

            if (callbackEventKey != -1)
            {
                List<wigEvent> events = CartridgeData.Instance.WigCartEvents.GetEventsForCallbackKey(callbackEventKey);

                foreach (wigEvent e in events)
                {
                    treeNode.Nodes.Add(e.Name + ":" + e.Callbackkey.ToString());
                    treeNode.Nodes[treeNode.Nodes.Count - 1].Tag = e;
                    // An event already on the current recursion path gets a node but no children,
                    // which stops cycles; e.g. A calling back to B, which calls back to A, shows
                    // the inner A as a leaf.
                    if (callbackPath.Contains(e))
                    {
                        continue;
                    }
                    // Each MessageBox in the callback event's conditions is followed in turn.
                    callbackPath.Add(e);
                    foreach (wigConditions cond in e.WigConditions)
                    {
                        foreach (object line in cond.ScriptLines)
                        {
                            if (line is wigAction && ((wigAction)line).Name == "MessageBox")
                            {
                                GetCallbackEvents(treeNode.Nodes[treeNode.Nodes.Count - 1], (wigAction)line);
                            }
                        }
                    }
                    // Removing the event after recursion keeps the check limited to the current
                    // path, so the same event can still appear under separate branches.
                    callbackPath.Remove(e);
                }
            }
        }

        private void tvCallbacks_DoubleClick(object sender, EventArgs e)
        {
            if (tvCallbacks.SelectedNode == null)
            {
                return;
            }
            // Nodes built here carry a wigEvent tag; the null check covers a node without one.
            wigEvent weventTag = (wigEvent)tvCallbacks.SelectedNode.Tag;
            if (weventTag == null)
            {
                return;
            }
            // The event's object name is resolved to a ZObject in the current cartridge before the
            // viewer opens with a new wigTEvent.
            ZObject findZobj = CartridgeData.GetZObjectByLuaName(weventTag.ObjectName, CartridgeData.Instance.Cartridge);

            frmEventView frmEvview = new frmEventView(findZobj, new wigTEvent(), weventTag);
            frmEvview.ShowDialog(this);
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // The button reuses the double-click handler, which ignores its arguments.
            tvCallbacks_DoubleClick(null, null);
        }

        private void tvCallbacks_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The view button is enabled only while a node is selected.
            if (tvCallbacks.SelectedNode == null)
            {
                btnEdit.Enabled = false;
                return;
            }
            btnEdit.Enabled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a header-less event list on the left, the callback tree on the right, Ok
        /// returning OK, and the view button disabled until a node is selected.
        /// </summary>
        private void InitializeComponent()
        {
            this.button1 = new Button();
            this.lvMessageBoxes = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.label1 = new Label();
            this.tvCallbacks = new TreeView();
            this.lblCallbackHeading = new Label();
            this.btnEdit = new Button();
            this.label2 = new Label();
            this.label3 = new Label();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.DialogResult = DialogResult.OK;
            this.button1.Location = new Point(370, 666);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Ok";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // lvMessageBoxes
            // 
            this.lvMessageBoxes.Columns.AddRange(new ColumnHeader[] {
                this.columnHeader1});
            this.lvMessageBoxes.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lvMessageBoxes.HeaderStyle = ColumnHeaderStyle.None;
            this.lvMessageBoxes.HideSelection = false;
            this.lvMessageBoxes.Location = new Point(12, 27);
            this.lvMessageBoxes.Name = "lvMessageBoxes";
            this.lvMessageBoxes.Size = new Size(330, 595);
            this.lvMessageBoxes.TabIndex = 1;
            this.lvMessageBoxes.UseCompatibleStateImageBehavior = false;
            this.lvMessageBoxes.View = View.Details;
            this.lvMessageBoxes.SelectedIndexChanged += new EventHandler(this.lvMessageBoxes_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(202, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Object Events Containing MessageBoxes";
            // 
            // tvCallbacks
            // 
            this.tvCallbacks.HideSelection = false;
            this.tvCallbacks.Location = new Point(348, 27);
            this.tvCallbacks.Name = "tvCallbacks";
            this.tvCallbacks.Size = new Size(519, 595);
            this.tvCallbacks.TabIndex = 3;
            this.tvCallbacks.DoubleClick += new EventHandler(this.tvCallbacks_DoubleClick);
            this.tvCallbacks.AfterSelect += new TreeViewEventHandler(this.tvCallbacks_AfterSelect);
            // 
            // lblCallbackHeading
            // 
            this.lblCallbackHeading.AutoSize = true;
            this.lblCallbackHeading.Location = new Point(348, 8);
            this.lblCallbackHeading.Name = "lblCallbackHeading";
            this.lblCallbackHeading.Size = new Size(0, 13);
            this.lblCallbackHeading.TabIndex = 4;
            // 
            // btnEdit
            // 
            this.btnEdit.Enabled = false;
            this.btnEdit.Location = new Point(484, 628);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new Size(241, 23);
            this.btnEdit.TabIndex = 5;
            this.btnEdit.Text = "View Event Containing Message Box";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
            // 
            // label2
            // 
            this.label2.Location = new Point(351, 9);
            this.label2.Name = "label2";
            this.label2.Size = new Size(242, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Button Scripts within MessageBox";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = Color.Blue;
            this.label3.Location = new Point(229, 9);
            this.label3.Name = "label3";
            this.label3.Size = new Size(112, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "*contains button script";
            // 
            // frmMessageBoxCallbacksMap
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(879, 696);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.lblCallbackHeading);
            this.Controls.Add(this.tvCallbacks);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lvMessageBoxes);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMessageBoxCallbacksMap";
            this.Text = "MessageBoxes with Button Script";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
