/*
 * Shows the Wherigo cartridge (.gwc) files in Folder as a scrolling list of rows and tracks which
 * one is selected. On first focus, Bind reads each file's header and images through
 * ZonesEngineDll, sorts the headers and builds one row panel per header. UpdateLocation later
 * recomputes distance and bearing from a GPS fix, re-sorts, and rewrites the existing rows in
 * place instead of rebuilding them. The idx property holds the selection: row panels are tagged
 * with reverse indexes, and idx maps back to both the panel to highlight and the header exposed as
 * SelectedCart and SelectedCartHeader.
 */
using GeoFramework;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Jalletra.Wherigo.ZonesEngine;

namespace Player.Controls
{
    public class uCartridgeList : uBase
    {
        /// <summary>
        /// Everything a row needs about one cartridge file, filled from its header in Bind.
        /// </summary>
        public class CartHeaderData
        {
            public string filename;
            public Jalletra.Wherigo.ZonesEngine.ZonesEngineDll.ZonePoint startingLocation;
            public string cartName;
            public string cartDescription;
            public string activity;
            public Jalletra.Wherigo.ZonesEngine.ZonesEngineDll.CartridgeActivity activityType;
            public Bitmap pic;
            public Bitmap iconpic;
            /// <summary>
            /// Distance in feet from the last fix; -1 means not yet known and shows as "?", and 0
            /// shows as "Here".
            /// </summary>
            public double distFt;
            public string dir;
            public string username;
            public string targetdevice;
            public string version;
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnlCartridgeList;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblHeading;

        string m_folder;
        public string Folder
        {
            get { return m_folder; }
            set { m_folder = value; }
        }
        /// <summary>
        /// Backing value of idx, wrapped into range by the idx setter; it is a display index
        /// counted from the last-added row, not an index into cartHeaders.
        /// </summary>
        int m_idx;
        /// <summary>
        /// Headers of the files that opened, in comparer order; index i here matches
        /// cartObjectLines[i] and the panel tagged Count-1-i.
        /// </summary>
        List<CartHeaderData> cartHeaders;
        /// <summary>
        /// Rows in creation order; after each re-sort, UpdateLocation writes cartHeaders[k] into
        /// row k, so a row keeps its place and tag while its content changes.
        /// </summary>
        List<ObjectsData> cartObjectLines;
        /// <summary>
        /// Paths found by the last Bind that got past the folder check; null until then, which the
        /// idx setter uses to tell that no list exists yet.
        /// </summary>
        string[] carts;
        string m_selectedCart;
        public string SelectedCart
        {
            get { return m_selectedCart; }
            set { m_selectedCart = value; }
        }
        public CartHeaderData SelectedCartHeader;
        /// <summary>
        /// Set on the first GotFocus so that Bind runs once from there; rebinding later has to call
        /// Bind directly.
        /// </summary>
        bool focused;

        WigUtils.emUnits m_units;
        public WigUtils.emUnits units
        {
            get { return m_units; }
            set { m_units = value; }
        }

