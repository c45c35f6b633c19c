/*
 * Lets the user pick one property of a ZObject from a list and, unless the three-argument
 * constructor hid the value step, enter a value for it in a property grid. The constructors fill
 * the list from the common ZObject.ZProperties enum plus the enum for the object's runtime type.
 * When a property name was given, only rows matching that name are listed. Choosing a row stores
 * its name in selectedObject and rebuilds a one-entry PropertyBag for the grid. The bag's get and
 * set events read and write the temp field, and propertyData keeps the value's string form for the
 * caller to read once the Ok button returns DialogResult.OK.
 */
using System;
using System.Windows.Forms;

using ZonesAuthor.scenariobuilder;
using System.Collections;
using System.Reflection;

using ZonesFramework;
using ZonesFramework.Utilities;
using static ZonesFramework.Enums;



namespace ZonesAuthor.templatebuilder
{
    public partial class frmPropertySelect : Form
    {
        /// <summary>
        /// Name of the enum member on the chosen row; it stays empty until a row is selected, and
        /// the Ok button refuses to close while it is empty.
        /// </summary>
        public string selectedObject = string.Empty;
        /// <summary>
        /// String form of the value entered in the grid; it is cleared whenever a different row is
        /// chosen.
        /// </summary>
        public string propertyData = string.Empty;

        /// <summary>
        /// When not empty, BindProperties lists only entries whose name equals this exactly.
        /// </summary>
        private string property = string.Empty;
        private ZonesAuthor.scenariobuilder.PropertyBag bag;
        /// <summary>
        /// Backing store for the bag's single value; bag_GetValue reads it and bag_SetValue writes
        /// it.
        /// </summary>
        private object temp;
        private ZObject zObject;

        public frmPropertySelect(ZObject zobject)
        {
            InitializeComponent();
            this.lblHeading.Text = "Properties for " + zobject.Name;
            BindProperties(zobject.GetType().Name);
            this.zObject = zobject;
            bag = new ZonesAuthor.scenariobuilder.PropertyBag();
            bag.GetValue += new PropertySpecEventHandler(bag_GetValue);
            bag.SetValue += new PropertySpecEventHandler(bag_SetValue);
        }

        /// <summary>
        /// property must be assigned before BindProperties runs, otherwise the filter is still
        /// empty and every property is listed.
        /// </summary>
        public frmPropertySelect(ZObject zobject, string property)
        {
            InitializeComponent();
            this.lblHeading.Text = "Properties for " + zobject.Name;
            this.property = property;
            BindProperties(zobject.GetType().Name);
            this.zObject = zobject;
            bag = new ZonesAuthor.scenariobuilder.PropertyBag();
            bag.GetValue += new PropertySpecEventHandler(bag_GetValue);
            bag.SetValue += new PropertySpecEventHandler(bag_SetValue);
        }

        /// <summary>
        /// The flag's value is never read; choosing this overload hides the step 2 label and the
        /// grid, so button1_Click skips the value check.
        /// </summary>
        public frmPropertySelect(ZObject zobject, string property, bool propertyOnly)
        {
            InitializeComponent();
            this.lblHeading.Text = "Properties for " + zobject.Name;
            this.property = property;
            BindProperties(zobject.GetType().Name);
            this.zObject = zobject;
            bag = new ZonesAuthor.scenariobuilder.PropertyBag();
            bag.GetValue += new PropertySpecEventHandler(bag_GetValue);
            bag.SetValue += new PropertySpecEventHandler(bag_SetValue);
            lblStep2.Hide();
            this.propertyGrid.Hide();
        }

        /// <summary>
        /// Builds rows from the common enum values first, then the type-specific ones.
        /// SystemVariable reuses ZVariable.Properties. An unmatched type name leaves arT null, so
        /// only the common properties appear. A name present in both enums yields two rows.
        /// </summary>
        private void BindProperties(string zo)
        {
            lvProperties.Items.Clear();
            Array ar = Enum.GetValues(typeof(ZObject.ZProperties));
            Array arT = null;
            switch (zo)
            {
                case "Cartridge":
                    arT = Enum.GetValues(typeof(Cartridge.Properties));
                    break;
                case "Zone":
                    arT = Enum.GetValues(typeof(Zone.Properties));
                    break;
                case "Item":
                    arT = Enum.GetValues(typeof(Item.Properties));
                    break;
                case "Task":
                    arT = Enum.GetValues(typeof(Task.Properties));
                    break;
                case "Character":
                    arT = Enum.GetValues(typeof(Character.Properties));
                    break;
                case "ZTimer":
                    arT = Enum.GetValues(typeof(ZTimer.Properties));
                    break;
                case "ZVariable":
                    arT = Enum.GetValues(typeof(ZVariable.Properties));
                    break;
                case "SystemVariable":
                    arT = Enum.GetValues(typeof(ZVariable.Properties));
                    break;
                case "ZMedia":
                    arT = Enum.GetValues(typeof(ZMedia.Properties));
                    break;
                case "ZGps":
                    arT = Enum.GetValues(typeof(ZGps.Properties));
                    break;
                case "ZInput":
                    arT = Enum.GetValues(typeof(ZInput.Properties));
                    break;
                default:
                    //invalid type
                    break;
            }


            
            ArrayList allProps = new ArrayList();

            foreach(object o in ar)
            {
                allProps.Add(o);
            }

            if (arT != null)
            {
                foreach (object o in arT)
                {
                    allProps.Add(o);
                }
            }

            // Each row's Tag holds the boxed enum value, whose name later drives the reflection
            // lookup.
            foreach (object o in allProps)
            {
                if (property != string.Empty)
                {
                    if (o.ToString() == property)
                    {
                        ListViewItem item = new ListViewItem(o.ToString());
                        item.Tag = o;
                        lvProperties.Items.Add(item);
                    }
                }
                else
                {
                    ListViewItem item = new ListViewItem(o.ToString());
                    item.Tag = o;
                    lvProperties.Items.Add(item);
                }
            }


        }

