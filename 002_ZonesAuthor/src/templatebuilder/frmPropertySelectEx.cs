/*
 * Lets the author pick one property of a cartridge object, a comparison operator and a value, and
 * returns the choice through the public fields selectedObject, selectedOperator and propertyData.
 * The property list comes from enums chosen by the object's runtime type name. Choosing an entry
 * makes SetPropertyGrid reflect that property and put a single typed entry into a PropertyBag
 * shown in the grid, whose value flows through bag_GetValue and bag_SetValue via the shared temp
 * field. The constructors select a mode: view only, full selection, full selection prefilled from
 * saved values, or property and operator without a value.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using ZonesFramework;
using ZonesAuthor.scenariobuilder;
using static ZonesFramework.Enums;
using System.ComponentModel;

using ZonesAuthor.usercontrols;

namespace ZonesAuthor.templatebuilder
{
    public partial class frmPropertySelectEx : Form
    {
        private PropertyBag bag;
        /// <summary>
        /// Holds the value of whichever single property is in the bag; one field is enough because
        /// SetPropertyGrid clears the bag before adding its entry.
        /// </summary>
        private object temp;
        public string selectedObject = string.Empty;
        /// <summary>
        /// Lowercased text of the last value set, so a Flag set to True becomes "true"; an empty
        /// string means no value has been entered yet.
        /// </summary>
        public string propertyData = string.Empty;
        /// <summary>
        /// Starts at Equal and is set within this form only by cboOp_SelectedIndexChanged, so it
        /// keeps its last value even while the operator box is hidden.
        /// </summary>
        public Operators selectedOperator = Operators.Equal;
        private ZObject zObject;
        private string property = string.Empty;
        /// <summary>
        /// When true, list clicks are ignored, so selectedObject stays empty and Ok refuses to
        /// close the dialog.
        /// </summary>
        private bool PropertyViewOnly = false;

        /// <summary>
        /// View-only mode: properties are listed, while the operator and value steps are hidden.
        /// </summary>
        public frmPropertySelectEx(ZObject zobject)
        {
            InitializeComponent();

            this.lblHeading.Text = "Properties for " + zobject.Name;

            BindProperties(zobject.GetType().Name);

            zObject = zobject;

            //set up property grid bag
            bag = new PropertyBag();
            bag.GetValue += new PropertySpecEventHandler(this.bag_GetValue);
            bag.SetValue += new PropertySpecEventHandler(this.bag_SetValue);

            //load the operators

            this.LoadOperators();

            //we are showing the property dialog in property view mode only
            //no edits possible..

            PropertyViewOnly = true;

            label1.Visible = false;
            cboOp.Visible = false;
            lblStep3.Visible = false;
            propertyGrid.Visible = false;
           
        }

        /// <summary>
        /// Full selection mode: the chosen property drives the grid, and a value must be entered
        /// before Ok closes the dialog.
        /// </summary>
        public frmPropertySelectEx(ZObject zobject, string property)
        {
            InitializeComponent();

            this.lblHeading.Text = "Properties for " + zobject.Name;

            this.property = property;

            BindProperties(zobject.GetType().Name);

            zObject = zobject;

            //set up property grid bag
            bag = new PropertyBag();
            bag.GetValue += new PropertySpecEventHandler(this.bag_GetValue);
            bag.SetValue += new PropertySpecEventHandler(this.bag_SetValue);

            //load the operators

            this.LoadOperators();
        }

        /// <summary>
        /// Reopens a saved condition: the grid is built for property before the list is bound, then
        /// the operator, the list row and the value are selected to match operand and value.
        /// </summary>
        public frmPropertySelectEx(ZObject zobject, string property, string operand, string value)
        {
            InitializeComponent();

            this.lblHeading.Text = "Properties for " + zobject.Name;

            this.property = property;
            zObject = zobject;

            //set up property grid bag
            bag = new PropertyBag();
            bag.GetValue += new PropertySpecEventHandler(this.bag_GetValue);
            bag.SetValue += new PropertySpecEventHandler(this.bag_SetValue);

            // Operators must be loaded before the loop below can find the saved one among the
            // combo items.
            this.LoadOperators();
            this.selectedObject = property;
            // The bag entry must exist before the value loop below, which searches bag.Properties
            // by name.
            this.SetPropertyGrid();
            this.BindProperties(zobject.GetType().Name);
            this.bag.DefaultProperty = property;

            foreach (Operators op in this.cboOp.Items)
            {
                // Matches on the enum member name, so operand "Equal" selects Operators.Equal; an
                // unknown name leaves the selection unchanged.
                if (op.ToString() == operand)
                {
                    this.cboOp.SelectedItem = op;
                    break;
                }
            }

            foreach (ListViewItem item in this.lvProperties.Items)
            {
                if (item.Text == property)
                {
                    item.Selected = true;
                    break;
                }
            }

            foreach (PropertySpec ps in bag.Properties)
            {
                if (ps.Name == property)
                {
                    // The saved value is pushed through bag_SetValue directly, which fills temp
                    // and propertyData as if it had been entered in the grid.
                    this.bag_SetValue(this, new PropertySpecEventArgs(ps, value));
                    break;
                }
            }
        }

        /// <summary>
        /// Property-and-operator mode: the value step is hidden, and because button1_Click demands
        /// a value only while the grid is visible, Ok needs just a property.
        /// </summary>
        public frmPropertySelectEx(ZObject zobject, string property, bool propertyOnly)
        {
            InitializeComponent();

            this.lblHeading.Text = "Properties for " + zobject.Name;

            this.property = property;

            BindProperties(zobject.GetType().Name);

            zObject = zobject;

            //set up property grid bag
            bag = new PropertyBag();
            bag.GetValue += new PropertySpecEventHandler(this.bag_GetValue);
            bag.SetValue += new PropertySpecEventHandler(this.bag_SetValue);

            this.lblStep3.Hide();
            this.propertyGrid.Hide();

            //load the operators

            this.LoadOperators();
        }

        private void LoadOperators()
        {
            // The combo items are the Operators enum values themselves, which the handler casts
            // back and the prefill constructor matches by name.
            this.cboOp.DataSource = Enum.GetValues(typeof(Operators));
        }

        /// <summary>
        /// Lists every base ZObject property, then the type-specific ones for the given type name;
        /// an unrecognised name yields only the base list, and SystemVariable shares the ZVariable
        /// enum.
        /// </summary>
        private void BindProperties(string zo)
        {
            lvProperties.Items.Clear();

            Array baseProperties = Enum.GetValues(typeof(ZObject.ZProperties));
            Array derivedProperties = null;

            switch (zo)
            {
                case "Cartridge":
                    derivedProperties = Enum.GetValues(typeof(Cartridge.Properties));
                    break;
                case "Zone":
                    derivedProperties = Enum.GetValues(typeof(Zone.Properties));
                    break;
                case "Item":
                    derivedProperties = Enum.GetValues(typeof(Item.Properties));
                    break;
                case "Task":
                    derivedProperties = Enum.GetValues(typeof(Task.Properties));
                    break;
                case "Character":
                    derivedProperties = Enum.GetValues(typeof(Character.Properties));
                    break;
                case "ZTimer":
                    derivedProperties = Enum.GetValues(typeof(ZTimer.Properties));
                    break;
                case "ZVariable":
                    derivedProperties = Enum.GetValues(typeof(ZVariable.Properties));
                    break;
                case "SystemVariable":
                    derivedProperties = Enum.GetValues(typeof(ZVariable.Properties));
                    break;
                case "ZMedia":
                    derivedProperties = Enum.GetValues(typeof(ZMedia.Properties));
                    break;
                case "ZGps":
                    derivedProperties = Enum.GetValues(typeof(ZGps.Properties));
                    break;
                case "ZInput":
                    derivedProperties = Enum.GetValues(typeof(ZInput.Properties));
                    break;
            }

            ArrayList properties = new ArrayList();

            foreach (object o in baseProperties)
            {
                properties.Add(o);
            }

            if (derivedProperties != null)
            {
                foreach (object o in derivedProperties)
                {
                    properties.Add(o);
                }
            }

            //now add the list view items...

            foreach (object o in properties)
            {
                ListViewItem item = new ListViewItem(o.ToString());
                // The enum value goes in Tag, and its name later becomes selectedObject and is
                // looked up by reflection on the object's type, so each enum member name must
                // match a real property name there.
                item.Tag = o;
                this.lvProperties.Items.Add(item);
            }
        }

        private void bag_GetValue(object sender, PropertySpecEventArgs e)
        {
            // Returns the shared temp value to the grid whichever property spec is asked for.
            e.Value = temp;
        }

        private void bag_SetValue(object sender, PropertySpecEventArgs e)
        {
            temp = e.Value;
            // The grid's value is kept as entered in temp, while the public string result is
            // lowercased.
            this.propertyData = e.Value.ToString().ToLower(); 
        }

        private void lvProperties_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndexChanged also fires when the selection is cleared, which leaves zero
            // selected items.
            if (lvProperties.SelectedItems.Count == 0)
                return;

            if (PropertyViewOnly == true)
                return;

            this.selectedObject = lvProperties.SelectedItems[0].Tag.ToString();

            SetPropertyGrid();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (selectedObject == String.Empty)
            {
                // DialogResult.None keeps the modal form open, so Ok is refused until a property
                // is chosen.
                this.DialogResult = DialogResult.None;
                return;
            }

            // A value is required only while the grid is visible; in modes that hide the grid, the
            // property alone is enough.
            if (this.propertyGrid.Visible == true && propertyData == String.Empty)
            {
                this.DialogResult = DialogResult.None;
                return;
            }

            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Maps the runtime type name to its CLR type, reflects selectedObject on it, and rebuilds
        /// the bag with one entry whose type and label suit that property, showing or hiding the
        /// operator step to match.
        /// </summary>
        private void SetPropertyGrid()
        {
            Type t = null;

            switch (zObject.GetType().Name)
            {
                case "Cartridge":
                    {
                        t = typeof(Cartridge);
                        break;
                    }
                case "Zone":
                    {
                        t = typeof(Zone);
                        break;
                    }
                case "Item":
                    {
                        t = typeof(Item);
                        break;
                    }
                case "Task":
                    {
                        t = typeof(Task);
                        break;
                    }
                case "Character":
                    {
                        t = typeof(Character);
                        break;
                    }
                case "ZTimer":
                    {
                        t = typeof(ZTimer);
                        break;
                    }
                case "ZVariable":
                    {
                        t = typeof(ZVariable);
                        break;
                    }
                case "SystemVariable":
                    {
                        t = typeof(SystemVariable);
                        break;
                    }
                case "ZMedia":
                    {
                        t = typeof(ZMedia);
                        break;
                    }
                case "ZGps":
                    {
                        t = typeof(ZGps);
                        break;
                    }
                case "ZInput":
                    {
                        t = typeof(ZInput);
                        break;
                    }
            }

            PropertyInfo pi = t.GetProperty(selectedObject);

            this.bag.Properties.Clear();

            string name = selectedObject;

            // Enum-valued properties take their label from the first attribute on the enum type,
            // read as a DescriptionAttribute, and hide the operator step.
            if (pi.PropertyType.IsEnum)
            {
                object[] attributes = pi.PropertyType.GetCustomAttributes(true);

                if (attributes.Length > 0)
                {
                    name = (attributes[0] as System.ComponentModel.DescriptionAttribute).Description;
                }

                this.cboOp.Hide();
                this.label1.Hide();
            }
            else
            {
                // Boolean properties also hide the operator; every other non-enum type shows it
                // again, since an earlier selection may have hidden it.
                if (pi.PropertyType.Name == "Boolean")
                {
                    this.label1.Hide();
                    this.cboOp.Hide();
                }
                else
                {
                    this.cboOp.Show();
                    this.label1.Show();
                }

                // The label comes from the property's first attribute, read as a
                // DescriptionAttribute; without attributes, the raw property name is used.
                object[] attributes = pi.GetCustomAttributes(true);
                if (attributes.Length > 0)
                {
                    name = (attributes[0] as System.ComponentModel.DescriptionAttribute).Description;
                }
            }

            //some cases we have a string "Data" property that
            //can be a string or a bool depending on the variable/systemvariable type

            if (pi.Name == "Data")
            {
                // Data is offered as text except for a variable of Flag type, where it becomes a
                // bool so the grid shows a true/false choice.
                if (this.zObject is ZVariable || this.zObject is SystemVariable)
                {
                    if (((ZVariable)this.zObject).Type == VariableTypes.Flag)
                    {
                        this.bag.Properties.Add(new PropertySpec(selectedObject, typeof(bool), "", name));
                    }
                    else
                    {
                        this.bag.Properties.Add(new PropertySpec(selectedObject, typeof(string), "", name));
                    }
                }
                else
                {
                    this.bag.Properties.Add(new PropertySpec(selectedObject, typeof(string), "", name));
                }
            }
            else
            {
                this.bag.Properties.Add(new PropertySpec(selectedObject, pi.PropertyType, "", name));
            }

            // Reassigning SelectedObject makes the grid show the freshly rebuilt entry.
            this.propertyGrid.SelectedObject = bag;
        }

        private void cboOp_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when the combo has no selection, so there is no operator to
            // store.
            if (this.cboOp.SelectedIndex == -1)
                return;

            this.selectedOperator = (Operators)this.cboOp.SelectedItem;
        }
    }
}
