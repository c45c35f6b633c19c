using System;
using System.Windows.Forms;

namespace ZonesAuthor.scenariobuilder
{
    /// <summary>
    /// Asks for one line of text; on OK it is in SelectedText.
    /// </summary>
    public class frmGetString : frmOkCancel
    {
        public string SelectedText;
        private TextBox txtValue = new TextBox();

        public frmGetString(string title)
        {
            AddInput(title, txtValue, new EventHandler(btnOk_Click));
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            SelectedText = txtValue.Text;
            DialogResult = DialogResult.OK;
        }
    }
}
