/*
 * Limits an object-id picker to the given type names and, on Ok, copies its selection into
 * zObject. An empty selection shows an error and keeps the dialog open, because DialogResult stays
 * unset.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ZonesFramework;
using ZonesAuthor.usercontrols;

namespace ZonesAuthor
{
	/// <summary>
	/// Picks one object of the open cartridge among the given type names
	/// (Cartridge.GetZObjects()); the caller reads zObject after OK.
	/// </summary>
	public class frmObjectPicker : frmOkCancel
	{
		public ZObject zObject;
		private uObjectIdPicker uObjectIdPicker1;

		public frmObjectPicker(ArrayList typeNames)
		{
			InitializeComponent();
			// Runs after InitializeComponent, which creates the picker control this call fills.
			uObjectIdPicker1.SetObjectTypes(typeNames);
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			zObject = uObjectIdPicker1.SelectedObject;
			if (zObject == null)
			{
				MessageBox.Show("Pick an object.", "Pick an Object", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			this.DialogResult = DialogResult.OK;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.uObjectIdPicker1 = new ZonesAuthor.usercontrols.uObjectIdPicker();
			this.SuspendLayout();
			this.uObjectIdPicker1.Location = new System.Drawing.Point(12, 12);
			this.uObjectIdPicker1.Name = "uObjectIdPicker1";
			this.uObjectIdPicker1.Size = new System.Drawing.Size(224, 104);
			this.uObjectIdPicker1.TabIndex = 0;
			this.Controls.Add(this.uObjectIdPicker1);
			this.Name = "frmObjectPicker";
			AddButtons("Pick an Object", new System.EventHandler(this.btnOk_Click));
			this.ResumeLayout(false);
		}
		#endregion
	}
}