        public uCartridgeList()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a 49-pixel header panel docked to the top with the two labels, plus a list
        /// panel that fills the rest and auto-scrolls, and hooks GotFocus, which drives the first
        /// Bind.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlCartridgeList = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblHeading = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlCartridgeList
            // 
            this.pnlCartridgeList.AutoScroll = true;
            this.pnlCartridgeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCartridgeList.Location = new System.Drawing.Point(0, 49);
            this.pnlCartridgeList.Name = "pnlCartridgeList";
            this.pnlCartridgeList.Size = new System.Drawing.Size(240, 271);
            // 
            // label2
            // 
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(0, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(240, 26);
            this.label2.Text = "Select a Cartridge";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(18, 70, 120);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.lblHeading);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 49);
            // 
            // lblHeading
            // 
            this.lblHeading.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular);
            this.lblHeading.ForeColor = System.Drawing.Color.White;
            this.lblHeading.Location = new System.Drawing.Point(0, 0);
            this.lblHeading.Name = "lblHeading";
            this.lblHeading.Size = new System.Drawing.Size(240, 23);
            this.lblHeading.Text = "Welcome to Wherigo";
            this.lblHeading.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // uCartridgeList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlCartridgeList);
            this.Controls.Add(this.panel1);
            this.Name = "uCartridgeList";
            this.Size = new System.Drawing.Size(240, 320);
            this.GotFocus += new System.EventHandler(this.uCartridgeList_GotFocus);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Rebuilds the list from scratch: old rows are removed, every .gwc in Folder is read, and
        /// the result is sorted and turned into row panels. Layout stays suspended for the whole
        /// rebuild, so each early return must resume it.
        /// </summary>
        public void Bind()
        {
            pnlCartridgeList.SuspendLayout();
            pnlCartridgeList.Controls.Clear();

            // A missing folder, or one with no .gwc files, shows a message and leaves an empty
            // header list, so no rows exist and UpdateLocation returns at once.
            if (!System.IO.Directory.Exists(Folder))
            {
                MessageBox.Show("No cartridges exist in folder: " + Folder, "No Cartridges");
                cartHeaders = new List<CartHeaderData>();
                this.pnlCartridgeList.ResumeLayout();
                return;
            }

            carts = System.IO.Directory.GetFiles(Folder, "*.gwc");

            if (carts.Length == 0)
            {
                MessageBox.Show("No cartridges exist in folder: " + Folder, "No Cartridges");
                this.pnlCartridgeList.ResumeLayout();
                cartHeaders = new List<CartHeaderData>();
                return;
            }

            cartHeaders = new List<CartHeaderData>();
            bool oldcartsexist = false;
            foreach (string f in carts)
            {
                try
                {
                    // The quick header read supplies the text fields and the starting point. An
                    // exception from it or from anything below marks the file as incompatible and
                    // skips it; a single message covers all such files after the loop.
                    Jalletra.Wherigo.ZonesEngine.ZonesEngineDll.CartridgeHeader hdr = ZonesEngineDll.QuickCartridgeRead(f);
                    CartHeaderData chd = new CartHeaderData();
                    chd.filename = f;
                    chd.cartDescription = hdr.CartridgeDescription;
                    chd.cartName = hdr.CartridgeName;
                    chd.activity = hdr.ActivityName;
                    chd.activityType = hdr.Activity;
                    chd.startingLocation = hdr.StartingLocation;
                    chd.distFt = -1;
                    chd.dir = "?";
                    chd.targetdevice = hdr.TargetDevice;
                    chd.username = hdr.PlayerName;
                    chd.version = hdr.Version;

                    // The file is opened so the icon and splash images can be fetched with
                    // GetMedia, and it is closed again afterwards; an icon index of -1 falls back
                    // to a default image for the activity type.
                    bool okRead = ZonesEngineDll.OpenCartridgeFile(f, "", false);
                    if (okRead)
                    {
                        if (hdr.IconRecordIdx != -1)
                            chd.iconpic = WigUtils.GetMedia(hdr.IconRecordIdx);
                        else
                            chd.iconpic = WigUtils.GetCartImageDefault(chd.activityType);
                    }

                    if (okRead)
                    {
                        chd.pic = WigUtils.GetMedia(hdr.MediaRecordIdx);
                        cartHeaders.Add(chd);
                    }
                    else ZonesEngineDll.GetLastZonesError();

                    if (okRead)
                        ZonesEngineDll.CloseCartridgeFile();
                }
                catch
                {
                    ZonesEngineDll.GetLastZonesError();
                    oldcartsexist = true;
                }
            }

            cartHeaders.Sort(new CartridgeHeaderDistComparer());

            cartObjectLines = new List<ObjectsData>();
            // Tags count down, so the first (farthest) row gets Count-1. The idx setter reads
            // Controls[Count-1-idx], which maps that tag back to Controls[0], the first panel
            // added. For 3 carts, tags 2,1,0 go to controls 0,1,2. Rows docked Top stack above the
            // earlier ones, so the last (nearest) row shows at the top as idx 0.
            int idx = cartHeaders.Count - 1;
            foreach (CartHeaderData chd in cartHeaders)
            {
                cartObjectLines.Add(CreateCartLine(chd, idx));
                idx--;
            }

            // Highlights idx 0, which the setter maps to the last panel added, the one for
            // cartHeaders[Count-1].
            this.idx = 0;
            this.pnlCartridgeList.ResumeLayout();
            if (oldcartsexist)
                MessageBox.Show("Incompatible Cartridges exist in the cartridge folder.", "Incompatible Cartridges Exist");
        }
        /// <summary>
        /// Recomputes distance and bearing for each cartridge from the fix at lat and lon,
        /// re-sorts, and refreshes the existing rows without creating new ones. It relies on
        /// cartObjectLines having one row per header, as Bind leaves them.
        /// </summary>
        public void UpdateLocation(double lat, double lon)
        {
            if (cartHeaders == null)
                return;
            if (cartHeaders.Count == 0)
                return;

            for (int i = 0; i < cartHeaders.Count; i++)
            {
                // A starting point equal to INVALID_ZONEPOINT in all three fields means the
                // cartridge has no fixed location, so it gets distance 0 and no direction.
                if (cartHeaders[i].startingLocation.Latitude == ZonesEngineDll.INVALID_ZONEPOINT.Latitude &&
                    cartHeaders[i].startingLocation.Longitude == ZonesEngineDll.INVALID_ZONEPOINT.Longitude &&
                    cartHeaders[i].startingLocation.Altitude == ZonesEngineDll.INVALID_ZONEPOINT.Altitude)
                {
                    cartHeaders[i].distFt = 0;
                    cartHeaders[i].dir = "";
                    continue;
                }

                cartHeaders[i].distFt = GetDistFt(lat, lon, cartHeaders[i].startingLocation.Latitude, cartHeaders[i].startingLocation.Longitude);
                cartHeaders[i].dir = WigUtils.GetFormattedBearingName( WigUtils.GetBearing(lat, lon, cartHeaders[i].startingLocation.Latitude, cartHeaders[i].startingLocation.Longitude));
            }

            cartHeaders.Sort(new CartridgeHeaderDistComparer());
            
            // Row k takes header k. For example, if sorting moves a header from index 2 to 0, it
            // now shows in row 0, whose panel keeps tag Count-1, so a click there still selects
            // cartHeaders[0].
            int k = 0;
            foreach (CartHeaderData chd in cartHeaders)
            {
                string strdist = "";
                // The location check comes before the distance checks because such cartridges also
                // have distFt 0 and would otherwise read as "Here".
                if (chd.startingLocation.Latitude == ZonesEngineDll.INVALID_ZONEPOINT.Latitude &&
                    chd.startingLocation.Longitude == ZonesEngineDll.INVALID_ZONEPOINT.Longitude &&
                    chd.startingLocation.Altitude == ZonesEngineDll.INVALID_ZONEPOINT.Altitude)
                {
                    strdist = "Anywhere";
                    chd.dir = "";
                }
                else if (chd.distFt == 0)
                {
                    strdist = "Here";
                }
                else if (chd.distFt == -1)
                {
                    strdist = "?";
                }
                else { strdist = WigUtils.GetFormattedDistance(chd.distFt, units); }

                cartObjectLines[k].pic.Image = chd.iconpic;
                cartObjectLines[k].lb1.Text = chd.cartName;
                cartObjectLines[k].lb2.Text = strdist + " " + chd.dir + " | " + chd.activity;
                cartObjectLines[k].cartHd = chd;
                k++;
            }

            // The highlight follows the selected cartridge to the row that now shows it.
            int pos = cartHeaders.IndexOf(SelectedCartHeader);
            // With 3 headers, a selected header now at index 0 gives idx 2, which maps to
            // Controls[0], its row; if the selection is not in the list, the current idx is
            // reapplied.
            this.idx = pos >= 0 ? cartHeaders.Count - 1 - pos : m_idx;
        }

