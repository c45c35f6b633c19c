using System;
using System.Windows.Forms;

namespace ZonesAuthor.scenariobuilder
{
    /// <summary>
    /// Asks for a whole number; on OK it is in SelectedValue.
    /// </summary>
    public class frmGetInt : Form
    {
        public int SelectedValue;
        private NumericUpDown numValue = new NumericUpDown();

        public frmGetInt(string title)
        {
            numValue.Minimum = int.MinValue;
            numValue.Maximum = int.MaxValue;
            frmGetString.LayOut(this, title, numValue);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
                SelectedValue = (int)numValue.Value;
            base.OnFormClosing(e);
        }
    }
}
