/*
 * A modal dialog of four labelled text boxes built by AddField, with OK and Cancel also bound to
 * Enter and Escape through AcceptButton and CancelButton. OK's click copies each trimmed field
 * into the Address behind SearchAddress before the dialog closes with DialogResult.OK. Cancel
 * leaves that Address untouched, so on a new form every field stays an empty string.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Player
{
    /// <summary>
    /// An address to look up; every field is a string, empty when not given.
    /// </summary>
    public class Address
    {
        public string street = "";
        public string city = "";
        public string state = "";
        public string zip = "";
    }

    /// <summary>
    /// Asks for the address of a play anywhere starting point. OK gives it in SearchAddress.
    /// </summary>
    public class frmGetAddressInfo : Form
    {
        private TextBox txtStreet;
        private TextBox txtCity;
        private TextBox txtState;
        private TextBox txtZip;

        /// <summary>
        /// Made with the form, so SearchAddress is never null and starts with all fields empty.
        /// </summary>
        private Address m_searchAddress = new Address();
        public Address SearchAddress
        {
            get { return m_searchAddress; }
        }

        public frmGetAddressInfo()
        {
            this.Text = "Starting Point Address";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ClientSize = new Size(300, 160);

            // Rows start at 10, 38, 66 and 94, 28 pixels apart, leaving the buttons at 126 below
            // the last box.
            txtStreet = AddField("Street:", 10);
            txtCity = AddField("City:", 38);
            txtState = AddField("State:", 66);
            txtZip = AddField("Zip:", 94);

            Button btnOk = new Button();
            btnOk.Text = "OK";
            // A button with a DialogResult closes a modal dialog once its click is handled, so
            // btnOk_Click has copied the fields by the time ShowDialog returns OK.
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Location = new Point(132, 126);
            btnOk.Click += new EventHandler(btnOk_Click);
            Button btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(214, 126);
            this.Controls.Add(btnOk);
            this.Controls.Add(btnCancel);
            this.AcceptButton = btnOk;
            this.CancelButton = btnCancel;
        }

        private TextBox AddField(string label, int top)
        {
            Label lbl = new Label();
            lbl.Text = label;
            // The label sits 3 pixels below the box's top so its text lines up with the box's
            // text.
            lbl.Location = new Point(10, top + 3);
            lbl.Size = new Size(60, 20);
            TextBox txt = new TextBox();
            txt.Location = new Point(74, top);
            txt.Size = new Size(214, 20);
            this.Controls.Add(lbl);
            this.Controls.Add(txt);
            return txt;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Trim turns a field of only spaces into an empty string.
            m_searchAddress.street = txtStreet.Text.Trim();
            m_searchAddress.city = txtCity.Text.Trim();
            m_searchAddress.state = txtState.Text.Trim();
            m_searchAddress.zip = txtZip.Text.Trim();
        }
    }
}
