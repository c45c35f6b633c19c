/*
 * Dialog that creates a new Task or edits an existing one in the loaded cartridge. The
 * parameterless constructor builds a fresh Task and sets adding, while the other constructor takes
 * an existing object, remembers its name and fills the controls through BindData. On Ok,
 * ValidateFields runs first; if it passes, a new task is added to the cartridge's Tasks and the
 * object table is reloaded, then the control values are copied onto the object. When an existing
 * task's name has changed, its Lua name is also replaced in the script events. DialogResult
 * becomes OK only at the end of that path.
 */
namespace ZonesAuthor.ZObjects
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using ZonesAuthor.usercontrols;
    using ZonesFramework;
    using static ZonesFramework.Enums;

    public class frmTask : Form
    {
        private Button btnOk;
        private uBaseAttributes uBaseAttributes1;
        private CheckBox chkActive;
        private CheckBox chkComplete;
        private ZObject zObject;
        private Label label3;
        private uEnumList uEnumCorrect;

        /// <summary>
        /// True only when the parameterless constructor ran; it decides whether Ok adds the task to
        /// the cartridge and whether the duplicate check always runs.
        /// </summary>
        private bool adding;
        /// <summary>
        /// Name at the time the dialog opened; comparing it with the edited name is how a rename is
        /// detected. It stays empty for a new task until Ok.
        /// </summary>
        private string oldname = "";
        private GroupBox groupBox1;
        private Container components;

        public frmTask()
        {
            InitializeComponent();
            uBaseAttributes1.SetOverrides(new bool[] { false, false, false, false });
            uEnumCorrect.SetList(Enum.GetValues(typeof(CorrectStates)), CorrectStates.Correct);
            adding=true;

            zObject = new Task();
            uBaseAttributes1.SetZObject(zObject);
            uBaseAttributes1.SetTabOverrides(new bool[] { false, true });
            // New tasks start with Active checked and Complete unchecked.
            chkActive.Checked = true;
        }
        public frmTask(ZObject zObject)
        {
            InitializeComponent();
            this.zObject = zObject;
            // Captured before any edit so that btnOk_Click and ValidateFields can tell whether the
            // name changed.
            oldname = zObject.Name;
            uBaseAttributes1.SetOverrides(new bool[] { false, false, false, false });
            uBaseAttributes1.SetTabOverrides(new bool[] { false, true });
            BindData();
        }
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTask));
            this.uBaseAttributes1 = new ZonesAuthor.usercontrols.uBaseAttributes();
            this.btnOk = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkComplete = new System.Windows.Forms.CheckBox();
            this.chkActive = new System.Windows.Forms.CheckBox();
            this.uEnumCorrect = new ZonesAuthor.usercontrols.uEnumList();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // uBaseAttributes1
            // 
            this.uBaseAttributes1.Alias = null;
            this.uBaseAttributes1.Alt = null;
            this.uBaseAttributes1.Conditions = null;
            this.uBaseAttributes1.Description = null;
            this.uBaseAttributes1.Giveable = false;
            this.uBaseAttributes1.IconId = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.uBaseAttributes1.Id = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.uBaseAttributes1.Inventory = null;
            this.uBaseAttributes1.Location = new System.Drawing.Point(16, 16);
            this.uBaseAttributes1.MediaId = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.uBaseAttributes1.Moveable = false;
            this.uBaseAttributes1.Name = "uBaseAttributes1";
            this.uBaseAttributes1.ObjName = "";
            this.uBaseAttributes1.Prefix = null;
            this.uBaseAttributes1.Size = new System.Drawing.Size(600, 334);
            this.uBaseAttributes1.TabIndex = 0;
            this.uBaseAttributes1.Takeable = false;
            this.uBaseAttributes1.Useable = false;
            this.uBaseAttributes1.Visible = false;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(285, 507);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 9;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkComplete);
            this.groupBox1.Controls.Add(this.chkActive);
            this.groupBox1.Controls.Add(this.uEnumCorrect);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(16, 355);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(344, 136);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Information";
            // 
            // chkComplete
            // 
            this.chkComplete.AutoSize = true;
            this.chkComplete.Location = new System.Drawing.Point(19, 47);
            this.chkComplete.Name = "chkComplete";
            this.chkComplete.Size = new System.Drawing.Size(70, 17);
            this.chkComplete.TabIndex = 7;
            this.chkComplete.Text = "Complete";
            this.chkComplete.UseVisualStyleBackColor = true;
            // 
            // chkActive
            // 
            this.chkActive.AutoSize = true;
            this.chkActive.Location = new System.Drawing.Point(19, 23);
            this.chkActive.Name = "chkActive";
            this.chkActive.Size = new System.Drawing.Size(56, 17);
            this.chkActive.TabIndex = 6;
            this.chkActive.Text = "Active";
            this.chkActive.UseVisualStyleBackColor = true;
            // 
            // uEnumCorrect
            // 
            this.uEnumCorrect.Location = new System.Drawing.Point(72, 84);
            this.uEnumCorrect.Name = "uEnumCorrect";
            this.uEnumCorrect.Size = new System.Drawing.Size(248, 24);
            this.uEnumCorrect.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 16);
            this.label3.TabIndex = 2;
            this.label3.Text = "Correct:";
            // 
            // frmTask
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(634, 538);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.uBaseAttributes1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTask";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Task";
            this.Activated += new System.EventHandler(this.frmTask_Activated);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        private void BindData()
        {
            uBaseAttributes1.SetZObject(zObject);
            // These casts assume the passed ZObject is a Task; any other type throws
            // InvalidCastException here.
            chkActive.Checked = ((Task)zObject).Active;
            chkComplete.Checked = ((Task)zObject).Complete;
            uEnumCorrect.SetList(Enum.GetValues(typeof(CorrectStates)), ((Task)zObject).CorrectState);
        }
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            if(!ValidateFields())
            {
                // Ok closes the dialog only when this handler ends by setting OK.
                this.DialogResult = DialogResult.None;
                return;
            }
            if(adding)
            {
                // The new task is registered before its fields are copied from the controls;
                // because adding is true, the rename step below is skipped for it.
                CartridgeData.Instance.Cartridge.Tasks.Add(zObject);
                CartridgeData.Instance.Cartridge.LoadObjectTable(CartridgeData.Instance.Cartridge);
                oldname = zObject.Name;
            }
            zObject.Name = uBaseAttributes1.ObjName;
            zObject.Description = uBaseAttributes1.Description;
            zObject.MediaId = uBaseAttributes1.MediaId;
            zObject.IconId = uBaseAttributes1.IconId;
            zObject.Visible = uBaseAttributes1.Visible;
            zObject.AltText = uBaseAttributes1.Alt;

            ((Task)zObject).Active = chkActive.Checked;
            ((Task)zObject).Complete = chkComplete.Checked;
            ((Task)zObject).CorrectState = (CorrectStates)System.Enum.Parse(typeof(CorrectStates), uEnumCorrect.SelectedValue, true);

            // For example, if an existing task is renamed from "A" to "B", the old and new Lua
            // names are each built from the object's Lua prefix plus the Lua form of the name, and
            // script references to the old one are rewritten.
            if (!adding && oldname != zObject.Name)
            {
                string oldLuaName = LuaOutput.TranslateToLuaName(zObject) + LuaOutput.GetLuaName(oldname);
                string newLuaName = LuaOutput.TranslateToLuaName(zObject) + LuaOutput.GetLuaName(zObject.Name);
                CartridgeData.Instance.WigCartEvents.RenameObjectInScript(oldLuaName, newLuaName);
            }
            // Setting OK closes the modal dialog and tells the caller to accept the edits.
            this.DialogResult = DialogResult.OK;
        }
        private bool ValidateFields()
        {
            string requiredFields = "";
            bool blResult = true;
            ArrayList aListRequired = new ArrayList();
            // Null is tested separately first so that the Length check below never runs on a null
            // name.
            if (uBaseAttributes1.ObjName == null)
            {
                MessageBox.Show("Name Required.", "Required Fields", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return false;
            }
            if (uBaseAttributes1.ObjName == "" ||
                uBaseAttributes1.ObjName.Length == 0) 
            {
                MessageBox.Show("Name Required.", "Required Fields", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return false;
            }

            // Duplicates are checked when adding or renaming, against the lowercased type name ("Task"
            // becomes "task").
            if ((adding || uBaseAttributes1.ObjName != oldname) && CartridgeData.IsDuplicate(uBaseAttributes1.ObjName, zObject.GetType().Name.ToLower(), CartridgeData.Instance.Cartridge))
            {
                MessageBox.Show("Duplicate name found for this object type.",
                    "Duplicate Name", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                uBaseAttributes1.SetFocus("txtName");
                return false;
            }

            if (requiredFields.Length > 0)
            {
                MessageBox.Show("Required Field(s)\r\n\r\n" + requiredFields, "Required Fields", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                if (aListRequired.Count > 0)
                {
                    uBaseAttributes1.SetFocus((string)aListRequired[0]);
                }

            }
            else
                if (!LuaOutput.IsValidLuaString(uBaseAttributes1.Description))
                {
                    MessageBox.Show("Invalid text in the description field.", "Invalid Text", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    blResult = false;
                }
            return blResult;
        }

        private void frmTask_Activated(object sender, System.EventArgs e)
        {
            // Each time the form is activated, focus returns to the name box.
            uBaseAttributes1.SetFocus("txtName");

        }
    }
}
