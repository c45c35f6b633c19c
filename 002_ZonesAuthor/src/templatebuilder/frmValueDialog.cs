/*
 * Shows either a True/False drop-down or a whole-number spinner, chosen by the kind string, and
 * preselects the given value when it can be read.
 */
using System;
using System.Windows.Forms;

namespace ZonesAuthor.templatebuilder
{
    /// <summary>
    /// Asks for a value of one kind: "truefalse" gives TrueFalse, "number" gives Value. The
    /// value given, if any, is shown first.
    /// </summary>
    public class frmValueDialog : frmOkCancel
    {
        public bool TrueFalse { get; private set; }
        public decimal Value { get; private set; }
        private ComboBox cboTrueFalse = new ComboBox();
        private NumericUpDown numValue = new NumericUpDown();

        public frmValueDialog(string kind) : this(kind, null)
        {
        }

        public frmValueDialog(string kind, string value)
        {
            if (kind == "truefalse")
            {
                cboTrueFalse.DropDownStyle = ComboBoxStyle.DropDownList;
                cboTrueFalse.Items.AddRange(new object[] { true, false });
                // Only "false", in any case, selects False; null or any other text selects True.
                cboTrueFalse.SelectedIndex = value != null && value.ToLower() == "false" ? 1 : 0;
                AddInput("Pick True or False", cboTrueFalse, new EventHandler(btnOk_Click));
            }
            else
            {
                decimal number;
                // Allows the full int range; a value that does not parse keeps the spinner at its
                // default.
                numValue.Minimum = int.MinValue;
                numValue.Maximum = int.MaxValue;
                if (decimal.TryParse(value, out number))
                    numValue.Value = number;
                AddInput("Enter a Number", numValue, new EventHandler(btnOk_Click));
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Both properties are set whatever the kind, and the control that was not shown keeps
            // its defaults: TrueFalse false and Value 0.
            TrueFalse = cboTrueFalse.SelectedIndex == 0;
            Value = numValue.Value;
            DialogResult = DialogResult.OK;
        }
    }
}
