/*
 * Finds every place in the loaded cartridge that refers to a chosen object, and lets the user open
 * or remove those references. The picker only records a choice. Go copies that choice into
 * searchedObject, asks CartridgeData.WhereUsed for a list of WhereUsedInfo records, and Bind
 * renders the list with each row's Tag holding its record. Edit, double-click and Delete all read
 * the record back from the selected row's Tag, so the rows and arrWhereUsed must stay in step.
 * After a delete, or an edit closed with OK, the search runs again so the rows match the
 * cartridge.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ZonesAuthor.usercontrols;
using ZonesAuthor.ZObjects;
using ZonesFramework;

namespace ZonesAuthor.admin
{
    public class frmXRef : Form
    {
        /// <summary>
        /// Latest choice from the picker; it can differ from searchedObject until Go is pressed.
        /// </summary>
        private ZObject selectedObject = null;
        /// <summary>
        /// Results of the last search in display order; created empty in the constructor so a
        /// header click before any search returns early instead of failing.
        /// </summary>
        private ArrayList arrWhereUsed = null;
        /// <summary>
        /// The object the current rows were found for; delete prompts and DeleteReferenceObject use
        /// it, and it stays null until the first Go with a selection.
        /// </summary>
        private ZObject searchedObject = null;

        private IContainer components = null;
        private uObjectIdPicker uObjectIdPicker1;
        private ListView listView1;
        private Button button1;
        private Button btnGo;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private Button btnEdit;
        private Button btnDelete;
        private Label label1;

        public frmXRef()
        {
            InitializeComponent();

            // The picker is offered the object types from Cartridge.GetZObjects, and its selection
            // event only stores the choice.
            uObjectIdPicker1.SetObjectTypes(Cartridge.GetZObjects());
            uObjectIdPicker1.ObjectSelected += new EventHandler(uObjectIdPicker1_ObjectSelected);

            arrWhereUsed = new ArrayList();
        }

        /// <summary>
        /// The picked object is held here and is only searched when Go is pressed. Delete uses the
        /// object of the last search.
        /// </summary>
        void uObjectIdPicker1_ObjectSelected(object sender, EventArgs e)
        {
            selectedObject = uObjectIdPicker1.SelectedObject;
        }

        private void btnGo_Click(object sender, EventArgs e)
        {
            // With nothing picked, Go does nothing and the previous results stay on screen.
            if (selectedObject != null)
            {
                // DoEvents lets the wait cursor paint before the search blocks the UI thread.
                Cursor = Cursors.WaitCursor;
                Application.DoEvents();

                // Snapshot of the pick, so that changing the picker later does not change which
                // object Delete removes references to.
                searchedObject = selectedObject;
                arrWhereUsed = CartridgeData.WhereUsed(searchedObject, CartridgeData.Instance.Cartridge);

                Bind();

                Cursor = Cursors.Default;
                Application.DoEvents();
            }
        }

        private void Bind()
        {
            // Redraw is suspended while the list is rebuilt from scratch out of arrWhereUsed.
            listView1.BeginUpdate();
            listView1.Items.Clear();

            ListViewItem li;
            foreach (CartridgeData.WhereUsedInfo wui in arrWhereUsed)
            {
                // First column shows type and name, e.g. an Item named Key appears as "[Item]
                // Key".
                li = new ListViewItem("[" + wui.Obj.GetType().Name + "] " + wui.Obj.Name);
                li.SubItems.Add(wui.Reference);
                // The third cell is added only when the reference has a parent; otherwise the row
                // has two cells.
                if (wui.ParentObject != null)
                {
                    li.SubItems.Add(wui.ParentObject.ToString());
                }
                // The record rides on the row so handlers can act on it without searching
                // arrWhereUsed.
                li.Tag = wui;

                listView1.Items.Add(li);
            }

            listView1.EndUpdate();
        }

        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            // With several rows selected, only the first one is opened.
            if (listView1.SelectedIndices.Count == 0)
            {
                return;
            }

            CartridgeData.WhereUsedInfo wui = (CartridgeData.WhereUsedInfo)listView1.Items[listView1.SelectedIndices[0]].Tag;

            OpenObject(wui);
        }

        /// <summary>
        /// Only undotted references whose kind is "inventory" or "media" (any case) open an editor;
        /// dotted references and other kinds do nothing. The editor is chosen by the referring
        /// object's lower-cased runtime type name, e.g. a ZTimer opens frmTimer; a type not listed
        /// leaves f null and nothing opens.
        /// </summary>
        private void OpenObject(CartridgeData.WhereUsedInfo wui)
        {
            ZObject zo = null;
            Form f = null;

            if (!wui.Reference.Contains("."))
            {
                switch (wui.Reference.ToLower())
                {
                    case "inventory":
                    case "media":
                        zo = wui.Obj;
                        switch (wui.Obj.GetType().Name.ToLower())
                        {
                            case "cartridge":
                                f = new frmCartridge(zo);
                                break;
                            case "zone":
                                f = new frmZone(zo);
                                break;
                            case "item":
                                f = new frmItem(zo);
                                break;
                            case "task":
                                f = new frmTask(zo);
                                break;
                            case "character":
                                f = new frmCharacter(zo);
                                break;
                            case "ztimer":
                                f = new frmTimer(zo);
                                break;
                            case "zvariable":
                                f = new frmVariable(zo);
                                break;
                            case "zmedia":
                                f = new frmMedia(zo);
                                break;
                            case "zinput":
                                f = new conditionbuilder.frmGetInputBuilder(zo);
                                break;
                        }

                        // Closing the editor with OK runs Go again so the list reflects changes
                        // made there.
                        if (f != null && f.ShowDialog(this) == DialogResult.OK)
                        {
                            btnGo_Click(null, EventArgs.Empty);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Sort direction, flipped on every header click, so repeated clicks alternate direction;
        /// one flag is shared by all columns.
        /// </summary>
        private bool colascdesc = true;
        private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (arrWhereUsed.Count == 0)
            {
                return;
            }
            colascdesc = !colascdesc;

            // Columns 0 and 1 each sort with a WhereUsedComparer that differs in its first
            // argument; a click on the third column only flips the flag.
            switch (e.Column)
            {
                case 0:
                    arrWhereUsed.Sort(new WhereUsedComparer(true, colascdesc));
                    Bind();
                    break;
                case 1:
                    arrWhereUsed.Sort(new WhereUsedComparer(false, colascdesc));
                    Bind();
                    break;
            }
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Edit and Delete are usable only while at least one row is selected.
            if (listView1.SelectedIndices.Count == 0)
            {
                btnEdit.Enabled = false;
                btnDelete.Enabled = false;
                return;
            }
            btnEdit.Enabled = true;
            btnDelete.Enabled = true;
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedIndices.Count == 0)
            {
                return;
            }

            CartridgeData.WhereUsedInfo wui = (CartridgeData.WhereUsedInfo)listView1.Items[listView1.SelectedIndices[0]].Tag;

            OpenObject(wui);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedIndices.Count == 0)
            {
                return;
            }

            // Several selected rows are handled together under one confirmation.
            if (listView1.SelectedIndices.Count > 1)
            {
                DeleteMultipleObjects();
                return;
            }
            CartridgeData.WhereUsedInfo wui = (CartridgeData.WhereUsedInfo)listView1.Items[listView1.SelectedIndices[0]].Tag;

            // The prompt names the searched object, the referring object and the reference kind.
            string s = "You are about to delete the selected object [" + searchedObject.GetType().Name + "] " + searchedObject.Name + " reference.";
            s += "\r\n From Object: [" + wui.Obj.GetType().Name + "] " + wui.Obj.Name;
            s += "\r\nType: " + wui.Reference;
            s += "\r\n\r\nAre you sure you want to delete this object reference?";
            if (MessageBox.Show(s,
                "Delete an Object Reference", MessageBoxButtons.YesNo,
                MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                try
                {
                    DeleteReferenceObject(wui, searchedObject);
                    // Searching again drops the removed row and keeps the remaining rows in line
                    // with the cartridge.
                    arrWhereUsed = CartridgeData.WhereUsed(searchedObject, CartridgeData.Instance.Cartridge);
                    Bind();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error deleting referenced object\r\n\r\n" + ex.Message);
                }
            }
        }

        private void DeleteMultipleObjects()
        {
            if (MessageBox.Show("You are about to delete the selected objects from your referenced object [" + searchedObject.GetType().Name + "] " + searchedObject.Name +
                "\r\n\r\nAre you sure you want to do this?",
                "Delete Selected Objects", MessageBoxButtons.YesNo,
                MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                try
                {
                    CartridgeData.WhereUsedInfo wui;
                    // References are removed row by row; if one throws, the rest are skipped, no
                    // message is shown, and the search below still runs.
                    foreach (ListViewItem li in listView1.SelectedItems)
                    {
                        wui = (CartridgeData.WhereUsedInfo)li.Tag;
                        DeleteReferenceObject(wui, searchedObject);
                    }

                }
                catch { }
                arrWhereUsed = CartridgeData.WhereUsed(searchedObject, CartridgeData.Instance.Cartridge);
                Bind();
            }
        }

        /// <summary>
        /// An undotted reference removes the object's Id from the referrer's Inventory, media and
        /// icon. Among dotted references only the "event" prefix changes anything.
        /// </summary>
        public static void DeleteReferenceObject(CartridgeData.WhereUsedInfo wui, ZObject selectedObject)
        {
            // Any failure is rethrown as a plain Exception carrying only the message, which
            // btnDelete_Click displays.
            try
            {
                if (!wui.Reference.Contains("."))
                {
                    // The Id is dropped from the referrer's Inventory, and MediaId or IconId fall
                    // back to Guid.Empty when they match; an object used as both media and icon
                    // loses both.
                    wui.Obj.Inventory.Remove(selectedObject.Id);
                    if (wui.Obj.MediaId == selectedObject.Id)
                        wui.Obj.MediaId = Guid.Empty;
                    if (wui.Obj.IconId == selectedObject.Id)
                        wui.Obj.IconId = Guid.Empty;
                    return;
                }
                else
                {
                    // The first dot-separated segment chooses the action, e.g. "event.x" gives
                    // "event".
                    string[] refs = wui.Reference.Split('.');

                    Condition cond = null;
                    switch (refs[0].ToLower())
                    {
                        case "event":
                            // The referring record's RefObject is taken as a Condition whose Lua
                            // text is rewritten line by line.
                            cond = (Condition)wui.RefObject;
                            if (cond.LuaScript != null)
                            {
                                // Empty lines are dropped by the split and do not reappear in the
                                // rebuilt script.
                                string[] a = cond.LuaScript.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                                // b is the object's Lua identifier, a TranslateToLuaName prefix
                                // joined to the Lua form of its name; lines are tested by plain
                                // substring containment.
                                string b = LuaOutput.TranslateToLuaName(selectedObject) + LuaOutput.GetLuaName(selectedObject.Name);
                                string c = "";
                                foreach (string s in a)
                                {
                                    // Only a line that begins with an "if" or "elseif" keyword
                                    // takes this branch.
                                    Match m = Regex.Match(s, @"^\s*(elseif|if)\b", RegexOptions.IgnoreCase);
                                    if (m.Success)
                                    {
                                        if (s.Contains(b))
                                        {
                                            // An if or elseif line that mentions the object
                                            // becomes an always-true test, which keeps the block
                                            // structure; e.g. "  elseif X then" becomes "elseif
                                            // (true) then" and loses its indentation.
                                            c += m.Groups[1].Value.ToLower() + " (true) then\n";
                                        }
                                        else
                                        {
                                            c += s + "\n";
                                        }
                                    }
                                    else
                                    {
                                        // Any other line that mentions the object is removed;
                                        // lines that do not mention it are kept with a newline
                                        // appended.
                                        if (!s.Contains(b))
                                        {
                                            c += s + "\n";
                                        }
                                    }
                                }
                                // The rebuilt text replaces the condition's script.
                                cond.LuaScript = c;
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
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
        /// Lays out a fixed-size dialog: the picker, Go, a three-column details list with full-row
        /// select, Edit and Delete disabled until a row is selected, and Close, which returns
        /// Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.listView1 = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.button1 = new Button();
            this.btnGo = new Button();
            this.btnEdit = new Button();
            this.btnDelete = new Button();
            this.uObjectIdPicker1 = new uObjectIdPicker();
            this.label1 = new Label();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new ColumnHeader[] {
                this.columnHeader1,
                this.columnHeader2,
                this.columnHeader3});
            this.listView1.FullRowSelect = true;
            this.listView1.Location = new Point(21, 135);
            this.listView1.Name = "listView1";
            this.listView1.Size = new Size(574, 402);
            this.listView1.TabIndex = 1;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = View.Details;
            this.listView1.DoubleClick += new EventHandler(this.listView1_DoubleClick);
            this.listView1.SelectedIndexChanged += new EventHandler(this.listView1_SelectedIndexChanged);
            this.listView1.ColumnClick += new ColumnClickEventHandler(this.listView1_ColumnClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Object";
            this.columnHeader1.Width = 150;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Ref Type";
            this.columnHeader2.Width = 200;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Parent Reference";
            this.columnHeader3.Width = 180;
            // 
            // button1
            // 
            this.button1.DialogResult = DialogResult.Cancel;
            this.button1.Location = new Point(252, 565);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "Close";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // btnGo
            // 
            this.btnGo.Location = new Point(242, 82);
            this.btnGo.Name = "btnGo";
            this.btnGo.Size = new Size(75, 23);
            this.btnGo.TabIndex = 3;
            this.btnGo.Text = "Go";
            this.btnGo.UseVisualStyleBackColor = true;
            this.btnGo.Click += new EventHandler(this.btnGo_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Enabled = false;
            this.btnEdit.Location = new Point(34, 544);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new Size(75, 23);
            this.btnEdit.TabIndex = 4;
            this.btnEdit.Text = "Edit...";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Enabled = false;
            this.btnDelete.Location = new Point(116, 544);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(75, 23);
            this.btnDelete.TabIndex = 5;
            this.btnDelete.Text = "Delete...";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // uObjectIdPicker1
            // 
            this.uObjectIdPicker1.FilterVariableType = null;
            this.uObjectIdPicker1.Location = new Point(12, 11);
            this.uObjectIdPicker1.Name = "uObjectIdPicker1";
            this.uObjectIdPicker1.Size = new Size(224, 104);
            this.uObjectIdPicker1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(21, 116);
            this.label1.Name = "label1";
            this.label1.Size = new Size(70, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Where Used:";
            // 
            // frmXRef
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(620, 600);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnGo);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.uObjectIdPicker1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmXRef";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Object Cross Reference";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
