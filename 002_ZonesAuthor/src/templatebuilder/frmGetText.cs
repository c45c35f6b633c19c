/*
 * Shows a multiline text box through frmOkCancel's AddInput. Every constructor ends in SetUp, and
 * the title states the limit when a maximum length is given.
 */
using System;
using System.Windows.Forms;

namespace ZonesAuthor.templatebuilder
{
    /// <summary>
    /// Asks for a text of several lines, up to a length when one is given; on OK it is in
    /// TextMessage.
    /// </summary>
    public class frmGetText : frmOkCancel
    {
        /// <summary>
        /// Stays null unless OK is clicked, so callers should check the dialog result first.
        /// </summary>
        public string TextMessage;
        private TextBox txtMessage = new TextBox();

        public frmGetText() : this("")
        {
        }

        public frmGetText(int maxLength) : this("", maxLength)
        {
        }

        public frmGetText(string text)
        {
            SetUp(text, "Enter the text");
        }

        public frmGetText(string text, int maxLength)
        {
            txtMessage.MaxLength = maxLength;
            SetUp(text, "Enter the text (" + maxLength + " characters at most)");
        }

        private void SetUp(string text, string title)
        {
            txtMessage.Multiline = true;
            txtMessage.ScrollBars = ScrollBars.Vertical;
            txtMessage.Height = 96;
            txtMessage.Text = text;
            // OK goes to btnOk_Click, which copies the text out before closing.
            AddInput(title, txtMessage, new EventHandler(btnOk_Click));
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            TextMessage = txtMessage.Text;
            DialogResult = DialogResult.OK;
        }
    }
}
