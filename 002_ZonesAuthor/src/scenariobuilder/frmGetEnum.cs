using System;
using System.Windows.Forms;

namespace ZonesAuthor.scenariobuilder
{
    /// <summary>
    /// Offers the values in a drop-down list, the first chosen; on OK the choice is in
    /// SelectedValue.
    /// </summary>
    public class frmGetEnum : Form
    {
        public object SelectedValue;
        protected ComboBox cboValues = new ComboBox();

        public frmGetEnum(Array values, string title)
        {
            cboValues.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (object value in values)
                cboValues.Items.Add(value);
            if (cboValues.Items.Count > 0)
                cboValues.SelectedIndex = 0;
            frmGetString.LayOut(this, title, cboValues);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
                SelectedValue = cboValues.SelectedItem;
            base.OnFormClosing(e);
        }
    }
}
