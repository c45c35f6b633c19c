using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZonesAuthor.scenariobuilder
{
    /// <summary>
    /// Asks for one line of text; on OK it is in SelectedText.
    /// </summary>
    public class frmGetString : Form
    {
        public string SelectedText;
        protected TextBox txtValue = new TextBox();

        public frmGetString(string title)
        {
            LayOut(this, title, txtValue);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
                SelectedText = txtValue.Text;
            base.OnFormClosing(e);
        }

        /// <summary>
        /// The layout the small value dialogs share: the title as caption and label, the input
        /// control below it, then Ok and Cancel.
        /// </summary>
        internal static void LayOut(Form form, string title, Control input)
        {
            Label label = new Label();
            label.Text = title;
            label.Location = new Point(12, 12);
            label.Size = new Size(296, 16);
            input.Location = new Point(12, 32);
            input.Width = 296;
            Button btnOk = new Button();
            btnOk.Text = "Ok";
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Location = new Point(152, input.Bottom + 12);
            Button btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(233, input.Bottom + 12);
            form.Controls.AddRange(new Control[] { label, input, btnOk, btnCancel });
            form.AcceptButton = btnOk;
            form.CancelButton = btnCancel;
            form.Text = title;
            form.ClientSize = new Size(320, btnOk.Bottom + 12);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
