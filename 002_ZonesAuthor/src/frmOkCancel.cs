using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZonesAuthor
{
	/// <summary>
	/// A fixed dialog whose Ok and Cancel stand under its other controls; the dialogs that pick
	/// or enter one thing derive from it. Ok closes the dialog only when its handler sets OK.
	/// </summary>
	public class frmOkCancel : System.Windows.Forms.Form
	{
		protected System.Windows.Forms.Button btnOk;
		protected System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Call at the end of InitializeComponent, once the other controls are in place.
		/// </summary>
		protected void AddButtons(string title, EventHandler okClick)
		{
			int right = Controls.Cast<Control>().Max(c => c.Right), bottom = Controls.Cast<Control>().Max(c => c.Bottom) + 10;
			this.btnOk = new Button { Location = new Point(right - 156, bottom), Name = "btnOk", Size = new Size(75, 23), Text = "Ok" };
			this.btnOk.Click += okClick;
			this.btnCancel = new Button { DialogResult = DialogResult.Cancel, Location = new Point(right - 75, bottom), Name = "btnCancel", Size = new Size(75, 23), Text = "Cancel" };
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(right + 12, bottom + 34);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = title;
		}

		/// <summary>
		/// Lays out a dialog that asks for one value: the title as its prompt, the input under it,
		/// then Ok and Cancel.
		/// </summary>
		protected void AddInput(string title, Control input, EventHandler okClick)
		{
			this.Controls.Add(new Label { AutoSize = true, Location = new Point(12, 12), Text = title });
			input.Location = new Point(12, 32);
			input.Width = 296;
			this.Controls.Add(input);
			AddButtons(title, okClick);
		}
	}
}
