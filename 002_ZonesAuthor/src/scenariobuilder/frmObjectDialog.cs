/*
 * Shows a modal dialog with a heading and an object picker, and hands the picked object back to
 * the caller through the public SelectedObject field. The caller passes the object types to offer.
 * Both buttons carry DialogResult values, so either click closes the dialog, but only the OK
 * handler copies the picker's current selection.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ZonesAuthor.usercontrols;
using ZonesFramework;

namespace ZonesAuthor.scenariobuilder
{
	public class frmObjectDialog : System.Windows.Forms.Form
	{
		#region Declarations
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblHeading;
		private ZonesAuthor.usercontrols.uObjectIdPicker uObjectIdPicker1;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Stays null unless OK was clicked, so read it only after ShowDialog returns OK.
		/// </summary>
		public ZObject SelectedObject; 
		#endregion

		#region Constructors
		public frmObjectDialog(string heading, ArrayList objects)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.lblHeading.Text = heading;

			this.uObjectIdPicker1.SetObjectTypes(objects);
		}

		public frmObjectDialog(string heading, ArrayList objects, string data)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.lblHeading.Text = heading;

			this.uObjectIdPicker1.SetObjectTypes(objects); 
		}


		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		#endregion

		#region InitializeComponent
		private void InitializeComponent()
		{
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblHeading = new System.Windows.Forms.Label();
			this.uObjectIdPicker1 = new ZonesAuthor.usercontrols.uObjectIdPicker();
			this.SuspendLayout();
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(72, 176);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(160, 176);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lblHeading
			// 
			this.lblHeading.Location = new System.Drawing.Point(16, 8);
			this.lblHeading.Name = "lblHeading";
			this.lblHeading.Size = new System.Drawing.Size(256, 23);
			this.lblHeading.TabIndex = 2;
			// 
			// uObjectIdPicker1
			// 
			this.uObjectIdPicker1.Location = new System.Drawing.Point(24, 48);
			this.uObjectIdPicker1.Name = "uObjectIdPicker1";
			this.uObjectIdPicker1.Size = new System.Drawing.Size(224, 104);
			this.uObjectIdPicker1.TabIndex = 3;
			// 
			// frmObjectDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(282, 216);
			this.Controls.Add(this.uObjectIdPicker1);
			this.Controls.Add(this.lblHeading);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmObjectDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "frmObjectDialog";
			this.ResumeLayout(false);

		} 
		#endregion

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// Runs before the form closes on OK, so the value is set by the time ShowDialog
			// returns.
			this.SelectedObject = this.uObjectIdPicker1.SelectedObject;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
		}
	}
}
