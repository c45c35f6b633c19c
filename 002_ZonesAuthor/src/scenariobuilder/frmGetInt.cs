/*
 * Asks for a whole number through a NumericUpDown. Ok copies its Value, cast to int, into
 * SelectedValue and closes with OK.
 */
using System;
using System.Windows.Forms;

namespace ZonesAuthor.scenariobuilder
{
    /// <summary>
    /// Asks for a whole number; on OK it is in SelectedValue.
    /// </summary>
    public class frmGetInt : frmOkCancel
    {
        public int SelectedValue;
        private NumericUpDown numValue = new NumericUpDown();

        public frmGetInt(string title)
        {
            // NumericUpDown starts limited to 0 through 100. Spanning int's whole range lets any
            // int be entered, and the cast at Ok always fits.
            numValue.Minimum = int.MinValue;
            numValue.Maximum = int.MaxValue;
            AddInput(title, numValue, new EventHandler(btnOk_Click));
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            SelectedValue = (int)numValue.Value;
            DialogResult = DialogResult.OK;
        }
    }
}
