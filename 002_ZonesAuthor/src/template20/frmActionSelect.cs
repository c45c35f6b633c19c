/*
 * A dialog for building or editing one action from a fixed set of action templates. A template's
 * text becomes a sentence in rtAction, and each parameter in it is a clickable link. Clicking a
 * link opens the editor for that parameter: an object picker dialog, one of several in-form
 * panels, or a dialog or message-box wizard. Each editor writes a string into wigAction.Parms and
 * then redraws the sentence with SetSentenceRtf. Each panel's Tag holds the 1-based parameter
 * index it is editing. The OK button closes the form only when every parameter passes validation,
 * and the caller then reads the result from WigAction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using ZonesFramework;

namespace ZonesAuthor.template20
{
    public partial class frmActionSelect : Form
    {
        /// <summary>
        /// True only when the form was opened to add an action, and only until a dialog or
        /// message-box wizard completes. While true, those wizards start empty; once false, they
        /// are seeded from the current wigAction.
        /// </summary>
        private bool bAdding;
        /// <summary>
        /// The action being built. Its Parms list always has one entry per template parameter, in
        /// template order, so parameter N is at index N-1.
        /// </summary>
        private wigAction wigAction;
        /// <summary>
        /// The object the action belongs to. It is only passed on to the message-box wizard.
        /// </summary>
        private ZObject zObject;

        /// <summary>
        /// After a DialogResult of OK, this holds the finished action with every parameter value
        /// filled in.
        /// </summary>
        public wigAction WigAction
        {
            get { return wigAction; }
        }

        /// <summary>
        /// Add mode. The order matters: the list is filled, then wigAction is created, then the
        /// first row is selected. Selecting the row raises lvActions_SelectedIndexChanged, which
        /// writes into wigAction, so wigAction must already exist.
        /// </summary>
        public frmActionSelect(ZObject zObject)
        {
            // The designer sets rbObjectProperty as checked, so the property panel opens in
            // object-property mode.
            InitializeComponent();
            // Wizards launched from links start empty until one of them completes.
            bAdding = true;
            // Adds the rows but selects none, so no selection event fires yet.
            BindActions();
            wigAction = new wigAction();
            this.zObject = zObject;
            InitControls();

            //select the first row only
            lvActions.Items[0].Selected = true;
            // Selecting row 0 has already given wigAction the first template's name and blank
            // parameters, and has drawn its sentence.
            lvActions.Focus();

        }


        /// <summary>
        /// Edit mode. bAdding keeps its default of false, so wizards open already filled with this
        /// action's data. The action type cannot be changed.
        /// </summary>
        public frmActionSelect(ZObject zObject,wigAction wigAction)
        {
            // The incoming action is copied into new objects, so editing Parms here does not
            // change the caller's list unless the result is copied back.
            InitializeComponent();
            //copy passed in action
            this.wigAction = new wigAction();
            // Only Name, Value and OptionalData are copied across.
            this.wigAction.Name = wigAction.Name;
            this.wigAction.Parms =  new List<wigParm>();
            wigParm tmpparm;

            foreach (wigParm wParm in wigAction.Parms)
            {
                tmpparm = new wigParm();
                tmpparm.Value = wParm.Value;
                tmpparm.OptionalData = wParm.OptionalData;

                this.wigAction.Parms.Add(tmpparm);
            }
            
            this.zObject = zObject;

            //since we are editing we aren't allowed to change the action
            label1.Enabled = false;
            // The title shows the action as it stood before editing, taken from the original
            // object rather than from the copy.
            Text = "Edit an Action [" + wigAction.GetTemplateWithData() + "]";
            // Disabling the list means lvActions_SelectedIndexChanged never runs, so the copied
            // parameters are not reset.
            lvActions.Enabled = false;

            //select the template - for sentence display
            foreach (wigTAction tmpwAction in wigTemplates.WigTActions)
            {
                // The template is found by name. If several templates share a name, each call to
                // SetSentenceRtf clears the box first, so the last match is what stays on screen.
                if (tmpwAction.Name == wigAction.Name)
                {
                    // Because wigAction already holds values, GetActionData turns each filled
                    // parameter into a link that shows its value instead of its type.
                    SetSentenceRtf(tmpwAction);
                    lblStatement.Text = tmpwAction.Statement;
                }
            }

            // The statement line is shown only in edit mode; in add mode the selected row carries
            // that text.
            lblStatement.Visible = true;

            InitControls();
            rtAction.Focus();
        }

        /// <summary>
        /// Places every panel on the same spot so that only one is seen at a time. Every link click
        /// hides the other panels before showing the one it needs.
        /// </summary>
        private void InitControls()
        {

            gbCommands.Location = gbObjectProperty.Location;
            gbOption.Location = gbObjectProperty.Location;
            gbNumericValue.Location = gbObjectProperty.Location;
            gbText.Location = gbObjectProperty.Location;
            
            //use same location for value controls
            numericUpDownValue.Location = txtValue.Location;
            // The boolean, number and enum controls sit exactly over the text box. The link
            // handler makes at most one of them visible, and btnObjectPropOk reads whichever one
            // is visible.
            cboTrueFalseValue.Location = txtValue.Location;
            cboPropEnum.Location = txtValue.Location; 

            // Index 0 is "true", so a flag value defaults to true if the user never changes it.
            cboTrueFalseValue.SelectedIndex = 0;
        }

        /// <summary>
        /// Adds one row per template. The row's text is the template's Statement and its Tag is the
        /// template object, which the selection handler casts back.
        /// </summary>
        private void BindActions()
        {
            lvActions.Items.Clear();
           
            ListViewItem lvi;
            foreach (wigTAction wAction in wigTemplates.WigTActions)
            {
                lvi = new ListViewItem();
                lvi.Text = wAction.Statement;
                lvi.Tag = wAction;

                lvActions.Items.Add(lvi);
            }
            // Sizes the single hidden-header column to the longest statement.
            lvActions.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        /// <summary>
        /// Runs only in add mode. It discards any values entered for the previously chosen action
        /// and starts a new blank one.
        /// </summary>
        private void lvActions_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Closes any editor panel that belonged to the previous action.
            gbOption.Visible = false;
            gbObjectProperty.Visible = false;
            gbNumericValue.Visible = false;
            gbCommands.Visible = false;
            gbText.Visible = false;

            // Clearing the selection leaves wigAction as it was but blanks the sentence.
            if (lvActions.SelectedIndices.Count == 0)
            {
                rtAction.Text = "";
                return;
            }

            //this is where we start populating the wigAction
           wigAction.Name = ((wigTAction) lvActions.Items[lvActions.SelectedIndices[0]].Tag).Name;
           // A new list, so a template with 3 parameters gets exactly 3 blank wigParm entries.
           // Their Value stays null, so GetActionData draws them as type-name links.
           wigAction.Parms = new List<wigParm>();

            foreach (wigTParm tParm in ((wigTAction) lvActions.Items[lvActions.SelectedIndices[0]].Tag).Parms )
            {
                 wigAction.Parms.Add(new wigParm());
            }

            // Draws the sentence with unfilled links, and also stores the template in rtAction.Tag
            // for the link handler and the OK buttons.
            SetSentenceRtf((wigTAction) lvActions.Items[lvActions.SelectedIndices[0]].Tag);

        }


        /// <summary>
        /// Test string to put into rich Tract and bold ze links
        /// </summary>
        private void SetSentenceRtf(wigTAction wigTAction)
        {
                // Every redraw starts from empty text, so it reflects the current state of
                // wigAction.Parms in full.
                rtAction.Text = "";
                int startPos = 0;
                
            //split sentence
            string []delimiter;
            string[] split;

            delimiter = new string[] { "[", "]" };
            // Splits the template on square brackets. For example, "Move [parm1] to [parm2]" gives
            // "Move ", "parm1", " to ", "parm2". Literal text and parameter markers then
            // alternate.
            split = wigTAction.Template.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);


            foreach (string word in split)
            {
                // Any piece containing "parm" is treated as a parameter marker. If it matches no
                // "parmN" for the template's parameters, nothing is drawn for it, not even the
                // literal text.
                if (word.Contains("parm"))
                {
                    // The marker number is the 1-based position in wigTAction.Parms, so "parm2"
                    // maps to the second template parameter and to wigAction.Parms[1].
                    int parmidx = 1;
                    foreach (wigTParm parm in wigTAction.Parms)
                    {
                        if (word.ToLower() == "parm" + parmidx)
                        {
                            //check for a value set
                            if (!GetActionData(parmidx, parm, startPos))
                            {
                                // An unset parameter shows its lowercased type list as the link
                                // text. The hidden link data is "index,types#"; for example,
                                // parameter 1 with types "zitem" gives "1,zitem#".
                                // rtAction_LinkClicked later parses this form.
                                rtAction.InsertLink(parm.Types.Trim().ToLower(), parmidx.ToString() + "," + parm.Types.Trim().ToLower() + "#", startPos);
                            }
                            
                        }
                        parmidx++;
                    }
                }
                else
                {
                    // Literal text goes at the end. startPos then marks where the next link will
                    // be inserted.
                    rtAction.AppendText(word );
                    startPos = rtAction.Text.Length;
                }
            }

            // Keeps the template that is on screen, so every handler can redraw the same sentence
            // after changing a value.
            rtAction.Tag = wigTAction;

        }

        /// <summary>
        /// Set the value of the wigParm and place that value on the screen
        /// </summary>
        /// <param name="parmidx">Index (1 based) of the wigparm</param>
        /// <param name="tParm">Template parameter of the link</param>
        /// <param name="charPos">Original charPos (for start of link)</param>
        /// <returns>TRUE - text replaced no need to create link</returns>
        private bool GetActionData(int parmidx, wigTParm tParm, int charPos)
        {
            // Returning false tells SetSentenceRtf to draw the type-name link instead.
            if (wigAction == null) return false;
            if (wigAction.Parms.Count == 0) return false;

            int idx = parmidx - 1;
            // A null Value means the parameter has never been set. An empty string counts as set.
            if (wigAction.Parms[idx].Value == null) return  false;

            // Long values are cut for display only. A 30-character value shows as its first 23
            // characters plus "...", which is 26 characters, while the stored Value keeps all 30.
            string sValue = wigAction.Parms[idx].Value.Length > 25 ? wigAction.Parms[idx].Value.Substring(0,23) + "..."  : wigAction.Parms[idx].Value;
            // An empty message-box text would otherwise be an invisible link with nothing to
            // click, so a placeholder is shown.
            if (wigAction.Name.ToLower() == "messagebox" && sValue == "")
            {
                sValue = "[No Text]";
            }
            // The link carries the same "index,types#" data as an unset link, so clicking a filled
            // value reopens the same editor for that parameter.
            rtAction.InsertLink(sValue, parmidx.ToString() + "," + tParm.Types.Trim().ToLower() + "#" , charPos);
            return true;
        }

        /// <summary>
        /// Works out the parameter index and its type words from the clicked link, then picks an
        /// editor. The first test that matches wins: object pick, property/variable/value panel,
        /// text value, object property only, command, dialog wizard, message-box wizard, and
        /// finally an option list or a numeric value.
        /// </summary>
        private void rtAction_LinkClicked(object sender, LinkClickedEventArgs e)
        {
                string linkText = e.LinkText;
                string []szArr;
                string []linkArr;

            //split into parm and link
            string[] delimiter = new string[1];
            delimiter[0] = "#";
            // The link text is split on "#". The second piece is taken as the "index,types" data
            // written by SetSentenceRtf or GetActionData.
            szArr = linkText.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);

            //split the link by commas 1 is the parm number and the rest are the links
            string szLink = szArr[1];
            delimiter[0] = ",";
            // For example, "1,zitem,zcharacter" splits into "1", "zitem" and "zcharacter".
            linkArr = szLink.Split(delimiter,StringSplitOptions.RemoveEmptyEntries);

                wigTAction v2WTAction = (wigTAction) rtAction.Tag;

                int parmidx = Convert.ToInt32(linkArr[0]);
                string lookfor = "";
                bool zobjectTest = true;
                // zobjectTest is overwritten on every pass, so only the last type word decides
                // whether the object picker opens.
                for (int x = 1; x < linkArr.Length; x++)
                {
                    lookfor = lookfor + linkArr[x] + ",";
                    zobjectTest = LinkContainsZObject(linkArr[x]);
                }
                // Removes the trailing comma, so lookfor becomes "zitem,zcharacter" and the type
                // words are matched as one string.
                lookfor = lookfor.Substring(0, lookfor.Length - 1);

                //translate lookfor value to item, zcharacter, zone, player etc
                //create array

                string[] zArr = new string[linkArr.Length - 1];
                int j = 0;
                for (int i = 1; i < linkArr.Length; i++)
                {
                    // Drops the z prefix of known type words, turning "zitem,zcharacter" into
                    // ["item","character"] for the picker or the option list.
                    zArr[j] = TranslateTypeWord(linkArr[i].Trim());
                    j++;
                }

            //hide all child controls and set them to top left
            gbObjectProperty.Visible = false;
            // Clears any panel left open by an earlier click before the chosen editor is shown.
            gbOption.Visible = false;
            gbCommands.Visible = false;
            gbNumericValue.Visible = false;
            txtValue.Visible = false;
            cboTrueFalseValue.Visible = false;
            numericUpDownValue.Visible = false;
            cboPropEnum.Visible = false;
            
                //if it contains a zobject
                if (zobjectTest)
                {
                    templatebuilder.frmObjectSelect objSel;
                    // The picker is limited to the translated object kinds and is told the action
                    // name.
                    objSel = new ZonesAuthor.templatebuilder.frmObjectSelect(zArr,"Select an Object",v2WTAction.Name);
                    if (objSel.ShowDialog(this) == DialogResult.OK)
                    {
                        //handle player
                        if (objSel.selectedObject is ZObject)
                        {
                            // A framework object is stored as its Lua identifier: the type prefix
                            // from TranslateToLuaName followed by the Lua form of its name.
                            wigAction.Parms[parmidx - 1].Value = LuaOutput.TranslateToLuaName((ZObject)objSel.selectedObject) +
                                                             LuaOutput.GetLuaName(((ZObject)objSel.selectedObject).Name);
                        }
                        else if (objSel.selectedObject.ToString() == "Player")
                        {
                            // For any other selection type that is neither "Player" nor "nil", the
                            // parameter keeps its previous value.
                            wigAction.Parms[parmidx - 1].Value = "Player";
                        }
                        else if (objSel.selectedObject.ToString() == "nil")
                        {
                            wigAction.Parms[parmidx - 1].Value = "nil";
                        }
                        // Redraws only when the picker returned OK, so cancelling leaves the
                        // sentence unchanged.
                        SetSentenceRtf(v2WTAction);
                    }

                    // For a bare "variable" link the handler ends here, after recording 2 in the
                    // numeric panel's Tag without showing that panel.
                    if (lookfor.ToLower() == "variable")
                    {
                        gbNumericValue.Tag = 2;
                        return;
                    }

                }
                else


                    if (lookfor.ToLower().Contains("property") && lookfor.ToLower().Contains("variable"))
                {
                    // The panel's OK button reads this index to know which parameter to write.
                    gbObjectProperty.Tag = parmidx;
                    gbObjectProperty.Visible = true;

                    // This type list allows a variable, so the variable option is shown. The
                    // "zobject.property" branch hides it again.
                    rbVariable.Visible = true;
                    btnGetVariable.Visible = true;
                    lblVariable.Visible = true;

                    // The Value option appears only when a value is allowed. "textvalue" is
                    // excluded because it also contains "value".
                    if (lookfor.ToLower().Contains("value") && !lookfor.ToLower().Contains("textvalue"))
                    {
                        rbValue.Visible = true;
                        txtValue.Visible = false;  //choose intelligently
                        cboTrueFalseValue.Visible = false;
                        numericUpDownValue.Visible = false;
                        cboPropEnum.Visible = false;

                        // An existing value is loaded into the text box even if another value
                        // control ends up being shown.
                        if (wigAction.Parms[parmidx - 1].ValueSet)
                        {
                            txtValue.Text =  wigAction.Parms[parmidx - 1].Value;
                        }

                        // The kind of value control depends on what parameter 1 already holds. The
                        // value must match the type of whatever is being compared or assigned.
                        if (wigAction.Parms[0].ValueSet)
                        {
                            // Parameter 1 is first tried as a plain Lua object name.
                            ZObject zObj = CartridgeData.GetZObjectByLuaName(wigAction.Parms[0].Value, CartridgeData.Instance.Cartridge);
                            if (zObj != null)
                            {
                                // For a variable, the control follows its declared type: flag
                                // gives true/false, number gives the numeric box, string gives the
                                // text box. An object that is not a variable shows no value
                                // control.
                                if (zObj is ZVariable)
                                {
                                    if (((ZVariable)zObj).Type == Enums.VariableTypes.Flag)
                                    {
                                        cboTrueFalseValue.Visible = true;
                                    }
                                    else
                                        if (((ZVariable)zObj).Type == Enums.VariableTypes.Number)
                                        {
                                            numericUpDownValue.Visible = true;
                                        }
                                        else
                                            if (((ZVariable)zObj).Type == Enums.VariableTypes.String)
                                            {
                                                txtValue.Visible = true;
                                            }
                               }
                             }
                            else
                            {
                                //we know GetObject property has a period because parm1 is already filled with an object type and property.
                                string[] values = wigAction.Parms[0].Value.Split(".".ToCharArray());
                                // For example, if parameter 1 is "X.P", values holds ["X","P"]. X
                                // is resolved to an object and P is looked up by reflection on
                                // that object's framework type.
                                ZObject ob = CartridgeData.GetZObjectByLuaName(values[0], CartridgeData.Instance.Cartridge);

                                Type type1 = GetTypeFromObject(ob);

                                System.Reflection.PropertyInfo info = type1.GetProperty(values[1]);
                                cboPropEnum.Items.Clear();

                                // For an enum, the choices are the enum's public static fields,
                                // meaning its members, and the first one is preselected.
                                if (info.PropertyType.IsEnum)
                                {
                                    foreach (System.Reflection.FieldInfo fi in info.PropertyType.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
                                        cboPropEnum.Items.Add(fi.Name);

                                    cboPropEnum.SelectedIndex = 0;

                                    cboPropEnum.Visible = true;
                                    cboTrueFalseValue.Visible = false;
                                    numericUpDownValue.Visible = false;
                                    txtValue.Visible = false;
                                }
                                else if (info.PropertyType.Name == "Boolean")
                                {
                                    cboTrueFalseValue.Visible = true;
                                    cboPropEnum.Visible = false;
                                    numericUpDownValue.Visible = false;
                                    txtValue.Visible = false;
                                }
                                else if (info.PropertyType.Name == "Int32")
                                {
                                    numericUpDownValue.Visible = true;
                                    cboPropEnum.Visible = false;
                                    cboTrueFalseValue.Visible = false;
                                    txtValue.Visible = false;
                                }
                                else
                                {
                                    txtValue.Visible = true;
                                    cboPropEnum.Visible = false;
                                    cboTrueFalseValue.Visible = false;
                                    numericUpDownValue.Visible = false;
                                }
                            }

                        }
                        else
                        {
                            // If parameter 1 is not set yet, nothing is known about its type, so
                            // free text is offered.
                            txtValue.Visible = true;
                            cboPropEnum.Visible = false;
                            cboTrueFalseValue.Visible = false;
                            numericUpDownValue.Visible = false;
                        }

                    }
                    else
                    {
                        rbValue.Visible = false;
                        txtValue.Visible = false;
                        cboTrueFalseValue.Visible = false;
                        cboPropEnum.Visible = false;
                        numericUpDownValue.Visible = false;
                    }

                    // The property panel stays open. Its own OK button saves the value and redraws
                    // the sentence.
                    uPropertyPicker1.Focus();
                    return;
                }
                else if (lookfor.ToLower() == "textvalue")
                {
                    gbText.Tag = parmidx;
                    // A text value is limited to 25 characters by the box itself. The heading
                    // tells the user about the limit.
                    txtData.MaxLength = 25;
                    txtData.Text = "";
                    lblTextValueHeading.Text = "(25 character limit)";
                    gbText.Visible = true;
                    if (wigAction.Parms[parmidx - 1].ValueSet)
                    {
                        // The text is cleared first and then reloaded only for a parameter that
                        // was already set, so no text carries over from another link.
                        txtData.Text =  wigAction.Parms[parmidx - 1].Value;
                    }
                    txtData.Focus();
                    return;
                }
                else
                    if (lookfor.ToLower() == "zobject.property")
                    {
                        gbObjectProperty.Tag = parmidx;
                        gbObjectProperty.Visible = true;

                        // Only an object property is allowed here, so the variable and value
                        // options are hidden.
                        rbVariable.Visible = false;
                        btnGetVariable.Visible = false;
                        lblVariable.Visible = false;
                        rbValue.Visible = false;
                        txtValue.Visible = false;
                        uPropertyPicker1.Focus();
                        return;
                    }
                    else
                        if (lookfor.ToLower().Contains("command"))
                        {
                            // Only items and characters are offered as command owners.
                            // uCommandObjectPicker_ObjectSelected then fills in that object's
                            // commands.
                            ArrayList al = new ArrayList();
                            al.Add("Item");
                            al.Add("Character");
                            uCommandObjectPicker.SetObjectTypes(al);
                            gbCommands.Visible = true;
                            gbCommands.Tag = parmidx;
                            uCommandObjectPicker.Focus();
                            return;
                        }
                        else
                            if (lookfor.ToLower() == "dialog")
                            {
                                frmDialogWizard frmWizard = null;
                                // A new action gets an empty wizard. An edited action, or one a
                                // wizard already filled, seeds the wizard from wigAction.
                                if (bAdding)
                                {
                                    frmWizard = new frmDialogWizard();
                                }
                                else
                                {
                                    frmWizard = new frmDialogWizard(wigAction);
                                }

                                if (frmWizard.ShowDialog(this ) == DialogResult.OK)
                                {
                                    // The wizard supplies the whole parameter list, so it replaces
                                    // every parameter and marks each copy as set.
                                    wigAction.Parms = new List<wigParm>();
                                    wigParm wigParm;
                                    foreach (wigParm w in frmWizard.WigAction.Parms)
                                    {
                                        wigParm = new wigParm();
                                        wigParm.Value = w.Value;
                                        wigParm.ValueSet = true;
                                        wigParm.OptionalData = w.OptionalData;

                                        wigAction.Parms.Add(wigParm);
                                    }

                                    SetSentenceRtf(v2WTAction);
                                    // From now on, clicking the link reopens the wizard with the
                                    // values just entered.
                                    bAdding = false;
                                }
                                return;
                            }
                            else if (lookfor.ToLower() == "messagebox")
                            {
                                frmMessageBoxWizard frmWizard = null;
                                if (bAdding)
                                {
                                    frmWizard = new frmMessageBoxWizard(zObject);
                                }
                                else
                                {
                                    frmWizard = new frmMessageBoxWizard(zObject, wigAction);
                                }

                                if (frmWizard.ShowDialog(this) == DialogResult.OK)
                                {
                                    wigAction.Parms = new List<wigParm>();
                                    wigParm wigParm;
                                    foreach (wigParm w in frmWizard.WigAction.Parms)
                                    {
                                        wigParm = new wigParm();
                                        wigParm.Value = w.Value;
                                        wigParm.OptionalData = w.OptionalData;
                                        wigParm.ValueSet = true;

                                        wigAction.Parms.Add(wigParm);
                                    }

                                    // The wizard's callback event is added to the cartridge events
                                    // only when deleting events under its callback key reports
                                    // true.
                                    if (frmWizard.CallbackEvent != null)
                                    {
                                        if (CartridgeData.Instance.WigCartEvents.DeleteCallbackEventByCallbackId(frmWizard.CallbackEvent.Callbackkey))
                                        {
                                            CartridgeData.Instance.WigCartEvents.WigEvents.Add(frmWizard.CallbackEvent);
                                        }
                                    }


                                    SetSentenceRtf(v2WTAction);
                                    bAdding = false;
                                }
                                return;
                            }

                            else
                            {
                                // Remaining types: a single type word opens a fixed choice or a
                                // numeric entry, and several type words become a plain choice
                                // list.
                                if (zArr.Length == 1)
                                {
                                    // The stored value is the display text of the chosen screen,
                                    // for example "Main Screen".
                                    if (zArr[0] == "screenname")
                                    {
                                        cboOptions.Items.Clear();
                                        cboOptions.Items.Add("Item Screen");
                                        cboOptions.Items.Add("Locations Screen");
                                        cboOptions.Items.Add("Task Screen");
                                        cboOptions.Items.Add("Main Screen");
                                        cboOptions.Items.Add("Inventory Screen");
                                        gbOption.Tag = parmidx;
                                        gbOption.Visible = true;
                                        cboOptions.Focus();
                                    }
                                    else if (zArr[0] == "value")
                                    {
                                        gbNumericValue.Tag = parmidx;
                                        gbNumericValue.Visible = true;
                                        // The numeric box is reset to 0 on every open rather than
                                        // loaded from the stored value.
                                        numericUpDown1.Value = 0;
                                        numericUpDown1.Focus();
                                    }

                                }
                                else
                                {

                                    // Each translated type word becomes an option, so a link for
                                    // "zitem,zcharacter" offers "item" and "character", and the
                                    // chosen word is stored as the value.
                                    cboOptions.Items.Clear();
                                    foreach (string z in zArr)
                                    {
                                        cboOptions.Items.Add(z);
                                    }
                                    gbOption.Tag = parmidx;
                                    gbOption.Visible = true;
                                    cboOptions.Focus();
                                }
                                

                            }
                            

        }

        /// <summary>
        /// Maps an object to a framework type by matching its runtime type's simple name. The
        /// property panel then reflects over that type. Any name not listed gives null.
        /// </summary>
        private Type GetTypeFromObject(ZObject zo)
        {
            Type doType = null;
            //hack to use standard object types
            switch (zo.GetType().Name)
            {
                case "Cartridge": doType = typeof(ZonesFramework.Cartridge);
                    break;
                case "Zone": doType = typeof(ZonesFramework.Zone);
                    break;
                case "Item": doType = typeof(ZonesFramework.Item);
                    break;
                case "Task": doType = typeof(ZonesFramework.Task);
                    break;
                case "Character": doType = typeof(ZonesFramework.Character);
                    break;
                case "ZTimer": doType = typeof(ZonesFramework.ZTimer);
                    break;
                case "ZVariable": doType = typeof(ZonesFramework.ZVariable);
                    break;
                case "SystemVariable": doType = typeof(ZonesFramework.SystemVariable);
                    break;
                case "ZMedia": doType = typeof(ZonesFramework.ZMedia);
                    break;
                case "ZInput": doType = typeof(ZonesFramework.ZInput);
                    break;
            }
            return doType;
        }

        /// <summary>
        /// The exact words "variable" and "zvariable" mean pick a variable object. Any other word containing
        /// variable, value, property or command is edited in a panel instead. These checks run
        /// before the object-word list, so "zobject.property" goes to the property panel.
        /// </summary>
        private bool LinkContainsZObject(string p)
        {
            // An exact "variable" or "zvariable" means pick a variable object, and this check must
            // come before the substring tests below.
            if (p == "variable" || p == "zvariable") return true;

            if (p.Contains("variable") || p.Contains("value") || p.Contains("property") || p.Contains("command"))
                return false;


            if (p.Contains("cartridge") || p.Contains("zone") || p.Contains("zitem") || p.Contains("zcharacter") ||
                p.Contains("player") || p.Contains("ztask") || p.Contains("zinput") || p.Contains("ztimer") ||
                p.Contains("variable") || p.Contains("zmedia") || p.Contains("zobject") || p.Contains("nil"))
                return true;

            return false;
        }

        /// <summary>
        /// Removes the z prefix from known object type words for the picker and option list. Other
        /// words, such as "screenname" or "value", pass through unchanged, and the callers test for
        /// them by exactly those names.
        /// </summary>
        private static String TranslateTypeWord(string typein)
        {
            switch (typein)
            {
                case "zcartridge" : return "cartridge";
                    case "zone" : return "zone";
                case "zitem" : return "item";
                case "ztask" : return "task";
                case "zcharacter" : return "character";
                case "ztimer" : return "timer";
                case "zvariable" : return "variable";
                case "zmedia" : return "media";
                case "zinput" : return "input";
                case "player" : return "player";

                default:
                    return typein;
            }

        }

        /// <summary>
        /// After the user picks an item or character, its commands are loaded into the command
        /// list. Other selection types leave the list as it was.
        /// </summary>
        private void uCommandObjectPicker_ObjectSelected(object sender, EventArgs e)
        {
            if (uCommandObjectPicker.SelectedType == "Item")
            {
                Item zi = (Item)uCommandObjectPicker.SelectedObject;
                LoadZCommands(zi.ZCommands);
            }
            else if(uCommandObjectPicker.SelectedType == "Character")
            {
                System.Collections.ArrayList commandsarraylist = ((ZonesFramework.Character)uCommandObjectPicker.SelectedObject).ZCommands;
                LoadZCommands(commandsarraylist);
            }
        }

        /// <summary>
        /// Replaces the list with each command's Text. That text later becomes the part after the
        /// dot in the stored "object.command" value.
        /// </summary>
        private void LoadZCommands(System.Collections.ArrayList zCommands)
        {
            cboCommands.Items.Clear();
            foreach (ZCommand zc in zCommands)
            {
                cboCommands.Items.Add(zc.Text);
            }
        }

        /// <summary>
        /// Writes the property panel's result into the parameter whose index is in the panel's Tag.
        /// A failed check returns early with the panel still open, so the user can correct the
        /// entry.
        /// </summary>
        private void btnObjectPropOk_Click(object sender, EventArgs e)
        {
            int parmidx = Convert.ToInt32(gbObjectProperty.Tag.ToString());

            if (rbObjectProperty.Checked)
            {
                // In object-property mode the value becomes "LuaObjectName.PropertyName", the same
                // dotted form the value branch of the link handler later splits.
                if (uPropertyPicker1.PropertyName == null)
                {
                    MessageBox.Show("Please select a property.", "Missing Property", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    uPropertyPicker1.Focus();
                    return;
                } 

               
                    string LuaObj = LuaOutput.TranslateToLuaName(uPropertyPicker1.SelectedObject) +
                                        LuaOutput.GetLuaName(uPropertyPicker1.SelectedObject.Name);
                    string LuaProp = uPropertyPicker1.PropertyName;

                    wigAction.Parms[parmidx - 1].Value = LuaObj + "." + LuaProp;

            }
            else
            {
                if (rbValue.Checked)
                {

                    // Emptiness is checked only when the text box is the visible value control.
                    // The combo and numeric controls always hold a value.
                    if (txtValue.Visible && txtValue.Text.Length == 0)
                    {
                        MessageBox.Show("Please enter a value.", "Missing Value", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        txtValue.Focus();
                        return;
                    }
                    //check parm1
                    ZObject zObj = CartridgeData.GetZObjectByLuaName(wigAction.Parms[0].Value,CartridgeData.Instance.Cartridge);
                    // The value is chosen by the same rules the link handler used to pick the
                    // visible control. A variable decides by its declared type, and anything else
                    // decides by which control is visible.
                    if (zObj != null)
                    {
                        if (zObj is ZVariable)
                        {
                            // For a variable of any type other than flag, number or string, the
                            // parameter is left unchanged.
                            if (((ZVariable)zObj).Type == Enums.VariableTypes.Flag)
                            {
                                wigAction.Parms[parmidx - 1].Value = cboTrueFalseValue.SelectedItem.ToString();
                            }
                            else
                                if (((ZVariable)zObj).Type == Enums.VariableTypes.Number)
                                {
                                    // The numeric box has no decimal places set here, so 42 is
                                    // stored as "42".
                                    wigAction.Parms[parmidx - 1].Value = numericUpDownValue.Value.ToString();
                                }
                                else
                                    if (((ZVariable)zObj).Type == Enums.VariableTypes.String)
                                    {
                                        wigAction.Parms[parmidx - 1].Value = txtValue.Text;
                                    }
                        }
                        else
                        {
                            if (cboTrueFalseValue.Visible)
                            {
                                wigAction.Parms[parmidx - 1].Value = cboTrueFalseValue.SelectedItem.ToString();
                            }

                            else
                                if (numericUpDownValue.Visible)
                                {
                                    wigAction.Parms[parmidx - 1].Value = numericUpDownValue.Value.ToString();
                                }
                                else if (cboPropEnum.Visible)
                                {
                                    // The enum member is stored by name, exactly as listed from
                                    // the property type's fields.
                                    wigAction.Parms[parmidx - 1].Value = cboPropEnum.Text;
                                }
                                else
                                {
                                    wigAction.Parms[parmidx - 1].Value = txtValue.Text;
                                }
                        }
                    }
                    else
                    {
                            // Parameter 1 did not resolve to a single object, as with a dotted
                            // property path, so the visible control decides the value.
                            if (cboTrueFalseValue.Visible)
                            {
                                wigAction.Parms[parmidx - 1].Value = cboTrueFalseValue.SelectedItem.ToString();
                            }

                            else
                                if (numericUpDownValue.Visible)
                                {
                                    wigAction.Parms[parmidx - 1].Value = numericUpDownValue.Value.ToString();
                                }
                                else if (cboPropEnum.Visible)
                                {
                                    wigAction.Parms[parmidx - 1].Value = cboPropEnum.Text;
                                }
                                else
                                {
                                    wigAction.Parms[parmidx - 1].Value = txtValue.Text;
                                }
                    }
                }
                else
                    if (rbVariable.Checked)
                    {
                        // lblVariable.Tag is set only by btnGetVariable_Click, so this checks that
                        // a variable was actually picked.
                        if (lblVariable.Tag == null)
                        {
                            MessageBox.Show("Please select a variable.", "Missing Variable", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            btnGetVariable.Focus();
                            return;
                        }

                        // A variable is stored as its Lua identifier, in the same form the object
                        // picker uses.
                        string LuaVar = LuaOutput.TranslateToLuaName((ZObject)lblVariable.Tag) +
                                        LuaOutput.GetLuaName(((ZObject)lblVariable.Tag).Name);

                        wigAction.Parms[parmidx - 1].Value = LuaVar;
                    }
            }

            gbObjectProperty.Visible = false;
            // The panel is hidden before the redraw so the updated sentence is visible at once.
            SetSentenceRtf((wigTAction)rtAction.Tag);

        }

        /// <summary>
        /// Closes the panel without writing anything. Earlier values stay, and so does the panel's
        /// control state for its next opening.
        /// </summary>
        private void btnObjectPropCancel_Click(object sender, EventArgs e)
        {
            gbObjectProperty.Visible = false;
        }

        /// <summary>
        /// OK becomes enabled only once a command is selected, so cboCommands.Text is a real
        /// command, and the value becomes "LuaObjectName.CommandText".
        /// </summary>
        private void btnCommandOk_Click(object sender, EventArgs e)
        {
            gbCommands.Visible = false;
            int parmidx = Convert.ToInt32(gbCommands.Tag.ToString());


            // Uses the object currently selected in the picker, which is the one whose commands
            // were loaded into cboCommands.
            string LuaObj = LuaOutput.TranslateToLuaName(uCommandObjectPicker.SelectedObject) +
                         LuaOutput.GetLuaName(uCommandObjectPicker.SelectedObject.Name);
            string LuaProp = cboCommands.Text;

            wigAction.Parms[parmidx - 1].Value = LuaObj + "." + LuaProp;

            SetSentenceRtf((wigTAction)rtAction.Tag);

        }

        private void btnCommandCancel_Click(object sender, EventArgs e)
        {
            gbCommands.Visible = false;

        }

        private void btnNumericOk_Click(object sender, EventArgs e)
        {
            gbNumericValue.Visible = false;
            int parmidx = Convert.ToInt32(gbNumericValue.Tag.ToString());
            // The target parameter comes from gbNumericValue.Tag, which the value link sets when
            // it shows the panel.
            wigAction.Parms[parmidx - 1].Value = numericUpDown1.Value.ToString();
            // Redrawing shows the new number as the link text right away.
            SetSentenceRtf((wigTAction)rtAction.Tag);
        }

        private void btnNumericCancel_Click(object sender, EventArgs e)
        {
            gbNumericValue.Visible = false;
        }

        /// <summary>
        /// OK becomes enabled only after a selection, so the stored value is always one of the
        /// listed option texts.
        /// </summary>
        private void btnOptionOk_Click(object sender, EventArgs e)
        {
            gbOption.Visible = false;
            int parmidx = Convert.ToInt32(gbOption.Tag.ToString());
           wigAction.Parms[parmidx - 1].Value = cboOptions.Text;
            SetSentenceRtf((wigTAction)rtAction.Tag);
        }

        private void btnOptionCancel_Click(object sender, EventArgs e)
        {
            gbOption.Visible = false;
        }

        /// <summary>
        /// Object-property mode is the only one in which the property picker can be used.
        /// </summary>
        private void rbObjectProperty_CheckedChanged(object sender, EventArgs e)
        {
            if (rbObjectProperty.Checked)
            {
                uPropertyPicker1.Enabled = true;
                uPropertyPicker1.Focus();
            }
            else
            {
                uPropertyPicker1.Enabled = false;
            }
        }

        /// <summary>
        /// The variable picker button is active only in variable mode, which keeps lblVariable.Tag
        /// from being set in another mode.
        /// </summary>
        private void rbVariable_CheckedChanged(object sender, EventArgs e)
        {
            if (rbVariable.Checked)
            {
                btnGetVariable.Enabled = true;
            }
            else
            {
                btnGetVariable.Enabled = false;
            }
        }

        /// <summary>
        /// Only the text box is disabled here. The boolean, enum and numeric controls keep their
        /// enabled state.
        /// </summary>
        private void rbValue_CheckedChanged(object sender, EventArgs e)
        {
            if (rbValue.Checked)
            {
                txtValue.Enabled = true;
            }
            else
            {
                txtValue.Enabled = false;
            }
        }

        //Final Check on the Action
        private void button1_Click(object sender, EventArgs e)
        {
            //check that all parms are defined
            if (wigParm.ValidateParms(wigAction.Parms))
            {
                // Setting DialogResult closes the modal form. The caller then reads WigAction.
                DialogResult = DialogResult.OK;
            }
            else
            {
                // The form stays open, so the user can click the remaining type-name links.
                MessageBox.Show("Some parameters have not been set. Please click on the underlined elements for the action.", "Missing Parameters", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                rtAction.Focus();
            }
        }

        /// <summary>
        /// OK is disabled whenever nothing is selected, for example after the list is cleared and
        /// refilled.
        /// </summary>
        private void cboOptions_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboOptions.SelectedIndex == -1)
            {
                btnOptionOk.Enabled = false;
            }
            else
            {
                btnOptionOk.Enabled = true;
            }
        }

        /// <summary>
        /// OK stays disabled until a command is chosen, including after LoadZCommands refills the
        /// list.
        /// </summary>
        private void cboCommands_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboCommands.SelectedIndex == -1)
            {
                btnCommandOk.Enabled = false;
            }
            else
            {
                btnCommandOk.Enabled = true;
            }
        }


        /// <summary>
        /// Writes the entered text unchanged. The box already limits it to 25 characters, and OK is
        /// disabled while it is empty.
        /// </summary>
        private void btnTextValueOk_Click(object sender, EventArgs e)
        {
            gbText.Visible = false;
            int parmidx = Convert.ToInt32(gbText.Tag.ToString());
            wigAction.Parms[parmidx - 1].Value = txtData.Text;
            SetSentenceRtf((wigTAction)rtAction.Tag);

        }

        private void btnTextValueCancel_Click(object sender, EventArgs e)
        {
            gbText.Visible = false;
        }

        /// <summary>
        /// An empty text value cannot be saved through this panel. A parameter meant to be empty
        /// must come from elsewhere, such as the message-box wizard.
        /// </summary>
        private void txtData_TextChanged(object sender, EventArgs e)
        {
            if (txtData.Text.Length == 0)
            {
                btnTextValueOk.Enabled = false;
            }
            else
            {
                btnTextValueOk.Enabled = true;
            }
        }

        /// <summary>
        /// The picker is limited to variable objects. The chosen variable is kept in
        /// lblVariable.Tag until the property panel's OK button turns it into a Lua name.
        /// </summary>
        private void btnGetVariable_Click(object sender, EventArgs e)
        {
            templatebuilder.frmObjectSelect objSel;

            objSel = new ZonesAuthor.templatebuilder.frmObjectSelect(new string[] { "variable" }, "Select a Variable","");
            if (objSel.ShowDialog(this) == DialogResult.OK)
            {
                lblVariable.Text = ((ZVariable)objSel.selectedObject).Name;
                lblVariable.Tag = (ZVariable)objSel.selectedObject;
            }

        }


        

    }
}
