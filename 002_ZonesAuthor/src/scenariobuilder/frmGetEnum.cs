using System;
using System.Windows.Forms;

namespace ZonesAuthor.scenariobuilder
{
    /// <summary>
    /// Offers the values in a drop-down list, the first chosen; on OK the choice is in
    /// SelectedValue.
    /// </summary>
    public class frmGetEnum : frmOkCancel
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
            AddInput(title, cboValues, new EventHandler(btnOk_Click));
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            SelectedValue = cboValues.SelectedItem;
            DialogResult = DialogResult.OK;
        }
    }
}
