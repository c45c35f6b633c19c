/*
 * A quick-entry dialog for a character: it collects a name, an image file and three checkbox
 * flags. On Ok, SetCharacter copies these into the public fields, which the caller reads after the
 * dialog closes. If validation or copying returns false, the dialog result is set to None to keep
 * the form open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZonesAuthor.wizards.Complex
{
	/// <summary>
	/// Summary description for frmCharacterDialog.
	/// </summary>
	public class frmCharacterDialog : System.Windows.Forms.Form
	{	

		/// <summary>
		/// If the caller sets this before showing the dialog, that object is updated in place;
		/// otherwise Ok creates a new one.
		/// </summary>
		public ZonesFramework.Character character;
		/// <summary>
		/// Keeps its earlier value, at first "", when no image file is selected.
		/// </summary>
		public string mediaPath = "";
		public bool takeable;
		public bool giveable;
		public bool dropable;

		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.CheckBox cboTakeable;
		private System.Windows.Forms.CheckBox cboGiveable;
		private System.Windows.Forms.CheckBox cboDropable;
		private System.Windows.Forms.TextBox txtCharName;
		private ZonesAuthor.usercontrols.ZImageSelect zImageSelect1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmCharacterDialog()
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
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmCharacterDialog));
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.label8 = new System.Windows.Forms.Label();
			this.txtCharName = new System.Windows.Forms.TextBox();
			this.cboTakeable = new System.Windows.Forms.CheckBox();
			this.cboGiveable = new System.Windows.Forms.CheckBox();
			this.cboDropable = new System.Windows.Forms.CheckBox();
			this.zImageSelect1 = new ZonesAuthor.usercontrols.ZImageSelect();
			this.SuspendLayout();
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(224, 344);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(136, 344);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 4;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			this.label8.Location = new System.Drawing.Point(8, 16);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(96, 23);
			this.label8.TabIndex = 15;
			this.label8.Text = "Character Name:";
			this.txtCharName.Location = new System.Drawing.Point(136, 16);
			this.txtCharName.Name = "txtCharName";
			this.txtCharName.Size = new System.Drawing.Size(200, 20);
			this.txtCharName.TabIndex = 0;
			this.txtCharName.Text = "";
			this.cboTakeable.Location = new System.Drawing.Point(56, 296);
			this.cboTakeable.Name = "cboTakeable";
			this.cboTakeable.TabIndex = 24;
			this.cboTakeable.Text = "Takeable";
			this.cboGiveable.Location = new System.Drawing.Point(160, 296);
			this.cboGiveable.Name = "cboGiveable";
			this.cboGiveable.TabIndex = 25;
			this.cboGiveable.Text = "Giveable";
			this.cboDropable.Location = new System.Drawing.Point(280, 296);
			this.cboDropable.Name = "cboDropable";
			this.cboDropable.TabIndex = 26;
			this.cboDropable.Text = "Dropable";
			this.zImageSelect1.Extension = null;
			this.zImageSelect1.FileName = null;
			this.zImageSelect1.Location = new System.Drawing.Point(16, 48);
			this.zImageSelect1.Name = "zImageSelect1";
			this.zImageSelect1.Size = new System.Drawing.Size(432, 232);
			this.zImageSelect1.TabIndex = 27;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(466, 383);
			this.Controls.Add(this.cboDropable);
			this.Controls.Add(this.cboGiveable);
			this.Controls.Add(this.cboTakeable);
			this.Controls.Add(this.txtCharName);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.zImageSelect1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmCharacterDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Quick Character Entry";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if(!this.ValidateFields())
			{
				// None overrides the button's OK result and keeps the dialog open.
				this.DialogResult = DialogResult.None;
				return;
			}
		
			if(this.SetCharacter())
				this.DialogResult = DialogResult.OK;
			else
				this.DialogResult = DialogResult.None;
		}

		private bool SetCharacter()
		{
			bool ret=true;

			// Only creates a Character when the caller did not provide one.
			if(null == this.character)
				this.character = new ZonesFramework.Character();
			this.character.Name = this.txtCharName.Text;

			this.character.Name = this.txtCharName.Text;

			if(this.zImageSelect1.FileName!=null)
			{
				this.mediaPath = this.zImageSelect1.FileName;
			}

			// The flags are copied to the public fields, not to the character object.
			this.takeable = this.cboTakeable.Checked;
			this.giveable = this.cboGiveable.Checked;
			this.dropable = this.cboDropable.Checked;

			return ret;
		}

		private bool ValidateFields()
		{
			// Currently every input passes, because ret is never set to false.
			bool ret = true;

			return ret;
		}
	}
}
