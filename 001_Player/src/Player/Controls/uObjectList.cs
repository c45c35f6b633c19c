/*
 * Shows one of four item lists, chosen by the CatType string, in five fixed rows with paging and a
 * highlighted selection. CatType must be set before the matching list property, because each list
 * setter ignores assignments made under any other category. A list setter sets the heading and
 * calls its Bind method. Binding clears all rows and fills them from the item at m_top_idx onward.
 * The idx setter moves the highlight and pages through the top_idx setter when it runs past either
 * end; the arrow images call idx with a step of five, and row clicks and key-ups are passed on as
 * this control's own mouse-up and key-up events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GeoFramework;
using ZonesEngine = Jalletra.Wherigo.ZonesEngine;
namespace Player.Controls
{
    public partial class uObjectList : uBase
    {
        /// <summary>
        /// Row containers in screen order, top to bottom; index i here and in Lines refers to the
        /// same row.
        /// </summary>
        private List<Panel> PanelLines;
        /// <summary>
        /// Row drawing controls, kept in the same order as PanelLines.
        /// </summary>
        private List<uObjectListLine> Lines;
        /// <summary>
        /// Selects which list the setters accept and the Bind methods draw: "locations", "yousee",
        /// "tasks" or "inventory"; any other value makes Redraw and top_idx do nothing.
        /// </summary>
        private string m_catType;
        private double m_heading;
        private WigUtils.emUnits m_units;
        public bool OverrideFocusEvent = false;

        private List<WigUtils.YouSeeItem> m_locations;
        private List<WigUtils.YouSeeItem> m_youSeeList;
        private List<WigUtils.ZTask> m_tasks;
        private List<WigUtils.ZInventoryItem> m_inventory;

        /// <summary>
        /// Index in the active list of the item drawn in the first row.
        /// </summary>
        private int m_top_idx = 0;
        private Panel m_selectedPanel;

        /// <summary>
        /// Selected row on screen (0 to 4), not an index into the list.
        /// </summary>
        private int m_idx = 0;

        public int LinesCount
        {
            get
            {
                // PanelLines is filled in the constructor, so this returns 5 once construction has
                // finished.
                if (PanelLines != null)
                {
                    return PanelLines.Count;
                }
                return 0;
            }
        }

        public string CatType
        {
            get
            {
                return m_catType;
            }
            set
            {
                m_catType = value;
            }
        }

        public double Heading
        {
            get
            {
                return m_heading;
            }
            set
            {
                m_heading = value;
                // Passes the heading to every row so each row can draw with the same value.
                foreach (uObjectListLine line in this.Lines)
                {
                    line.Heading = m_heading;
                }
            }
        }

        public WigUtils.emUnits units
        {
            get
            {
                return m_units;
            }
            set
            {
                m_units = value;
                this.uObjectListLine1.units = value;
                this.uObjectListLine2.units = value;
                this.uObjectListLine3.units = value;
                this.uObjectListLine4.units = value;
                this.uObjectListLine5.units = value;
            }
        }

        public List<WigUtils.YouSeeItem> Locations
        {
            get
            {
                return m_locations;
            }
            set
            {
                // Under any other category the value is dropped and m_locations keeps its previous
                // list.
                if (this.CatType == "locations")
                {
                    m_locations = value;
                    // A null list is stored, but the heading and rows are left as they were; only
                    // ResetData or a later bind clears them.
                    if (m_locations != null)
                    {
                        if (m_locations.Count == 0)
                        {
                            // The heading text for an empty list comes from the engine instead of
                            // a count.
                            lblHeading.Text = ZonesEngine.ZonesEngineDll.GetEmptyZonesListText();
                            BindLocations();
                            // Binding an empty list clears the rows, but ResetData never changes
                            // colours, so the old highlight has to be removed here.
                            UnselectAll();
                        }
                        else
                        {
                            // For example, three zones give the heading "Locations(3)".
                            lblHeading.Text = "Locations(" + m_locations.Count.ToString() + ")";
                            BindLocations();
                        }
                    }
                }
            }
        }

        public List<WigUtils.YouSeeItem> YouSeeList
        {
            get
            {
                return m_youSeeList;
            }
            set
            {
                // Follows the same rules as Locations: the category must match, null skips the
                // redraw, and empty clears the highlight.
                if (CatType == "yousee")
                {
                    m_youSeeList = value;
                    if (m_youSeeList != null)
                    {
                        if (m_youSeeList.Count == 0)
                        {
                            lblHeading.Text = ZonesEngine.ZonesEngineDll.GetEmptyYouSeeListText();
                            BindYouSee();
                            UnselectAll();
                        }
                        else
                        {
                            lblHeading.Text = "You See(" + m_youSeeList.Count.ToString() + ")";
                            BindYouSee();
                        }
                    }
                }
            }
        }

        public List<WigUtils.ZTask> Tasks
        {
            get
            {
                return m_tasks;
            }
            set
            {
                // Follows the same rules as Locations, with the engine's empty-tasks text.
                if (CatType == "tasks")
                {
                    m_tasks = value;
                    if (m_tasks != null)
                    {
                        if (m_tasks.Count == 0)
                        {
                            lblHeading.Text = ZonesEngine.ZonesEngineDll.GetEmptyTasksListText();
                            BindTasks();
                            UnselectAll();
                        }
                        else
                        {
                            lblHeading.Text = "Tasks(" + m_tasks.Count.ToString() + ")";

                            BindTasks();
                        }
                    }
                }
            }
        }

        public List<WigUtils.ZInventoryItem> Inventory
        {
            get
            {
                return m_inventory;
            }
            set
            {
                // Follows the same rules as Locations, with the engine's empty-inventory text.
                if (CatType == "inventory")
                {
                    m_inventory = value;
                    if (m_inventory != null)
                    {
                        if (m_inventory.Count == 0)
                        {
                            lblHeading.Text = ZonesEngine.ZonesEngineDll.GetPlayerEmptyInventoryText();
                            BindInventory();
                            UnselectAll();
                        }
                        else
                        {
                            lblHeading.Text = "Inventory(" + m_inventory.Count.ToString() + ")";

                            BindInventory();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Setting this wraps the offset into the active list and redraws at once, so callers page
        /// simply by adding or subtracting the row count.
        /// </summary>
        private int top_idx
        {
            get
            {
                return m_top_idx;
            }
            set
            {
                // The raw value is stored first; the checks below replace it if it falls outside
                // the list.
                m_top_idx = value;
                switch (CatType)
                {
                    case "yousee":
                        if (YouSeeList == null)
                        {
                            m_top_idx = 0;
                        }
                        else if (m_top_idx > YouSeeList.Count - 1)
                        {
                            // Running past the end wraps to the start: with 12 items an offset of
                            // 15 becomes 0.
                            m_top_idx = 0;
                        }
                        else if (m_top_idx < 0)
                        {
                            // Going below zero wraps to the last item: with 12 items an offset of
                            // -1 becomes 11.
                            m_top_idx = YouSeeList.Count - 1;
                        }
                        BindYouSee();
                        break;
                    case "tasks":
                        if (Tasks == null)
                        {
                            m_top_idx = 0;
                        }
                        else if (m_top_idx > Tasks.Count - 1)
                        {
                            m_top_idx = 0;
                        }
                        else if (m_top_idx < 0)
                        {
                            m_top_idx = Tasks.Count - 1;
                        }
                        BindTasks();
                        break;
                    case "inventory":
                        if (Inventory == null)
                        {
                            m_top_idx = 0;
                        }
                        else if (m_top_idx > Inventory.Count - 1)
                        {
                            m_top_idx = 0;
                        }
                        else if (m_top_idx < 0)
                        {
                            m_top_idx = Inventory.Count - 1;
                        }
                        BindInventory();
                        break;
                    case "locations":
                        if (Locations == null)
                        {
                            m_top_idx = 0;
                        }
                        else if (m_top_idx > Locations.Count - 1)
                        {
                            m_top_idx = 0;
                        }
                        else if (m_top_idx < 0)
                        {
                            m_top_idx = Locations.Count - 1;
                        }
                        BindLocations();
                        break;
                }
            }
        }

        public Panel SelectedPanel
        {
            get
            {
                return m_selectedPanel;
            }
            set
            {
                m_selectedPanel = value;
            }
        }

        public int idx
        {
            get
            {
                return m_idx;
            }
            set
            {
                // The previous row and offset are saved so a move onto a disabled, empty row can
                // be undone.
                int old_idx = m_idx;
                int old_top_idx = m_top_idx;
                if (value < 0)
                {
                    // Stepping above the first row selects the last row and pages back to the
                    // start of the list.
                    m_idx = PanelLines.Count - 1;
                    top_idx = 0;
                }
                else if (value > PanelLines.Count - 1)
                {
                    m_idx = 0;
                    // Stepping below the last row selects the first row and pages forward by five;
                    // the top_idx setter wraps and rebinds.
                    top_idx = top_idx + PanelLines.Count ;
                }
                else
                {
                    m_idx = value;
                }

                // Rows with no item are disabled by ResetData, so only a row with an item can take
                // the selection.
                if (PanelLines[m_idx].Enabled)
                {
                    for (int i = 0; i < PanelLines.Count; i++)
                    {
                        if (i != m_idx)
                        {
                            this.PanelLines[i].BackColor = Color.White;
                            this.Lines[i].BackColor = Color.White;
                        }
                        else
                        {
                            this.PanelLines[i].BackColor = Color.DodgerBlue;
                            this.Lines[i].BackColor = Color.DodgerBlue;
                        }
                    }
                    // The rebind redraws the rows' contents only; it leaves the colours alone, so
                    // the highlight set above stays.
                    Redraw();
                    // The panel's Tag holds the bound item, so SelectedPanel.Tag gives the
                    // selected item.
                    SelectedPanel = PanelLines[m_idx];
                }
                else
                {
                    // Only the stored indices go back to their old values; nothing is redrawn
                    // here.
                    m_idx = old_idx;
                    m_top_idx = old_top_idx;
                }
            }
        }

        public string StatusText
        {
            set
            {
                lblStatusBar.Text = value;
                // Refresh repaints the label straight away instead of waiting for the next paint
                // message.
                lblStatusBar.Refresh();
            }
        }

        public uObjectList()
        {
            InitializeComponent();

            // The order must match the rows on screen so that a list index equals a row position,
            // as the designer Tags "0" to "4" assume.
            PanelLines = new List<Panel>();
            PanelLines.Add(this.pnlLine1);
            PanelLines.Add(this.pnlLine2);
            PanelLines.Add(this.pnlLine3);
            PanelLines.Add(this.pnlLine4);
            PanelLines.Add(this.pnlLine5);

            Lines = new List<uObjectListLine>();
            Lines.Add(this.uObjectListLine1);
            Lines.Add(this.uObjectListLine2);
            Lines.Add(this.uObjectListLine3);
            Lines.Add(this.uObjectListLine4);
            Lines.Add(this.uObjectListLine5);
        }

        /// <summary>
        /// Sets every row back to white; used when a list becomes empty.
        /// </summary>
        private void UnselectAll()
        {
            for (int i = 0; i < PanelLines.Count; i++)
            {
                this.PanelLines[i].BackColor = Color.White;
                this.Lines[i].BackColor = Color.White;
            }
        }

        /// <summary>
        /// Empties and disables every row and hides both arrows; each Bind method calls this first,
        /// then enables only the rows it fills.
        /// </summary>
        private void ResetData()
        {
            for (int i = 0; i < PanelLines.Count; i++)
            {
                Lines[i].DrawEmpty();
                // Only the line control's Tag is cleared; the panel Tag set by the Bind methods is
                // not touched here.
                Lines[i].Tag = null;
                this.PanelLines[i].Enabled = false;
            }
            pbDown.Visible = false;
            pbUp.Visible = false;
        }

        /// <summary>
        /// Redraws the rows for the current category from m_top_idx without changing the heading or
        /// the selection.
        /// </summary>
        public void Redraw()
        {
            switch (CatType)
            {
                case "yousee":
                    BindYouSee();
                    break;
                case "tasks":
                    BindTasks();
                    break;
                case "inventory":
                    BindInventory();
                    break;
                case "locations":
                    BindLocations();
                    break;
            }
        }

        /// <summary>
        /// The soft-key menus are frmMain's; hosted on any other form there are none to set.
        /// </summary>
        public void SetMenus()
        {
            frmMain parform = this.FindForm() as frmMain;
            if (parform == null)
                return;

            parform.menuClose.Enabled = true;
            parform.menuExit.Enabled = true;
            parform.menuRightSoftKey.Enabled = true;
            parform.BtnBackVisible(true);
            parform.menuRightSoftKey.Text = "Back";
            parform.pbHome.Visible = true;
        }

        public void uObjectList_GotFocus(object sender, EventArgs e)
        {
            // Shows the plain category name, replacing a heading with a count such as "Tasks(3)".
            switch (CatType)
            {
                case "locations":
                    lblHeading.Text = "Locations";
                    break;
                case "yousee":
                    lblHeading.Text = "You See";
                    break;
                case "tasks":
                    lblHeading.Text = "Tasks";
                    break;
                case "inventory":
                    lblHeading.Text = "Inventory";
                    break;
            }
            Redraw();
            SetMenus();
        }

        /// <summary>
        /// Fills the rows with tasks, starting at m_top_idx; the other three Bind methods work the
        /// same way for their own lists.
        /// </summary>
        private void BindTasks()
        {
            ResetData();
            if (m_tasks == null)
            {
                return;
            }
            // The arrows appear only when there are more items than rows.
            if (m_tasks.Count > PanelLines.Count)
            {
                pbUp.Visible = true;
                pbDown.Visible = true;
            }
            else
            {
                // When every item fits, the offset is forced to 0 so a short list always starts in
                // the top row.
                m_top_idx = 0;
            }

            int idx = 0;
            for (int i = 0; i < PanelLines.Count; i++)
            {
                // When the list is shorter than five, the rows past its end are skipped and stay
                // disabled.
                if (i <= m_tasks.Count - 1)
                {
                    idx = i + m_top_idx;
                    // For example, with 12 tasks and m_top_idx 10, rows 0 and 1 get items 10 and
                    // 11, and row 2 would need item 12, so binding stops there.
                    if (idx > m_tasks.Count-1)
                    {
                        return; // last line has been filled
                    }
                    Lines[i].Draw(m_tasks[idx]);
                    this.PanelLines[i].Enabled = true;
                    // The bound item is kept on the panel so the selection can be mapped back to
                    // its object.
                    this.PanelLines[i].Tag = m_tasks[idx];
                }
            }
        }

        private void BindInventory()
        {
            ResetData();
            if (m_inventory == null)
            {
                return;
            }
            if (m_inventory.Count > PanelLines.Count)
            {
                pbUp.Visible = true;
                pbDown.Visible = true;
            }
            else
            {
                m_top_idx = 0;
            }

            int idx = 0;
            for (int i = 0; i < PanelLines.Count; i++)
            {
                if (i <= m_inventory.Count - 1)
                {
                    idx = i + m_top_idx;
                    if (idx > m_inventory.Count-1)
                    {
                        return; // last line has been filled
                    }
                    Lines[i].Draw(m_inventory[idx]);
                    this.PanelLines[i].Enabled = true;
                    this.PanelLines[i].Tag = m_inventory[idx];
                }
            }
        }

        private void BindYouSee()
        {
            ResetData();
            // This checks the property, which returns the same field as the m_youSeeList uses
            // below.
            if (YouSeeList == null)
            {
                return;
            }
            if (m_youSeeList.Count > PanelLines.Count)
            {
                pbUp.Visible = true;
                pbDown.Visible = true;
            }
            else
            {
                m_top_idx = 0;
            }

            int idx = 0;
            for (int i = 0; i < PanelLines.Count; i++)
            {
                if (i <= m_youSeeList.Count - 1)
                {
                    idx = i + m_top_idx;
                    if (idx > m_youSeeList.Count-1)
                    {
                        return; // last line has been filled
                    }
                    Lines[i].Draw(m_youSeeList[idx]);
                    this.PanelLines[i].Enabled = true;
                    this.PanelLines[i].Tag = m_youSeeList[idx];
                }
            }
        }

        private void BindLocations()
        {
            int idx = 0;
            ResetData();
            if (m_locations == null)
            {
                return;
            }

            // The same arrow and offset rule as in BindTasks.
            if (m_locations.Count > PanelLines.Count)
            {
                pbUp.Visible = true;
                pbDown.Visible = true;
            }
            else
            {
                m_top_idx = 0;
            }
            for (int i = 0; i < PanelLines.Count; i++)
            {
                if (i <= m_locations.Count - 1)
                {
                    idx = i + m_top_idx;
                    if (idx > m_locations.Count-1)
                    {
                        return; // last line has been filled
                    }
                    Lines[i].Draw(m_locations[idx]);
                    this.PanelLines[i].Enabled = true;
                    this.PanelLines[i].Tag = m_locations[idx];
                }
            }
        }

        /// <summary>
        /// Switches CatType to each category in turn, because each setter accepts null only under
        /// its own category. Null skips the redraw, so ResetData at the end is what clears the
        /// rows. CatType is left as "inventory" when it returns.
        /// </summary>
        public void ClearAll()
        {
            CatType = "locations";
            Locations = null;

            CatType = "tasks";
            Tasks = null;

            CatType = "yousee";
            YouSeeList = null;

            CatType = "inventory";
            Inventory = null;

            ResetData();
        }

        /// <summary>
        /// Decodes the string and cuts it to 25 characters plus "...". For example, a 30-character
        /// result becomes 28 characters long, while exactly 25 characters are kept as they are.
        /// </summary>
        private string GetDesc(string s)
        {
            string t = WigUtils.GMLDecode(s);
            if (t.Length > 25)
            {
                t = t.Substring(0, 25) + "...";
            }
            return t;
        }

        private void pbUpDown_Click(object sender, EventArgs e)
        {
            // The designer sets Tag to "up" or "down" on the two arrow images.
            if (((PictureBox)sender).Tag.ToString() == "up")
            {
                // Any selected row minus five is negative, so this always goes to the idx setter's
                // first branch. That branch jumps to the start of the list and selects the last
                // row. For example, from row 2 the value -3 gives row 4 with offset 0.
                idx = idx - PanelLines.Count;
            }
            else
            {
                // Any selected row plus five is past the last row, so the page moves forward by
                // five and row 0 is selected. With 12 items the offset goes 0, 5, 10, then wraps
                // back to 0.
                idx = idx + PanelLines.Count;
            }
        }

        private void Cat_Click(object sender, System.EventArgs e)
        {
            // Raises this control's own mouse-up as a left click at the cursor position, which
            // Control.MousePosition gives in screen coordinates.
            base.OnMouseUp(new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y, 0));
        }

        private void uObjectListLine1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Every row's KeyUp is wired here, so a key released while a row has focus reaches
            // KeyUp listeners on this control.
            base.OnKeyUp(e);
        }

        private void OnLineMouseUp(object sender, MouseEventArgs e)
        {
            // Passes a row's mouse-up on as this control's own mouse-up.
            base.OnMouseUp(e);
        }

        private void Line_Click(object sender, System.EventArgs e)
        {
            // Finds the clicked row's position in Lines by matching control names, then selects
            // that row through the idx setter.
            if(sender is uObjectListLine)
            {
                string name = ((uObjectListLine)sender).Name;
                int localidx = 0;
                foreach (uObjectListLine line in Lines)
                {
                    if (line.Name == name)
                    {
                        break;
                    }
                    localidx++;
                }

                this.idx = localidx;
            }
            // Let the UI thread process the onclick and repaint to the view
            Application.DoEvents();
            // After the selection is drawn, the click is raised as a left-button mouse-up on this
            // control at the screen position of the cursor.
            base.OnMouseUp(new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y, 0));
        }
    }
}
