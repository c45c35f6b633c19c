/*
 * A fixed-size modal dialog that collects an item name, an image file from the image selector and
 * three checkbox flags. When Ok is pressed, btnOk_Click copies the selector's FileName into
 * mediaPath, runs ValidateFields, and then SetItem writes the name into item and the checkbox
 * states into the public takeable, giveable and dropable fields. Those fields are outputs only:
 * nothing in the dialog copies them back into the controls when it opens.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZonesAuthor;
using ZonesFramework;
using ZonesAuthor.ZObjects;
using System.Web;
using System.Xml.Serialization;
namespace ZonesAuthor.wizards.Complex
{
	/// <summary>
	/// Summary description for frmItemDialog.
	/// </summary>
	public class frmItemDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// When this is still null on Ok, SetItem creates a new Item; an Item assigned beforehand
		/// is updated in place.
		/// </summary>
		public Item item;
		/// <summary>
		/// Written from the matching checkbox only when Ok is pressed.
		/// </summary>
		public bool takeable;
		public bool giveable;
		public bool dropable;

		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.CheckBox cboTakeable;
		private System.Windows.Forms.CheckBox cboGiveable;
		private System.Windows.Forms.CheckBox cboDropable;
		private ZonesAuthor.usercontrols.ZImageSelect zImageSelect1;
		private System.Windows.Forms.TextBox txtItemName;

		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Receives zImageSelect1.FileName, which the designer sets to null, so this can become
		/// null after Ok.
		/// </summary>
		public string mediaPath = "";
		public frmItemDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
		}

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmItemDialog));
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.label8 = new System.Windows.Forms.Label();
			this.txtItemName = new System.Windows.Forms.TextBox();
			this.cboTakeable = new System.Windows.Forms.CheckBox();
			this.cboGiveable = new System.Windows.Forms.CheckBox();
			this.cboDropable = new System.Windows.Forms.CheckBox();
			this.zImageSelect1 = new ZonesAuthor.usercontrols.ZImageSelect();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(224, 344);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(136, 344);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 4;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 16);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(96, 23);
			this.label8.TabIndex = 15;
			this.label8.Text = "Item Name:";
			// 
			// txtItemName
			// 
			this.txtItemName.Location = new System.Drawing.Point(136, 16);
			this.txtItemName.Name = "txtItemName";
			this.txtItemName.Size = new System.Drawing.Size(200, 20);
			this.txtItemName.TabIndex = 0;
			this.txtItemName.Text = "";
			// 
			// cboTakeable
			// 
			this.cboTakeable.Location = new System.Drawing.Point(56, 296);
			this.cboTakeable.Name = "cboTakeable";
			this.cboTakeable.TabIndex = 24;
			this.cboTakeable.Text = "Takeable";
			// 
			// cboGiveable
			// 
			this.cboGiveable.Location = new System.Drawing.Point(160, 296);
			this.cboGiveable.Name = "cboGiveable";
			this.cboGiveable.TabIndex = 25;
			this.cboGiveable.Text = "Giveable";
			// 
			// cboDropable
			// 
			this.cboDropable.Location = new System.Drawing.Point(280, 296);
			this.cboDropable.Name = "cboDropable";
			this.cboDropable.TabIndex = 26;
			this.cboDropable.Text = "Dropable";
			// 
			// zImageSelect1
			// 
			this.zImageSelect1.Extension = null;
			this.zImageSelect1.FileName = null;
			this.zImageSelect1.Location = new System.Drawing.Point(16, 48);
			this.zImageSelect1.Name = "zImageSelect1";
			this.zImageSelect1.Size = new System.Drawing.Size(432, 232);
			this.zImageSelect1.TabIndex = 27;
			// 
			// frmItemDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(466, 383);
			this.Controls.Add(this.cboDropable);
			this.Controls.Add(this.cboGiveable);
			this.Controls.Add(this.cboTakeable);
			this.Controls.Add(this.txtItemName);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.zImageSelect1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmItemDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Quick Item Entry";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// The path is captured before validation, so it is updated even if the dialog then
			// stays open.
			mediaPath = zImageSelect1.FileName;
			if(!ValidateFields())
			{
				// btnOk's designer DialogResult is OK, so resetting it to None here is what keeps
				// the modal dialog open for correction.
				this.DialogResult = DialogResult.None;
				return;
			}
			
			if(SetItem())
			{
				this.DialogResult = DialogResult.OK;
			}
			else
			{
				this.DialogResult = DialogResult.None;
			}
		}

		private bool SetItem()
		{
			bool ok = true;

			if(item == null)
			{
				item = new Item();
			}

			// Only the name goes into the Item; the image path and flags stay in this form's
			// public fields.
			item.Name = this.txtItemName.Text;
			mediaPath = zImageSelect1.FileName;
			takeable = cboTakeable.Checked;
			giveable = cboGiveable.Checked;
			dropable = cboDropable.Checked;

			return ok;
		}


		private bool ValidateFields()
		{
			bool ok = true;
	
			return ok;
		}

	}
}
