/*
 * A user control that shows a header line for the player's location, a status line, and four
 * category tiles for locations, you see, inventory and tasks. Each tile lists up to three names
 * and a count. Callers push data in through the list setters, which store the list and rebuild the
 * tile's preview and count. The selected tile is driven by idx, which recolours every tile, swaps
 * its icon and records the tile's tag as SelectedCategory. Clicks on a tile and focus changes both
 * go through idx, so the highlight, icons and SelectedCategory stay in step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Jalletra.Wherigo.ZonesEngine;

#pragma warning disable 1591

namespace Player.Controls
{
    public partial class uWigGame : uBase
    {
        /// <summary>
        /// Tiles in top-to-bottom screen order (locations, you see, inventory, tasks), filled in
        /// the constructor. PbCats must hold the matching icons at the same positions, because idx
        /// pairs them by index.
        /// </summary>
        List<Panel> PanelCats;
        List<PictureBox> PbCats;

        /// <summary>
        /// Index into PanelCats of the highlighted tile; starts at 0, the locations tile.
        /// </summary>
        private int m_idx;
        /// <summary>
        /// The lists start empty rather than null, so the getters return a usable list before any
        /// setter runs, unless a caller later assigns null.
        /// </summary>
        List<WigUtils.YouSeeItem> m_locations = new List<WigUtils.YouSeeItem>();
        List<WigUtils.YouSeeItem> m_youSeeList = new List<WigUtils.YouSeeItem>();
        List<WigUtils.ZTask> m_tasks = new List<WigUtils.ZTask>();
        List<WigUtils.ZInventoryItem> m_inventory = new List<WigUtils.ZInventoryItem>();
        private string m_selectedCategory;

        public int idx
        {
            get { return m_idx; }
            // Out-of-range values wrap to the other end rather than being reduced modulo the
            // count. With four tiles, -1 becomes 3 and 4 becomes 0, but 7 also becomes 0.
            set
            {
                //show idx
                if (value < 0)
                    m_idx = PanelCats.Count - 1;
                else if (value > PanelCats.Count - 1)
                    m_idx = 0;
                else
                    m_idx = value;

                // Every tile is first reset to white with its plain icon, so only one tile stays
                // highlighted whatever was selected before.
                int i = 0;
                foreach (Panel p in PanelCats)
                {
                    p.BackColor = Color.White;
                    SetPanelIcon(p, false, PbCats[i]);
                    i++;
                }
                PanelCats[m_idx].BackColor = Color.DodgerBlue;
                SetPanelIcon(PanelCats[m_idx], true, PbCats[m_idx]);

                // SelectedCategory takes the raw tag, for example "inventory", not the index.
                m_selectedCategory = PanelCats[m_idx].Tag.ToString();
            }
        }

        /// <summary>
        /// Picks the plain or selected bitmap for a tile by its lower-cased tag. A tag that matches
        /// none of the four cases leaves the picture unchanged.
        /// </summary>
        private void SetPanelIcon(Panel p, bool selected, PictureBox pb)
        {
            switch (p.Tag.ToString().ToLower())
            {
                case "yousee":
                    if (selected)
                        pb.Image = (Image)WigUtils.bmpYouSee_sel;
                    else
                        pb.Image = (Image)WigUtils.bmpYouSee;
                    break;
                case "inventory":
                    if (selected)
                        pb.Image = (Image)WigUtils.bmpInventory_sel;
                    else
                        pb.Image = (Image)WigUtils.bmpInventory;
                    break;
                case "locations":
                    if (selected)
                        pb.Image = (Image)WigUtils.bmpLocations_sel;
                    else
                        pb.Image = (Image)WigUtils.bmpLocations;
                    break;
                case "tasks":
                    if (selected)
                        pb.Image = (Image)WigUtils.bmpTasks_sel;
                    else
                        pb.Image = (Image)WigUtils.bmpTasks;
                    break;
            }
        }

        #region Properties

        /// <summary>
        /// Only a setter. The label always gets the "My Location: " prefix, so callers pass just
        /// the place name.
        /// </summary>
        public string MyLocation
        {
            set
            {
                lblMyLocation.Text = "My Location: " + value;
            }
        }

        /// <summary>
        /// The count setters overwrite the whole heading. They write no space before the bracket,
        /// unlike the designer's initial "You See (0)", so a tile's heading changes form after its
        /// first update.
        /// </summary>
        public int YouSeeCount
        {
            set
            {
                lblCat1.Text = "You See(" + value.ToString() + ")";
            }
        }

        public int TaskCount
        {
            set
            {
                lblCat2.Text = "Tasks(" + value.ToString() + ")";
            }
        }

        public int InventoryCount
        {
            set
            {
                lblCat3.Text = "Inventory(" + value.ToString() + ")";
            }
        }

        public int LocationsCount
        {
            set
            {
                lblCat4.Text = "Locations(" + value.ToString() + ")";
            }
        }

        /// <summary>
        /// Stores the given list, then shows the first three names, one per line. With ten zones,
        /// three names are listed and the heading reads "Locations(10)". A null list leaves the
        /// label blank with a count of 0. An empty list shows the engine's empty-zones text
        /// instead.
        /// </summary>
        public List<WigUtils.YouSeeItem> Locations
        {
            get { return m_locations; }
            set
            {
                m_locations = value;
                int cnt = 0;
                lblLocationItems.Text = "";
                if (m_locations == null)
                {
                    LocationsCount = 0;
                    return;
                }
                foreach (WigUtils.YouSeeItem to in m_locations)
                {
                    if (cnt > 2) break;
                    lblLocationItems.Text += to.name + "\r\n";
                    cnt++;
                }
                if (m_locations.Count == 0)
                {
                    lblLocationItems.Text = ZonesEngineDll.GetEmptyZonesListText();
                    LocationsCount = m_locations.Count;
                }
                else
                {
                    LocationsCount = m_locations.Count;
                }
            }
        }

        /// <summary>
        /// Same steps as Locations: up to three names, the full list size as the count, the
        /// engine's empty text for an empty list, and a blank label for null.
        /// </summary>
        public List<WigUtils.YouSeeItem> YouSeeList
        {
            get { return m_youSeeList; }
            set
            {
                m_youSeeList = value;
                int cnt = 0;
                lblYouSeeItems.Text = "";
                if (m_youSeeList == null)
                {
                    YouSeeCount = 0;
                    return;
                }
                foreach (WigUtils.YouSeeItem to in m_youSeeList)
                {
                    if (cnt > 2) break;
                    lblYouSeeItems.Text += to.name + "\r\n";
                    cnt++;
                }
                if (m_youSeeList.Count == 0)
                {
                    lblYouSeeItems.Text = ZonesEngineDll.GetEmptyYouSeeListText();
                    YouSeeCount = m_youSeeList.Count;
                }
                else
                {
                    YouSeeCount = m_youSeeList.Count;
                }
            }
        }

        public List<WigUtils.ZTask> Tasks
        {
            get { return m_tasks; }
            set
            {
                m_tasks = value;
                int cnt = 0;
                lblTaskItems.Text = "";
                if (m_tasks == null)
                {
                    TaskCount = 0;
                    return;
                }
                // At most three names are shown, because the loop stops once cnt exceeds 2. Only
                // active, visible, incomplete tasks are listed and counted, so the preview can show fewer lines
                // than there are tasks.
                foreach (WigUtils.ZTask to in value)
                {
                    if (cnt > 2) break;
                    if (to.isactive && to.isvisible && !to.iscomplete)
                    {
                        lblTaskItems.Text += to.name + "\r\n";
                        cnt++;
                    }
                }
                // The empty-list text is used only when the list has no tasks at all. A list whose
                // tasks are all complete or hidden leaves the label blank and shows "Tasks(0)".
                if (m_tasks.Count == 0)
                {
                    lblTaskItems.Text = ZonesEngineDll.GetEmptyTasksListText();
                    TaskCount = m_tasks.Count;
                }
                else
                {
                    // The count uses the same active, visible, incomplete filter as the preview.
                    // So with five tasks of which two pass, the heading reads "Tasks(2)".
                    int i = 0;
                    foreach (WigUtils.ZTask t in m_tasks)
                    {
                        if (t.isactive && t.isvisible && !t.iscomplete)
                        {
                            i++;
                        }
                    }
                    TaskCount = i;
                }

            }
        }

        /// <summary>
        /// Behaves like Locations. Every item is listed and counted, with no filter, and an empty
        /// list shows the engine's empty-inventory text.
        /// </summary>
        public List<WigUtils.ZInventoryItem> Inventory
        {
            get { return m_inventory; }
            set
            {
                m_inventory = value;
                int cnt = 0;
                lblInventoryItems.Text = "";
                if (m_inventory == null)
                {
                    InventoryCount = 0;
                    return;
                }
                foreach (WigUtils.ZInventoryItem to in value)
                {
                    if (cnt > 2) break;
                    lblInventoryItems.Text += to.name + "\r\n";
                    cnt++;
                }
                if (m_inventory.Count == 0)
                {
                    lblInventoryItems.Text = ZonesEngineDll.GetPlayerEmptyInventoryText();
                    InventoryCount = m_inventory.Count;
                }
                else
                {
                    InventoryCount = m_inventory.Count;
                }


            }
        }

        /// <summary>
        /// Setting this only overwrites the stored tag. It does not move the highlight or change
        /// idx, and the next idx assignment replaces it.
        /// </summary>
        public string SelectedCategory
        {
            get { return m_selectedCategory; }
            set { m_selectedCategory = value; }
        }

        public string StatusText
        {
            set
            {
                // Refresh repaints the label at once, so the new status appears even while the
                // calling code keeps the UI thread busy.
                lblStatusBar.Text = value;
                lblStatusBar.Refresh();
            }
        }

        #endregion


        #region Constructor
        /// <summary>
        /// PanelCats and PbCats must be built after InitializeComponent, which creates the controls
        /// they refer to. Their order defines the indexes that Cat_Click assigns.
        /// </summary>
        public uWigGame()
        {
            InitializeComponent();

            PanelCats = new List<Panel>();
            PanelCats.Add(pnlCat4);
            PanelCats.Add(pnlCat1);
            PanelCats.Add(pnlCat3);
            PanelCats.Add(pnlCat2);

            PbCats = new List<PictureBox>();
            PbCats.Add(pictureBox4);
            PbCats.Add(pictureBox1);
            PbCats.Add(pictureBox3);
            PbCats.Add(pictureBox2);


        }
        #endregion

        #region Events
        private void SetMenus()
        {
            // The soft-key menus are frmMain's; hosted on any other form there are none to set.
            frmMain f = this.FindForm() as frmMain;
            if (f == null)
                return;
            f.menuClose.Enabled = true;
            f.menuExit.Enabled = true;
            f.menuRightSoftKey.Enabled = false;
            f.BtnBackVisible(false);
            f.menuRightSoftKey.Text = "";
            f.pbHome.Visible = false;
            f.pbSatRecp.Visible = true;
        }

        /// <summary>
        /// Re-assigning idx to itself runs the setter again. That repaints the highlight and icons
        /// and refreshes SelectedCategory each time the control regains focus.
        /// </summary>
        public void uWigGame_GotFocus(object sender, EventArgs e)
        {
            SetMenus();
            idx = idx;
        }

        /// <summary>
        /// Sets only the labels to their zero counts and empty texts. The stored lists are not
        /// cleared, so the list getters still return whatever was last assigned.
        /// </summary>
        public void Reset()
        {
            YouSeeCount = 0;
            InventoryCount = 0;
            TaskCount = 0;
            LocationsCount = 0;
            MyLocation = "Wandering...";
            lblYouSeeItems.Text = ZonesEngineDll.GetEmptyYouSeeListText();
            lblLocationItems.Text = ZonesEngineDll.GetEmptyZonesListText();
            lblInventoryItems.Text = ZonesEngineDll.GetPlayerEmptyInventoryText();
            lblTaskItems.Text = ZonesEngineDll.GetEmptyTasksListText();
        }

        #endregion

        /// <summary>
        /// Panels, icons and item labels all share this handler and carry the same tag per tile.
        /// Each branch maps the tag to the tile's position in PanelCats: locations 0, you see 1,
        /// inventory 2, tasks 3. An unrecognised tag leaves idx as it was but still forwards the
        /// mouse-up.
        /// </summary>
        private void Cat_Click(object sender, EventArgs e)
        {
            if (sender is Panel)
            {
                string tag = (sender as Panel).Tag.ToString();
                switch (tag.ToLower())
                {
                    case "yousee":
                        idx = 1;
                        break;
                    case "tasks":
                        idx = 3;
                        break;
                    case "inventory":
                        idx = 2;
                        break;
                    case "locations":
                        idx = 0;
                        break;
                }
            }
            else if (sender is Label)
            {
                string tag = (sender as Label).Tag.ToString();
                switch (tag.ToLower())
                {
                    case "yousee":
                        idx = 1;
                        break;
                    case "tasks":
                        idx = 3;
                        break;
                    case "inventory":
                        idx = 2;
                        break;
                    case "locations":
                        idx = 0;
                        break;
                }
            }
            else if (sender is PictureBox)
            {
                string tag = (sender as PictureBox).Tag.ToString();
                switch (tag.ToLower())
                {
                    case "yousee":
                        idx = 1;
                        break;
                    case "tasks":
                        idx = 3;
                        break;
                    case "inventory":
                        idx = 2;
                        break;
                    case "locations":
                        idx = 0;
                        break;
                }
            }

            // Processing pending messages lets the new highlight paint before the synthetic
            // mouse-up is handed on.
            Application.DoEvents();
            // Forwards the click as a left-button mouse-up from this control, whichever child was
            // clicked. Control.MousePosition is in screen coordinates and is passed without
            // conversion to client coordinates.
            base.OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, Control.MousePosition.X, Control.MousePosition.Y, 0));
        }
    }
}
