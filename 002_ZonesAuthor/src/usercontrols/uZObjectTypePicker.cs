/*
 * Shows a drop-down of object types and reports the user's pick. SetObjectTypes fills the list and
 * preselects its first entry. Later selection changes update SelectedType and raise
 * ObjectSelected. The loading flag mutes the handler while the list is rebound.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZonesAuthor.usercontrols
{
	/// <summary>
	/// Summary description for uZObjectTypePicker.
	/// </summary>
	public class uZObjectTypePicker : System.Windows.Forms.UserControl
	{
		public event System.EventHandler ObjectSelected;
		public string SelectedType;

		/// <summary>
		/// True only while SetObjectTypes swaps the data source, so binding-driven selection
		/// changes are ignored.
		/// </summary>
		private bool loading = false;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cboObject;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public uZObjectTypePicker()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.cboObject = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 16);
			this.label1.TabIndex = 3;
			this.label1.Text = "Pick an Object Type";
			// 
			// cboObject
			// 
			this.cboObject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboObject.Location = new System.Drawing.Point(8, 32);
			this.cboObject.Name = "cboObject";
			this.cboObject.Size = new System.Drawing.Size(232, 21);
			this.cboObject.TabIndex = 2;
			this.cboObject.SelectedIndexChanged += new System.EventHandler(this.cboObject_SelectedIndexChanged);
			// 
			// uZObjectTypePicker
			// 
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cboObject);
			this.Name = "uZObjectTypePicker";
			this.Size = new System.Drawing.Size(248, 72);
			this.ResumeLayout(false);

		}
		#endregion

		private void cboObject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (loading)
				return;

			// Index -1 means no selection, as happens while the list is cleared.
			if (cboObject.SelectedIndex == -1)
				return;

			SelectedType = cboObject.Text;
			// Subscribers get the type text as sender, not this control.
			if (ObjectSelected != null)
				ObjectSelected(SelectedType, EventArgs.Empty);
		}

		public void SetObjectTypes( ArrayList objectTypes )
		{
			loading = true;

			cboObject.DataSource = null;
			cboObject.DataSource = objectTypes;

			loading = false;

			// With loading already false, selecting index 0 may raise ObjectSelected; SelectedType
			// is also set directly.
			if (cboObject.Items.Count > 0)
			{
				cboObject.SelectedIndex = 0;
				SelectedType = objectTypes[0].ToString();
			}
		}

		public void BindObjectType( string type )
		{
			int index = cboObject.Items.IndexOf( type );

			// A type not in the list leaves the selection and SelectedType unchanged.
			if( index != -1 )
			{
				cboObject.SelectedIndex = index;
			}
        }
	}
}
