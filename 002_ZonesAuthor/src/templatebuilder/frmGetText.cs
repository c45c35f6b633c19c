using System;
using System.Windows.Forms;
using ZonesAuthor.scenariobuilder;

namespace ZonesAuthor.templatebuilder
{
    /// <summary>
    /// Asks for a text of several lines, up to a length when one is given; on OK it is in
    /// TextMessage.
    /// </summary>
    public class frmGetText : Form
    {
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
            frmGetString.LayOut(this, title, txtMessage);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
                TextMessage = txtMessage.Text;
            base.OnFormClosing(e);
        }
    }
}
