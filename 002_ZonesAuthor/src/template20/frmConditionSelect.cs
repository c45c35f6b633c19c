/*
 * Lets the user pick a condition template and fill in its parameters by clicking underlined words
 * in a rich text sentence. Both constructors build the `wigCondition` that callers read through
 * `WigCondition`. The first starts from an empty condition chosen from the template list; the
 * second copies an existing one. `SetSentenceRtf` renders the template with one link per
 * parameter. `rtCondition_LinkClicked` parses the clicked link and opens a picker: a separate
 * dialog, or one of the `gbOperands`, `gbBlankNot` or `gbObjectProperty` panels. That panel's OK
 * handler writes `Parms[index - 1]` and re-renders the sentence. `button1` accepts the dialog only
 * once `wigParm.ValidateParms` passes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ZonesFramework;
using static ZonesFramework.Enums;
using ZonesAuthor.templatebuilder;

namespace ZonesAuthor.template20
{
    public class frmConditionSelect : Form
    {
        /// <summary>
        /// The condition being built or edited, shared by every handler here. `Parms` is indexed by
        /// the one-based parameter number minus one.
        /// </summary>
        private wigCondition wigCondition;
        /// <summary>
        /// True only when built by the add constructor. It lets a list selection replace the
        /// condition's name and parameters.
        /// </summary>
        private bool bAdding;
        private IContainer components;
        private Label label1;
        private ListView lvConditions;
        private ZonesAuthor.usercontrols.RichTextBoxLinks.RichTextBoxEx rtCondition;
        private Label lblHeading2;
        private ColumnHeader columnHeader1;
        private GroupBox groupBox1;
        private RadioButton radioButton2;
        private RadioButton radioButton1;
        private Label lblStatement;
        private GroupBox gbOperands;
        private Button btnOperandCancel;
        private Button btnOperandOk;
        private ComboBox cboOperands;
        private GroupBox gbBlankNot;
        private ComboBox cboBlankNot;
        private Button btnBlankNotCancel;
        private Button btnBlankNotOk;
        private Button button1;
        private Button button2;
        private GroupBox gbObjectProperty;
        private Label lblVariable;
        private Button btnGetVariable;
        private Button btnObjectPropCancel;
        private Button btnObjectPropOk;
        private RadioButton rbVariable;
        private RadioButton rbObjectProperty;
        private ZonesAuthor.usercontrols.uPropertyPicker uPropertyPicker1;
        private TextBox txtValue;
        private RadioButton rbValue;
        private ComboBox cboPropEnum;
        private NumericUpDown numericUpDownValue;
        private ComboBox cboTrueFalseValue;

        public wigCondition WigCondition
        {
            get
            {
                return this.wigCondition;
            }
        }

        /// <summary>
        /// Add mode. The order matters: `wigCondition` must exist before item 0 is selected,
        /// because that selection raises `lvConditions_SelectedIndexChanged`, which writes into it.
        /// `Items[0]` assumes `wigTemplates.WigTConditions` has at least one entry.
        /// </summary>
        public frmConditionSelect(bool RequiresJoin)
        {
            this.InitializeComponent();
            this.bAdding = true;
            this.BindConditions();
            // The And/Or box is shown only when the caller says this condition is joined to an
            // earlier one.
            if (RequiresJoin)
                this.groupBox1.Visible = true;
            this.uPropertyPicker1.SetObjectTypes();
            this.wigCondition = new wigCondition();
            this.InitControls();
            this.lvConditions.Items[0].Selected = true;
            this.lvConditions.Focus();
        }

        /// <summary>
        /// Edit mode. It copies the name, the join and each parameter value into new objects, so
        /// edits change this form's copy and not the condition passed in. The template list is
        /// disabled, so the condition type cannot change here.
        /// </summary>
        public frmConditionSelect(wigCondition wigCondition, bool RequiresJoin)
        {
            this.InitializeComponent();
            this.wigCondition = new wigCondition();
            this.wigCondition.Name = wigCondition.Name;
            this.wigCondition.Join = wigCondition.Join;
            this.wigCondition.Parms = new List<wigParm>();
            foreach (wigParm parm in (List<wigParm>)wigCondition.Parms)
                this.wigCondition.Parms.Add(new wigParm()
                {
                    Value = parm.Value
                });
            // A null join leaves the designer default, And, checked. Any other text than "and" (in
            // any case) checks Or.
            if (this.wigCondition.Join != null)
            {
                if (this.wigCondition.Join.ToLower() == "and")
                    this.radioButton1.Checked = true;
                else
                    this.radioButton2.Checked = true;
            }
            this.label1.Enabled = false;
            this.Text = "Edit a Condition [" + wigCondition.GetTemplateWithData() + "]";
            this.lvConditions.Enabled = false;
            // Finds the template by name to render the sentence and its statement. If several
            // templates match, the last one wins. If none match, the sentence stays empty and
            // `rtCondition.Tag` stays null.
            foreach (wigTCondition wigTcondition in wigTemplates.WigTConditions)
            {
                if (wigTcondition.Name == wigCondition.Name)
                {
                    this.SetSentenceRtf(wigTcondition);
                    this.lblStatement.Text = wigTcondition.Statement;
                }
            }
            if (RequiresJoin)
                this.groupBox1.Visible = true;
            this.lblStatement.Visible = true;
            this.InitControls();
            this.rtCondition.Focus();
        }

        /// <summary>
        /// Stacks the three alternate value editors on the text box position, so whichever one is
        /// made visible appears in the same spot. The true/false list defaults to its first item,
        /// "true".
        /// </summary>
        private void InitControls()
        {
            this.numericUpDownValue.Location = this.txtValue.Location;
            this.cboTrueFalseValue.Location = this.txtValue.Location;
            this.cboPropEnum.Location = this.txtValue.Location;
            this.cboTrueFalseValue.SelectedIndex = 0;
        }

        /// <summary>
        /// Each row's `Tag` holds its template, so the selection handler can read the template back
        /// without a lookup.
        /// </summary>
        private void BindConditions()
        {
            this.lvConditions.Items.Clear();
            foreach (wigTCondition wigTcondition in wigTemplates.WigTConditions)
            {
                ListViewItem listViewItem = new ListViewItem();
                listViewItem.Text = wigTcondition.Statement;
                listViewItem.Tag = (object)wigTcondition;
                this.lvConditions.Items.Add(listViewItem);
            }
            this.lvConditions.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        /// <summary>
        /// Hides every picker panel first. An open panel stores a parameter index from the previous
        /// sentence and would otherwise write into the wrong condition.
        /// </summary>
        private void lvConditions_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.gbOperands.Visible = false;
            this.gbBlankNot.Visible = false;
            this.gbObjectProperty.Visible = false;
            if (this.lvConditions.SelectedIndices.Count == 0)
            {
                this.rtCondition.Text = "";
                return;
            }
            else if (this.bAdding)
            {
                // Resets the condition to the chosen template, with one empty `wigParm` per
                // template parameter. This keeps the `Parms` count equal to the template's, which
                // the index-based writes elsewhere rely on.
                this.wigCondition.Name = ((wigTCondition)this.lvConditions.Items[this.lvConditions.SelectedIndices[0]].Tag).Name;
                this.wigCondition.Parms = new List<wigParm>();
                foreach (wigTParm wigTparm in (List<wigTParm>)((wigTCondition)this.lvConditions.Items[this.lvConditions.SelectedIndices[0]].Tag).Parms)
                    this.wigCondition.Parms.Add(new wigParm());
            }
            this.SetSentenceRtf((wigTCondition)this.lvConditions.Items[this.lvConditions.SelectedIndices[0]].Tag);
        }

        /// <summary>
        /// Rebuilds the sentence from scratch. Every picker OK calls it again, so newly set values
        /// appear as link text. Each link's hidden target has the form "index,types#", and
        /// `rtCondition_LinkClicked` parses it back.
        /// </summary>
        private void SetSentenceRtf(wigTCondition wigTCondition)
        {
            this.rtCondition.Text = "";
            int charPos = 0;
            string[] separators = new string[2] { "[", "]" };
            // Splitting on the brackets separates literal text from parameter slots. For example,
            // "If [parm1] is [parm2]" becomes "If ", "parm1", " is ", "parm2";
            // `RemoveEmptyEntries` drops empty pieces between adjacent brackets.
            string[] strArray1 = wigTCondition.Template.Split(separators, StringSplitOptions.RemoveEmptyEntries);
            foreach (string str in strArray1)
            {
                // For the piece "parm2", the inner loop compares against "parm1" and then "parm2",
                // so only the second template parameter gets a link. The link shows the stored
                // value if one exists; otherwise it shows the parameter's type words as a
                // placeholder.
                if (str.Contains("parm"))
                {
                    int parmidx = 1;
                    foreach (wigTParm tParm in (List<wigTParm>)wigTCondition.Parms)
                    {
                        if (str.ToLower() == "parm" + (object)parmidx && !this.GetConditionData(parmidx, tParm, charPos))
                            this.rtCondition.InsertLink(tParm.Types.Trim().ToLower(), (object)parmidx + "," + tParm.Types.Trim().ToLower() + "#", charPos);
                        ++parmidx;
                    }
                }
                else
                {
                    this.rtCondition.AppendText(str);
                    // `charPos` is only advanced after literal text. Each link is inserted at the
                    // end position recorded after the text before it.
                    charPos = this.rtCondition.Text.Length;
                }
            }
            // Stored last so the link handler and the OK handlers know which template to
            // re-render.
            this.rtCondition.Tag = wigTCondition;
        }

        /// <summary>
        /// Maps an object's runtime class name to the matching `ZonesFramework` type so its
        /// properties can be read by reflection. Names not listed return null, which the property
        /// lookup in the link handler treats as "no property found".
        /// </summary>
        private Type GetTypeFromObject(ZObject zo)
        {
            Type type1 = (Type)null;
            switch (zo.GetType().Name)
            {
                case "Cartridge":
                    type1 = typeof(ZonesFramework.Cartridge);
                    break;
                case "Zone":
                    type1 = typeof(ZonesFramework.Zone);
                    break;
                case "Item":
                    type1 = typeof(ZonesFramework.Item);
                    break;
                case "Task":
                    type1 = typeof(ZonesFramework.Task);
                    break;
                case "Character":
                    type1 = typeof(ZonesFramework.Character);
                    break;
                case "ZTimer":
                    type1 = typeof(ZonesFramework.ZTimer);
                    break;
                case "ZVariable":
                    type1 = typeof(ZonesFramework.ZVariable);
                    break;
                case "SystemVariable":
                    type1 = typeof(ZonesFramework.SystemVariable);
                    break;
                case "ZMedia":
                    type1 = typeof(ZonesFramework.ZMedia);
                    break;
                case "ZInput":
                    type1 = typeof(ZonesFramework.ZInput);
                    break;
            }
            return type1;
        }

        /// <summary>
        /// Returns false when there are no parameters or the value at `parmidx - 1` is null, so the
        /// caller inserts a placeholder link instead. Otherwise it inserts a link that shows the
        /// value, with the same "index,types#" target.
        /// </summary>
        private bool GetConditionData(int parmidx, wigTParm tParm, int charPos)
        {
            if (this.wigCondition == null || this.wigCondition.Parms.Count == 0)
                return false;
            int index = parmidx - 1;
            if (this.wigCondition.Parms[index].Value == null)
                return false;
            this.rtCondition.InsertLink(this.wigCondition.Parms[index].Value, (object)parmidx + "," + tParm.Types.Trim().ToLower() + "#", charPos);
            return true;
        }

        /// <summary>
        /// The link text is expected to carry, after its first '#', a one-based parameter index
        /// followed by comma-separated type words. For example, "2,operand" gives index 2,
        /// `linkplustypes` "operand" and `linkTypes` ["operand"].
        /// </summary>
        private void rtCondition_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            var linktext = e.LinkText;
            string[] link = linktext.Split(new char[1]
                         {
              '#'
                         }, StringSplitOptions.RemoveEmptyEntries);
            string[] strArray1 = link[1].Split(new char[1] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            wigTCondition tag = (wigTCondition)this.rtCondition.Tag;
            int int32 = Convert.ToInt32(strArray1[0]);
            string str3 = "";
            bool flag1 = true;
            // `flag1` is overwritten on each pass, so the decision to open the object picker
            // depends on the last type word only.
            for (int index = 1; index < strArray1.Length; ++index)
            {
                str3 = str3 + strArray1[index] + ",";
                flag1 = this.LinkContainsZObject(strArray1[index]);
            }
            string linkplustypes = str3.Substring(0, str3.Length - 1);
            // These translated type words are passed to `frmObjectSelect` to restrict which kinds
            // of object it offers.
            string[] linkTypes = new string[strArray1.Length - 1];
            int num1 = 0;
            for (int index = 1; index < strArray1.Length; ++index)
            {
                linkTypes[num1] = TranslateTypeWord(strArray1[index].Trim());
                ++num1;
            }
            // Everything is hidden first, so only the editors for the clicked parameter end up
            // visible.
            this.gbOperands.Visible = false;
            this.gbBlankNot.Visible = false;
            this.gbObjectProperty.Visible = false;
            this.txtValue.Visible = false;
            this.cboTrueFalseValue.Visible = false;
            this.numericUpDownValue.Visible = false;
            this.cboPropEnum.Visible = false;
            // An object parameter is stored as its Lua prefix plus its Lua name. A selection that
            // is not a `ZObject` is stored as "Player". The sentence is then re-rendered to show
            // it.
            if (flag1)
            {
                frmObjectSelect frmObjectSelect = new frmObjectSelect(linkTypes, "Select an Object", tag.Name);
                if (frmObjectSelect.ShowDialog((IWin32Window)this) == DialogResult.OK)
                {
                    if (frmObjectSelect.selectedObject is ZObject)
                        this.wigCondition.Parms[int32 - 1].Value = LuaOutput.TranslateToLuaName((ZObject)frmObjectSelect.selectedObject) + LuaOutput.GetLuaName(((ZObject)frmObjectSelect.selectedObject).Name);
                    else
                        this.wigCondition.Parms[int32 - 1].Value = "Player";
                    this.SetSentenceRtf(tag);
                }
            }
            else if (linkplustypes.ToLower() == "operand")
            {
                // Each panel's `Tag` keeps the clicked parameter's index until its OK handler
                // writes the choice.
                this.gbOperands.Tag = (object)int32;
                this.gbOperands.Visible = true;
                this.gbOperands.BringToFront();
                this.cboOperands.Focus();
            }
            else if (linkplustypes.ToLower().Contains("is") && linkplustypes.ToLower().Contains("is not"))
            {
                this.cboBlankNot.Items.Clear();
                this.cboBlankNot.Items.Add((object)"is");
                this.cboBlankNot.Items.Add((object)"is not");
                this.gbBlankNot.Tag = (object)int32;
                this.gbBlankNot.Visible = true;
                this.gbBlankNot.BringToFront();
                this.cboBlankNot.Focus();
            }
            else if (linkplustypes.ToLower().Contains("contains") || linkplustypes.ToLower().Contains("does not contain"))
            {
                this.cboBlankNot.Items.Clear();
                this.cboBlankNot.Items.Add((object)"contains");
                this.cboBlankNot.Items.Add((object)"does not contain");
                this.gbBlankNot.Tag = (object)int32;
                this.gbBlankNot.Visible = true;
                this.gbBlankNot.BringToFront();
                this.cboBlankNot.Focus();
            }
            else if (linkplustypes.ToLower().Contains("property") && linkplustypes.ToLower().Contains("variable"))
            {
                this.gbObjectProperty.Tag = (object)int32;
                this.gbObjectProperty.Visible = true;
                this.gbObjectProperty.BringToFront();
                if (linkplustypes.ToLower().Contains("value"))
                {
                    this.rbValue.Visible = true;
                    if (this.wigCondition.Parms[0].ValueSet)
                    {
                        // A first parameter that resolves directly to a variable selects the
                        // editor by variable type. If it names some other object, or a variable of
                        // another type, no value editor is made visible here.
                        ZObject luaName = CartridgeData.GetZObjectByLuaName(this.wigCondition.Parms[0].Value, CartridgeData.Instance.Cartridge);
                        if (luaName != null)
                        {
                            if (luaName is ZVariable)
                            {
                                if (((ZVariable)luaName).Type == VariableTypes.Flag)
                                {
                                    this.cboTrueFalseValue.Visible = true;
                                    return;
                                }
                                else if (((ZVariable)luaName).Type == VariableTypes.Number)
                                {
                                    this.numericUpDownValue.Visible = true;
                                    return;
                                }
                                else if (((ZVariable)luaName).Type == VariableTypes.String)
                                {
                                    this.txtValue.Visible = true;
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // Otherwise the first parameter is read as "Owner.Property". For
                            // "A.B", A is looked up by Lua name, its framework type is found, and
                            // property B is read by reflection. A value without a dot skips the
                            // lookup.
                            string[] strArray2 = this.wigCondition.Parms[0].Value.Split(".".ToCharArray());
                            ZObject propOwner = strArray2.Length > 1 ? CartridgeData.GetZObjectByLuaName(strArray2[0], CartridgeData.Instance.Cartridge) : null;
                            Type propOwnerType = propOwner != null ? this.GetTypeFromObject(propOwner) : null;
                            PropertyInfo property = propOwnerType != null ? propOwnerType.GetProperty(strArray2[1]) : null;
                            this.cboPropEnum.Items.Clear();
                            if (property == null)
                            {
                                this.txtValue.Visible = true;
                                return;
                            }
                            // Enum properties list their public static fields (the enum member
                            // names) with the first one preselected. Boolean properties use
                            // true/false, Int32 properties use the number box, and anything else
                            // uses free text.
                            if (property.PropertyType.IsEnum)
                            {
                                foreach (FieldInfo field in property.PropertyType.GetFields(BindingFlags.Static | BindingFlags.Public))
                                    this.cboPropEnum.Items.Add((object)field.Name);
                                this.cboPropEnum.SelectedIndex = 0;
                                this.cboPropEnum.Visible = true;
                                return;
                            }
                            else if (property.PropertyType.Name == "Boolean")
                            {
                                this.cboTrueFalseValue.Visible = true;
                                return;
                            }
                            else if (property.PropertyType.Name == "Int32")
                            {
                                this.numericUpDownValue.Visible = true;
                                return;
                            }
                            else
                            {
                                this.txtValue.Visible = true;
                                return;
                            }
                        }
                    }
                    else
                        this.txtValue.Visible = true;
                }
                else
                {
                    this.rbValue.Visible = false;
                    this.txtValue.Visible = false;
                }
            }
            else
            {
                // Link types that match none of the cases above open no picker. Only ones
                // containing "button1" offer the button choice.
                if (!linkplustypes.ToLower().Contains("button1"))
                    return;
                this.cboBlankNot.Items.Clear();
                this.cboBlankNot.Items.Add((object)"Button1");
                this.cboBlankNot.Items.Add((object)"Button2");
                this.cboBlankNot.Items.Add((object)"Cancel");
                this.gbBlankNot.Tag = (object)int32;
                this.gbBlankNot.Visible = true;
                this.gbBlankNot.BringToFront();
                this.cboBlankNot.Focus();
            }
        }

        /// <summary>
        /// The exclusion words are checked first, so a type word containing "variable", "value",
        /// "property", "command" or "buttonclicked" never opens the object picker, even if it also
        /// contains an object word.
        /// </summary>
        private bool LinkContainsZObject(string p)
        {
            if (p.Contains("variable") || p.Contains("value") || (p.Contains("property") || p.Contains("command")) || p.Contains("buttonclicked"))
                return false;
            return p.Contains("cartridge") || p.Contains("zone") || (p.Contains("zitem") || p.Contains("zcharacter")) || p.Contains("player") || (p.Contains("ztask") || p.Contains("zinput")) || (p.Contains("ztimer") || p.Contains("variable") || p.Contains("zmedia")) || p.Contains("zobject");
        }

        /// <summary>
        /// Turns z-prefixed type words into the plain names passed to `frmObjectSelect`. Unknown
        /// words pass through unchanged.
        /// </summary>
        private static string TranslateTypeWord(string typein)
        {
            var str = typein;
            switch (str)
            {
                case "zcartridge":
                    return "cartridge";
                case "zone":
                    return "zone";
                case "zitem":
                    return "item";
                case "ztask":
                    return "task";
                case "zcharacter":
                    return "character";
                case "ztimer":
                    return "timer";
                case "zvariable":
                    return "variable";
                case "zmedia":
                    return "media";
                case "zinput":
                    return "input";
                case "player":
                    return "player";
                default:
                    return typein;
            }
        }

        /// <summary>
        /// The index comes from the `Tag` set when the link was clicked. The operand's display text
        /// becomes the parameter value.
        /// </summary>
        private void btnOperandOk_Click(object sender, EventArgs e)
        {
            this.gbOperands.Visible = false;
            int int32 = Convert.ToInt32(this.gbOperands.Tag.ToString());
            this.wigCondition.Parms[int32 - 1].Value = this.cboOperands.Text;
            this.SetSentenceRtf((wigTCondition)this.rtCondition.Tag);
        }

        private void btnOperandCancel_Click(object sender, EventArgs e)
        {
            this.gbOperands.Visible = false;
        }

        /// <summary>
        /// OK stays disabled until an operand is chosen, so an empty value cannot be written.
        /// </summary>
        private void cboOperands_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cboOperands.SelectedIndex == -1)
                this.btnOperandOk.Enabled = false;
            else
                this.btnOperandOk.Enabled = true;
        }

        /// <summary>
        /// Same pattern as the operand panel: the chosen option's text becomes the value of the
        /// parameter stored in the panel's `Tag`.
        /// </summary>
        private void btnBlankNotOk_Click(object sender, EventArgs e)
        {
            this.gbBlankNot.Visible = false;
            int int32 = Convert.ToInt32(this.gbBlankNot.Tag.ToString());
            this.wigCondition.Parms[int32 - 1].Value = this.cboBlankNot.Text;
            this.SetSentenceRtf((wigTCondition)this.rtCondition.Tag);
        }

        private void btnBlankNotCancel_Click(object sender, EventArgs e)
        {
            this.gbBlankNot.Visible = false;
        }

        private void cboBlankNot_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cboBlankNot.SelectedIndex == -1)
                this.btnBlankNotOk.Enabled = false;
            else
                this.btnBlankNotOk.Enabled = true;
        }

        /// <summary>
        /// The chosen variable is kept in `lblVariable.Tag`. `btnObjectPropOk_Click` checks that
        /// `Tag` to decide whether a variable was picked. The cast expects the picker to return a
        /// `ZVariable`.
        /// </summary>
        private void btnGetVariable_Click(object sender, EventArgs e)
        {
            var frmObjectSelect = new frmObjectSelect(new string[1]
            {"variable"}, "Select a Variable", "");
            if (frmObjectSelect.ShowDialog((IWin32Window)this) != DialogResult.OK)
                return;
            this.lblVariable.Text = ((ZObject)(ZVariable)frmObjectSelect.selectedObject).Name;
            this.lblVariable.Tag = (object)(ZVariable)frmObjectSelect.selectedObject;
        }

        /// <summary>
        /// Writes the parameter according to the checked radio button. Each missing-input case
        /// shows a message and returns early, leaving the panel open for correction.
        /// </summary>
        private void btnObjectPropOk_Click(object sender, EventArgs e)
        {
            int int32 = Convert.ToInt32(this.gbObjectProperty.Tag.ToString());
            if (this.rbObjectProperty.Checked)
            {
                if (this.uPropertyPicker1.PropertyName == null)
                {
                    int num = (int)MessageBox.Show("Please select a property.", "Missing Property", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    this.uPropertyPicker1.Focus();
                    return;
                }
                else
                {
                    // Property choices are stored as "luaPrefixLuaName.PropertyName". This dotted
                    // form is what the value branch of the link handler later splits to find the
                    // property type.
                    string str1 = LuaOutput.TranslateToLuaName(this.uPropertyPicker1.SelectedObject) + LuaOutput.GetLuaName(this.uPropertyPicker1.SelectedObject.Name);
                    string str2 = this.uPropertyPicker1.PropertyName;
                    this.wigCondition.Parms[int32 - 1].Value = str1 + "." + str2;
                }
            }
            else if (this.rbValue.Checked)
            {
                // The empty-text check applies only while the text box is the visible editor. The
                // number, true/false and enum editors always hold a value.
                if (this.txtValue.Visible && this.txtValue.Text.Length == 0)
                {
                    int num = (int)MessageBox.Show("Please enter a value.", "Missing Value", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    this.txtValue.Focus();
                    return;
                }
                // This repeats the first-parameter lookup from the link handler, so the value is
                // read from the same editor that was shown then.
                ZObject luaName = CartridgeData.GetZObjectByLuaName(this.wigCondition.Parms[0].Value, CartridgeData.Instance.Cartridge);
                if (luaName != null)
                {
                    if (luaName is ZVariable)
                    {
                        if (((ZVariable)luaName).Type == VariableTypes.Flag)
                            this.wigCondition.Parms[int32 - 1].Value = this.cboTrueFalseValue.SelectedItem.ToString();
                        else if (((ZVariable)luaName).Type == VariableTypes.Number)
                            this.wigCondition.Parms[int32 - 1].Value = this.numericUpDownValue.Value.ToString();
                        else if (((ZVariable)luaName).Type == VariableTypes.String)
                            this.wigCondition.Parms[int32 - 1].Value = this.txtValue.Text;
                    }
                    else if (this.cboTrueFalseValue.Visible)
                        this.wigCondition.Parms[int32 - 1].Value = this.cboTrueFalseValue.SelectedItem.ToString();
                    else if (this.numericUpDownValue.Visible)
                        this.wigCondition.Parms[int32 - 1].Value = this.numericUpDownValue.Value.ToString();
                    else if (this.cboPropEnum.Visible)
                        this.wigCondition.Parms[int32 - 1].Value = this.cboPropEnum.Text;
                    else
                        this.wigCondition.Parms[int32 - 1].Value = this.txtValue.Text;
                }
                else if (this.cboTrueFalseValue.Visible)
                    this.wigCondition.Parms[int32 - 1].Value = this.cboTrueFalseValue.SelectedItem.ToString();
                else if (this.numericUpDownValue.Visible)
                    this.wigCondition.Parms[int32 - 1].Value = this.numericUpDownValue.Value.ToString();
                else if (this.cboPropEnum.Visible)
                    this.wigCondition.Parms[int32 - 1].Value = this.cboPropEnum.Text;
                else
                    this.wigCondition.Parms[int32 - 1].Value = this.txtValue.Text;
            }
            else if (this.rbVariable.Checked)
            {
                if (this.lblVariable.Tag == null)
                {
                    int num = (int)MessageBox.Show("Please select a variable.", "Missing Variable", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    this.btnGetVariable.Focus();
                    return;
                }
                else
                {
                    // A variable choice is stored as its Lua prefix plus its Lua name, the same
                    // form used for objects picked through `frmObjectSelect`.
                    string str = LuaOutput.TranslateToLuaName((ZObject)this.lblVariable.Tag) + LuaOutput.GetLuaName(((ZObject)this.lblVariable.Tag).Name);
                    this.wigCondition.Parms[int32 - 1].Value = str;
                }
            }
            // Reached only after a successful write. The panel closes and the sentence is
            // re-rendered with the new value.
            this.gbObjectProperty.Visible = false;
            this.SetSentenceRtf((wigTCondition)this.rtCondition.Tag);
        }

        /// <summary>
        /// Clears the label text and the typed value. `lblVariable.Tag` is left as it is, so a
        /// previously picked variable still counts on the next OK.
        /// </summary>
        private void btnObjectPropCancel_Click(object sender, EventArgs e)
        {
            this.gbObjectProperty.Visible = false;
            this.lblVariable.Text = "No Variable Selected...";
            this.txtValue.Text = "";
        }

        /// <summary>
        /// Only the input that belongs to the checked radio button is enabled, so the OK handler's
        /// choice of branch matches what the user could edit.
        /// </summary>
        private void rbObjectProperty_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbObjectProperty.Checked)
            {
                this.uPropertyPicker1.Enabled = true;
                this.uPropertyPicker1.Focus();
            }
            else
                this.uPropertyPicker1.Enabled = false;
        }

        private void rbVariable_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbVariable.Checked)
                this.btnGetVariable.Enabled = true;
            else
                this.btnGetVariable.Enabled = false;
        }

        private void rbValue_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbValue.Checked)
                this.txtValue.Enabled = true;
            else
                this.txtValue.Enabled = false;
        }

        /// <summary>
        /// The dialog closes with OK only when `ValidateParms` accepts every parameter. The join is
        /// written only while the Join box is shown, so unjoined conditions keep their existing
        /// `Join`.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (wigParm.ValidateParms((List<wigParm>)this.wigCondition.Parms))
            {
                if (this.groupBox1.Visible)
                {
                    if (this.radioButton1.Checked)
                        this.wigCondition.Join = "and";
                    else
                        this.wigCondition.Join = "or";
                }
                // Setting `DialogResult` on a modal form closes it and returns OK to the caller,
                // which then reads `WigCondition`.
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                int num = (int)MessageBox.Show("Some parameters have not been set. Please click on the underlined elements for the condition.", "Missing Parameters", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.rtCondition.Focus();
            }
        }

        /// <summary>
        /// Closing with Cancel leaves any edits on this form's copy; the caller decides whether to
        /// use them.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// '#' is rejected because typed values become link text, which `rtCondition_LinkClicked`
        /// splits on '#'. The handler drops the last character, which removes the offending one
        /// when it was typed at the end, then puts the caret back at the end.
        /// </summary>
        private void txtValue_TextChanged(object sender, EventArgs e)
        {
            if (this.txtValue.Text.Length <= 0)
                return;
            if (this.txtValue.Text.Contains("\"") || this.txtValue.Text.Contains("#"))
            {
                int num = (int)MessageBox.Show("A quote or # character is not allowed in the value field.", "Invalid Character");
                this.txtValue.Text = this.txtValue.Text.Substring(0, this.txtValue.Text.Length - 1);
                this.txtValue.SelectionStart = this.txtValue.Text.Length;
                this.txtValue.Focus();
            }
        }

        /// <summary>
        /// Standard designer disposal of the component container, followed by the base form's
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The And/Or box and all three picker panels start hidden. The numeric
        /// editor's limits are built from `Decimal` bit arrays. "Object Property" is the radio
        /// button checked by default in the property panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.lvConditions = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.lblHeading2 = new Label();
            this.groupBox1 = new GroupBox();
            this.radioButton2 = new RadioButton();
            this.radioButton1 = new RadioButton();
            this.lblStatement = new Label();
            this.gbOperands = new GroupBox();
            this.cboOperands = new ComboBox();
            this.btnOperandCancel = new Button();
            this.btnOperandOk = new Button();
            this.gbBlankNot = new GroupBox();
            this.btnBlankNotCancel = new Button();
            this.btnBlankNotOk = new Button();
            this.cboBlankNot = new ComboBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.gbObjectProperty = new GroupBox();
            this.cboPropEnum = new ComboBox();
            this.numericUpDownValue = new NumericUpDown();
            this.cboTrueFalseValue = new ComboBox();
            this.uPropertyPicker1 = new ZonesAuthor.usercontrols.uPropertyPicker();
            this.txtValue = new TextBox();
            this.rbValue = new RadioButton();
            this.lblVariable = new Label();
            this.btnGetVariable = new Button();
            this.btnObjectPropCancel = new Button();
            this.btnObjectPropOk = new Button();
            this.rbVariable = new RadioButton();
            this.rbObjectProperty = new RadioButton();
            this.rtCondition = new ZonesAuthor.usercontrols.RichTextBoxLinks.RichTextBoxEx();
            this.groupBox1.SuspendLayout();
            this.gbOperands.SuspendLayout();
            this.gbBlankNot.SuspendLayout();
            this.gbObjectProperty.SuspendLayout();
            ((ISupportInitialize)this.numericUpDownValue).BeginInit();
            this.SuspendLayout();
            this.label1.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.label1.Location = new Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Size = new Size(225, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "1. Select from a List of Conditions";
            this.lvConditions.Columns.AddRange(new ColumnHeader[1]
            {
        this.columnHeader1
            });
            this.lvConditions.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.lvConditions.FullRowSelect = true;
            this.lvConditions.HeaderStyle = ColumnHeaderStyle.None;
            this.lvConditions.HideSelection = false;
            this.lvConditions.Location = new Point(15, 44);
            this.lvConditions.MultiSelect = false;
            this.lvConditions.Name = "lvConditions";
            this.lvConditions.Size = new Size(347, 348);
            this.lvConditions.TabIndex = 1;
            this.lvConditions.UseCompatibleStateImageBehavior = false;
            this.lvConditions.View = View.Details;
            this.lvConditions.SelectedIndexChanged += new EventHandler(this.lvConditions_SelectedIndexChanged);
            this.lblHeading2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.lblHeading2.Location = new Point(367, 18);
            this.lblHeading2.Name = "lblHeading2";
            this.lblHeading2.Size = new Size(461, 23);
            this.lblHeading2.TabIndex = 3;
            this.lblHeading2.Text = "2. Fill in Selected Condition Fields (click underlined words to set values)";
            this.groupBox1.Controls.Add((Control)this.radioButton2);
            this.groupBox1.Controls.Add((Control)this.radioButton1);
            this.groupBox1.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.groupBox1.Location = new Point(370, 130);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(64, 74);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Join";
            this.groupBox1.Visible = false;
            this.radioButton2.AutoSize = true;
            this.radioButton2.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.radioButton2.Location = new Point(7, 44);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new Size(40, 19);
            this.radioButton2.TabIndex = 1;
            this.radioButton2.Text = "Or";
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.radioButton1.Location = new Point(7, 20);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new Size(49, 19);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "And";
            this.radioButton1.UseVisualStyleBackColor = true;
            this.lblStatement.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.lblStatement.Location = new Point(368, 104);
            this.lblStatement.Name = "lblStatement";
            this.lblStatement.Size = new Size(493, 23);
            this.lblStatement.TabIndex = 5;
            this.lblStatement.Visible = false;
            this.gbOperands.Controls.Add((Control)this.cboOperands);
            this.gbOperands.Controls.Add((Control)this.btnOperandCancel);
            this.gbOperands.Controls.Add((Control)this.btnOperandOk);
            this.gbOperands.Location = new Point(371, 228);
            this.gbOperands.Name = "gbOperands";
            this.gbOperands.Size = new Size(320, 106);
            this.gbOperands.TabIndex = 6;
            this.gbOperands.TabStop = false;
            this.gbOperands.Text = "Select an Operand";
            this.gbOperands.Visible = false;
            this.cboOperands.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboOperands.FormattingEnabled = true;
            this.cboOperands.Items.AddRange(new object[6]
            {
        (object) "Equal",
        (object) "Not Equal To",
        (object) "Less Than",
        (object) "Less Than or Equal To",
        (object) "Greater Than",
        (object) "Greater Than or Equal To"
            });
            this.cboOperands.Location = new Point(7, 32);
            this.cboOperands.Name = "cboOperands";
            this.cboOperands.Size = new Size(307, 21);
            this.cboOperands.TabIndex = 2;
            this.cboOperands.SelectedIndexChanged += new EventHandler(this.cboOperands_SelectedIndexChanged);
            this.btnOperandCancel.Location = new Point(161, 68);
            this.btnOperandCancel.Name = "btnOperandCancel";
            this.btnOperandCancel.Size = new Size(75, 23);
            this.btnOperandCancel.TabIndex = 1;
            this.btnOperandCancel.Text = "Cancel";
            this.btnOperandCancel.UseVisualStyleBackColor = true;
            this.btnOperandCancel.Click += new EventHandler(this.btnOperandCancel_Click);
            this.btnOperandOk.Enabled = false;
            this.btnOperandOk.Location = new Point(80, 68);
            this.btnOperandOk.Name = "btnOperandOk";
            this.btnOperandOk.Size = new Size(75, 23);
            this.btnOperandOk.TabIndex = 0;
            this.btnOperandOk.Text = "Ok";
            this.btnOperandOk.UseVisualStyleBackColor = true;
            this.btnOperandOk.Click += new EventHandler(this.btnOperandOk_Click);
            this.gbBlankNot.Controls.Add((Control)this.btnBlankNotCancel);
            this.gbBlankNot.Controls.Add((Control)this.btnBlankNotOk);
            this.gbBlankNot.Controls.Add((Control)this.cboBlankNot);
            this.gbBlankNot.Location = new Point(365, 219);
            this.gbBlankNot.Name = "gbBlankNot";
            this.gbBlankNot.Size = new Size(200, 100);
            this.gbBlankNot.TabIndex = 7;
            this.gbBlankNot.TabStop = false;
            this.gbBlankNot.Text = "Select an Option";
            this.gbBlankNot.Visible = false;
            this.btnBlankNotCancel.Location = new Point(103, 71);
            this.btnBlankNotCancel.Name = "btnBlankNotCancel";
            this.btnBlankNotCancel.Size = new Size(75, 23);
            this.btnBlankNotCancel.TabIndex = 2;
            this.btnBlankNotCancel.Text = "Cancel";
            this.btnBlankNotCancel.UseVisualStyleBackColor = true;
            this.btnBlankNotCancel.Click += new EventHandler(this.btnBlankNotCancel_Click);
            this.btnBlankNotOk.Enabled = false;
            this.btnBlankNotOk.Location = new Point(22, 71);
            this.btnBlankNotOk.Name = "btnBlankNotOk";
            this.btnBlankNotOk.Size = new Size(75, 23);
            this.btnBlankNotOk.TabIndex = 1;
            this.btnBlankNotOk.Text = "Ok";
            this.btnBlankNotOk.UseVisualStyleBackColor = true;
            this.btnBlankNotOk.Click += new EventHandler(this.btnBlankNotOk_Click);
            this.cboBlankNot.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboBlankNot.FormattingEnabled = true;
            this.cboBlankNot.Items.AddRange(new object[2]
            {
        (object) "is",
        (object) "is Not"
            });
            this.cboBlankNot.Location = new Point(6, 29);
            this.cboBlankNot.Name = "cboBlankNot";
            this.cboBlankNot.Size = new Size(188, 21);
            this.cboBlankNot.TabIndex = 0;
            this.cboBlankNot.SelectedIndexChanged += new EventHandler(this.cboBlankNot_SelectedIndexChanged);
            this.button1.Location = new Point(377, 357);
            this.button1.Name = "button1";
            this.button1.Size = new Size(138, 35);
            this.button1.TabIndex = 7;
            this.button1.Text = "Ok (save my changes)";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.Location = new Point(521, 357);
            this.button2.Name = "button2";
            this.button2.Size = new Size(130, 35);
            this.button2.TabIndex = 8;
            this.button2.Text = "Cancel My Changes";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            this.gbObjectProperty.Controls.Add((Control)this.cboPropEnum);
            this.gbObjectProperty.Controls.Add((Control)this.numericUpDownValue);
            this.gbObjectProperty.Controls.Add((Control)this.cboTrueFalseValue);
            this.gbObjectProperty.Controls.Add((Control)this.uPropertyPicker1);
            this.gbObjectProperty.Controls.Add((Control)this.txtValue);
            this.gbObjectProperty.Controls.Add((Control)this.rbValue);
            this.gbObjectProperty.Controls.Add((Control)this.lblVariable);
            this.gbObjectProperty.Controls.Add((Control)this.btnGetVariable);
            this.gbObjectProperty.Controls.Add((Control)this.btnObjectPropCancel);
            this.gbObjectProperty.Controls.Add((Control)this.btnObjectPropOk);
            this.gbObjectProperty.Controls.Add((Control)this.rbVariable);
            this.gbObjectProperty.Controls.Add((Control)this.rbObjectProperty);
            this.gbObjectProperty.Location = new Point(697, 130);
            this.gbObjectProperty.Name = "gbObjectProperty";
            this.gbObjectProperty.Size = new Size(358, 450);
            this.gbObjectProperty.TabIndex = 9;
            this.gbObjectProperty.TabStop = false;
            this.gbObjectProperty.Text = "Select an Object Property or Variable";
            this.gbObjectProperty.Visible = false;
            this.cboPropEnum.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboPropEnum.FormattingEnabled = true;
            this.cboPropEnum.Location = new Point(147, 312);
            this.cboPropEnum.Name = "cboPropEnum";
            this.cboPropEnum.Size = new Size(192, 21);
            this.cboPropEnum.TabIndex = 18;
            this.cboPropEnum.Visible = false;
            this.numericUpDownValue.Location = new Point(254, 339);
            NumericUpDown numericUpDown1 = this.numericUpDownValue;
            var ints1 = new int[4];
            ints1[0] = int.MaxValue;
            var local1 = new Decimal(ints1);
            numericUpDown1.Maximum = local1;
            NumericUpDown numericUpDown2 = this.numericUpDownValue;
            var ints2 = new int[4];
            ints2[0] = int.MaxValue;
            ints2[3] = int.MinValue;
            var local2 = new Decimal(ints2);
            numericUpDown2.Minimum = local2;
            this.numericUpDownValue.Name = "numericUpDownValue";
            this.numericUpDownValue.Size = new Size(98, 20);
            this.numericUpDownValue.TabIndex = 17;
            this.numericUpDownValue.Visible = false;
            this.cboTrueFalseValue.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboTrueFalseValue.FormattingEnabled = true;
            this.cboTrueFalseValue.Items.AddRange(new object[2]
            {
        (object) "true",
        (object) "false"
            });
            this.cboTrueFalseValue.Location = new Point(147, 339);
            this.cboTrueFalseValue.Name = "cboTrueFalseValue";
            this.cboTrueFalseValue.Size = new Size(100, 21);
            this.cboTrueFalseValue.TabIndex = 16;
            this.cboTrueFalseValue.Visible = false;
            this.uPropertyPicker1.Location = new Point(41, 48);
            this.uPropertyPicker1.Name = "uPropertyPicker1";
            this.uPropertyPicker1.Size = new Size(272, 176);
            this.uPropertyPicker1.TabIndex = 12;
            this.txtValue.Location = new Point(14, 369);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new Size(325, 20);
            this.txtValue.TabIndex = 11;
            this.txtValue.TextChanged += new EventHandler(this.txtValue_TextChanged);
            this.rbValue.AutoSize = true;
            this.rbValue.Location = new Point(11, 335);
            this.rbValue.Name = "rbValue";
            this.rbValue.Size = new Size(52, 17);
            this.rbValue.TabIndex = 10;
            this.rbValue.TabStop = true;
            this.rbValue.Text = "Value";
            this.rbValue.UseVisualStyleBackColor = true;
            this.rbValue.CheckedChanged += new EventHandler(this.rbValue_CheckedChanged);
            this.lblVariable.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.lblVariable.Location = new Point(11, 286);
            this.lblVariable.Name = "lblVariable";
            this.lblVariable.Size = new Size(341, 23);
            this.lblVariable.TabIndex = 6;
            this.lblVariable.Text = "No Variable Selected...";
            this.lblVariable.TextAlign = ContentAlignment.MiddleLeft;
            this.btnGetVariable.Enabled = false;
            this.btnGetVariable.Location = new Point(41, 251);
            this.btnGetVariable.Name = "btnGetVariable";
            this.btnGetVariable.Size = new Size(275, 23);
            this.btnGetVariable.TabIndex = 5;
            this.btnGetVariable.Text = "Get A Variable";
            this.btnGetVariable.UseVisualStyleBackColor = true;
            this.btnGetVariable.Click += new EventHandler(this.btnGetVariable_Click);
            this.btnObjectPropCancel.Location = new Point(193, 416);
            this.btnObjectPropCancel.Name = "btnObjectPropCancel";
            this.btnObjectPropCancel.Size = new Size(75, 23);
            this.btnObjectPropCancel.TabIndex = 4;
            this.btnObjectPropCancel.Text = "Cancel";
            this.btnObjectPropCancel.UseVisualStyleBackColor = true;
            this.btnObjectPropCancel.Click += new EventHandler(this.btnObjectPropCancel_Click);
            this.btnObjectPropOk.Location = new Point(96, 416);
            this.btnObjectPropOk.Name = "btnObjectPropOk";
            this.btnObjectPropOk.Size = new Size(75, 23);
            this.btnObjectPropOk.TabIndex = 3;
            this.btnObjectPropOk.Text = "Ok";
            this.btnObjectPropOk.UseVisualStyleBackColor = true;
            this.btnObjectPropOk.Click += new EventHandler(this.btnObjectPropOk_Click);
            this.rbVariable.AutoSize = true;
            this.rbVariable.Location = new Point(11, 228);
            this.rbVariable.Name = "rbVariable";
            this.rbVariable.Size = new Size(63, 17);
            this.rbVariable.TabIndex = 1;
            this.rbVariable.Text = "Variable";
            this.rbVariable.UseVisualStyleBackColor = true;
            this.rbVariable.CheckedChanged += new EventHandler(this.rbVariable_CheckedChanged);
            this.rbObjectProperty.AutoSize = true;
            this.rbObjectProperty.Checked = true;
            this.rbObjectProperty.Location = new Point(11, 25);
            this.rbObjectProperty.Name = "rbObjectProperty";
            this.rbObjectProperty.Size = new Size(98, 17);
            this.rbObjectProperty.TabIndex = 0;
            this.rbObjectProperty.TabStop = true;
            this.rbObjectProperty.Text = "Object Property";
            this.rbObjectProperty.UseVisualStyleBackColor = true;
            this.rbObjectProperty.CheckedChanged += new EventHandler(this.rbObjectProperty_CheckedChanged);
            this.rtCondition.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.rtCondition.Location = new Point(368, 44);
            this.rtCondition.Name = "rtCondition";
            this.rtCondition.Size = new Size(545, 56);
            this.rtCondition.TabIndex = 2;
            this.rtCondition.Text = "";
            this.rtCondition.LinkClicked += new LinkClickedEventHandler(this.rtCondition_LinkClicked);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1068, 588);
            this.Controls.Add((Control)this.gbBlankNot);
            this.Controls.Add((Control)this.gbObjectProperty);
            this.Controls.Add((Control)this.button2);
            this.Controls.Add((Control)this.button1);
            this.Controls.Add((Control)this.gbOperands);
            this.Controls.Add((Control)this.lblStatement);
            this.Controls.Add((Control)this.groupBox1);
            this.Controls.Add((Control)this.lblHeading2);
            this.Controls.Add((Control)this.rtCondition);
            this.Controls.Add((Control)this.lvConditions);
            this.Controls.Add((Control)this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConditionSelect";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Build a Condition";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbOperands.ResumeLayout(false);
            this.gbBlankNot.ResumeLayout(false);
            this.gbObjectProperty.ResumeLayout(false);
            this.gbObjectProperty.PerformLayout();
            ((ISupportInitialize)this.numericUpDownValue).EndInit();
            this.ResumeLayout(false);
        }
    }
}
