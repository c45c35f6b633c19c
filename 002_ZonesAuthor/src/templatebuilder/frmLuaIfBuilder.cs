/*
 * Keeps a working list of EvaluateEx conditions, adds entries picked in frmConditionActionSelect
 * and shows each one prefixed by its join word. Deleting an entry clears the join of whatever
 * becomes first. The caller's EvaluateExList receives the working list only on OK, and only if it
 * holds at least one condition.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ZonesFramework;

namespace ZonesAuthor.templatebuilder
{
    /// <summary>
    /// Builds the test of one if statement: conditions picked from the sentence templates, each
    /// after the first joined to those before it by "and" or "or". On OK arrEvaluates holds them
    /// as EvaluateEx entries; an edited list stays the same object with its entries replaced.
    /// </summary>
    public class frmLuaIfBuilder : frmOkCancel
    {
        /// <summary>
        /// Either the caller's list or a new one; its entries are replaced only in btnOk_Click.
        /// </summary>
        public EvaluateExList arrEvaluates;
        private ZObject selectedObject;
        /// <summary>
        /// A separate ArrayList that starts with the same entries; adds and removes go here, so
        /// Cancel leaves the caller's list with its old entries.
        /// </summary>
        private ArrayList evaluates;
        private ListBox lstConditions = new ListBox();
        private ComboBox cboJoin = new ComboBox();
        private Button btnAdd = new Button();
        private Button btnDelete = new Button();

        public frmLuaIfBuilder(ZObject obj) : this(obj, new EvaluateExList())
        {
        }

        public frmLuaIfBuilder(ZObject obj, EvaluateExList evaluateExList)
        {
            selectedObject = obj;
            arrEvaluates = evaluateExList;
            evaluates = new ArrayList(evaluateExList.arrEvaluateEx);

            lstConditions.SetBounds(12, 12, 456, 160);
            Label label = new Label();
            label.Text = "Join the next condition with";
            label.SetBounds(12, 184, 150, 16);
            cboJoin.DropDownStyle = ComboBoxStyle.DropDownList;
            cboJoin.Items.AddRange(new object[] { "and", "or" });
            cboJoin.SelectedIndex = 0;
            cboJoin.SetBounds(166, 181, 60, 21);
            btnAdd.Text = "Add Condition";
            btnAdd.SetBounds(240, 180, 110, 23);
            btnAdd.Click += new EventHandler(btnAdd_Click);
            btnDelete.Text = "Delete";
            btnDelete.SetBounds(358, 180, 110, 23);
            btnDelete.Click += new EventHandler(btnDelete_Click);
            Controls.AddRange(new Control[] { lstConditions, label, cboJoin, btnAdd, btnDelete });
            // obj must not be null, because its Name is read for the title.
            AddButtons("Build an If Statement for " + obj.Name, new EventHandler(btnOk_Click));
            BindConditions();
        }

        private void BindConditions()
        {
            lstConditions.Items.Clear();
            foreach (EvaluateEx ex in evaluates)
                lstConditions.Items.Add((ex.Join == null ? "" : ex.Join + " ") + ex.EvaluateSentenceData);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            frmConditionActionSelect frm;
            // Only an Item or a Character is passed on to the selector; any other object gets the
            // general condition list.
            if (selectedObject is Item || selectedObject is Character)
                frm = new frmConditionActionSelect(CartridgeData.Instance.Template.TemplateList, Template.templateType.Conditions, "Build Conditions", selectedObject);
            else
                frm = new frmConditionActionSelect(CartridgeData.Instance.Template.TemplateList, Template.templateType.Conditions, "Build Conditions");
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                EvaluateEx ex = new EvaluateEx();
                ex.evaluate = frm.evaluate;
                ex.EvaluateSentenceData = frm.evaluateSentenceData;
                // The join is read from the combo at the moment of adding, and the first entry
                // never gets one.
                if (evaluates.Count > 0)
                    ex.Join = cboJoin.Text;
                evaluates.Add(ex);
                BindConditions();
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (lstConditions.SelectedIndex == -1)
                return;
            // Row index and list index match, because BindConditions adds one row per entry in
            // order.
            evaluates.RemoveAt(lstConditions.SelectedIndex);
            // The first condition has nothing before it to join.
            if (evaluates.Count > 0)
                ((EvaluateEx)evaluates[0]).Join = null;
            BindConditions();
        }

        /// <summary>
        /// An if needs at least one condition: without one the dialog stays open.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (evaluates.Count == 0)
                return;
            // Replaces the list inside the same EvaluateExList object, so the caller's reference
            // sees the new conditions.
            arrEvaluates.arrEvaluateEx = evaluates;
            DialogResult = DialogResult.OK;
        }
    }
}
