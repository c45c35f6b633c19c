using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ZonesFramework;

namespace ZonesAuthor.scenariobuilder
{
    /// <summary>
    /// The twin of frmEventPicker for actions: objType is one object type name or a
    /// comma-separated list; the actions offered are the common ZObject actions, then those of
    /// the chosen type. On OK the action is in SelectedEnum.
    /// </summary>
    public class frmActionPicker : frmOkCancel
    {
        public System.Enum SelectedEnum;
        private ComboBox cboObjects = new ComboBox();
        private ComboBox cboActions = new ComboBox();

        public frmActionPicker(string objType)
        {
            Panel pnl = new Panel();
            pnl.Height = 56;
            cboObjects.DropDownStyle = ComboBoxStyle.DropDownList;
            cboObjects.Width = 296;
            cboActions.DropDownStyle = ComboBoxStyle.DropDownList;
            cboActions.Location = new Point(0, 32);
            cboActions.Width = 296;
            pnl.Controls.Add(cboObjects);
            pnl.Controls.Add(cboActions);
            AddInput("Pick an action for " + objType, pnl, new EventHandler(btnOk_Click));

            cboObjects.SelectedIndexChanged += new EventHandler(cboObjects_SelectedIndexChanged);
            foreach (string obj in objType.Split(','))
                cboObjects.Items.Add(obj.Trim());
            cboObjects.SelectedIndex = 0;
        }

        private void cboObjects_SelectedIndexChanged(object sender, EventArgs e)
        {
            ArrayList arr = new ArrayList(Enum.GetValues(typeof(ZObject.ZActions)));
            Type objectActions = typeof(ZObject).Assembly.GetType("ZonesFramework." + cboObjects.SelectedItem + "+Actions");
            if (objectActions != null)
                arr.AddRange(Enum.GetValues(objectActions));
            cboActions.DataSource = arr;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            SelectedEnum = (Enum)cboActions.SelectedItem;
            DialogResult = DialogResult.OK;
        }
    }
}
