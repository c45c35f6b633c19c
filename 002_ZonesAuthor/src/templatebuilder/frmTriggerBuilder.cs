/*
 * Lets the user edit the triggers of one cartridge object. Each trigger is a Condition in the
 * object's Conditions list, holding a list of Evaluate conditions and two action lists, shown on
 * the Actions(True) and Actions(False) tabs. The object is either chosen through two combo boxes
 * (a type name, then an instance) or passed to a constructor. BindObjectData then fills the
 * trigger list, and that list's selection handler loads the chosen trigger into selectedTrigger
 * and fills the condition and action lists. Trigger row positions are used as indices into
 * Conditions, so adds, deletes, moves and pastes change both in step. New and edited entries come
 * from frmTriggerSelect and frmConditionActionSelect, and copy and paste go through
 * CartridgeData.Instance.ObjectClipboard as a model object followed by its TemplateData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.XPath;
using ZonesFramework;
using ZonesAuthor;

namespace ZonesAuthor.templatebuilder
{
    public partial class frmTriggerBuilder : Form
    {
        /// <summary>
        /// The object whose Conditions are being edited. It is set by the object-bound constructors
        /// or by cboCartridgeObjects_SelectedIndexChanged, and read by the add, delete, move and
        /// paste handlers.
        /// </summary>
        private ZObject selectedObject = null;
        /// <summary>
        /// The Condition behind the selected trigger row, looked up by row index in
        /// lstTriggers_SelectedIndexChanged. The condition and action handlers add to and remove
        /// from its lists, so it stays null until a trigger row has been selected.
        /// </summary>
        private Condition selectedTrigger = null;
        /// <summary>
        /// Element type passed to frmTriggerSelect when a new trigger is created. It is set from
        /// the runtime class name in the object-bound constructors, and from the chosen type name
        /// in cboObjects_SelectedIndexChanged and Refresh.
        /// </summary>
        private Template.elementType selectedElementType;
        // used to show the trigger with hyperlink info in it.
        private usercontrols.RichTextBoxLinks.RichTextBoxEx rtSentence;
        /// <summary>
        /// True only while Refresh rebinds the lists; BindObjectData reads it to skip focusing the
        /// trigger list during that rebuild.
        /// </summary>
        private bool bRefreshing = false;
        /// <summary>
        /// Parent window, told through TriggerBuilderClosing when this form closes; the closing
        /// handler checks it for null first.
        /// </summary>
        private frmMain frmMain;
        /// <summary>
        /// Set only in "new" mode, so that cancelling the trigger selector opened from the
        /// constructor also ends this dialog with DialogResult.Cancel.
        /// </summary>
        private bool bCalledModal = false;

        /// <summary>
        /// Builds the free-browsing form. The type combo is filled, and choosing its first entry
        /// raises cboObjects_SelectedIndexChanged, which fills the instance combo and, through that
        /// combo's own selection event, binds the first object's triggers.
        /// </summary>
        public frmTriggerBuilder(frmMain parent)
        {
            // Controls must exist before the combos are bound below.
            InitializeComponent();
            // bind objects to list
            ArrayList cartridgeObjectNames = Cartridge.GetFriendlyCartridgeObjectNames();
            cartridgeObjectNames.Remove("Media"); // hide aliasname - you can't attach triggers to a media file.
            cartridgeObjectNames.Remove("Variable"); // hide aliasname - you can't attach triggers to variables.
            // Assigning DataSource and then SelectedIndex = 0 can raise
            // cboObjects_SelectedIndexChanged. If the name list were empty, setting SelectedIndex
            // to 0 would throw.
            cboObjects.DataSource = cartridgeObjectNames;
            cboObjects.SelectedIndex = 0;
            cboObjects.Focus();
            // Runs the instance handler directly once more when the instance combo has entries, so
            // that selectedObject and the trigger list follow its first entry.
            if (cboCartridgeObjects.Items.Count > 0)
                cboCartridgeObjects_SelectedIndexChanged(this, EventArgs.Empty);

            // The sentence box is not added to Controls; LoadTemplateWithData only uses it to
            // assemble display text.
            rtSentence = new ZonesAuthor.usercontrols.RichTextBoxLinks.RichTextBoxEx();
            this.frmMain = parent;
        }

        /// <summary>
        /// Opens the builder on one given object and hides both combos. Mode "new" goes straight
        /// into trigger creation, and a non-null condition selects that condition's row.
        /// </summary>
        public frmTriggerBuilder(frmMain parent, ZObject zObject, Condition condition, string mode)
        {
            // Controls are created before the combos are hidden and the label is rewritten.
            InitializeComponent();
            cboObjects.Hide();
            cboCartridgeObjects.Hide();
            selectedObject = zObject;
            // The label shows the runtime class name and the object name, e.g. "[Zone] Start area"
            // for a Zone named Start area.
            lblObjects.Text = "[" + zObject.GetType().Name + "] " + zObject.Name;

            // Maps the runtime class name to a template element type. Timers and variables match
            // with or without the Z prefix, while input only matches ZInput; any other class name
            // leaves selectedElementType at its default value.
            switch (selectedObject.GetType().Name)
            {
                case "Cartridge":
                    selectedElementType = Template.elementType.Cartridge;
                    break;
                case "Zone":
                    selectedElementType = Template.elementType.Zone;
                    break;
                case "Item":
                    selectedElementType = Template.elementType.Item;
                    break;
                case "Task":
                    selectedElementType = Template.elementType.Task;
                    break;
                case "Character":
                    selectedElementType = Template.elementType.Character;
                    break;
                case "Timer":
                case "ZTimer":
                    selectedElementType = Template.elementType.Timer;
                    break;
                case "Variable":
                case "ZVariable":
                    selectedElementType = Template.elementType.Variable;
                    break;
                case "ZInput":
                    selectedElementType = Template.elementType.Input;
                    break;
            }

            // Rebinds lstTriggers from selectedObject.Conditions and selects the first row; it
            // needs selectedObject, which is set just above.
            BindObjectData();

            rtSentence = new ZonesAuthor.usercontrols.RichTextBoxLinks.RichTextBoxEx();
            this.frmMain = parent;
            // InitializeComponent creates OK and Cancel hidden, and they are shown only by the two
            // object-bound constructors. OK closes the dialog through its DialogResult.
            btnOk.Show();
            btnCancel.Show();
            // In "new" mode the trigger selector opens at once. If it is cancelled, bCalledModal
            // makes btnNewTrigger_Click set this form's DialogResult to Cancel.
            if (mode == "new")
            {
                bCalledModal = true;
                btnNewTrigger_Click(null, EventArgs.Empty);
            }

            // Finds the given condition by Id and selects the row at the same position. This works
            // because BindObjectData adds one row per condition in list order, and a trigger added
            // in "new" mode is appended to both. If no Id matches, the first row chosen by
            // BindObjectData stays selected.
            if (condition != null)
            {
                int idx = 0;
                // idx counts conditions in list order, so it is also the row index in lstTriggers.
                foreach (Condition cond in selectedObject.Conditions)
                {
                    if (cond.Id == condition.Id)
                    {
                        lstTriggers.Items[idx].Selected = true;
                        break;
                    }
                    idx++;
                }
            }
        }

        /// <summary>
        /// Same as the previous object-bound constructor, but without the object label, the "new"
        /// mode or the row preselection.
        /// </summary>
        public frmTriggerBuilder(frmMain parent, ZObject zObject)
        {
            InitializeComponent();
            cboObjects.Hide();
            cboCartridgeObjects.Hide();
            selectedObject = zObject;

            // Same class-name mapping as in the other object-bound constructor.
            switch (selectedObject.GetType().Name)
            {
                case "Cartridge":
                    selectedElementType = Template.elementType.Cartridge;
                    break;
                case "Zone":
                    selectedElementType = Template.elementType.Zone;
                    break;
                case "Item":
                    selectedElementType = Template.elementType.Item;
                    break;
                case "Task":
                    selectedElementType = Template.elementType.Task;
                    break;
                case "Character":
                    selectedElementType = Template.elementType.Character;
                    break;
                case "Timer":
                case "ZTimer":
                    selectedElementType = Template.elementType.Timer;
                    break;
                case "Variable":
                case "ZVariable":
                    selectedElementType = Template.elementType.Variable;
                    break;
                case "ZInput":
                    selectedElementType = Template.elementType.Input;
                    break;
            }

            BindObjectData();

            rtSentence = new ZonesAuthor.usercontrols.RichTextBoxLinks.RichTextBoxEx();
            this.frmMain = parent;
            btnOk.Show();
            btnCancel.Show();
        }

        /// <summary>
        /// Rebuilds the instance combo for the current type name, like
        /// cboObjects_SelectedIndexChanged, but with bRefreshing set so that BindObjectData does
        /// not take focus. Its switch has no Variable or Input case, so for those names the
        /// instance combo and all four lists stay empty. It is declared without override, so a call
        /// through a Control or Form reference runs the base Refresh instead of this one.
        /// </summary>
        public void Refresh()
        {
            // There is nothing to rebuild while no type name is chosen.
            if (cboObjects.SelectedIndex == -1)
                return;

            bRefreshing = true;

            String selectedItem = (String)cboObjects.SelectedItem;
            // DataSource is cleared first because a WinForms combo does not accept Items.Add while
            // it is bound, and the Cartridge case needs Items.Add.
            cboCartridgeObjects.DataSource = null;
            // All four lists are cleared so that no rows from the previous object remain while the
            // new one is bound.
            lstTriggers.Items.Clear();
            lstConditions.Items.Clear();
            lstActionsTrue.Items.Clear();
            lstActionsFalse.Items.Clear();

            switch (selectedItem)
            {
                case "Cartridge":
                    // The cartridge is a single object, so only its name string goes into the
                    // combo. The Tag type lets cboCartridgeObjects_SelectedIndexChanged map that
                    // string back to the cartridge.
                    cboCartridgeObjects.Items.Add(CartridgeData.Instance.Cartridge.Name);
                    cboCartridgeObjects.Tag = typeof(ZonesFramework.Cartridge);
                    selectedElementType = Template.elementType.Cartridge;
                    break;
                case "Zone":
                    cboCartridgeObjects.DataSource = CartridgeData.Instance.Cartridge.Zones;
                    cboCartridgeObjects.Tag = typeof(ZonesFramework.Zone);
                    selectedElementType = Template.elementType.Zone;
                    break;
                case "Item":
                    cboCartridgeObjects.DataSource = CartridgeData.Instance.Cartridge.Items;
                    cboCartridgeObjects.Tag = typeof(ZonesFramework.Item);
                    selectedElementType = Template.elementType.Item;
                    break;
                case "Task":
                    cboCartridgeObjects.DataSource = CartridgeData.Instance.Cartridge.Tasks;
                    cboCartridgeObjects.Tag = typeof(ZonesFramework.Task);
                    selectedElementType = Template.elementType.Task;
                    break;
                case "Character":
                    cboCartridgeObjects.DataSource = CartridgeData.Instance.Cartridge.Characters;
                    cboCartridgeObjects.Tag = typeof(ZonesFramework.Character);
                    selectedElementType = Template.elementType.Character;
                    break;
                case "Timer":
                    cboCartridgeObjects.DataSource = CartridgeData.Instance.Cartridge.Timers;
                    cboCartridgeObjects.Tag = typeof(ZonesFramework.ZTimer);
                    selectedElementType = Template.elementType.Timer;
                    break;
                case "ZInput":
                    cboCartridgeObjects.DataSource = CartridgeData.Instance.Cartridge.ZInputs;
                    cboCartridgeObjects.Tag = typeof(ZonesFramework.ZInput);
                    selectedElementType = Template.elementType.Input;
                    break;
            }

            // Choosing the first instance can raise cboCartridgeObjects_SelectedIndexChanged,
            // which binds that instance's triggers while bRefreshing is still true.
            if (cboCartridgeObjects.Items.Count > 0)
                cboCartridgeObjects.SelectedIndex = 0;
            bRefreshing = false;
        }

        /// <summary>
        /// Lets the user pick a trigger template, creates a Condition keyed by it on
        /// selectedObject, and appends a row. The row's Tag is the TemplateData, not the Condition,
        /// so the row is tied to its condition only by its index.
        /// </summary>
        private void btnNewTrigger_Click(object sender, EventArgs e)
        {
            frmTriggerSelect frmTrigger = null;
            // Items and characters use the selector overload that also receives the object itself.
            if (selectedObject is Item || selectedObject is Character)
            {
                frmTrigger = new frmTriggerSelect(CartridgeData.Instance.Template.TemplateList, selectedElementType, selectedObject);
                if(frmTrigger.ShowDialog(this) == DialogResult.OK)
                {
                    Condition trigger = new Condition(frmTrigger.selectedTemplate.Key);
                    trigger.Target = selectedObject;
                    // Templates whose internal key is Command or CommandWith mark the condition as
                    // custom and carry the template's CustomId.
                    if (frmTrigger.selectedTemplate.InternalKey == "Command" ||
                            frmTrigger.selectedTemplate.InternalKey == "CommandWith")
                    {
                        trigger.Custom = true;
                        trigger.CustomId = frmTrigger.selectedTemplate.CustomId;
                    }
                    // The condition is appended to Conditions and the row to lstTriggers, keeping
                    // both at the same index; lstTriggers_SelectedIndexChanged, delete and the
                    // move buttons rely on that.
                    selectedObject.Conditions.Add(trigger);

                    ListViewItem lvi = new ListViewItem(frmTrigger.selectedTemplate.TemplateText);
                    lvi.Tag = frmTrigger.selectedTemplate;
                    lvi.SubItems.Add(frmTrigger.selectedTemplate.TemplateText);
                    // The row is marked selected before it is added, so the new trigger becomes
                    // the selected one and its lists are loaded by the selection handler.
                    lvi.Checked = true;
                    lvi.Selected = true;
                    lstTriggers.Items.Add(lvi);
                    lstTriggers.Focus();

                    return;
                }
                else if (bCalledModal)
                {
                    // The selector was cancelled while opened from the "new" constructor, so the
                    // whole dialog ends with Cancel.
                    DialogResult = DialogResult.Cancel;
                    Application.DoEvents();
                    return;
                }
            }
            else
            {
                // Other object types get the selector without the object, and there is no Command
                // or CommandWith handling here.
                frmTrigger = new frmTriggerSelect(CartridgeData.Instance.Template.TemplateList, selectedElementType);
                if(frmTrigger.ShowDialog(this) == DialogResult.OK)
                {
                    Condition trigger = new Condition(frmTrigger.selectedTemplate.Key);
                    trigger.Target = selectedObject;
                    selectedObject.Conditions.Add(trigger);

                    ListViewItem lvi = new ListViewItem(frmTrigger.selectedTemplate.TemplateText);
                    lvi.Tag = frmTrigger.selectedTemplate;
                    lvi.SubItems.Add(frmTrigger.selectedTemplate.TemplateText);
                    lvi.Checked = true;
                    lvi.Selected = true;
                    lstTriggers.Items.Add(lvi);
                    lstTriggers.Focus();

                    return;
                }
                else if (bCalledModal)
                    btnCancel_Click(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Removes the selected trigger row and the condition at the same index, then rebinds,
        /// which reselects the first row. No confirmation is asked, unlike for conditions and
        /// actions, and any exception from the removal or rebinding is caught and ignored.
        /// </summary>
        private void btnDeleteTrigger_Click(object sender, EventArgs e)
        {
            if (lstTriggers.SelectedItems.Count == 0)
                return;

            // The index is read before the row is removed, since SelectedIndices no longer holds
            // it afterwards.
            int selIndex = lstTriggers.SelectedIndices[0];

            lstTriggers.Items.Remove(lstTriggers.SelectedItems[0]);
            try
            {
                // Removing the condition at the row's index depends on lstTriggers and Conditions
                // being aligned.
                selectedObject.Conditions.RemoveAt(selIndex);
                if (selectedObject != null)
                    BindObjectData();
            }
            catch { }
        }

        /// <summary>
        /// Adds a condition to the selected trigger. The dialog's evaluate goes into
        /// selectedTrigger.EvaluateList and a row with its sentence text is appended, with the
        /// Evaluate as Tag so that modify, delete and copy can reach it.
        /// </summary>
        private void btnNewCondition_Click(object sender, EventArgs e)
        {
            if (lstTriggers.SelectedItems.Count == 0)
                return;

            frmConditionActionSelect frmCondition = null;
            TemplateData templateData = (TemplateData)lstTriggers.SelectedItems[0].Tag;
            // Items and characters pass the object to the dialog, as in btnNewTrigger_Click.
            if (selectedObject is Item || selectedObject is Character)
            {
                frmCondition = new frmConditionActionSelect(CartridgeData.Instance.Template.TemplateList, Template.templateType.Conditions, "Build Conditions", selectedObject);
            }
            else
            {
                frmCondition = new frmConditionActionSelect(CartridgeData.Instance.Template.TemplateList, Template.templateType.Conditions, "Build Conditions");
            }

            if (frmCondition.ShowDialog(this) == DialogResult.OK)
            {
                // selectedTrigger was set when the trigger row was selected, which the selection
                // check above ensures has happened.
                selectedTrigger.EvaluateList.Add(frmCondition.evaluate);
                ListViewItem lvi = new ListViewItem(frmCondition.evaluateSentenceData);
                lvi.Tag = frmCondition.evaluate;
                lvi.SubItems.Add(frmCondition.evaluate.Keyword);
                lvi.Checked = true;
                lstConditions.Items.Add(lvi);
            }
        }

        /// <summary>
        /// Adds an action to the list that belongs to the visible tab. The same tab check picks
        /// both the model list and the list view, so the two stay paired.
        /// </summary>
        private void btnNewAction_Click(object sender, EventArgs e)
        {
            if (lstTriggers.SelectedItems.Count == 0)
                return;

            TemplateData templateData = (TemplateData)lstTriggers.SelectedItems[0].Tag;
            frmConditionActionSelect frmAction;
            frmAction = new frmConditionActionSelect(CartridgeData.Instance.Template.TemplateList, Template.templateType.Actions, "Build Actions");

            if (frmAction.ShowDialog(this) == DialogResult.OK)
            {
                // The Actions(True) tab feeds ActionList; the other tab feeds ActionListFalse.
                if (tabControl1.SelectedTab == tabActionTrue)
                {
                    selectedTrigger.ActionList.Add(frmAction.actionItem);
                }
                else
                {
                    selectedTrigger.ActionListFalse.Add(frmAction.actionItem);
                }
                ListViewItem lvi = new ListViewItem(frmAction.actionSentenceData);
                lvi.Tag = frmAction.actionItem;
                lvi.SubItems.Add(frmAction.actionItem.SentenceWithData);
                lvi.Checked = true;
                if (tabControl1.SelectedTab == tabActionTrue)
                {
                    lstActionsTrue.Items.Add(lvi);
                }
                else
                {
                    lstActionsFalse.Items.Add(lvi);
                }
            }
        }

        /// <summary>
        /// Replaces the selected action row in the visible tab with the dialog's result, keeping
        /// its position by removing the row and reinserting it at the same index.
        /// </summary>
        private void btnModifyAction_Click(object sender, EventArgs e)
        {
            if (lstTriggers.SelectedItems.Count == 0)
                return;

            ListViewItem lvi = null;
            int idx = -1;
            ActionItem condition = null;
            if (tabControl1.SelectedTab == tabActionTrue)
            {
                if (lstActionsTrue.SelectedItems.Count == 0)
                    return;
                // The action is taken from the row's Tag, as for conditions, since actions without a
                // template have no row.
                condition = (ActionItem)lstActionsTrue.SelectedItems[0].Tag;
                lvi = lstActionsTrue.SelectedItems[0];
                idx = lstActionsTrue.SelectedIndices[0];
            }
            // Only one of the two tab checks can match, so lvi and idx come from the visible tab's
            // list.
            if (tabControl1.SelectedTab == tabActionFalse)
            {
                if (lstActionsFalse.SelectedItems.Count == 0)
                    return;
                condition = (ActionItem)lstActionsFalse.SelectedItems[0].Tag;
                lvi = lstActionsFalse.SelectedItems[0];
                idx = lstActionsFalse.SelectedIndices[0];
            }
            TemplateData templateData = (TemplateData)lstTriggers.SelectedItems[0].Tag;

            // Uses the dialog overload that takes the existing action; btnNewAction_Click uses the
            // one without it.
            frmConditionActionSelect frmAction = new frmConditionActionSelect(condition, CartridgeData.Instance.Template.TemplateList, Template.templateType.Actions, "Build Actions");
            if (frmAction.ShowDialog(this) == DialogResult.OK)
            {
                // The same ListViewItem is edited, removed and reinserted at idx; SubItems.Add
                // appends one more subitem on each modification.
                lvi.Text = frmAction.actionSentenceData;
                lvi.Tag = frmAction.actionItem;
                lvi.SubItems.Add(frmAction.actionSentenceData);
                lvi.Checked = true;
                if (tabControl1.SelectedTab == tabActionTrue)
                {
                    lstActionsTrue.Items.RemoveAt(idx);
                    lstActionsTrue.Items.Insert(idx, lvi);
                }
                else
                {
                    lstActionsFalse.Items.RemoveAt(idx);
                    lstActionsFalse.Items.Insert(idx, lvi);
                }
            }
        }

        /// <summary>
        /// Edits the selected condition row the same way btnModifyAction_Click edits an action row.
        /// For items and characters it picks the dialog overload that takes the object.
        /// </summary>
        private void btnModifyCondition_Click(object sender, EventArgs e)
        {
            if (lstTriggers.SelectedItems.Count == 0)
                return;

            Evaluate condition = null;
            ListViewItem lvi = null;
            int idx = -1;
            if (lstConditions.SelectedItems.Count == 0)
                return;
            condition = (Evaluate)lstConditions.SelectedItems[0].Tag;
            lvi = lstConditions.SelectedItems[0];
            idx = lstConditions.SelectedIndices[0];

            TemplateData templateData = (TemplateData)lstTriggers.SelectedItems[0].Tag;
            frmConditionActionSelect frmCondition = null;
            if (selectedObject is Item || selectedObject is Character)
            {
                frmCondition = new frmConditionActionSelect(condition, CartridgeData.Instance.Template.TemplateList, Template.templateType.Conditions, "Build Conditions", selectedObject);
            }
            else
            {
                frmCondition = new frmConditionActionSelect(condition, CartridgeData.Instance.Template.TemplateList, Template.templateType.Conditions, "Build Conditions");
            }

            if (frmCondition.ShowDialog(this) == DialogResult.OK)
            {
                lvi.Text = frmCondition.evaluateSentenceData;
                lvi.Tag = frmCondition.evaluate;
                lvi.SubItems.Add(frmCondition.evaluateSentenceData);
                lvi.Checked = true;
                // Removing and reinserting at idx keeps the edited condition in its place in the
                // list.
                lstConditions.Items.RemoveAt(idx);
                lstConditions.Items.Insert(idx, lvi);
            }
        }

        /// <summary>
        /// Asks for confirmation, then removes the Evaluate from the trigger and the row from the
        /// list; answering No leaves both untouched.
        /// </summary>
        private void btnDeleteCondition_Click(object sender, EventArgs e)
        {
            if (lstConditions.SelectedItems.Count == 0)
                return;

            if (MessageBox.Show("Delete " + lstConditions.SelectedItems[0].Text + "?", "Delete Condition", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;

            // The Tag is removed from EvaluateList by reference. Rows built by
            // lstTriggers_SelectedIndexChanged, btnNewCondition_Click and paste tag the same
            // object they add to the list, and this runs before the row is removed so
            // SelectedItems still names it.
            selectedTrigger.EvaluateList.Remove((Evaluate)lstConditions.SelectedItems[0].Tag);
            lstConditions.Items.Remove(lstConditions.SelectedItems[0]);
        }

        /// <summary>
        /// Deletes the selected action from the visible tab after a Yes/No prompt, model entry
        /// first and row second, as btnDeleteCondition_Click does.
        /// </summary>
        private void btnDeleteAction_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == tabActionTrue)
            {
                if (lstActionsTrue.SelectedItems.Count == 0)
                    return;

                if (MessageBox.Show("Delete " + lstActionsTrue.SelectedItems[0].Text + "?", "Delete Action", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;

                // The action is removed by the row's Tag before its row is removed; once the row is
                // gone, SelectedItems no longer names it.
                selectedTrigger.ActionList.Remove((ActionItem)lstActionsTrue.SelectedItems[0].Tag);
                lstActionsTrue.Items.Remove(lstActionsTrue.SelectedItems[0]);
            }
            else
            {
                if (lstActionsFalse.SelectedItems.Count == 0)
                    return;

                if (MessageBox.Show("Delete " + lstActionsFalse.SelectedItems[0].Text + "?", "Delete Action", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;

                selectedTrigger.ActionListFalse.Remove((ActionItem)lstActionsFalse.SelectedItems[0].Tag);
                lstActionsFalse.Items.Remove(lstActionsFalse.SelectedItems[0]);
            }
        }

        /// <summary>
        /// Fills the instance combo with the cartridge collection for the chosen type name, stores
        /// the matching type in the combo's Tag and sets selectedElementType. All four list views
        /// are cleared first.
        /// </summary>
        private void cboObjects_SelectedIndexChanged(object sender, EventArgs e)
        {
            String selectedItem = (String)cboObjects.SelectedItem;
            // As in Refresh, DataSource is cleared so that the Cartridge case can use Items.Add.
            cboCartridgeObjects.DataSource = null;
            lstTriggers.Items.Clear();
            lstConditions.Items.Clear();
            lstActionsTrue.Items.Clear();
            lstActionsFalse.Items.Clear();

            switch (selectedItem)
            {
                case "Cartridge":
                    cboCartridgeObjects.Items.Add(CartridgeData.Instance.Cartridge.Name);
                    cboCartridgeObjects.Tag = typeof(ZonesFramework.Cartridge);
                    selectedElementType = Template.elementType.Cartridge;
                    break;
                case "Zone":
                    cboCartridgeObjects.DataSource = CartridgeData.Instance.Cartridge.Zones;
                    cboCartridgeObjects.Tag = typeof(ZonesFramework.Zone);
                    selectedElementType = Template.elementType.Zone;
                    break;
                case "Item":
                    cboCartridgeObjects.DataSource = CartridgeData.Instance.Cartridge.Items;
                    cboCartridgeObjects.Tag = typeof(ZonesFramework.Item);
                    selectedElementType = Template.elementType.Item;
                    break;
                case "Task":
                    cboCartridgeObjects.DataSource = CartridgeData.Instance.Cartridge.Tasks;
                    cboCartridgeObjects.Tag = typeof(ZonesFramework.Task);
                    selectedElementType = Template.elementType.Task;
                    break;
                case "Character":
                    cboCartridgeObjects.DataSource = CartridgeData.Instance.Cartridge.Characters;
                    cboCartridgeObjects.Tag = typeof(ZonesFramework.Character);
                    selectedElementType = Template.elementType.Character;
                    break;
                case "Timer":
                    cboCartridgeObjects.DataSource = CartridgeData.Instance.Cartridge.Timers;
                    cboCartridgeObjects.Tag = typeof(ZonesFramework.ZTimer);
                    selectedElementType = Template.elementType.Timer;
                    break;
                // Variable and Input are handled here, though Refresh has no case for them; the
                // first constructor removes Variable from the type list.
                case "Variable":
                    cboCartridgeObjects.DataSource = CartridgeData.Instance.Cartridge.Variables;
                    cboCartridgeObjects.Tag = typeof(ZonesFramework.ZVariable);
                    selectedElementType = Template.elementType.Variable;
                    break;
                case "Input":
                case "ZInput":
                    cboCartridgeObjects.DataSource = CartridgeData.Instance.Cartridge.ZInputs;
                    cboCartridgeObjects.Tag = typeof(ZonesFramework.ZInput);
                    selectedElementType = Template.elementType.Input;
                    break;
            }

            // Choosing the first instance can raise cboCartridgeObjects_SelectedIndexChanged and
            // so bind its triggers. With no instances the lists stay empty and selectedObject
            // keeps its previous value.
            if (cboCartridgeObjects.Items.Count > 0)
                cboCartridgeObjects.SelectedIndex = 0;
        }

        /// <summary>
        /// Fills lstTriggers with one row per condition of selectedObject, in list order, tagging
        /// each row with the condition's TemplateData. The condition and action lists are cleared
        /// here and refilled only when the trigger selection handler runs.
        /// </summary>
        private void BindObjectData()
        {
            // This placeholder item is replaced inside the loop before use.
            ListViewItem lvi = new ListViewItem();
            lstTriggers.Items.Clear();
            lstConditions.Items.Clear();
            lstActionsTrue.Items.Clear();
            lstActionsFalse.Items.Clear();

            TemplateData templateData;
            foreach (Condition condition in selectedObject.Conditions)
            {
                // The row text is the template's TemplateText, not a sentence built from the
                // condition's own data.
                templateData = TemplateUtils.FindTemplateData(condition, CartridgeData.Instance.Template);
                lvi = new ListViewItem(templateData.TemplateText);
                lvi.Tag = templateData;
                lvi.Checked = true;
                lstTriggers.Items.Add(lvi);
            }

            if (lstTriggers.Items.Count > 0)
            {
                // Selecting row 0 raises lstTriggers_SelectedIndexChanged, which loads that
                // trigger and enables the event move buttons.
                lstTriggers.Items[0].Selected = true;
                // Focus is skipped while Refresh runs.
                if (!bRefreshing)
                    lstTriggers.Focus();
            }
            // This check comes after the selection above, so it overrides the enabling done by the
            // selection handler: a single trigger has nothing to swap with.
            if (lstTriggers.Items.Count == 1)
            {
                btnEventDown.Enabled = false;
                btnEventUp.Enabled = false;
            }
        }

        /// <summary>
        /// Resolves the chosen instance. A plain string entry only comes from the Cartridge case,
        /// and the Tag's text maps it to the cartridge, since typeof(Cartridge).ToString() gives
        /// "ZonesFramework.Cartridge". Any other entry is the ZObject itself.
        /// </summary>
        private void cboCartridgeObjects_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboCartridgeObjects.SelectedItem is String)
            {
                if (cboCartridgeObjects.Tag.ToString() == "ZonesFramework.Cartridge")
                    selectedObject = CartridgeData.Instance.Cartridge;
            }
            else
                selectedObject = (ZObject)cboCartridgeObjects.SelectedItem;
            // The null check covers the case where the combo has no selected entry.
            if (selectedObject != null)
                BindObjectData();
        }

        /// <summary>
        /// Loads the selected trigger. selectedTrigger is taken from Conditions at the row's index,
        /// then its evaluates and both action lists are turned into rows. Entries whose template is
        /// not found get no row, so positions in these three lists can differ from positions in the
        /// model lists.
        /// </summary>
        private void lstTriggers_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no selection, the event move buttons are disabled and the condition and action
            // lists keep their rows.
            if (lstTriggers.SelectedItems.Count == 0)
            {
                btnEventUp.Enabled = false;
                btnEventDown.Enabled = false;
                return;
            }
            btnEventUp.Enabled = true;
            btnEventDown.Enabled = true;

            // Rows of the previously selected trigger are dropped before the new trigger's entries
            // are added.
            lstConditions.Items.Clear();
            lstActionsTrue.Items.Clear();
            lstActionsFalse.Items.Clear();

            TemplateData templateData = (TemplateData)lstTriggers.SelectedItems[0].Tag;
            // Row index equals condition index, because BindObjectData, add, delete, move and
            // paste all keep lstTriggers and Conditions aligned.
            selectedTrigger = selectedObject.Conditions[lstTriggers.SelectedIndices[0]];

            ListViewItem lvi = new ListViewItem();
            TemplateData templateData2;
            foreach (Evaluate evaluate in selectedTrigger.EvaluateList)
            {
                // FindTemplateData looks up the template for this evaluate; a null result leaves
                // the evaluate without a row.
                templateData2 = TemplateUtils.FindTemplateData(evaluate, CartridgeData.Instance.Template);
                if (templateData2 != null)
                {
                    // The row text is the sentence built by LoadTemplateWithData, and the Tag is
                    // the model object, which modify, delete and copy read back.
                    lvi = new ListViewItem(LoadTemplateWithData("evaluate", evaluate, templateData2));
                    lvi.Tag = evaluate;
                    lvi.Checked = true;
                    lstConditions.Items.Add(lvi);
                }
            }

            TemplateData templateData3;
            foreach (ActionItem action in selectedTrigger.ActionList)
            {
                templateData3 = TemplateUtils.FindTemplateData(action, CartridgeData.Instance.Template);
                if (templateData3 != null)
                {
                    lvi = new ListViewItem(LoadTemplateWithData("action", action, templateData3));
                    lvi.Tag = action;
                    lvi.Checked = true;
                    lstActionsTrue.Items.Add(lvi);
                }
            }

            TemplateData templateData4;
            foreach (ActionItem action2 in selectedTrigger.ActionListFalse)
            {
                templateData4 = TemplateUtils.FindTemplateData(action2, CartridgeData.Instance.Template);
                if (templateData4 != null)
                {
                    lvi = new ListViewItem(LoadTemplateWithData("action", action2, templateData4));
                    lvi.Tag = action2;
                    lvi.Checked = true;
                    lstActionsFalse.Items.Add(lvi);
                }
            }
        }

        /// <summary>
        /// Builds the display sentence for an action or evaluate. GetTemplateWithData fills the
        /// template from obj, the template's Sentence is split at braces, pieces that name a link
        /// become links in rtSentence and the rest are appended as plain text. The box's text is
        /// then reduced by dropping every second "#"-separated segment.
        /// </summary>
        private string LoadTemplateWithData(string tag, object obj, TemplateData selectedTemplateData)
        {
            string sentenceData = string.Empty;
            if (obj is ActionItem)
                TemplateUtils.GetTemplateWithData(tag, (ActionItem)obj, ref selectedTemplateData);
            else
                TemplateUtils.GetTemplateWithData(tag, (Evaluate)obj, ref selectedTemplateData);

            rtSentence.Clear();
            // pos is the offset where links are inserted. It only moves after plain text is
            // appended, to the text length at that point.
            int pos = 0;
            bool found = false;
            // i counts matched links, so the first matched link uses LinkData[0], the second
            // LinkData[1], and so on, whatever their order in Links.
            int i = 0;
            // Splitting on both braces with empty entries removed turns "Player enters {zone} now"
            // into "Player enters ", "zone" and " now". Whether a piece is a link is decided only
            // by comparing it against Links.
            string[] words = selectedTemplateData.Sentence.Split(new char[] { '{', '}' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string word in words)
            {
                found = false;
                foreach (string link in selectedTemplateData.Links)
                {
                    // The comparison is trimmed and case-insensitive, so a piece " Zone " matches
                    // a link named "zone".
                    if (word.ToLower().Trim() == link.ToLower().Trim())
                    {
                        // The shown text is "[TypeName]" followed by ToString() for a ZObject, and
                        // plain ToString() for other data. A null entry, or no link data at all,
                        // shows the lower-cased link name padded with spaces. Each link's second
                        // argument is the counter, a comma, the lower-cased link name and "#",
                        // e.g. "0,zone#".
                        if (selectedTemplateData.LinkData.Count > 0)
                        {
                            if (selectedTemplateData.LinkData[i] != null)
                            {
                                if (selectedTemplateData.LinkData[i] is ZObject)
                                    rtSentence.InsertLink("[" + selectedTemplateData.LinkData[i].GetType().Name + "]" +
                                        selectedTemplateData.LinkData[i].ToString() + "", i + "," + link.Trim().ToLower() + "#", pos);
                                else
                                    rtSentence.InsertLink(selectedTemplateData.LinkData[i].ToString() + "", i + "," + link.Trim().ToLower() + "#", pos);
                            }
                            else
                                rtSentence.InsertLink(" " + link.Trim().ToLower() + " ", i + "," + link.Trim().ToLower() + "#", pos);
                        }
                        else
                            rtSentence.InsertLink(" " + link.Trim().ToLower() + " ", i + "," + link.Trim().ToLower() + "#", pos);
                        found = true;
                        i++;
                        // break stops at the first matching link, so one piece uses at most one
                        // LinkData entry.
                        break;
                    }
                }
                // Pieces that match no link are kept as plain text and move pos to the end of the
                // text.
                if (!found)
                {
                    rtSentence.AppendText(word);
                    pos = rtSentence.Text.Length;
                }
            }

            // The template used for the sentence is kept on the box's Tag.
            rtSentence.Tag = selectedTemplateData;

            // Both branches run the same steps: the text is split at "#", empty segments are
            // dropped and only even-position segments are kept. For "a#b#c#d" that gives "a" and
            // "c", so "ac"; because empty segments go first, "#x#y" yields only "x".
            if (tag == "action")
            {
                string[] s = rtSentence.Text.Split(new string[] { "#" }, StringSplitOptions.RemoveEmptyEntries);
                string s1 = string.Empty;
                for (int x = 0; x < s.Length; x++)
                {
                    // x % 2 == 0 keeps segments 0, 2, 4 and so on, counted after the empty ones
                    // are removed.
                    if (x % 2 == 0)
                        s1 += s[x];
                }
                sentenceData = s1;
            }
            else
            {
                string[] s = rtSentence.Text.Split(new string[] { "#" }, StringSplitOptions.RemoveEmptyEntries);
                string s1 = string.Empty;
                for (int x = 0; x < s.Length; x++)
                {
                    if (x % 2 == 0)
                        s1 += s[x];
                }
                sentenceData = s1;
            }
            return sentenceData;
        }

        /// <summary>
        /// Tells the parent window that the builder is closing, whatever the dialog result.
        /// </summary>
        private void frmTriggerBuilder_FormClosing(object sender, FormClosingEventArgs e)
        {
            if(frmMain != null)
                frmMain.TriggerBuilderClosing();
        }

        /// <summary>
        /// Setting DialogResult closes a form shown with ShowDialog; btnNewTrigger_Click also calls
        /// this directly to end "new" mode.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Moves the selected action one place up in the visible tab. It returns with no selection,
        /// with a single row or with the top row selected; otherwise MoveRows swaps the row at idx
        /// with the one above it, in the list view and the model list.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            ListView lv = null;
            if (tabControl1.SelectedTab == tabActionTrue)
            {
                lv = lstActionsTrue;
            }
            else
            {
                lv = lstActionsFalse;
            }
            if (lv.SelectedIndices.Count == 0)
                return;
            if (lv.Items.Count == 1)
                return;
            int idx = lv.SelectedIndices[0];
            // Row 0 has no row above it to swap with.
            if (idx == 0)
                return;
            if (tabControl1.SelectedTab == tabActionTrue)
                MoveRows(lv, selectedTrigger.ActionList, idx);
            else
                MoveRows(lv, selectedTrigger.ActionListFalse, idx);
        }

        /// <summary>
        /// Moves the selected action down by passing idx + 1 to MoveRows, which swaps that row with
        /// the one above it, the selected row. With 3 rows and row 1 selected, idx becomes 2 and
        /// rows 1 and 2 swap; with row 2 selected, idx becomes 3, which is not below the count 3,
        /// so nothing moves.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            ListView lv = null;
            if (tabControl1.SelectedTab == tabActionTrue)
            {
                lv = lstActionsTrue;
            }
            else
            {
                lv = lstActionsFalse;
            }
            if (lv.SelectedIndices.Count == 0)
                return;
            if (lv.Items.Count == 1)
                return;
            int idx = lv.SelectedIndices[0];
            // last is the row count, so the highest valid idx after the increment is last - 1.
            int last = lv.Items.Count;

            idx = idx + 1;
            // idx > 0 always holds after the increment; the bound that matters is idx < last.
            if (idx > 0 && idx < last)
            {
                if (tabControl1.SelectedTab == tabActionTrue)
                    MoveRows(lv, selectedTrigger.ActionList, idx);
                else
                    MoveRows(lv, selectedTrigger.ActionListFalse, idx);
            }
        }

        /// <summary>
        /// Swaps positions idx - 1 and idx in both lv and actionList, so idx must be at least 1 and
        /// below both counts. For idx = 2, the entries at 2 and 1 are saved and index 2 is removed
        /// before index 1, so the first removal does not shift the second. The old entry 2 is then
        /// inserted at 1 and the old entry 1 at 2. BeginUpdate and EndUpdate hold repainting until
        /// the swap is complete.
        /// </summary>
        private void MoveRows(ListView lv, ActionItemCollection actionList, int idx)
        {
            lv.BeginUpdate();
            ListViewItem lviUpper = lv.Items[idx];
            ListViewItem lviLower = lv.Items[idx - 1];
            ActionItem cUpper = actionList[idx];
            ActionItem cLower = actionList[idx - 1];
            lv.Items.RemoveAt(idx);
            actionList.RemoveAt(idx);
            lv.Items.RemoveAt(idx - 1);
            actionList.RemoveAt(idx - 1);
            lv.Items.Insert(idx - 1, lviUpper);
            actionList.Insert(idx - 1, cUpper);
            lv.Items.Insert(idx, lviLower);
            actionList.Insert(idx, cLower);
            lv.Focus();
            lv.EndUpdate();
        }

        /// <summary>
        /// Both action tabs share the up and down buttons, and each list's selection toggles them,
        /// so after a tab switch they follow whichever list's selection changed last.
        /// </summary>
        private void lstActionsTrue_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstActionsTrue.SelectedIndices.Count == 0)
            {
                btnUp.Enabled = false;
                btnDown.Enabled = false;
                return;
            }
            btnUp.Enabled = true;
            btnDown.Enabled = true;
        }

        private void lstActionsFalse_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstActionsFalse.SelectedIndices.Count == 0)
            {
                btnUp.Enabled = false;
                btnDown.Enabled = false;
                return;
            }
            btnUp.Enabled = true;
            btnDown.Enabled = true;
        }

        /// <summary>
        /// Moves the selected trigger up through MoveEventRows, with the same guards as
        /// btnUp_Click.
        /// </summary>
        private void btnEventUp_Click(object sender, EventArgs e)
        {
            ListView lv = null;
            lv = lstTriggers;
            if (lv.SelectedIndices.Count == 0)
                return;
            // With a single trigger there is nothing to swap.
            if (lv.Items.Count == 1)
                return;
            int idx = lv.SelectedIndices[0];
            if (idx == 0)
                return;

            MoveEventRows(lv, idx);
        }

        /// <summary>
        /// Moves the selected trigger down, using the same idx + 1 step as btnDown_Click:
        /// MoveEventRows swaps the row below with the selected one.
        /// </summary>
        private void btnEventDown_Click(object sender, EventArgs e)
        {
            ListView lv = null;
            lv = lstTriggers;
            if (lv.SelectedIndices.Count == 0)
                return;
            if (lv.Items.Count == 1)
                return;
            int idx = lv.SelectedIndices[0];
            int last = lv.Items.Count;

            // After the increment, idx names the row below the selection; when the last row is
            // selected it equals last and nothing moves.
            idx = idx + 1;
            if (idx > 0 && idx < last)
            {
                MoveEventRows(lv, idx);
            }
        }

        /// <summary>
        /// Swaps conditions idx - 1 and idx in selectedObject.Conditions and then the same two rows
        /// in lv, removing the higher index first in each. It has the same precondition as
        /// MoveRows.
        /// </summary>
        private void MoveEventRows(ListView lv, int idx)
        {
            lv.BeginUpdate();
            ListViewItem lviUpper = lv.Items[idx];
            ListViewItem lviLower = lv.Items[idx - 1];
            Condition cUpper = selectedObject.Conditions[idx];
            Condition cLower = selectedObject.Conditions[idx - 1];
            // Conditions are swapped before the rows, so any selection event raised while rows are
            // removed and inserted already sees the new order.
            selectedObject.Conditions.RemoveAt(idx);
            selectedObject.Conditions.RemoveAt(idx - 1);
            selectedObject.Conditions.Insert(idx - 1, cUpper);
            selectedObject.Conditions.Insert(idx, cLower);
            lv.Items.RemoveAt(idx);
            lv.Items.RemoveAt(idx - 1);
            lv.Items.Insert(idx - 1, lviUpper);
            lv.Items.Insert(idx, lviLower);
            lv.Focus();
            lv.EndUpdate();
        }

        /// <summary>
        /// All four lists share this menu. Paste is enabled whenever the clipboard holds anything;
        /// the paste handler itself checks the type of what it holds.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (CartridgeData.Instance.ObjectClipboard.Count == 0)
            {
                pasteToolStripMenuItem.Enabled = false;
                return;
            }
            pasteToolStripMenuItem.Enabled = true;
        }

        /// <summary>
        /// Copies from whichever of the four lists has focus. The clipboard is cleared, then gets
        /// the model object at index 0 and its TemplateData at index 1, the layout paste reads
        /// back. The source object itself is stored; paste builds the new objects.
        /// </summary>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (lstTriggers.Focused)
            {
                if (lstTriggers.SelectedIndices.Count > 0)
                {
                    // The condition is taken from Conditions at the row's index, since trigger
                    // rows are tagged with TemplateData rather than the Condition.
                    Condition c = selectedObject.Conditions[lstTriggers.SelectedIndices[0]];
                    CartridgeData.Instance.ObjectClipboard.Clear();
                    CartridgeData.Instance.ObjectClipboard.Add(c);
                    // For triggers the TemplateData is the row's Tag.
                    TemplateData tData = (TemplateData)lstTriggers.SelectedItems[0].Tag;
                    CartridgeData.Instance.ObjectClipboard.Add(tData);
                }
            }
            else if (lstConditions.Focused)
            {
                if (lstConditions.SelectedIndices.Count > 0)
                {
                    // Condition and action rows are tagged with model objects, so their templates
                    // are looked up with FindTemplateData instead.
                    Evaluate evaluateCondition = (Evaluate)lstConditions.SelectedItems[0].Tag;
                    CartridgeData.Instance.ObjectClipboard.Clear();
                    CartridgeData.Instance.ObjectClipboard.Add(evaluateCondition);
                    TemplateData tData = TemplateUtils.FindTemplateData(evaluateCondition, CartridgeData.Instance.Template);
                    CartridgeData.Instance.ObjectClipboard.Add(tData);
                }
            }
            else if (lstActionsTrue.Focused)
            {
                if (lstActionsTrue.SelectedIndices.Count > 0)
                {
                    ActionItem actionAction = (ActionItem)lstActionsTrue.SelectedItems[0].Tag;
                    CartridgeData.Instance.ObjectClipboard.Clear();
                    CartridgeData.Instance.ObjectClipboard.Add(actionAction);
                    TemplateData tData = TemplateUtils.FindTemplateData(actionAction, CartridgeData.Instance.Template);
                    CartridgeData.Instance.ObjectClipboard.Add(tData);
                }
            }
            else if (lstActionsFalse.Focused)
            {
                if (lstActionsFalse.SelectedIndices.Count > 0)
                {
                    ActionItem actionAction = (ActionItem)lstActionsFalse.SelectedItems[0].Tag;
                    CartridgeData.Instance.ObjectClipboard.Clear();
                    CartridgeData.Instance.ObjectClipboard.Add(actionAction);
                    TemplateData tData = TemplateUtils.FindTemplateData(actionAction, CartridgeData.Instance.Template);
                    CartridgeData.Instance.ObjectClipboard.Add(tData);
                }
            }
        }

        /// <summary>
        /// Pastes into whichever list has focus when clipboard entry 0 has the matching type: a
        /// Condition into the trigger list, an Evaluate into conditions, and an ActionItem into
        /// either action list. Entry 1 is cast to TemplateData, and other combinations add nothing.
        /// </summary>
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (lstTriggers.Focused)
            {
                if (CartridgeData.Instance.ObjectClipboard.Count > 0)
                {
                    if (CartridgeData.Instance.ObjectClipboard[0] is Condition)
                    {
                        Condition cCondition = (Condition)CartridgeData.Instance.ObjectClipboard[0];
                        // Entry 1 holds the template of the copied trigger, and its EType decides
                        // where the trigger may go; for example, a Timer-type trigger is accepted
                        // by a ZTimer object and a Zone-type trigger by a Zone.
                        TemplateData templateData = (TemplateData)CartridgeData.Instance.ObjectClipboard[1];
                        // Pasting is allowed when the template's element type name equals the
                        // object's runtime type name, with or without a "Z" prefix.
                        if (templateData.EType.ToString() == selectedObject.GetType().Name ||
                                "Z" + templateData.EType.ToString() == selectedObject.GetType().Name)
                        {
                            // A new Condition is built, and the copied condition's name, custom
                            // flag and custom id are assigned to it.
                            Condition trigger = new Condition();
                            trigger.Name = cCondition.Name;
                            trigger.Custom = cCondition.Custom;
                            trigger.CustomId = cCondition.CustomId;
                            // Target is set to selectedObject, the object that receives the
                            // pasted trigger.
                            trigger.Target = selectedObject;
                            // Each action is copied by assigning its listed properties to a new
                            // ActionItem. The same is done for the false list and, with a new
                            // Evaluate, for the evaluates below.
                            foreach (ZonesFramework.ActionItem action in cCondition.ActionList)
                            {
                                ActionItem actionItem = new ActionItem();
                                actionItem.EventName = action.EventName;
                                actionItem.Parameter = action.Parameter;
                                actionItem.ParmVars = action.ParmVars;
                                actionItem.Reciprocal = action.Reciprocal;
                                actionItem.SentenceWithData = action.SentenceWithData;
                                actionItem.Source = action.Source;
                                actionItem.Target = action.Target;
                                trigger.ActionList.Add(actionItem);
                            }
                            foreach (ZonesFramework.ActionItem action in cCondition.ActionListFalse)
                            {
                                ActionItem actionItem = new ActionItem();
                                actionItem.EventName = action.EventName;
                                actionItem.Parameter = action.Parameter;
                                actionItem.ParmVars = action.ParmVars;
                                actionItem.Reciprocal = action.Reciprocal;
                                actionItem.SentenceWithData = action.SentenceWithData;
                                actionItem.Source = action.Source;
                                actionItem.Target = action.Target;
                                trigger.ActionListFalse.Add(actionItem);
                            }
                            foreach (ZonesFramework.Evaluate action in cCondition.EvaluateList)
                            {
                                Evaluate evaluate = new Evaluate();
                                evaluate.Keyword = action.Keyword;
                                evaluate.Op = action.Op;
                                evaluate.Parameter = action.Parameter;
                                evaluate.Source = action.Source;
                                evaluate.SourceType = action.SourceType;
                                trigger.EvaluateList.Add(evaluate);
                            }
                            // The new trigger is appended to Conditions and lstTriggers together,
                            // keeping row and condition indices equal. The row is selected, which
                            // loads the pasted trigger.
                            selectedObject.Conditions.Add(trigger);
                            ListViewItem lvi = new ListViewItem(templateData.TemplateText);
                            lvi.Tag = templateData;
                            lvi.SubItems.Add(templateData.TemplateText);
                            lvi.Checked = true;
                            lvi.Selected = true;
                            lstTriggers.Items.Add(lvi);
                            lstTriggers.Focus();
                            return;
                        }
                        else if (templateData.EType.ToString() == "Input")
                        {
                            // This branch keeps the copied condition's Target and does not assign
                            // Custom or CustomId.
                            if (selectedObject.GetType().Name == "ZInput")
                            {
                                Condition trigger = new Condition();
                                trigger.Name = cCondition.Name;
                                trigger.Target = cCondition.Target;
                                foreach (ZonesFramework.ActionItem action in cCondition.ActionList)
                                {
                                    ActionItem actionItem = new ActionItem();
                                    actionItem.EventName = action.EventName;
                                    actionItem.Parameter = action.Parameter;
                                    actionItem.ParmVars = action.ParmVars;
                                    actionItem.Reciprocal = action.Reciprocal;
                                    actionItem.SentenceWithData = action.SentenceWithData;
                                    actionItem.Source = action.Source;
                                    actionItem.Target = action.Target;
                                    trigger.ActionList.Add(actionItem);
                                }
                                foreach (ZonesFramework.ActionItem action in cCondition.ActionListFalse)
                                {
                                    ActionItem actionItem = new ActionItem();
                                    actionItem.EventName = action.EventName;
                                    actionItem.Parameter = action.Parameter;
                                    actionItem.ParmVars = action.ParmVars;
                                    actionItem.Reciprocal = action.Reciprocal;
                                    actionItem.SentenceWithData = action.SentenceWithData;
                                    actionItem.Source = action.Source;
                                    actionItem.Target = action.Target;
                                    trigger.ActionListFalse.Add(actionItem);
                                }
                                foreach (ZonesFramework.Evaluate action in cCondition.EvaluateList)
                                {
                                    Evaluate evaluate = new Evaluate();
                                    evaluate.Keyword = action.Keyword;
                                    evaluate.Op = action.Op;
                                    evaluate.Parameter = action.Parameter;
                                    evaluate.Source = action.Source;
                                    evaluate.SourceType = action.SourceType;
                                    trigger.EvaluateList.Add(evaluate);
                                }
                                selectedObject.Conditions.Add(trigger);
                                ListViewItem lvi = new ListViewItem(templateData.TemplateText);
                                lvi.Tag = templateData;
                                lvi.SubItems.Add(templateData.TemplateText);
                                lvi.Checked = true;
                                lvi.Selected = true;
                                lstTriggers.Items.Add(lvi);
                                lstTriggers.Focus();
                                return;
                            }
                        }
                        else
                        {
                            // Any other type pairing is refused with a message, e.g. pasting a
                            // Zone-type trigger into an Item object.
                            MessageBox.Show("Pasting a " + templateData.EType.ToString() + " type trigger into a " + selectedObject.GetType().Name + " object is not allowed.");
                            return;
                        }
                    }
                }
            }
            else if (lstConditions.Focused)
            {
                if (CartridgeData.Instance.ObjectClipboard.Count > 0)
                {
                    // An Evaluate pasted into conditions goes into selectedTrigger.EvaluateList.
                    // Its row text comes from LoadTemplateWithData with the clipboard's
                    // TemplateData, so no template lookup is needed, and there is no check on the
                    // trigger's type.
                    if (CartridgeData.Instance.ObjectClipboard[0] is Evaluate)
                    {
                        Evaluate cEvaluate = (Evaluate)CartridgeData.Instance.ObjectClipboard[0];
                        TemplateData tData = (TemplateData)CartridgeData.Instance.ObjectClipboard[1];
                        Evaluate evaluateCondition = new Evaluate();
                        evaluateCondition.Keyword = cEvaluate.Keyword;
                        evaluateCondition.Op = cEvaluate.Op;
                        evaluateCondition.Parameter = cEvaluate.Parameter;
                        evaluateCondition.Source = cEvaluate.Source;
                        evaluateCondition.SourceType = cEvaluate.SourceType;
                        // selectedTrigger is the trigger currently shown, so the pasted condition
                        // joins that trigger.
                        selectedTrigger.EvaluateList.Add(evaluateCondition);
                        ListViewItem lvi = new ListViewItem(LoadTemplateWithData("evaluate", evaluateCondition, tData));
                        lvi.Tag = evaluateCondition;
                        lvi.Checked = true;
                        lstConditions.Items.Add(lvi);
                        lstConditions.Focus();
                        return;
                    }
                }
            }
            else if (lstActionsTrue.Focused)
            {
                if (CartridgeData.Instance.ObjectClipboard.Count > 0)
                {
                    // An action pasted into the true list becomes a new ActionItem with the listed
                    // properties assigned, added to ActionList.
                    if (CartridgeData.Instance.ObjectClipboard[0] is ActionItem)
                    {
                        ActionItem cAction = (ActionItem)CartridgeData.Instance.ObjectClipboard[0];
                        TemplateData tData = (TemplateData)CartridgeData.Instance.ObjectClipboard[1];
                        ActionItem actionAction = new ActionItem();
                        actionAction.EventName = cAction.EventName;
                        actionAction.Parameter = cAction.Parameter;
                        actionAction.ParmVars = cAction.ParmVars;
                        actionAction.Reciprocal = cAction.Reciprocal;
                        actionAction.SentenceWithData = cAction.SentenceWithData;
                        actionAction.Source = cAction.Source;
                        actionAction.Target = cAction.Target;
                        selectedTrigger.ActionList.Add(actionAction);
                        ListViewItem lvi = new ListViewItem(LoadTemplateWithData("action", actionAction, tData));
                        lvi.Tag = actionAction;
                        lvi.Checked = true;
                        lstActionsTrue.Items.Add(lvi);
                        lstActionsTrue.Focus();
                        return;
                    }
                }
            }
            else
            {
                // The false action list is reached through this nested check; with no list
                // focused, nothing is pasted.
                if (lstActionsFalse.Focused)
                {
                    if (CartridgeData.Instance.ObjectClipboard.Count > 0)
                    {
                        // Same as for the true list, but into ActionListFalse and lstActionsFalse.
                        if (CartridgeData.Instance.ObjectClipboard[0] is ActionItem)
                        {
                            ActionItem cAction = (ActionItem)CartridgeData.Instance.ObjectClipboard[0];
                            TemplateData tData = (TemplateData)CartridgeData.Instance.ObjectClipboard[1];
                            ActionItem actionAction = new ActionItem();
                            actionAction.EventName = cAction.EventName;
                            actionAction.Parameter = cAction.Parameter;
                            actionAction.ParmVars = cAction.ParmVars;
                            actionAction.Reciprocal = cAction.Reciprocal;
                            actionAction.SentenceWithData = cAction.SentenceWithData;
                            actionAction.Source = cAction.Source;
                            actionAction.Target = cAction.Target;
                            selectedTrigger.ActionListFalse.Add(actionAction);
                            ListViewItem lvi = new ListViewItem(LoadTemplateWithData("action", actionAction, tData));
                            lvi.Tag = actionAction;
                            lvi.Checked = true;
                            lstActionsFalse.Items.Add(lvi);
                            lstActionsFalse.Focus();
                            return;
                        }
                    }
                }
            }

        }
    }
}