        void bag_GetValue(object sender, PropertySpecEventArgs e)
        {
            e.Value = this.temp;
        }

        /// <summary>
        /// A bool value of false still gives the non-empty string "False", so the Ok check passes
        /// for it.
        /// </summary>
        void bag_SetValue(object sender, PropertySpecEventArgs e)
        {
            this.temp = e.Value;
            propertyData = e.Value.ToString();
        }




        /// <summary>
        /// SelectedIndexChanged also fires when the selection is cleared, which is why an empty
        /// selection returns early.
        /// </summary>
        private void lvProperties_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.lvProperties.SelectedItems.Count == 0) return;
            string chosen = this.lvProperties.SelectedItems[0].Tag.ToString();
            // Changing to another row drops the old value so it is not returned under the new
            // property name; re-selecting the same row keeps it.
            if (chosen != this.selectedObject)
            {
                this.temp = null;
                propertyData = string.Empty;
            }
            this.selectedObject = chosen;
            SetPropertyGrid();

        }

        /// <summary>
        /// Only this handler sets OK for button1, since the designer gives it no DialogResult;
        /// setting None keeps the dialog open.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            //if selected object is string.empty return
            if (this.selectedObject == string.Empty)
            {
                this.DialogResult = DialogResult.None;
                return;            
            }

            //determine if proeprty grid is visible and the property value is empty
            //if so, return
            if (this.propertyGrid.Visible && propertyData == string.Empty)
            {
                this.DialogResult = DialogResult.None;
                return;
            }
            
            else this.DialogResult = DialogResult.OK;

        }

        /// <summary>
        /// Maps the runtime type name to a class, then looks up a public property whose name equals
        /// the selected enum member. So each enum member name must match a real property on that
        /// class.
        /// </summary>
        private void SetPropertyGrid()
        {
            Type t = null;
            switch (zObject.GetType().Name)
            {
                case "Cartridge":
                    t = typeof(Cartridge);
                    break;
                case "Zone":
                    t = typeof(Zone);
                    break;
                case "Item":
                    t = typeof(Item);
                    break;
                case "Task":
                    t = typeof(Task);
                    break;
                case "Character":
                    t = typeof(Character);
                    break;
                case "ZTimer":
                    t = typeof(ZTimer);
                    break;
                case "ZVariable":
                    t = typeof(ZVariable);
                    break;
                case "SystemVariable":
                    t = typeof(ZVariable);
                    break;
                case "ZMedia":
                    t = typeof(ZMedia);
                    break;
                case "ZGps":
                    t = typeof(ZGps);
                    break;
                case "ZInput":
                    t = typeof(ZInput);
                    break;
                default:
                    //invalid type
                    break;
            }


            PropertyInfo info = t.GetProperty(selectedObject);
            bag.Properties.Clear();

            // The category falls back to the property name when no attribute is found.
            string pCategory = selectedObject;

            //determine the property category
            if (info.PropertyType.IsEnum)
            {
                object[] categories = info.PropertyType.GetCustomAttributes(true);
                if (categories.Length > 0)
                    pCategory = ((System.ComponentModel.DescriptionAttribute)categories[0]).Description;
            }
            else
            {
                object[] categories = info.GetCustomAttributes(true);
                if (categories.Length > 0)
                    pCategory = ((System.ComponentModel.DescriptionAttribute)categories[0]).Description;
            }

            // Variables are edited as bool when they are flags and as string otherwise, regardless
            // of the reflected property type.
            if (zObject is ZVariable)
            {
                if (((ZVariable)zObject).Type == VariableTypes.Flag)
                {
                    bag.Properties.Add(new PropertySpec(selectedObject, typeof(bool), "", pCategory));
                }
                else
                {
                    bag.Properties.Add(new PropertySpec(selectedObject, typeof(string), "", pCategory));
                }
            }
            else
            {
                bag.Properties.Add(new PropertySpec(selectedObject, info.PropertyType, "", pCategory));
            }

            // Assigning the bag makes the grid read the value through bag_GetValue, so a freshly
            // reset temp shows as empty.
            this.propertyGrid.SelectedObject = bag;
        }
    }
}
