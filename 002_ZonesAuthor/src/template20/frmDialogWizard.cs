/*
 * Lets an author build an ordered list of dialog messages, held as the parameters of a single
 * action. Each parameter stores the message text in Value. When a media item is attached, it also
 * stores a "zmedia=" entry in OptionalData. Add and edit open the message box builder form, copy
 * its result into a parameter, then rebuild the list view from the parameter list. Delete and move
 * use row indices directly on the parameter list, so rows and parameters must stay in the same
 * order. The caller reads WigAction after OK, and OK is refused while the list is empty.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZonesFramework;


namespace ZonesAuthor.template20
{
	/// <summary>
	/// Summary description for frmDialogWizard.
	/// </summary>
	public class frmDialogWizard : System.Windows.Forms.Form
	{
		public frmDialogWizard()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Starts a new, empty action named "Dialog" for adding.
			m_wigAction = new wigAction();
			m_wigAction.Name = "Dialog";
			m_wigAction.Parms = new List<wigParm>();	
			bAdding = true;
            this.btnAddDialog.Focus();
		}

		/// <summary>
		/// Editing a dialog action
		/// </summary>
		/// <param name="wigAction"></param>
		public frmDialogWizard(wigAction wigAction)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Copies each parameter's Value, OptionalData and ValueSet into new wigParm objects,
			// so edits here touch only the copies and the caller's action is unchanged if the form
			// is cancelled.
			m_wigAction = new wigAction();	
			m_wigAction.Name = wigAction.Name;
			m_wigAction.Parms = new List<wigParm>();	

			wigParm p;
			foreach (wigParm priorParm in wigAction.Parms)
			{
				p = new wigParm();
				p.Value = priorParm.Value;
				p.OptionalData = priorParm.OptionalData;
				p.ValueSet = priorParm.ValueSet;
				m_wigAction.Parms.Add(p);
			}

			BindWigAction();
            this.lvDialogs.Focus(); 
		}



		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	
		private System.Drawing.Size MsgBoxPicSize = new System.Drawing.Size(240, 400);



		#region Declarations		//----------------------------------

		/// <summary>
		/// Working action returned through WigAction; the order of its Parms list is the display
		/// order.
		/// </summary>
		private wigAction m_wigAction;
		public wigAction WigAction
		{
			get
			{ return m_wigAction; }
			set
			{ m_wigAction = value; }
		}

		

		private bool bAdding;
		/// <summary>
		/// The parameter behind the selected row, read from the row's Tag. It is null when nothing
		/// is selected, and edit changes it in place.
		/// </summary>
		private wigParm selectedParm;

		#endregion Public Declarations



        
        private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button btnDialogDown;
		private System.Windows.Forms.Button btnDialogUp;
		private System.Windows.Forms.ListView lvDialogs;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.Button btnDeleteDialog;
		private System.Windows.Forms.Button btnAddDialog;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnEditDialog;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDialogWizard));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnEditDialog = new System.Windows.Forms.Button();
            this.btnDialogDown = new System.Windows.Forms.Button();
            this.btnDialogUp = new System.Windows.Forms.Button();
            this.btnDeleteDialog = new System.Windows.Forms.Button();
            this.btnAddDialog = new System.Windows.Forms.Button();
            this.lvDialogs = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnEditDialog);
            this.groupBox2.Controls.Add(this.btnDialogDown);
            this.groupBox2.Controls.Add(this.btnDialogUp);
            this.groupBox2.Controls.Add(this.btnDeleteDialog);
            this.groupBox2.Controls.Add(this.btnAddDialog);
            this.groupBox2.Controls.Add(this.lvDialogs);
            this.groupBox2.Location = new System.Drawing.Point(12, 19);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(451, 217);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Dialogs (in the order that they will be displayed to the player)";
            // 
            // btnEditDialog
            // 
            this.btnEditDialog.Enabled = false;
            this.btnEditDialog.Location = new System.Drawing.Point(120, 183);
            this.btnEditDialog.Name = "btnEditDialog";
            this.btnEditDialog.Size = new System.Drawing.Size(130, 23);
            this.btnEditDialog.TabIndex = 36;
            this.btnEditDialog.Text = "Edit Dialog...";
            this.btnEditDialog.UseVisualStyleBackColor = true;
            this.btnEditDialog.Click += new System.EventHandler(this.btnEditDialog_Click);
            // 
            // btnDialogDown
            // 
            this.btnDialogDown.Enabled = false;
            this.btnDialogDown.Image = ((System.Drawing.Image)(resources.GetObject("btnDialogDown.Image")));
            this.btnDialogDown.Location = new System.Drawing.Point(404, 54);
            this.btnDialogDown.Name = "btnDialogDown";
            this.btnDialogDown.Size = new System.Drawing.Size(24, 32);
            this.btnDialogDown.TabIndex = 35;
            this.btnDialogDown.Click += new System.EventHandler(this.btnDialogDown_Click);
            // 
            // btnDialogUp
            // 
            this.btnDialogUp.Enabled = false;
            this.btnDialogUp.Image = ((System.Drawing.Image)(resources.GetObject("btnDialogUp.Image")));
            this.btnDialogUp.Location = new System.Drawing.Point(404, 19);
            this.btnDialogUp.Name = "btnDialogUp";
            this.btnDialogUp.Size = new System.Drawing.Size(24, 32);
            this.btnDialogUp.TabIndex = 34;
            this.btnDialogUp.Click += new System.EventHandler(this.btnDialogUp_Click);
            // 
            // btnDeleteDialog
            // 
            this.btnDeleteDialog.Enabled = false;
            this.btnDeleteDialog.Location = new System.Drawing.Point(256, 183);
            this.btnDeleteDialog.Name = "btnDeleteDialog";
            this.btnDeleteDialog.Size = new System.Drawing.Size(142, 23);
            this.btnDeleteDialog.TabIndex = 4;
            this.btnDeleteDialog.Text = "Delete Dialog Line...";
            this.btnDeleteDialog.UseVisualStyleBackColor = true;
            this.btnDeleteDialog.Click += new System.EventHandler(this.btnDeleteDialog_Click);
            // 
            // btnAddDialog
            // 
            this.btnAddDialog.Location = new System.Drawing.Point(10, 183);
            this.btnAddDialog.Name = "btnAddDialog";
            this.btnAddDialog.Size = new System.Drawing.Size(104, 23);
            this.btnAddDialog.TabIndex = 3;
            this.btnAddDialog.Text = "Add Dialog...";
            this.btnAddDialog.UseVisualStyleBackColor = true;
            this.btnAddDialog.Click += new System.EventHandler(this.btnAddDialog_Click);
            // 
            // lvDialogs
            // 
            this.lvDialogs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvDialogs.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvDialogs.FullRowSelect = true;
            this.lvDialogs.GridLines = true;
            this.lvDialogs.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvDialogs.HideSelection = false;
            this.lvDialogs.Location = new System.Drawing.Point(10, 19);
            this.lvDialogs.MultiSelect = false;
            this.lvDialogs.Name = "lvDialogs";
            this.lvDialogs.Size = new System.Drawing.Size(388, 160);
            this.lvDialogs.TabIndex = 2;
            this.lvDialogs.UseCompatibleStateImageBehavior = false;
            this.lvDialogs.View = System.Windows.Forms.View.Details;
            this.lvDialogs.SelectedIndexChanged += new System.EventHandler(this.lvDialogs_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Dialog";
            this.columnHeader1.Width = 383;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(35, 257);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(184, 27);
            this.btnOk.TabIndex = 37;
            this.btnOk.Text = "Done (Save My Dialogs)";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(226, 257);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(184, 27);
            this.btnCancel.TabIndex = 38;
            this.btnCancel.Text = "Cancel (Don\'t Save My Dialogs)";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmDialogWizard
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(476, 295);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDialogWizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Build a Series of Dialog Messages";
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }


		private void btnAddDialog_Click(object sender, System.EventArgs e)
		{
			// The builder form returns an action item whose Parameter becomes the message text and
			// whose optional Source is a media item.
			conditionbuilder.frmMessageBoxBuilder form = new conditionbuilder.frmMessageBoxBuilder(true); 
			if(form.ShowDialog(this) == DialogResult.OK)
			{
				wigParm p = new wigParm();
				p.Value = form.actionItem.Parameter.ToString();
				if(form.actionItem.Source != null)
                {
                    // Stores the media under key "zmedia" as "zmedia" plus the media's Lua name,
                    // the same form that edit later searches for.
                    p.OptionalData = "zmedia=zmedia" + LuaOutput.GetLuaName(form.actionItem.Source.Name);
                }
				this.m_wigAction.Parms.Add(p);
				BindWigAction();
			}
		}

		private void btnDeleteDialog_Click(object sender, System.EventArgs e)
		{
			if(this.selectedParm == null)
			{
				return;
			}
			if(MessageBox.Show("Delete the selected dialog?", 
				"Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
			{
				// The row index equals the parameter index because BindWigAction adds rows in
				// parameter order.
				int intIndex = this.lvDialogs.SelectedIndices[0];
				this.WigAction.Parms.RemoveAt(intIndex);
				BindWigAction();
			}
		}

		/// <summary>
		/// Rebuilds every row from the parameter list after each add, delete and edit; reordering
		/// swaps rows directly in MoveEventRows instead.
		/// </summary>
		private void BindWigAction()
		{
			lvDialogs.Items.Clear();

			foreach (wigParm p in this.WigAction.Parms)
            {
                if (p.Value == "" || p.Value == null)
                {
                    lvDialogs.Items.Add("[No Text]");
                }
                else
                {
                    lvDialogs.Items.Add(p.Value);
                }
                // The Tag links each row to its parameter so the selection handler can find it.
                lvDialogs.Items[lvDialogs.Items.Count - 1].Tag = p;
            }
            // With no rows there is nothing to edit or move; all other button states are set by
            // the selection handler.
            if (lvDialogs.Items.Count == 0)
            {
                btnEditDialog.Enabled = false;
                btnDialogDown.Enabled = false;
                btnDialogUp.Enabled = false;
            }
			lvDialogs.Focus();

		}


		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if(this.lvDialogs.Items.Count == 0)
			{
				MessageBox.Show("Please create at least one dialog entry.", "Errors Exist", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Setting DialogResult to None keeps the modal form open so the author can add an
				// entry.
				this.DialogResult = DialogResult.None;
				return;
			}

			this.DialogResult = DialogResult.OK;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void btnDialogUp_Click(object sender, System.EventArgs e)
		{
			ListView lv = null; 
			lv = this.lvDialogs;

			if(lv.SelectedIndices.Count == 0)
			{
				return;
			}
			if(lv.Items.Count == 1)
			{
				return;
			}

			// MultiSelect is off, so this is the only selected row. It is swapped with the row
			// above: with three rows and row 2 selected, MoveEventRows(lv, 2) puts it at position
			// 1.
			int intIdx = lv.SelectedIndices[0];

			//If already first item, do nothing
			if(intIdx == 0)
			{
				return;
			}

			//Move up
			MoveEventRows(lv, intIdx);

		}

		private void btnDialogDown_Click(object sender, System.EventArgs e)
		{

			ListView lv = null; 
			lv = this.lvDialogs;

			if(lv.SelectedIndices.Count == 0)
			{
				return;
			}
			if(lv.Items.Count == 1)
			{
				return;
			}

			int intIdx = lv.SelectedIndices[0];
			int MaxIdx = lv.Items.Count;
			// Down is done as an up move of the row below. With row 0 selected, the index becomes
			// 1 and MoveEventRows swaps rows 0 and 1. On the last row the index equals the count,
			// so nothing moves.
			intIdx ++;

			if(intIdx > 0 && intIdx < MaxIdx)
			{ //Move down
				MoveEventRows(lv, intIdx);
			}
		}

		/// <summary>
		/// Swaps the row and parameter at idx with those at idx - 1, keeping the list view and
		/// parameter list aligned; idx must be at least 1 and below the row count.
		/// </summary>
		private void MoveEventRows(System.Windows.Forms.ListView lv, int idx)
		{

			// BeginUpdate and EndUpdate hold off repainting until both rows have moved.
			lv.BeginUpdate();

			System.Windows.Forms.ListViewItem item = lv.Items[idx];
			System.Windows.Forms.ListViewItem aboveitem = lv.Items[idx-1];

			wigParm p = this.WigAction.Parms[idx];
			wigParm PriorP = this.WigAction.Parms[idx - 1];
													  
			// The higher index is removed first so that removing it does not shift the lower one;
			// both are then reinserted in swapped positions.
			lv.Items.RemoveAt(idx);
			lv.Items.RemoveAt(idx-1);
			lv.Items.Insert(idx -1, item);
			lv.Items.Insert(idx, aboveitem);

			this.WigAction.Parms.RemoveAt(idx);
			this.WigAction.Parms.RemoveAt(idx-1);
			this.WigAction.Parms.Insert(idx -1, p);
			this.WigAction.Parms.Insert(idx, PriorP);

			lv.Focus();
			lv.EndUpdate();

		}

		private void lvDialogs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListView lv = null;
			lv = this.lvDialogs;
			if(lv.SelectedIndices.Count == 0)
			{
				btnDialogUp.Enabled = false;
				btnDialogDown.Enabled = false;
				btnDeleteDialog.Enabled = false;
                btnEditDialog.Enabled = false;
				this.selectedParm = null;
				return;
			}

			// The checks below set up and down from the row's position, and the last-item check
			// runs after the first-item check. For a single row that leaves up on and down off,
			// and the up handler itself ignores a one-row list.
			btnDeleteDialog.Enabled = true;
            btnEditDialog.Enabled = true;

			//check status of up and down buttons
			//first and only item is selected
			if(lv.SelectedIndices[0] == 0 && lv.Items.Count == 0)
			{
				btnDialogDown.Enabled = false;
				btnDialogUp.Enabled = false;
			}
				//first (of more than one) item is selected
			else if(lv.SelectedIndices[0] == 0 && lv.Items.Count  > 0)
			{
                btnDialogDown.Enabled = true;
				btnDialogUp.Enabled = false;
			}

			//middle item
			if(lv.SelectedIndices[0] > 0 && lv.SelectedIndices[0] < lv.Items.Count - 1)
			{
				btnDialogDown.Enabled = true;
				btnDialogUp.Enabled = true;
			}

			//last item
			if(lv.SelectedIndices[0] == lv.Items.Count - 1)
			{
                btnDialogDown.Enabled = false;
				btnDialogUp.Enabled = true;
			}

			// Remembered for delete and edit.
			this.selectedParm = (wigParm)lv.Items[lv.SelectedIndices[0]].Tag;
		}

		private void btnEditDialog_Click(object sender, System.EventArgs e)
		{
			// Rebuilds an action item from the selected parameter so the builder form opens with
			// its current text and media.
			ActionItem item = new ActionItem();
			item.Parameter = this.selectedParm.Value;
			if(this.selectedParm.OptionalData != null)
			{
				Dictionary<string, string> op = wigParm.GetOptionalParm(this.selectedParm);
                if (op["zmedia"] != null)
                {
                    // Looks through the cartridge media for the item whose "zmedia" plus Lua name
                    // equals the stored value; if none matches, Source stays unset.
                    foreach (ZMedia zm in CartridgeData.Instance.Cartridge.Media)
                    {
                        if (("zmedia" + LuaOutput.GetLuaName(zm.Name)) == op["zmedia"])
                        {
                            item.Source = zm;
                            break;
                        }
                    }
                }
			}
			conditionbuilder.frmMessageBoxBuilder form = new conditionbuilder.frmMessageBoxBuilder(true, item); 
			if(form.ShowDialog(this) == DialogResult.OK)
			{
				this.selectedParm.Value = form.actionItem.Parameter.ToString();

				if(form.actionItem.Source != null)
				{
					// Rewrites OptionalData in the same format used when adding, or clears it when
					// no media is chosen.
					this.selectedParm.OptionalData = "zmedia="+"zmedia"+LuaOutput.GetLuaName(form.actionItem.Source.Name);
				}
				else
				{
					this.selectedParm.OptionalData = null;
				}

				// The parameter was changed in place, so rebinding refreshes its row text.
				BindWigAction();
			}
		}

	}
}
