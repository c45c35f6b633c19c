/*
 * Dialog that copies the event conditions of one cartridge object onto another object of the same
 * kind. Picking a kind in cboObjectTypes fills the source and target lists from the cartridge held
 * by CartridgeData.Instance. Picking objects updates the event-count labels and enables the copy
 * button only when source and target differ. Confirming the copy appends new Condition, Evaluate
 * and ActionItem objects, built from the source's conditions, to the target's Conditions list and
 * leaves its existing ones in place.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;

namespace ZonesAuthor
{
	/// <summary>
	/// Summary description for frmCopyEvents.
	/// </summary>
	public class frmCopyEvents : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnCopy;
		private System.Windows.Forms.ComboBox cboFromObjects;
		private System.Windows.Forms.ComboBox cboObjectTypes;
		/// <summary>
		/// Bound to a separate shallow copy of the collection behind cboFromObjects, so its
		/// selection moves independently of the source list.
		/// </summary>
		private System.Windows.Forms.ComboBox cboToObjects;
		private System.Windows.Forms.Label lblFromCount;
		private System.Windows.Forms.Label lblToCount;

		public frmCopyEvents()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			ArrayList oStrings = ZonesFramework.Cartridge.GetFriendlyCartridgeObjectNames();
			// Media and Variable are dropped from the choices; ArrayList.Remove does nothing if a
			// name is absent.
			oStrings.Remove("Media");
			oStrings.Remove("Variable");
			cboObjectTypes.DataSource = oStrings;
			// Setting the index raises cboObjectTypes_SelectedIndexChanged, which fills both
			// object lists; at least one kind must remain in the list or this assignment throws.
			cboObjectTypes.SelectedIndex = 0;
			cboObjectTypes.Focus();
		}

		private void cboObjectTypes_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string strObject = (string)cboObjectTypes.SelectedItem;
			// Both lists are unbound and copying is disabled until a new source and target are
			// chosen for this kind.
			cboFromObjects.DataSource = null;
			cboToObjects.DataSource = null;
			cboToObjects.Tag = null;
			btnCopy.Enabled = false;
			ArrayList newlist = new ArrayList();

			// Each case binds the source list before the target list, because binding the target
			// selects its first item and raises cboToObjects_SelectedIndexChanged, which reads the
			// source selection.
			switch(strObject)
			{
				case "Cartridge":
					cboFromObjects.Items.Add(CartridgeData.Instance.Cartridge);
					cboToObjects.Items.Add(CartridgeData.Instance.Cartridge);
					cboFromObjects.Tag = typeof(ZonesFramework.Cartridge);
					break;
				case "Zone":
					cboFromObjects.DataSource = CartridgeData.Instance.Cartridge.Zones;
					cboFromObjects.Tag = typeof(ZonesFramework.Zone);
					// A shallow clone gives the target combo box its own binding manager, so the
					// two selections stay independent; the clone holds the same objects, so a copy
					// still lands in the cartridge's real object.
					newlist = (ArrayList)((ArrayList)CartridgeData.Instance.Cartridge.Zones).Clone();
					cboToObjects.DataSource = newlist;
					break;
				case "Item":
					cboFromObjects.DataSource = CartridgeData.Instance.Cartridge.Items;
					cboFromObjects.Tag = typeof(ZonesFramework.Item);
					newlist = (ArrayList)((ArrayList)CartridgeData.Instance.Cartridge.Items).Clone();
					cboToObjects.DataSource = newlist;
					break;
				case "Task":
					cboFromObjects.DataSource = CartridgeData.Instance.Cartridge.Tasks;
					cboFromObjects.Tag = typeof(ZonesFramework.Task);
					newlist = (ArrayList)((ArrayList)CartridgeData.Instance.Cartridge.Tasks).Clone();
					cboToObjects.DataSource = newlist;
					break;
				case "Character":
					cboFromObjects.DataSource = CartridgeData.Instance.Cartridge.Characters;
					cboFromObjects.Tag = typeof(ZonesFramework.Character);
					newlist = (ArrayList)((ArrayList)CartridgeData.Instance.Cartridge.Characters).Clone();
					cboToObjects.DataSource = newlist;
					break;
				case "Timer":
					cboFromObjects.DataSource = CartridgeData.Instance.Cartridge.Timers;
					cboFromObjects.Tag = typeof(ZonesFramework.ZTimer);
					newlist = (ArrayList)((ArrayList)CartridgeData.Instance.Cartridge.Timers).Clone();
					cboToObjects.DataSource = newlist;
					break;
				case "Variable":
					cboFromObjects.DataSource = CartridgeData.Instance.Cartridge.Variables;
					cboFromObjects.Tag = typeof(ZonesFramework.ZVariable);
					newlist = (ArrayList)((ArrayList)CartridgeData.Instance.Cartridge.Variables).Clone();
					cboToObjects.DataSource = newlist;
					break;
				case "ZInput":
				case "Input":
					cboFromObjects.DataSource = CartridgeData.Instance.Cartridge.ZInputs;
					cboFromObjects.Tag = typeof(ZonesFramework.ZInput);
					newlist = (ArrayList)((ArrayList)CartridgeData.Instance.Cartridge.ZInputs).Clone();
					cboToObjects.DataSource = newlist;
					break;
			}
			// Selects the first source object when the kind has any; an empty collection leaves
			// both lists without a selection and copying disabled.
			if (cboFromObjects.Items.Count > 0)
			{
				cboFromObjects.SelectedIndex = 0;
				cboToObjects.Tag = cboToObjects.Tag;
			}
		}

		/// <summary>
		/// Shows the target's event count and enables copying only when the target's Id differs
		/// from the source's; a SelectedIndex of -1 means no target, so the label stays cleared and
		/// the button stays off.
		/// </summary>
		private void cboToObjects_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			lblToCount.Text = "";
			btnCopy.Enabled = false;
			if (cboToObjects.SelectedIndex == -1)
				return;

			ZonesFramework.ZObject cfrom = (ZonesFramework.ZObject)cboFromObjects.SelectedItem;
			ZonesFramework.ZObject cto = (ZonesFramework.ZObject)cboToObjects.SelectedItem;
			if (cfrom.Id != cto.Id)
				btnCopy.Enabled = true;
			else
				btnCopy.Enabled = false;
			lblToCount.Text = cto.Conditions.Count.ToString() + " Events ";
		}

		/// <summary>
		/// The Id check is repeated before the confirmation prompt, and only a Yes answer calls
		/// CopyEvents.
		/// </summary>
		private void btnCopy_Click(object sender, System.EventArgs e)
		{
			ZonesFramework.ZObject cfrom = (ZonesFramework.ZObject)cboFromObjects.SelectedItem;
			ZonesFramework.ZObject cto = (ZonesFramework.ZObject)cboToObjects.SelectedItem;
			if (cfrom.Id == cto.Id)
			{
				MessageBox.Show("Please select a Target Object that is different from the Source Object.", "Copy To Object is the same as the Copy From Object", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
				return;
			}
			else
			{
				if (MessageBox.Show("Do you want to copy the events/conditions/actions from " + cfrom.Name + " to " + cto.Name + "?\r\nWarning: this will add to the existing events/conditions/actions even if they are duplicates.", "Copy Events", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
				{
					CopyEvents(cfrom, cto);
				}
			}
		}

		/// <summary>
		/// Rebuilds every source condition as a new Condition with new Evaluate and ActionItem
		/// entries, copying each property value, then appends it to the target. Nothing is matched
		/// or removed, so running it twice adds the same events twice.
		/// </summary>
		private void CopyEvents(ZonesFramework.ZObject fromobject, ZonesFramework.ZObject toobject)
		{
			this.Cursor = Cursors.WaitCursor;
			// DoEvents lets the wait cursor appear before the loop keeps the UI thread busy.
			Application.DoEvents();
			ZonesFramework.Condition cond = null;
			ZonesFramework.Evaluate eval = null;
			ZonesFramework.ActionItem aev = null;

			foreach (ZonesFramework.Condition originalcond in fromobject.Conditions)
			{
				cond = new ZonesFramework.Condition();
				cond.Name = originalcond.Name;
				cond.Target = originalcond.Target;
				foreach (ZonesFramework.Evaluate originaleval in originalcond.EvaluateList)
				{
					eval = new ZonesFramework.Evaluate();
					eval.Keyword = originaleval.Keyword;
					eval.Op = originaleval.Op;
					eval.Parameter = originaleval.Parameter;
					eval.Source = originaleval.Source;
					eval.SourceType = originaleval.SourceType;
					cond.EvaluateList.Add(eval);
				}
				foreach (ZonesFramework.ActionItem originalac in originalcond.ActionList)
				{
					aev = new ZonesFramework.ActionItem();
					aev.EventName = originalac.EventName;
					aev.Parameter = originalac.Parameter;
					aev.ParmVars = originalac.ParmVars;
					aev.Reciprocal = originalac.Reciprocal;
					aev.Source = originalac.Source;
					aev.Target = originalac.Target;
					cond.ActionList.Add(aev);
				}
				// The false-branch actions go into the new condition's ActionListFalse, kept apart
				// from ActionList.
				foreach (ZonesFramework.ActionItem originalac in originalcond.ActionListFalse)
				{
					aev = new ZonesFramework.ActionItem();
					aev.EventName = originalac.EventName;
					aev.Parameter = originalac.Parameter;
					aev.ParmVars = originalac.ParmVars;
					aev.Reciprocal = originalac.Reciprocal;
					aev.Source = originalac.Source;
					aev.Target = originalac.Target;
					cond.ActionListFalse.Add(aev);
				}
				toobject.Conditions.Add(cond);
			}


			this.Cursor = Cursors.Default;
			Application.DoEvents();
			// The number shown is the target's total after appending: a target with 2 events
			// receiving 3 reports 5.
			MessageBox.Show(toobject.Conditions.Count.ToString() + " Events copied to " + toobject.Name);
		}

		/// <summary>
		/// Shows how many conditions the chosen source holds, or leaves the label cleared when
		/// nothing is selected.
		/// </summary>
		private void cboFromObjects_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			lblFromCount.Text = "";
			if (cboFromObjects.SelectedIndex == -1)
				return;

			ZonesFramework.ZObject cfrom = (ZonesFramework.ZObject)cboFromObjects.SelectedItem;
			lblFromCount.Text = cfrom.Conditions.Count.ToString() + " Events ";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer's components are released only on explicit disposal; the base class
			// then disposes the form itself.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCopyEvents));
			this.label1 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.btnCopy = new System.Windows.Forms.Button();
			this.cboFromObjects = new System.Windows.Forms.ComboBox();
			this.cboObjectTypes = new System.Windows.Forms.ComboBox();
			this.cboToObjects = new System.Windows.Forms.ComboBox();
			this.lblFromCount = new System.Windows.Forms.Label();
			this.lblToCount = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(20, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(293, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Copy Events/Conditions/Actions from One Object to Another";
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button1.Location = new System.Drawing.Point(139, 299);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 1;
			this.button1.Text = "Close";
			this.button1.UseVisualStyleBackColor = true;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(25, 61);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(154, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "1. Pick an Object to Copy From";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(25, 169);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(302, 13);
			this.label3.TabIndex = 3;
			this.label3.Text = "2. Pick an Object to Copy To (same type as step 1 object type)";
			// 
			// btnCopy
			// 
			this.btnCopy.Enabled = false;
			this.btnCopy.Location = new System.Drawing.Point(44, 254);
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.Size = new System.Drawing.Size(90, 23);
			this.btnCopy.TabIndex = 4;
			this.btnCopy.Text = "3. Copy...";
			this.btnCopy.UseVisualStyleBackColor = true;
			this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
			// 
			// cboFromObjects
			// 
			this.cboFromObjects.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboFromObjects.FormattingEnabled = true;
			this.cboFromObjects.Location = new System.Drawing.Point(28, 108);
			this.cboFromObjects.Name = "cboFromObjects";
			this.cboFromObjects.Size = new System.Drawing.Size(282, 21);
			this.cboFromObjects.TabIndex = 5;
			this.cboFromObjects.SelectedIndexChanged += new System.EventHandler(this.cboFromObjects_SelectedIndexChanged);
			// 
			// cboObjectTypes
			// 
			this.cboObjectTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboObjectTypes.FormattingEnabled = true;
			this.cboObjectTypes.Location = new System.Drawing.Point(28, 81);
			this.cboObjectTypes.Name = "cboObjectTypes";
			this.cboObjectTypes.Size = new System.Drawing.Size(230, 21);
			this.cboObjectTypes.TabIndex = 6;
			this.cboObjectTypes.SelectedIndexChanged += new System.EventHandler(this.cboObjectTypes_SelectedIndexChanged);
			// 
			// cboToObjects
			// 
			this.cboToObjects.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboToObjects.FormattingEnabled = true;
			this.cboToObjects.Location = new System.Drawing.Point(28, 194);
			this.cboToObjects.Name = "cboToObjects";
			this.cboToObjects.Size = new System.Drawing.Size(282, 21);
			this.cboToObjects.TabIndex = 7;
			this.cboToObjects.SelectedIndexChanged += new System.EventHandler(this.cboToObjects_SelectedIndexChanged);
			// 
			// lblFromCount
			// 
			this.lblFromCount.AutoSize = true;
			this.lblFromCount.Location = new System.Drawing.Point(28, 136);
			this.lblFromCount.Name = "lblFromCount";
			this.lblFromCount.Size = new System.Drawing.Size(0, 13);
			this.lblFromCount.TabIndex = 8;
			// 
			// lblToCount
			// 
			this.lblToCount.AutoSize = true;
			this.lblToCount.Location = new System.Drawing.Point(31, 222);
			this.lblToCount.Name = "lblToCount";
			this.lblToCount.Size = new System.Drawing.Size(0, 13);
			this.lblToCount.TabIndex = 9;
			// 
			// frmCopyEvents
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(354, 334);
			this.Controls.Add(this.lblToCount);
			this.Controls.Add(this.lblFromCount);
			this.Controls.Add(this.cboToObjects);
			this.Controls.Add(this.cboObjectTypes);
			this.Controls.Add(this.cboFromObjects);
			this.Controls.Add(this.btnCopy);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmCopyEvents";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Copy Events";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