        /// <summary>
        /// Builds one row: a 32x32 icon and two labels on a 53-pixel panel docked Top. Every part
        /// is tagged with lineNbr, so a click anywhere on the row yields the same selection. The
        /// panel is added to the list, and the returned ObjectsData keeps handles to its controls
        /// for UpdateLocation.
        /// </summary>
        private ObjectsData CreateCartLine(CartHeaderData chd, int lineNbr)
        {
            ObjectsData odata = new ObjectsData();

            PictureBox cIconpb = new PictureBox();
            cIconpb.Location = new System.Drawing.Point(6, 10);
            cIconpb.Size = new System.Drawing.Size(32, 32);
            cIconpb.SizeMode = PictureBoxSizeMode.StretchImage;
            cIconpb.Image = chd.iconpic;
            odata.pic = cIconpb;
            cIconpb.Tag = lineNbr;
            cIconpb.Click += new System.EventHandler(this.pictureBox1_Click);

            Label lN = new Label();
            lN.Location = new System.Drawing.Point(42, 7);
            lN.Size = new System.Drawing.Size(190, 20);
            lN.Text = chd.cartName;
            lN.TextAlign = ContentAlignment.TopLeft;
            lN.Font = new Font("Tahoma", 10, FontStyle.Bold);
            odata.lb1 = lN;
            lN.Tag = lineNbr;
            lN.Click += new System.EventHandler(this.label3_Click);

            Label lD = new Label();
            lD.Location = new System.Drawing.Point(42, 27);
            lD.Size = new System.Drawing.Size(190, 20);
            string strdist = "";
            // Same text rules as UpdateLocation; straight from Bind, distFt is still -1 and dir is
            // "?", so a located cartridge first shows "? ? | " plus its activity.
            if (chd.startingLocation.Latitude == ZonesEngineDll.INVALID_ZONEPOINT.Latitude &&
                chd.startingLocation.Longitude == ZonesEngineDll.INVALID_ZONEPOINT.Longitude &&
                chd.startingLocation.Altitude == ZonesEngineDll.INVALID_ZONEPOINT.Altitude)
            {
                strdist = "Anywhere";
                chd.dir = "";
            }
            else if (chd.distFt == 0)
            {
                strdist = "Here";
            }
            else if (chd.distFt == -1)
            {
                strdist = "?";
            }
            else { strdist = WigUtils.GetFormattedDistance(chd.distFt, units); }

            lD.Text = strdist + " " + chd.dir + " | " + chd.activity;
            lD.TextAlign = ContentAlignment.TopLeft;
            odata.lb2 = lD;
            lD.Tag = lineNbr;
            lD.Click += new System.EventHandler(this.label4_Click);

            Panel p = new Panel();
            
            p.Controls.Add(lD);
            p.Controls.Add(lN);
            p.Controls.Add(cIconpb);
            p.Dock = System.Windows.Forms.DockStyle.Top;
            p.Location = new System.Drawing.Point(0, 0);
            p.Size = new System.Drawing.Size(238, 53);
            p.Click += new System.EventHandler(this.Cat_Click);
            p.Tag = lineNbr;

            odata.cartHd = chd;
            pnlCartridgeList.Controls.Add(p);
            return odata;
        }
        /// <summary>
        /// Selects the clicked row by its tag and lets pending messages run so the highlight
        /// paints. It then raises MouseUp with a left-button event at the current cursor position,
        /// so the host learns of the choice.
        /// </summary>
        private void label4_Click(object sender, EventArgs e)
        {
            CartHeaderData chd = this.cartHeaders[(int)((Label)sender).Tag];
            this.idx = (int)((Label)sender).Tag;
            Application.DoEvents();
            base.OnMouseUp(new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y, 0));
        }
        /// <summary>
        /// Same steps as label4_Click, for the name label.
        /// </summary>
        private void label3_Click(object sender, EventArgs e)
        {
            CartHeaderData chd = this.cartHeaders[(int)((Label)sender).Tag];
            this.idx = (int)((Label)sender).Tag;
            Application.DoEvents();
            base.OnMouseUp(new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y, 0));
        }
        /// <summary>
        /// Same steps as label4_Click, for the row icon.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            CartHeaderData chd = this.cartHeaders[(int)((PictureBox)sender).Tag];
            this.idx = (int)((PictureBox)sender).Tag;
            Application.DoEvents();
            base.OnMouseUp(new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y, 0));
        }
        /// <summary>
        /// Handles to one row's controls plus the header shown in it, so UpdateLocation can rewrite
        /// the row in place.
        /// </summary>
        internal class ObjectsData
        {
            internal PictureBox pic;
            internal Label lb1;
            internal Label lb2;
            internal CartHeaderData cartHd;
        }
        /// <summary>
        /// Returns feet, the unit stored in distFt and passed to GetFormattedDistance.
        /// </summary>
        private double GetDistFt(double fromlat, double fromlon, double tolat, double tolon)
        {
            return WigUtils.CalcDistanceFeet(fromlat, fromlon, tolat, tolon);
        }

        /// <summary>
        /// The soft-key menus are frmMain's; hosted on any other form there are none to set.
        /// </summary>
        private void SetMenus()
        {
            // enable/disable menu objects
            frmMain f = this.FindForm() as frmMain;
            if (f == null)
                return;

            f.menuClose.Enabled = false;
            f.menuExit.Enabled = true;
            f.menuRightSoftKey.Enabled = false;
            f.BtnBackVisible(false);
            f.menuRightSoftKey.Text = "";
            f.pbHome.Visible = false;
            f.pbSatRecp.Visible = true;
            // The Contains check keeps the reload item from being added again on each focus.
            if(!f.menuLeftSoftKey.MenuItems.Contains(f.menuReloadCartList))
                f.menuLeftSoftKey.MenuItems.Add(f.menuReloadCartList);
            f.menuReloadCartList.Enabled = true;
        }
        /// <summary>
        /// Menus are reset on every focus, but the list is built only on the first one.
        /// </summary>
        public void uCartridgeList_GotFocus(object sender, EventArgs e)
        {
            SetMenus();
            if (!focused)
            {
                focused = true;
                Bind();
            }
        }

        /// <summary>
        /// Same steps as label4_Click, for a click on the row panel itself.
        /// </summary>
        private void Cat_Click(object sender, EventArgs e)
        {
            CartHeaderData chd = this.cartHeaders[(int)((Panel)sender).Tag];
            this.idx = (int)((Panel)sender).Tag;
            Application.DoEvents();
            base.OnMouseUp(new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y, 0));
        }
        /// <summary>
        /// Selected row as a display index counted from the last panel added; panel
        /// Controls[Count-1-idx] and header cartHeaders[Count-1-idx] belong to it.
        /// </summary>
        public int idx
        {
            get { return m_idx; }
            set 
            {
                // Idx had not been set yet
                if (this.carts == null)
                {
                    m_idx = value;
                }
                else
                {
                    // Values wrap around: with 3 headers, 3 becomes 0 and -1 becomes 2, so
                    // stepping past either end continues from the other.
                    if (value > cartHeaders.Count - 1)
                        m_idx = 0;
                    else if (value < 0)
                        m_idx = cartHeaders.Count - 1;
                    else
                        m_idx = value;

                    // Every row is cleared to white before the selected one is painted, so only
                    // one stays highlighted.
                    foreach (object c in this.pnlCartridgeList.Controls)
                    {
                        if (c is Panel)
                            ((Panel)c).BackColor = System.Drawing.Color.White;
                    }

                    // With no rows, for example when every file failed to open, there is nothing
                    // to highlight or select.
                    if (this.pnlCartridgeList.Controls.Count == 0)
                        return;

                    this.pnlCartridgeList.Controls[pnlCartridgeList.Controls.Count - 1 - m_idx].BackColor = Color.DodgerBlue;
                    // Scrolls the list to the selected panel's location so the row is in view.
                    this.pnlCartridgeList.AutoScrollPosition = this.pnlCartridgeList.Controls[pnlCartridgeList.Controls.Count - 1 - m_idx].Location;

                    m_selectedCart = this.cartHeaders[pnlCartridgeList.Controls.Count - 1 - m_idx].filename;
                    SelectedCartHeader = this.cartHeaders[pnlCartridgeList.Controls.Count - 1 - m_idx];
                }
            }
        }

        /// <summary>
        /// Write-only; only an exact empty string gives the plain greeting, and any other value is
        /// shown in parentheses after it.
        /// </summary>
        public string Heading
        {
            set 
            {
                if (value != "")
                    this.lblHeading.Text = "Welcome to Wherigo (" + value + ")";
                else
                    this.lblHeading.Text = "Welcome to Wherigo";
            }
        }
    }
}
