/*
 * Hosts a browser control that loads a local map.html page and drives the map script inside it in
 * both directions. Calls from C# go through InvokeJS, which calls a named page function, or
 * through InvokeJSEval, which formats script text with en-US numbers and hands it to the page
 * function doEval. Both do nothing and return null until the browser has a document, so calls made
 * before the page loads are dropped. The page calls back into the public js_ methods on this
 * object, which is registered as ObjectForScripting at load and is therefore COM-visible. Those
 * methods raise PositionReceived or ZoomChanged, or store the click point in _mouseLat/_mouseLon
 * for the context-menu handlers to use.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Globalization;

namespace Jalletra
{
    public enum MapTypes { Streets, Satellite, Both }

    [ComVisibleAttribute(true)]
    public partial class GoogleMaps : UserControl
    {
        // target of the menu event
        private double _mouseLat, _mouseLon;

        /// Properties
		private int _zoomLevel;
        /// <summary>
        /// The getter returns the cached level, which OnZoomChanged also updates when the page
        /// reports a zoom change.
        /// </summary>
        public int ZoomLevel
        {
            get { return _zoomLevel; }
            // The cache is updated even if no page is loaded yet and the script is dropped.
            set { _zoomLevel = value; InvokeJSEval("g_Map.setZoom({0});", value); }
        }

        public Coordinate MapCenter
        {
            // Write-only because the control does not track the map centre.
            set { InvokeJSEval("g_Map.setCenter(new GLatLng({0}, {1}));", value.Latitude, value.Longitude); }
        }

        private MapTypes _mapType;
        public MapTypes MapType
        {
            get
            {
                return _mapType;
            }
            set
            {
                _mapType = value;
                // The default also covers values outside the three enum members.
                string mapType = "G_NORMAL_MAP";
                switch (value)
                {
                    case MapTypes.Streets: mapType = "G_NORMAL_MAP"; break;
                    case MapTypes.Satellite: mapType = "G_SATELLITE_MAP"; break;
                    case MapTypes.Both: mapType = "G_HYBRID_MAP"; break;
                }
                // The name is inserted unquoted, so the page sees a constant rather than a string,
                // e.g. "g_Map.setMapType(G_SATELLITE_MAP);".
                InvokeJSEval("g_Map.setMapType({0});", mapType);
            }
        }
        private bool _bZonesVisible;
        public bool ZonesVisible
        {
            get { return _bZonesVisible; }
            set { _bZonesVisible = value; InvokeJS("showZones", value); }
        }

        /// Events and event dispatchers
        public delegate void PositionReceivedHandler(object sender, PositionReceivedArgs e);
        public event PositionReceivedHandler PositionReceived;
        protected void OnPositionReceived(PositionReceivedArgs e)
        {
            if (PositionReceived != null)
                PositionReceived(this, e);
        }

        public delegate void ZoomChangedHandler(object sender, ZoomChangedArgs e);
        public event ZoomChangedHandler ZoomChanged;
        protected void OnZoomChanged(ZoomChangedArgs e)
        {
            // The cache is set before handlers run, so a handler reading ZoomLevel sees the new
            // level.
            _zoomLevel = e.NewLevel;
            if (ZoomChanged != null)
                ZoomChanged(this, e);
        }

        private CultureInfo culture;

        public GoogleMaps()
        {
            InitializeComponent();
            // Fixed culture so doubles use '.' as the decimal separator; under a comma culture
            // 51.5 would print as "51,5" and split into two script arguments.
            culture = new CultureInfo("en-US");
            _zoomLevel = 0;
            _mapType = MapTypes.Streets;
            _bZonesVisible = false;
        }

        /// <summary>
        /// Takes a flat array of latitude/longitude pairs, e.g. {1, 2, 3, 4} becomes the
        /// coordinates (1,2) and (3,4).
        /// </summary>
        public int AddZone(double[] points, Color color)
        {
            if (points.Length % 2 != 0)
                throw new ArgumentException("Invalid points array. Must have even number.");
            Coordinate[] coords = new Coordinate[points.Length / 2];
            int j = 0;
            for (int i = 0; i < points.Length; i += 2)
                coords[j++] = new Coordinate(points[i], points[i + 1]);
            return AddZone(coords, color);
        }

        public int AddZone(Coordinate[] points, Color color)
        {
            // Builds script text for a point array, repeating the first point at the end to close
            // the ring: 3 points give 4 GLatLng entries. An empty array fails at points[0].
            string pts = "[";
            for (int i = 0; i < points.Length; i++)
                pts += string.Format(culture.NumberFormat, "new GLatLng({0}, {1}), ", points[i].Latitude, points[i].Longitude);
            pts += string.Format(culture.NumberFormat, "new GLatLng({0}, {1})]", points[0].Latitude, points[0].Longitude);
            // Masks off alpha and keeps 24 bits as six hex digits, e.g. pure red gives "#FF0000".
            string c = string.Format("#{0:X6}", color.ToArgb() & 0xffffff);
            // The point list goes to addZone as a string argument. With no document InvokeJS
            // returns null, which Convert.ToInt32 turns into 0.
            return Convert.ToInt32(InvokeJS("addZone", pts, c));
        }
        public int AddClosestPoint(double lat, double lon)
        {
            return Convert.ToInt32(InvokeJSEval("addClosestPoint(new GLatLng({0}, {1}));", lat, lon));
        }

        public int SetCenterWithAddress(string address)
        {
            return Convert.ToInt32(InvokeJS("centerwithAddress", address));
        }

        public void SetCenterAndZoom(double lat, double lon, int zoom)
        {
            InvokeJSEval("g_Map.setCenter(new GLatLng({0}, {1}), {2});", lat, lon, zoom);
        }

        public void SetCenterAndZoom(Coordinate c, int zoom)
        {
            SetCenterAndZoom(c.Latitude, c.Longitude, zoom);
        }

        public void MoveMarker(double lat, double lon)
        {
            InvokeJSEval("moveMarker(new GLatLng({0}, {1}));", lat, lon);
        }

        public void MoveMarker(Coordinate c)
        {
            MoveMarker(c.Latitude, c.Longitude);
        }

        public void ClearZones()
        {
            InvokeJS("clearZones");
        }

        public void ClearClosestPoints()
        {
            InvokeJS("clearClosestPoints");
        }

        public void DrawClosestPoints()
        {
            InvokeJS("showClosestPoints");
        }

        private object InvokeJS(string func, params object[] args)
        {
            if (webBrowser1.Document == null)
                return null;
            return webBrowser1.Document.InvokeScript(func, args);
        }

        private object InvokeJSEval(string script, params object[] args)
        {
            // Formatting happens before the call, so any literal brace in a script other than a
            // placeholder would make string.Format throw.
            string str = string.Format(culture.NumberFormat, script, args);
            return InvokeJS("doEval", str);
        }

        /// Event handler for when javascript posts a position
        /// 
        /// Note: these names have to match the javascript
        public void js_PositionReceived(double lat, double lon)
        {
            // The page calls this by name through ObjectForScripting.
            OnPositionReceived(new PositionReceivedArgs(lat, lon));
        }

        /// Event handler for when javascript posts a zoom level change
        /// 
        /// Note: these names have to match the javascript
        public void js_ZoomChanged(int oldLevel, int newLevel)
        {
            OnZoomChanged(new ZoomChangedArgs(oldLevel, newLevel));
        }

        /// Luckily mousclicks inside the browser are passed to this object
        public void js_LeftClick(double lat, double lon)
        {
            // Kept so the menu handlers can act on the clicked spot after the menu closes.
            _mouseLat = lat;
            _mouseLon = lon;
            contextMenuStrip1.Show(Control.MousePosition);
        }

        private void GoogleMaps_Load(object sender, EventArgs e)
        {
            // Skips navigation in the designer.
            if (DesignMode)
                return;
            
            // Allow javascript code to find us
            webBrowser1.ObjectForScripting = this;

			// The page is loaded from the directory of the executing assembly and receives the
			// browser's current size as w and h.
			string uri = String.Format("file:///{0}/map.html?w={1}&h={2}",
				Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName),
				webBrowser1.Width, webBrowser1.Height);
			Cursor.Current = Cursors.WaitCursor;
			// Pumps messages so the wait cursor shows before navigation starts.
			Application.DoEvents();
			webBrowser1.Navigate(uri);
			Cursor.Current = Cursors.Default;
        }

        private void webBrowser1_Resize(object sender, EventArgs e)
        {
            InvokeJS("resizeMapDiv", webBrowser1.Width.ToString(), webBrowser1.Height.ToString());
        }

        private void miGotoHere_Click(object sender, EventArgs e)
        {
            InvokeJSEval("moveMarker(new GLatLng({0}, {1}));", _mouseLat, _mouseLon);
        }

        private void miZoomIn_Click(object sender, EventArgs e)
        {
            // Zooms in, then pans to the point that was right-clicked.
            InvokeJSEval("g_Map.zoomIn(); g_Map.panTo(new GLatLng({0}, {1}));", _mouseLat, _mouseLon);
        }

        private void miZoomOut_Click(object sender, EventArgs e)
        {
            // Unlike zoom in, this ignores the stored click point.
            InvokeJSEval("g_Map.zoomOut();");
        }
    }
}
