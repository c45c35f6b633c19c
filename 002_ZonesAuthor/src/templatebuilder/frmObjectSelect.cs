/*
 * Lets the user pick one object of the current cartridge, filtered by the action keyword the
 * caller passes. The constructor turns the caller's type names into combo entries and selects the
 * first one, which fires the combo handler. That handler clears the list and refills it from the
 * cartridge through LoadData, which filters by keyword, and SetObjectList, which adds each object
 * with an icon from LoadImage or as text only. The list and the Player and nil entries set
 * selectedObject, and OK needs it set before it will close. The Create button opens the editor for
 * the current type and reloads the list when the editor returns OK.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using ZonesFramework;
using static ZonesFramework.Enums;
using ZonesAuthor.conditionbuilder;
using ZonesAuthor.ZObjects;

namespace ZonesAuthor.templatebuilder
{
	public class frmObjectSelect : System.Windows.Forms.Form
    {
        #region Fields

        /// <summary>
        /// Holds the chosen list item's Tag (the cartridge or a ZObject), or the string "Player" or
        /// "nil". Null means nothing is picked yet, and the combo handler resets it on every type
        /// change.
        /// </summary>
        public object selectedObject; 
        /// <summary>
        /// The action keyword from the caller. LoadData matches it exactly and case-sensitively,
        /// while AddAllObjectTypes compares it lowercased.
        /// </summary>
        private string keyword;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblHeading;
        private System.Windows.Forms.ComboBox cboObjects;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button button2;
        private ListView lvObjects;
        private ImageList imageList1;
        private System.Windows.Forms.Button btnCreate;

        #endregion Fields 
        #region Constructors (1) 

        /// <summary>
        /// objects holds type names, which are matched case-insensitively after trimming. Unknown
        /// names are skipped, and repeated names add repeated entries.
        /// </summary>
        public frmObjectSelect(string[] objects, string heading, string keyword)
        {
            InitializeComponent();
            this.keyword = keyword;
            this.lblHeading.Text = heading;
            foreach (string s in objects)
            {
                switch (s.ToLower().Trim())
                {
                    case "cartridge":
                        this.cboObjects.Items.Add("Cartridge");
                        break;
                    case "zone":
                        this.cboObjects.Items.Add("Zone");
                        break;
                    case "item":
                        this.cboObjects.Items.Add("Item");
                        break;
                    case "task":
                        this.cboObjects.Items.Add("Task");
                        break;
                    case "character":
                        this.cboObjects.Items.Add("Character");
                        break;
                    case "timer":
                        this.cboObjects.Items.Add("Timer");
                        break;
                    // "variable" and "flag" both map to the one Variable entry, just as "input"
                    // and "inputs" below both map to Input.
                    case "variable":
                    case "flag":
                        this.cboObjects.Items.Add("Variable");
                        break;
                    case "media":
                        this.cboObjects.Items.Add("Media");
                        break;
                    case "input":
                    case "inputs":
                        this.cboObjects.Items.Add("Input");
                        break;
                    case "player":
                        this.cboObjects.Items.Add("Player");
                        break;
                    case "nil":
                        this.cboObjects.Items.Add("nil");
                        break;
                    // Expands to several main object types instead of adding a single entry.
                    case "zobject":
                        AddAllObjectTypes();
                        break;
                }
            }
            // Needs at least one entry to have been added. Selecting it raises
            // SelectedIndexChanged, which fills the list before the form is shown.
            this.cboObjects.SelectedItem = this.cboObjects.Items[0];
        } 
        #endregion Constructors
        #region Private Methods (3) 
        /// <summary>
        /// For the keyword ShowDetailScreen, in any case, the Cartridge entry is left out; Zone,
        /// Item, Task and Character are added either way.
        /// </summary>
        private void AddAllObjectTypes()
        {
            if (keyword.ToLower() != "showdetailscreen")
            {
                this.cboObjects.Items.Add("Cartridge");
            }
            this.cboObjects.Items.Add("Zone");
            this.cboObjects.Items.Add("Item");
            this.cboObjects.Items.Add("Task");
            this.cboObjects.Items.Add("Character");
        }

        private void cboObjects_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every combo entry is a string added by the constructor, so this cast holds.
            string selectType = (string)this.cboObjects.SelectedItem;
            // Items and images are cleared together so each item's image index stays valid,
            // because LoadImage refers to images by their position.
            this.lvObjects.Items.Clear();
            this.imageList1.Images.Clear();
            // Reset so that a selection made under the previous type cannot be returned for the
            // new one.
            this.selectedObject = null;
            lvObjects.Show();
            // Hidden by default. Only types with an editor form show it and set its Tag to the
            // type's class name, which btnCreate_Click switches on; Cartridge and Item never show
            // it.
            btnCreate.Hide();
            switch (selectType.ToLower())
            {
                case "cartridge":
                    // The cartridge is a single object, so it is listed directly, with no keyword
                    // filter and no icon.
                    ListViewItem item = new ListViewItem(CartridgeData.Instance.Cartridge.Name);
                    item.Tag = CartridgeData.Instance.Cartridge;
                    lvObjects.Items.Add(item);
                    break;
                case "zone":
                    LoadData(CartridgeData.Instance.Cartridge.Zones);
                    btnCreate.Tag = typeof(ZonesFramework.Zone).Name;
                    btnCreate.Text = "Create Zone...";
                    btnCreate.Show();
                    break;
                case "item":
                    LoadData(CartridgeData.Instance.Cartridge.Items);
                    break;
                case "task":
                    LoadData(CartridgeData.Instance.Cartridge.Tasks);
                    btnCreate.Tag = typeof(ZonesFramework.Task).Name;
                    btnCreate.Text = "Create Task...";
                    btnCreate.Show();
                    break;
                case "character":
                    LoadData(CartridgeData.Instance.Cartridge.Characters);
                    btnCreate.Tag = typeof(ZonesFramework.Character).Name;
                    btnCreate.Text = "Create Character...";
                    btnCreate.Show();
                    break;
                case "timer":
                    LoadData(CartridgeData.Instance.Cartridge.Timers);
                    btnCreate.Tag = typeof(ZonesFramework.ZTimer).Name;
                    btnCreate.Text = "Create Timer...";
                    btnCreate.Show();
                    break;
                case "variable":
                case "flag":
                    // User and system variables pass through the same keyword filter, so SetFlag,
                    // for example, shows flag variables from both collections.
                    LoadData(CartridgeData.Instance.Cartridge.Variables);
                    LoadData(CartridgeData.Instance.Cartridge.SystemVariables);
                    btnCreate.Tag = typeof(ZonesFramework.ZVariable).Name;
                    btnCreate.Text = "Create Variable...";
                    btnCreate.Show();
                    break;
                case "media":
                    LoadData(CartridgeData.Instance.Cartridge.Media);
                    btnCreate.Tag = typeof(ZonesFramework.ZMedia).Name;
                    btnCreate.Text = "Create Media...";
                    btnCreate.Show();
                    break;
                case "input":
                    LoadData(CartridgeData.Instance.Cartridge.ZInputs);
                    btnCreate.Tag = typeof(ZonesFramework.ZInput).Name;
                    btnCreate.Text = "Create Input...";
                    btnCreate.Show();
                    break;
                case "player":
                    // Player and nil need no list because the selection is fixed as soon as the
                    // type is chosen, so OK works without clicking an item.
                    lvObjects.Hide();
                    this.selectedObject = "Player";
                    break;
                case "nil":
                    lvObjects.Hide();
                    this.selectedObject = "nil";
                    break;
            }
        }

        /// <summary>
        /// Passes each object that meets the keyword's filter to SetObjectList, and any other
        /// keyword lets every object through. For Play and Show each object is cast to ZMedia, so
        /// these keywords expect a media collection.
        /// </summary>
        private void LoadData(ICollection objs)
        {
            foreach (ZObject o in objs)
            {
                if (keyword == "Play")
                {
                    // Play keeps media whose first media object is wav, mp3, ogg, fdl, swf, txt or
                    // Screen. Media with no media objects are skipped.
                    if (((System.Collections.ArrayList)((ZonesFramework.ZMedia)o).ZMediaObjects).Count > 0 && (((ZonesFramework.ZMedia)o).ZMediaObjects[0].MediaType is MediaTypes.wav or MediaTypes.mp3 or MediaTypes.ogg or MediaTypes.fdl || ((ZonesFramework.ZMedia)o).ZMediaObjects[0].MediaType == MediaTypes.swf || ((ZonesFramework.ZMedia)o).ZMediaObjects[0].MediaType == MediaTypes.txt || ((ZonesFramework.ZMedia)o).ZMediaObjects[0].MediaType == MediaTypes.Screen))
                    {
                        this.SetObjectList(o);
                    }
                }
                else if (keyword == "Show")
                {
                    // Show keeps the exact complement among non-empty media: any media whose first
                    // media object has a type that Play does not accept.
                    if (((System.Collections.ArrayList)((ZonesFramework.ZMedia)o).ZMediaObjects).Count > 0 && ((ZonesFramework.ZMedia)o).ZMediaObjects[0].MediaType is not (MediaTypes.wav or MediaTypes.mp3 or MediaTypes.ogg or MediaTypes.fdl) && ((ZonesFramework.ZMedia)o).ZMediaObjects[0].MediaType != MediaTypes.swf && ((ZonesFramework.ZMedia)o).ZMediaObjects[0].MediaType != MediaTypes.txt && ((ZonesFramework.ZMedia)o).ZMediaObjects[0].MediaType != MediaTypes.Screen)
                    {
                        this.SetObjectList(o);
                    }
                }
                else if (keyword == "Increment" || keyword == "Decrement")
                {
                    // Increment and Decrement list only number variables, and SetFlag below lists
                    // only flag variables.
                    if (o is ZonesFramework.ZVariable && ((ZonesFramework.ZVariable)o).Type == VariableTypes.Number)
                    {
                        this.SetObjectList(o);
                    }
                }
                else if (keyword == "SetFlag")
                {
                    if (o is ZonesFramework.ZVariable && ((ZonesFramework.ZVariable)o).Type == VariableTypes.Flag)
                    {
                        this.SetObjectList(o);
                    }
                }
                else
                {
                    this.SetObjectList(o);
                }
            }
        }

        /// <summary>
        /// Picks an icon source. A media object uses its own first entry; any other object uses the
        /// cartridge's default media object for it. With no source, or if LoadImage throws, the
        /// object is still listed as a plain text item.
        /// </summary>
        private void SetObjectList(ZObject zo)
        {
            ZonesFramework.ZMediaObject mediaObject = null;
            if (zo is ZMedia)
            {
                if (((ZonesFramework.ZMedia)zo).ZMediaObjects.Count > 0)
                    mediaObject = ((ZonesFramework.ZMedia)zo).ZMediaObjects[0];
            }
            else
            {
                mediaObject = ZObject.GetDefaultMediaObject(CartridgeData.Instance.Cartridge, zo);
            }
            if (mediaObject != null)
            {
                try
                {
                    LoadImage(mediaObject, zo);
                }
                catch
                {
                    ListViewItem item = new ListViewItem(zo.Name);
                    item.Tag = zo;
                    item.SubItems.Add(zo.Name);
                    this.lvObjects.Items.Add(item);
                }
            }
            else
            {
                ListViewItem item = new ListViewItem(zo.Name);
                item.Tag = zo;
                item.SubItems.Add(zo.Name);
                this.lvObjects.Items.Add(item);
            }
        }

        private void LoadImage(ZMediaObject mediaObject, ZObject zo)
        {
            // Any failure in here, such as a missing file or data that Image.FromStream cannot
            // read as an image, is rethrown as a plain Exception. SetObjectList catches it and
            // adds a text-only item instead.
            try
            {
                // A filename without a directory is resolved against the folder of the cartridge
                // file.
                string fileName = String.Empty;
                if (Path.GetDirectoryName(mediaObject.Filename) == "")
                {
                    fileName = Path.GetDirectoryName(CartridgeData.Instance.Cartridge.FileName);
                    fileName = Path.Combine(fileName, mediaObject.Filename);
                }
                FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                Image img = Image.FromStream(fs);
                imageList1.Images.Add(zo.Name, img);
                // The image was just appended, so its index is Count - 1; for example, the third
                // icon added gets index 2.
                ListViewItem lItem = new ListViewItem(zo.Name, this.imageList1.Images.Count - 1);
                lItem.SubItems.Add(zo.Name);
                lItem.Tag = zo;
                lvObjects.Items.Add(lItem);
                fs.Close();
            }
            catch
            {
                throw new Exception();
            }

        }

		#endregion Private Methods 
        #region Event Handlers (3) 

        /// <summary>
        /// btnOk has no DialogResult of its own, so the form stays open unless this handler sets
        /// OK. With nothing picked, None keeps the dialog up.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            if (this.selectedObject == null)
            {
                this.DialogResult = DialogResult.None;
            }
            else
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        private void lvObjects_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Deselecting also raises this event with an empty selection, and returning early
            // keeps the earlier selectedObject.
            if (this.lvObjects.SelectedItems.Count == 0) return;
            ListViewItem item = this.lvObjects.SelectedItems[0];
            this.selectedObject = item.Tag;
        }

        /// <summary>
        /// Tag holds the class name set by the combo handler, e.g. "ZVariable" for Variable or
        /// "ZTimer" for Timer. After the editor returns OK, rerunning the combo handler rebuilds
        /// the list from the cartridge under the same keyword filter and clears selectedObject.
        /// </summary>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            Form f = null;
            switch (this.btnCreate.Tag.ToString())
            {
                case "ZInput":
                    f = new ZonesAuthor.conditionbuilder.frmGetInputBuilder();
                    if (f.ShowDialog(this) == DialogResult.OK)
                        this.cboObjects_SelectedIndexChanged(this, EventArgs.Empty);
                    break;
                case "Character":
                    f = new ZonesAuthor.ZObjects.frmCharacter();
                    if (f.ShowDialog(this) == DialogResult.OK)
                        this.cboObjects_SelectedIndexChanged(this, EventArgs.Empty);
                    break;
                case "Zone":
                    f = new ZonesAuthor.ZObjects.frmZone();
                    if (f.ShowDialog(this) == DialogResult.OK)
                        this.cboObjects_SelectedIndexChanged(this, EventArgs.Empty);
                    break;
                case "Task":
                    f = new ZonesAuthor.ZObjects.frmTask();
                    if (f.ShowDialog(this) == DialogResult.OK)
                        this.cboObjects_SelectedIndexChanged(this, EventArgs.Empty);
                    break;
                case "ZVariable":
                    f = new ZonesAuthor.ZObjects.frmVariable();
                    if (f.ShowDialog(this) == DialogResult.OK)
                        this.cboObjects_SelectedIndexChanged(this, EventArgs.Empty);
                    break;
                case "ZMedia":
                    f = new ZonesAuthor.ZObjects.frmMedia();
                    if (f.ShowDialog(this) == DialogResult.OK)
                        this.cboObjects_SelectedIndexChanged(this, EventArgs.Empty);
                    break;
                case "ZTimer":
                    f = new ZonesAuthor.ZObjects.frmTimer();
                    if (f.ShowDialog(this) == DialogResult.OK)
                        this.cboObjects_SelectedIndexChanged(this, EventArgs.Empty);
                    break;
            }

        }

        #endregion Event Handlers

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblHeading = new System.Windows.Forms.Label();
            this.cboObjects = new System.Windows.Forms.ComboBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.lvObjects = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnCreate = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblHeading
            // 
            this.lblHeading.Location = new System.Drawing.Point(11, 9);
            this.lblHeading.Name = "lblHeading";
            this.lblHeading.Size = new System.Drawing.Size(301, 44);
            this.lblHeading.TabIndex = 0;
            // 
            // cboObjects
            // 
            this.cboObjects.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboObjects.FormattingEnabled = true;
            this.cboObjects.Location = new System.Drawing.Point(14, 69);
            this.cboObjects.Name = "cboObjects";
            this.cboObjects.Size = new System.Drawing.Size(298, 21);
            this.cboObjects.TabIndex = 1;
            this.cboObjects.SelectedIndexChanged += new System.EventHandler(this.cboObjects_SelectedIndexChanged);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(83, 452);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(164, 452);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 4;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // lvObjects
            // 
            this.lvObjects.FullRowSelect = true;
            this.lvObjects.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvObjects.Location = new System.Drawing.Point(14, 110);
            this.lvObjects.MultiSelect = false;
            this.lvObjects.Name = "lvObjects";
            this.lvObjects.Size = new System.Drawing.Size(298, 286);
            this.lvObjects.SmallImageList = this.imageList1;
            this.lvObjects.TabIndex = 5;
            this.lvObjects.UseCompatibleStateImageBehavior = false;
            this.lvObjects.View = System.Windows.Forms.View.List;
            this.lvObjects.SelectedIndexChanged += new System.EventHandler(this.lvObjects_SelectedIndexChanged);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(24, 24);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // btnCreate
            // 
            this.btnCreate.Location = new System.Drawing.Point(14, 406);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(157, 23);
            this.btnCreate.TabIndex = 6;
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // frmObjectSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(324, 487);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.lvObjects);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.cboObjects);
            this.Controls.Add(this.lblHeading);
            this.Name = "frmObjectSelect";
            this.Text = "Select an Object";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
