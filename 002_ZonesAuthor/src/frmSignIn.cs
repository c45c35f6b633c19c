/*
 * Lays out a fixed dialog with a user-name box and a masked password box; Ok and Cancel close it
 * through their DialogResult values, which Enter and Esc also trigger.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZonesAuthor
{
	/// <summary>
	/// Asks for the author's user name and password, for signing in and for publishing. On OK they
	/// are in UserName and Password.
	/// </summary>
	public class frmSignIn : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.TextBox txtUserName;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;

		public frmSignIn(string title)
		{
			InitializeComponent();
			this.Text = title;
		}

		public string UserName
		{
			get{return this.txtUserName.Text;}
		}

		/// <summary>
		/// Returns the box's text as typed, untrimmed and possibly empty; nothing here checks it.
		/// </summary>
		public string Password
		{
			get{return this.txtPassword.Text;}
		}

		private void InitializeComponent()
		{
			this.lblUserName = new System.Windows.Forms.Label();
			this.txtUserName = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();

			this.lblUserName.Location = new System.Drawing.Point(16, 16);
			this.lblUserName.Size = new System.Drawing.Size(72, 20);
			this.lblUserName.Text = "User name:";

			this.txtUserName.Location = new System.Drawing.Point(96, 14);
			this.txtUserName.Size = new System.Drawing.Size(168, 20);
			this.txtUserName.TabIndex = 0;

			this.lblPassword.Location = new System.Drawing.Point(16, 48);
			this.lblPassword.Size = new System.Drawing.Size(72, 20);
			this.lblPassword.Text = "Password:";

			this.txtPassword.Location = new System.Drawing.Point(96, 46);
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(168, 20);
			this.txtPassword.TabIndex = 1;

			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(104, 84);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "Ok";

			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(189, 84);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";

			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(280, 120);
			this.Controls.AddRange(new Control[] { this.lblUserName, this.txtUserName, this.lblPassword, this.txtPassword, this.btnOk, this.btnCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSignIn";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
