/*
 * Builds its prompt label and name box, then lets frmOkCancel add the buttons below them; Ok
 * accepts only a name that is non-empty after trimming.
 */
using System;
using System.Windows.Forms;

namespace ZonesAuthor.map
{
	/// <summary>
	/// Asks for a name under the given prompt; the caller reads NameVar after OK.
	/// </summary>
	public class frmGetNameDialog : frmOkCancel
	{
		public string NameVar;
		private System.Windows.Forms.Label lblPrompt;
		private System.Windows.Forms.TextBox txtName;

		public frmGetNameDialog(string prompt)
		{
			InitializeComponent();
			lblPrompt.Text = prompt;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// The trimmed text is stored even when it is rejected, so NameVar can hold an empty
			// string if the user then cancels.
			NameVar = txtName.Text.Trim();
			if (NameVar.Length == 0)
			{
				MessageBox.Show("Enter a name.", "Name", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			this.DialogResult = DialogResult.OK;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblPrompt = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			this.lblPrompt.Location = new System.Drawing.Point(12, 9);
			this.lblPrompt.Size = new System.Drawing.Size(236, 16);
			this.txtName.Location = new System.Drawing.Point(12, 28);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(236, 20);
			this.txtName.TabIndex = 0;
			this.Controls.Add(this.lblPrompt);
			this.Controls.Add(this.txtName);
			this.Name = "frmGetNameDialog";
			AddButtons("Name", new System.EventHandler(this.btnOk_Click));
			this.ResumeLayout(false);
		}
		#endregion
	}
}
