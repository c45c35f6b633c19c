using System;
using System.Windows.Forms;
using ZonesAuthor.scenariobuilder;

namespace ZonesAuthor.templatebuilder
{
    /// <summary>
    /// Asks for a value of one kind: "truefalse" gives TrueFalse, "number" gives Value. The
    /// value given, if any, is shown first.
    /// </summary>
    public class frmValueDialog : Form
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
                cboTrueFalse.SelectedIndex = value != null && value.ToLower() == "false" ? 1 : 0;
                frmGetString.LayOut(this, "Pick True or False", cboTrueFalse);
            }
            else
            {
                decimal number;
                numValue.Minimum = int.MinValue;
                numValue.Maximum = int.MaxValue;
                if (decimal.TryParse(value, out number))
                    numValue.Value = number;
                frmGetString.LayOut(this, "Enter a Number", numValue);
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                TrueFalse = cboTrueFalse.SelectedIndex == 0;
                Value = numValue.Value;
            }
            base.OnFormClosing(e);
        }
    }
}
