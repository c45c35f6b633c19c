/*
 * Draws a radar-style map of Wherigo zones around the player onto an off-screen bitmap, then shows
 * that bitmap in the picture box. SetWorld turns the chosen zoom range into pixels-per-foot scale
 * factors, and GetPoint uses those factors to place each latitude/longitude relative to the
 * player, rotated so the player's heading points up. Draw repaints everything in a fixed order:
 * crosshair, zones, accuracy circle, compass arrow, scale bar and zoom label, each drawn over the
 * ones before it. Setting PlayerPosition rescales at once, but other property changes show only on
 * the next Draw. Resizing rebuilds the bitmap, its Graphics and the compass.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Jalletra.Wherigo.ZonesEngine;

namespace Player.Controls
{
    public partial class uMap : UserControl
    {
        private double[] ranges;
        /// <summary>
        /// Screen pixels per foot across and down the map box, set by SetWorld as the box size
        /// divided by the current range in feet, such as 240 / 500 = 0.48.
        /// </summary>
        private decimal pixelsPerFootWidth;
        private decimal pixelsPerFootHeight;

        /// <summary>
        /// Inverse of the pixels-per-foot values, used by DrawScale to label the scale bar.
        /// </summary>
        private decimal feetPerPixelX;
        private decimal feetPerPixelY;

        private decimal pixelsPerLat;
        private decimal pixelsPerLon;

        private double nwlat;
        private double nwlon;

        /// <summary>
        /// Screen position of the player, set on resize to the middle of pbMap plus
        /// offsetLeft/offsetTop; every projected point is placed relative to it.
        /// </summary>
        private int centerx;
        private int centery;

        Pen pen, bluepen, redpen, greypen;
        Font font;
        Font fontreg;
        SolidBrush brush;
        SolidBrush blueBrush;
        SolidBrush redBrush;
        SolidBrush whiteBrush;

        public decimal PixelsPerFootWidth
        {
            get { return pixelsPerFootWidth; }
        }

        public decimal PixelsPerFootHeight
        {
            get { return pixelsPerFootHeight; }
        }

        public struct PlayerLatLon
        {
            public double PlayerLat;
            public double PlayerLon;
        }
        /// <summary>
        /// When true, DrawZoneShape draws each zone as one 6x6 dot at its vertex centroid and skips
        /// outlines, names and closest points.
        /// </summary>
        private bool m_miniMode = false;
        public bool MiniMode
        {
            get { return m_miniMode; }
            set { m_miniMode = value; ; }
        }

        /// <summary>
        /// Zone index drawn in red; 0 means no zone is highlighted, so a zone whose index is 0 can
        /// never be shown as selected.
        /// </summary>
        private short selectedZoneIdx = 0;
        public short SelectedZoneIdx
        {
            get { return selectedZoneIdx; }
            set{ selectedZoneIdx = value; }
        }
        /// <summary>
        /// Position accuracy in feet; 0 hides the accuracy circle.
        /// </summary>
        public double AccuracyFt = 0;
        
        public enum zoneMode
        {
            Current, 
            Distant, 
            All
        }

        /// <summary>
        /// These display flags are write-only and are read only while drawing, so a change shows on
        /// the next Draw.
        /// </summary>
        private bool showDistances;
        public bool ShowDistances
        {
            set { showDistances = value; }
        }

        private bool showGridCircles;
        public bool ShowGridCircles
        {
            set { showGridCircles = value; }
        }

        private bool showZoneNames;
        public bool ShowZoneNames
        {
            set { showZoneNames = value; }
        }

        private bool showClosestPoints;
        public bool ShowClosestPoints
        {
            set { showClosestPoints = value; }
        }

        /// <summary>
        /// Shift the player's screen position away from the box centre, but only uMap_Resize reads
        /// them, so a new offset takes effect on the next resize.
        /// </summary>
        public int offsetLeft = 0;
        public int offsetTop = 0;

        /// <summary>
        /// Items to plot; only entries whose type is "zone" are drawn, and null draws no zones.
        /// </summary>
        private List<WigUtils.YouSeeItem> m_objectList = null;
        public List<WigUtils.YouSeeItem> ObjectList
        {
            get { return m_objectList; }
            set { m_objectList = value; }

        }

        private PlayerLatLon m_playerPosition = new PlayerLatLon();

        /// <summary>
        /// Assigning a new position also recomputes the scale through SetWorld.
        /// </summary>
        public PlayerLatLon PlayerPosition
        {
            get {return m_playerPosition;}
            set 
            {
                m_playerPosition = value;
                SetWorld();
            }
        }

        /// <summary>
        /// Off-screen buffer that all drawing goes to before Draw hands it to pbMap; the compass is
        /// bound to gxOff, so both are replaced together on resize.
        /// </summary>
        private Bitmap bmpOff;
        private Graphics gxOff;

        private double m_playerHeading;
        /// <summary>
        /// The setter passes the heading to the compass truncated to whole degrees, so compass must
        /// already exist; the constructor creates it before any caller can set this.
        /// </summary>
        public double PlayerHeading
        {
            get { return m_playerHeading; }
            set 
            { 
                m_playerHeading = value;

                compass.Heading = (int)value;
            }
        }

        private WigUtils.emUnits m_units;
        public WigUtils.emUnits units
        {
            get { return m_units; }
            set { m_units = value; }
        }

        /// <summary>
        /// Zoom ranges in feet, from 50 ft to 2 miles (5280 ft per mile); rangeIdx selects one of
        /// them.
        /// </summary>
        List<int> arrRanges;
        int rangeIdx;
        private bool bCompassVisible = true;
        private Compass compass;

        public uMap()
        {
            InitializeComponent();
            arrRanges = new List<int>();
            arrRanges.Add(50);
            arrRanges.Add(100);
            arrRanges.Add(200);
            arrRanges.Add(500);
            arrRanges.Add(1000);
            arrRanges.Add(2000);
            arrRanges.Add((int)(5280));   // 1 mile
            arrRanges.Add((int)(5280 * 1.5));   // 1.5 mile
            arrRanges.Add((int)(5280 * 2));   // 2 mile

            // Index 3 starts the map at the 500 ft range.
            rangeIdx = 3;

            pen = new Pen(System.Drawing.Color.Black);
            bluepen = new Pen(System.Drawing.Color.Blue);
            redpen = new Pen(System.Drawing.Color.Red);
            greypen = new Pen(System.Drawing.Color.Gray);
            font = new Font("Tahoma", 8, FontStyle.Bold);
            fontreg = new Font("Tahoma", 7, FontStyle.Regular);
            brush = new SolidBrush(System.Drawing.Color.Black);
            blueBrush = new SolidBrush(System.Drawing.Color.Blue);
            redBrush = new SolidBrush(System.Drawing.Color.Red);
            whiteBrush = new SolidBrush(System.Drawing.Color.White);

            showDistances = false;
            showGridCircles = false;
            showZoneNames = true;
            showClosestPoints = true;

            // The first buffer uses pbMap's designer size; uMap_Resize replaces it once the real
            // size is known.
            bmpOff = new Bitmap(pbMap.Width, pbMap.Height);
            gxOff = Graphics.FromImage(bmpOff);
            SetCompass();
        }

        /// <summary>
        /// Converts the current range into screen scale and works out the view corners by
        /// translating the player position diagonally at 45, 135, 225 and 315 degrees.
        /// </summary>
        public void SetWorld()
        {
            WigUtils.Vector v = new WigUtils.Vector();
            v.AngleInDegrees = 315;
            v.DistanceInMeters = arrRanges[rangeIdx] * 0.2 * 3.2808399;

            WigUtils.LatLonPoint startPoint = new WigUtils.LatLonPoint();
            startPoint.DegreesLatitude = PlayerPosition.PlayerLat;
            startPoint.DegreesLongitude = PlayerPosition.PlayerLon;

            WigUtils.LatLonPoint[] endPoints = new WigUtils.LatLonPoint[4];

            // The switch moves the angle through 315, 45, 135 and 225, so endPoints holds the NW,
            // NE, SE and SW corners in that order; at 225 the loop is already done.
            for (int i = 0; i < 4; i++)
            {
                endPoints[i] = WigUtils.TranslatePoint(startPoint, v);

                switch ((int)v.AngleInDegrees)
                {
                    case 225:
                        break;
                    case 45:
                        v.AngleInDegrees = 135;
                        break;
                    case 135:
                        v.AngleInDegrees = 225;
                        break;
                    case 315:
                        v.AngleInDegrees = 45;
                        break;
                    default:
                        break;
                }
            }

            // arrRanges has no zero entries, so these divisions are defined, but if pbMap's width
            // or height is 0 the next step's 1/0 decimal division throws DivideByZeroException.
            pixelsPerFootWidth = (decimal)(this.pbMap.Width) / (decimal)(arrRanges[rangeIdx]);
            pixelsPerFootHeight = (decimal)(this.pbMap.Height) / (decimal)(arrRanges[rangeIdx]);

            feetPerPixelX = 1 / pixelsPerFootWidth;
            feetPerPixelY = 1 / pixelsPerFootHeight;

            //view window: 
            // nw  ---  ne
            //  |        |
            // sw  ---  se

            pixelsPerLat = (decimal)((pbMap.Width) / (endPoints[0].DegreesLatitude - endPoints[2].DegreesLatitude));
            pixelsPerLon = (decimal)((pbMap.Height) / (endPoints[0].DegreesLongitude - endPoints[2].DegreesLongitude));

            nwlat = endPoints[0].DegreesLatitude;
            nwlon = endPoints[0].DegreesLongitude;
        }

        public void Clear()
        {
            ObjectList = null;
        }

        /// <summary>
        /// Redraws the whole map into bmpOff from scratch; every call starts from a white
        /// background, so nothing from the previous frame remains.
        /// </summary>
        public void Draw()
        {
            gxOff.Clear(System.Drawing.Color.White);

            //mark center
            gxOff.DrawLine(pen, centerx - 4, centery, centerx + 4, centery);
            gxOff.DrawLine(pen, centerx, centery - 4, centerx, centery + 4);

            DrawZones();

            //draw accuracy
            if (AccuracyFt != 0)
            {
                // The ellipse diameter is AccuracyFt at full scale, while GetPoint halves
                // distances, so the circle passes through points AccuracyFt away; for example, 100
                // ft at 0.48 px/ft gives a 48 px circle.
                double accWidthPoints = ((double)PixelsPerFootWidth) * (double)AccuracyFt;
                double accHeightPoints = ((double)PixelsPerFootHeight) * (double)AccuracyFt;

                int leftx = (int)(centerx - (accWidthPoints / 2));
                int topy = (int)(centery - (accHeightPoints / 2));

                gxOff.DrawEllipse(greypen, new Rectangle(leftx, topy, (int)accWidthPoints, (int)accHeightPoints));
            }

            if (bCompassVisible)
            {
                compass.Draw();
            }

            DrawScale();

            pbMap.Image = bmpOff;
            string s = "Zoom: " + WigUtils.GetFormattedDistance(arrRanges[rangeIdx], units);
            gxOff.DrawString(s, fontreg, brush, 55, pbMap.Height - 20);
        }

        private void DrawScale()
        {
            // At range 500 with width 240, feetPerPixelX is about 2.083, and GetPoint halves the
            // scale, so the 36 px bar reads about 150 ft.
            double fivepoints = (double)(feetPerPixelX * 2 * 36);

            gxOff.DrawLine(pen, 4, pbMap.Height - 10, 40, pbMap.Height - 10);
            gxOff.DrawLine(pen, 4, pbMap.Height - 15, 4, pbMap.Height - 10);
            gxOff.DrawLine(pen, 40, pbMap.Height - 15, 40, pbMap.Height - 10);
            gxOff.DrawString(WigUtils.GetFormattedDistance(fivepoints, units), fontreg, brush, 7, pbMap.Height - 20);
        }


        /// <summary>
        /// For each zone item, this gets the points and distance/closest-point details from the
        /// zones engine by the item's index and hands them to DrawZoneShape.
        /// </summary>
        private void DrawZones()
        {
            if (ObjectList == null)
                return;

            //iterate through zones
            foreach (WigUtils.YouSeeItem item in ObjectList)
            {
                ZonesEngineDll.ZonePoint[] pts;
                ZonesEngineDll.ZoneDetails details;

                // The type check ignores case, so "Zone" and "ZONE" also count.
                if (item.type.ToLower() == "zone")
                {
                    pts = ZonesEngineDll.GetZonePointsArray(item.idx);

                    details = ZonesEngineDll.GetZoneDetails(item.idx);

                    DrawZoneShape(item.idx, item.name, pts, details.CurrentDistanceInMeters, details.CurrentBearingInDegrees, details.ClosestPoint);
                }
            }
        }

        /// <summary>
        /// Places the zone name at the projected closest point, reached through the engine's
        /// distance converted from meters to feet and the player-to-closest-point bearing, then
        /// draws the outline, dots or mini-mode dot in blue, or red when selected.
        /// </summary>
        private void DrawZoneShape(short idx, string name, ZonesEngineDll.ZonePoint[] pts, 
            double dist, double bearing, ZonesEngineDll.ZonePoint closestPoint)
        {
            Pen pen = bluepen;
            Brush brush = blueBrush;

            double zoneWidthInPoints = ((double)this.PixelsPerFootWidth) * (dist * 3.2808399);
            double zoneHeightInPoints = ((double)this.PixelsPerFootHeight) * (dist * 3.2808399);

            double myBearing = WigUtils.GetBearing(this.PlayerPosition.PlayerLat, this.PlayerPosition.PlayerLon,
                closestPoint.Latitude, closestPoint.Longitude);

            // Same projection as GetPoint: subtracting the heading makes the direction of travel
            // point up, and the -90 turns a compass bearing into screen angle, where -90 degrees
            // points to negative Y.
            double angle = ((-this.PlayerHeading + myBearing) - 90) * (Math.PI / 180);

            int centerx = (int)(zoneWidthInPoints * Math.Cos(angle) / 2);
            int centery = (int)(zoneHeightInPoints * Math.Sin(angle) / 2);

            centerx += this.centerx;
            centery += this.centery;

            if (SelectedZoneIdx != 0)
            {
                if (SelectedZoneIdx == idx)
                {
                    pen = redpen;
                    brush = redBrush;
                }
            }

            Point[] points = new Point[pts.Length];
            for (int i = 0; i < pts.Length; i++)
            {
                points[i] = GetPoint(pts[i].Latitude, pts[i].Longitude);
            }

            if (!m_miniMode)
            {
                // Four or more vertices draw as a closed polygon and exactly three as three lines
                // of a triangle, while zero to two vertices draw only 3x3 dots.
                if (points.Length > 3)
                {
                    gxOff.DrawPolygon(pen, points);
                }

                else if (pts.Length == 3)
                {
                    gxOff.DrawLine(pen, points[0].X, points[0].Y, points[1].X, points[1].Y);
                    gxOff.DrawLine(pen, points[1].X, points[1].Y, points[2].X, points[2].Y);
                    gxOff.DrawLine(pen, points[2].X, points[2].Y, points[0].X, points[0].Y);
                }
                else
                {
                    foreach (Point point in points)
                    {
                        gxOff.FillEllipse(brush, point.X, point.Y, 3, 3);
                    }
                }

                if (showZoneNames)
                {
                    gxOff.DrawString(name, fontreg, this.brush, centerx - 4, centery);
                }

                if (showClosestPoints)
                {
                    Point point = GetPoint(closestPoint.Latitude, closestPoint.Longitude);
                    gxOff.FillEllipse(redBrush, new Rectangle(point.X, point.Y, 3, 3));
                }
            }
            else
            {
                // The mini-mode dot's top-left corner is the plain average of the projected vertex
                // coordinates.
                Point center = GetCenterPoint(points);
                gxOff.FillEllipse(brush, center.X, center.Y, 6, 6);
            }
        }

        /// <summary>
        /// Projects a latitude/longitude onto the screen as an offset from the player's position:
        /// distance in feet times pixels-per-foot, halved, along the heading-relative bearing.
        /// </summary>
        private Point GetPoint(double lat, double lon)
        {
            // Get distance
            double distFeet = WigUtils.CalcDistanceFeet(lat, lon, PlayerPosition.PlayerLat, PlayerPosition.PlayerLon);
            double zoneWidthInPoints = ((double)PixelsPerFootWidth) * distFeet;
            double zoneHeightInPoints = ((double)PixelsPerFootHeight) * distFeet;

            double myBearing = WigUtils.GetBearing(PlayerPosition.PlayerLat, PlayerPosition.PlayerLon, lat, lon);
            double angle = ((-PlayerHeading + myBearing) - 90) * (Math.PI / 180);

            // Halving means a point one full range away lands half the box width from centre, at
            // the edge; for example, at range 500 and width 240, a point 250 ft straight ahead
            // lands 250 * 0.48 / 2 = 60 px above centre.
            int centerx = (int)(zoneWidthInPoints * Math.Cos(angle) / 2);
            int centery = (int)(zoneHeightInPoints * Math.Sin(angle) / 2);

            centerx += this.centerx;
            centery += this.centery;

            Point point = new Point(centerx, centery);
            return point;
        }

        /// <summary>
        /// Averages the screen coordinates as doubles and truncates the result to whole pixels; for
        /// (0,0), (10,0) and (10,5) it returns (6,1).
        /// </summary>
        private Point GetCenterPoint(Point[] pts)
        {
            double x = 0;
            double y = 0;

            foreach (Point point in pts)
            {
                x += point.X;
                y += point.Y;
            }

            Point pt = new Point((int)(x / pts.Length), (int)(y / pts.Length));

            return pt;
        }

        public void uMap_GotFocus(object sender, EventArgs e)
        {
            SetMenus();
        }
        public void SetMenus()
        {
            // The soft-key menus are frmMain's; hosted on any other form there are none to set.
            frmMain frmMain = this.FindForm() as frmMain;
            if (frmMain == null)
                return;

            frmMain.menuClose.Enabled = true;
            frmMain.menuExit.Enabled = true;
            frmMain.menuRightSoftKey.Enabled = true;
            frmMain.BtnBackVisible(true);

            frmMain.menuRightSoftKey.Text = "Back";
            frmMain.pbHome.Visible = true;
        }
        

        /// <summary>
        /// Wired to both the control's and pbMap's Resize events; it re-centres the player and
        /// rebuilds the drawing surface to the new box size.
        /// </summary>
        private void uMap_Resize(object sender, EventArgs e)
        {
            centerx = pbMap.Width / 2;
            centery = pbMap.Height / 2;

            centerx += offsetLeft;
            centery += offsetTop;
            // The old buffer has the old size, so a new one is made, and SetCompass must follow
            // because the compass draws through the Graphics it was given.
            bmpOff = new Bitmap(pbMap.Width, pbMap.Height);
            gxOff = Graphics.FromImage(bmpOff);

            SetCompass();
        }

        /// <summary>
        /// Creates a 60x60 arrow-only compass in the top-left corner, drawing into the current
        /// gxOff.
        /// </summary>
        private void SetCompass()
        {
            compass = new Compass(new System.Drawing.Rectangle(1, 1, 60, 60), gxOff);
            compass.ShowOutline = false;
            compass.bDrawTicks = false;
            compass.ArrowOnly = true;
        }

        /// <summary>
        /// Each zoom button's Tag holds the step: "1" on zoom-out moves to a larger range and "-1"
        /// on zoom-in to a smaller one.
        /// </summary>
        private void pbZoom_Click(object sender, EventArgs e)
        {
            int zoom = Convert.ToInt32(((PictureBox)sender).Tag.ToString());
            rangeIdx += zoom;

            // The index is clamped to the list, so zooming out at 2 miles or in at 50 ft keeps the
            // same range but still rescales and redraws.
            if (rangeIdx > arrRanges.Count - 1) rangeIdx = arrRanges.Count - 1;
            if (rangeIdx < 0) rangeIdx = 0;

            this.SetWorld();
            this.Draw();
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            ShowZoneNames = checkBox1.Checked;
            this.Draw();
        }

        /// <summary>
        /// The Tag starts as the string "1" and is then swapped between the ints 0 and 1; ToString
        /// reads both forms, so the first click hides the compass and the next one shows it again.
        /// </summary>
        private void btnCompass_Click(object sender, EventArgs e)
        {
            int val = Convert.ToInt32(btnCompass.Tag.ToString());
            if (val == 1)
            {
                btnCompass.Tag = 0;
                bCompassVisible = false;
            }
            else
            {
                btnCompass.Tag = 1;
                bCompassVisible = true;
            }
            this.Draw();
        }
    }
}
