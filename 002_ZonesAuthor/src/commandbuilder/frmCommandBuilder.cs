/*
 * A dialog that edits one item or character command. The first constructor fills the target list
 * with the open cartridge's items and characters and sets defaults. The second runs the first,
 * then loads an existing command's values. SetEnabled keeps the controls' enabled state in step
 * with the check box and the radio buttons. btnOk_Click checks the text, copies the controls into
 * the public fields and closes with OK.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using ZonesFramework;

namespace ZonesAuthor.commandbuilder
{
	/// <summary>
	/// One command of an item or character, as ZCommand holds it: its menu text, whether it is
	/// used with another object, on which objects (all, or the items and characters checked),
	/// and the text shown when no such object is at hand. The caller reads the fields on OK.
	/// </summary>
	public class frmCommandBuilder : frmOkCancel
	{
		public string menuText;
		public bool bCommandWith;
		/// <summary>
		/// Until OK is pressed these keep their starting values: menuText and EmptyTargetListText
		/// null, bCommandWith false, WorksWithAll true and an empty list.
		/// </summary>
		public bool WorksWithAll = true;
		public List<Guid> WorksWithList = new List<Guid>();
		public string EmptyTargetListText;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtText;
		private System.Windows.Forms.CheckBox chkCommandWith;
		private System.Windows.Forms.GroupBox grpTargets;
		private System.Windows.Forms.RadioButton rbAll;
		private System.Windows.Forms.RadioButton rbList;
		private System.Windows.Forms.CheckedListBox clbTargets;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtEmptyTarget;

		public frmCommandBuilder(ZObject zObject)
		{
			InitializeComponent();
			// Every item and character but the command's own object can be its target.
			foreach (ArrayList objects in new ArrayList[] { CartridgeData.Instance.Cartridge.Items, CartridgeData.Instance.Cartridge.Characters })
				foreach (ZObject target in objects)
					if (target != zObject)
						clbTargets.Items.Add(target);
			rbAll.Checked = true;
			// Called directly because chkCommandWith starts unchecked and so has not raised
			// CheckedChanged; without this the target group and empty-target box would stay
			// enabled.
			SetEnabled(null, EventArgs.Empty);
		}

		public frmCommandBuilder(ZObject zObject, string text, bool cmdWith, bool worksWithAll, List<Guid> worksWithList, string emptyTargetListText) : this(zObject)
		{
			txtText.Text = text;
			chkCommandWith.Checked = cmdWith;
			// Both radio buttons are set because setting rbAll to false does not check rbList by
			// itself.
			rbAll.Checked = worksWithAll;
			rbList.Checked = !worksWithAll;
			for (int i = 0; i < clbTargets.Items.Count; i++)
				clbTargets.SetItemChecked(i, worksWithList != null && worksWithList.Contains(((ZObject)clbTargets.Items[i]).Id));
			txtEmptyTarget.Text = emptyTargetListText;
			// Runs again because setting the check box or radio buttons to the value they already
			// hold raises no CheckedChanged.
			SetEnabled(null, EventArgs.Empty);
		}

		private void SetEnabled(object sender, EventArgs e)
		{
			// Disabling grpTargets also disables its radio buttons and list, whatever
			// clbTargets.Enabled says.
			grpTargets.Enabled = txtEmptyTarget.Enabled = chkCommandWith.Checked;
			clbTargets.Enabled = rbList.Checked;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// Text of only spaces counts as empty; returning without a DialogResult keeps the
			// dialog open.
			if (txtText.Text.Trim().Length == 0)
			{
				MessageBox.Show("Command text is required.", "Required Fields", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
				txtText.Focus();
				return;
			}
			menuText = txtText.Text.Trim();
			bCommandWith = chkCommandWith.Checked;
			WorksWithAll = rbAll.Checked;
			// A fresh list, so the list passed to the constructor is never changed. With "all"
			// chosen it stays empty even if rows are checked.
			WorksWithList = new List<Guid>();
			if (!WorksWithAll)
				foreach (ZObject target in clbTargets.CheckedItems)
					WorksWithList.Add(target.Id);
			// Saved as typed, untrimmed, even when the box is disabled.
			EmptyTargetListText = txtEmptyTarget.Text;
			this.DialogResult = DialogResult.OK;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.txtText = new System.Windows.Forms.TextBox();
			this.chkCommandWith = new System.Windows.Forms.CheckBox();
			this.grpTargets = new System.Windows.Forms.GroupBox();
			this.rbAll = new System.Windows.Forms.RadioButton();
			this.rbList = new System.Windows.Forms.RadioButton();
			this.clbTargets = new System.Windows.Forms.CheckedListBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtEmptyTarget = new System.Windows.Forms.TextBox();
			this.grpTargets.SuspendLayout();
			this.SuspendLayout();
			this.label1.Location = new System.Drawing.Point(12, 15);
			this.label1.Size = new System.Drawing.Size(90, 16);
			this.label1.Text = "Command Text:";
			this.txtText.Location = new System.Drawing.Point(108, 12);
			this.txtText.Name = "txtText";
			this.txtText.Size = new System.Drawing.Size(200, 20);
			this.txtText.TabIndex = 0;
			this.chkCommandWith.Location = new System.Drawing.Point(12, 42);
			this.chkCommandWith.Name = "chkCommandWith";
			this.chkCommandWith.Size = new System.Drawing.Size(296, 20);
			this.chkCommandWith.TabIndex = 1;
			this.chkCommandWith.Text = "Used with another object";
			this.chkCommandWith.CheckedChanged += new System.EventHandler(this.SetEnabled);
			this.rbAll.Location = new System.Drawing.Point(10, 18);
			this.rbAll.Name = "rbAll";
			this.rbAll.Size = new System.Drawing.Size(270, 20);
			this.rbAll.Text = "Works with all objects";
			this.rbAll.CheckedChanged += new System.EventHandler(this.SetEnabled);
			this.rbList.Location = new System.Drawing.Point(10, 40);
			this.rbList.Name = "rbList";
			this.rbList.Size = new System.Drawing.Size(270, 20);
			this.rbList.Text = "Works with these objects:";
			this.clbTargets.CheckOnClick = true;
			this.clbTargets.Location = new System.Drawing.Point(28, 62);
			this.clbTargets.Name = "clbTargets";
			this.clbTargets.Size = new System.Drawing.Size(258, 94);
			this.grpTargets.Controls.Add(this.rbAll);
			this.grpTargets.Controls.Add(this.rbList);
			this.grpTargets.Controls.Add(this.clbTargets);
			this.grpTargets.Location = new System.Drawing.Point(12, 68);
			this.grpTargets.Size = new System.Drawing.Size(296, 166);
			this.grpTargets.TabIndex = 2;
			this.grpTargets.Text = "Targets";
			this.label2.Location = new System.Drawing.Point(12, 242);
			this.label2.Size = new System.Drawing.Size(296, 16);
			this.label2.Text = "Text when there is no target:";
			this.txtEmptyTarget.Location = new System.Drawing.Point(12, 260);
			this.txtEmptyTarget.Name = "txtEmptyTarget";
			this.txtEmptyTarget.Size = new System.Drawing.Size(296, 20);
			this.txtEmptyTarget.TabIndex = 3;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtText);
			this.Controls.Add(this.chkCommandWith);
			this.Controls.Add(this.grpTargets);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtEmptyTarget);
			this.Name = "frmCommandBuilder";
			this.grpTargets.ResumeLayout(false);
			AddButtons("Command", new System.EventHandler(this.btnOk_Click));
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
