/*
 * Drives the ZonesAuthor main window through its Map and Objects menus and its three cartridge
 * wizards in a live WinForms message loop, then checks the cartridge left in CartridgeData and the
 * files written. A test queues steps with On, each naming the form class that must come on top and
 * the action to run on it, then calls Menu. Menu clicks the menu item while a chain of timers
 * hands each queued step to its form as that form appears. Steps queued inside a step run after
 * it, so nested dialogs are answered in the order they open. The constructor snapshots the
 * General, Zones and recent-file settings, and Dispose writes them back and deletes the temporary
 * directory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Xunit;
using ZonesAuthor;
using ZonesAuthor.wizards.Geocaching;
using ZonesFramework;
using static ZonesFramework.Enums;
using Timer = System.Windows.Forms.Timer;

/// <summary>The map and the three cartridge wizards, from the main window's menus; then the rules they rest on.</summary>
public class MapWizardTests : IDisposable
{
    /// <summary>
    /// Shown for the whole test; Menu performs its menu items, and ObjectList and the title
    /// assertions read through it.
    /// </summary>
    readonly frmMain main;
    /// <summary>
    /// A new directory per test instance, named by a fresh Guid; wizards save into it and Dispose
    /// deletes it recursively.
    /// </summary>
    readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
    /// <summary>
    /// Read after WriteDefaults, so Dispose restores what the registry held after that call, not
    /// what it held before the test.
    /// </summary>
    readonly RegValue[] general, zones;
    readonly MRUFile[] recentFiles;
    /// <summary>
    /// FIFO of (form class name, action); the pump dequeues only when the top form's type name
    /// equals the head's name.
    /// </summary>
    readonly Queue<Tuple<string, Action<Form>>> steps = new Queue<Tuple<string, Action<Form>>>();

    public MapWizardTests()
    {
        ZIReg.WriteDefaults();
        ZonesAuthor.template20.wigTemplates.LoadData();
        general = ZIReg.GetRegValues("General");
        zones = ZIReg.GetRegValues("Zones");
        recentFiles = ZIReg.GetMRUFiles();
        // Decimal coordinates make mark lists and point dialogs use the "Dec" entry; the more
        // complex wizard test switches to "dmm" itself.
        ZIReg.SetGeneralInfo("Coordinates", "dec");
        main = new frmMain();
        // Shown so it is in Application.OpenForms and its menu items can be performed.
        main.Show();
    }

    public void Dispose()
    {
        main.Close();
        foreach (RegValue v in general)
            ZIReg.SetGeneralInfo(v.name, v.data);
        foreach (RegValue v in zones)
            ZIReg.SetZonesInfo(v.name, v.data);
        RuleTests.RestoreRecentFiles(recentFiles);
        Directory.Delete(dir, true);
    }

    /// <summary>
    /// Reads an instance field of any visibility by name; a wrong name makes GetField return null
    /// and GetValue throw NullReferenceException, and a wrong T throws InvalidCastException.
    /// </summary>
    static T F<T>(object o, string field) { return (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o); }
    static void Click(Form form, string button) { F<Button>(form, button).PerformClick(); }
    /// <summary>
    /// Invokes a non-public instance method such as OnMouseUp or OnPopup to raise an event without
    /// real input; exceptions come wrapped in TargetInvocationException.
    /// </summary>
    static void Call(object o, string method, params object[] args) { o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args); }
    static Cartridge Cart { get { return CartridgeData.Instance.Cartridge; } }
    /// <summary>
    /// Feet spanned by one degree of longitude at 47.6 N; a longitude difference times this gives
    /// feet, valid only near that latitude, where every test places its objects.
    /// </summary>
    static readonly double FeetPerDegree = new StormSource.Gps.Position(47.6, -122.3).DistanceTo(new StormSource.Gps.Position(47.6, -121.3)).ToFeet().Value;

    /// <summary>
    /// The next form to come on top (by class name) gets act; the map is acted on once it has drawn. Steps run in the
    /// order queued: a step for a form that comes back after a nested dialog is queued by the step before it.
    /// </summary>
    void On(string form, Action<Form> act) { steps.Enqueue(Tuple.Create(form, act)); }
    /// <summary>
    /// Setting DialogResult on a modal form closes it, so the box's ShowDialog returns this result.
    /// </summary>
    void Answer(DialogResult result) { On("MessageBoxForm", box => box.DialogResult = result); }
    /// <summary>
    /// Types the path into the dialog's focused control and presses its accept button; this relies
    /// on the focus starting in the file name box.
    /// </summary>
    void FileDialog(string file) { On("DialogForm", d => { d.ActiveControl.Text = file; ((Button)d.AcceptButton).PerformClick(); }); }

    /// <summary>Clicks the main window's menu item and plays the queued steps on the dialogs it opens.</summary>
    void Menu(string text)
    {
        // Holds only the first exception; later failures are dropped by the ?? assignments.
        Exception failure = null;
        var timers = new List<Timer>();
        // Declared null first so the lambda can refer to itself and start the next timer.
        Action pump = null;
        pump = () =>
        {
            // A step runs inside its timer's Tick; Mono ticks that timer no more until it returns, so the next step gets a new one.
            var timer = new Timer { Interval = 100 };
            timers.Add(timer);
            timer.Tick += (s, e) =>
            {
                // The last open form is the most recently opened one, which is taken as the form
                // on top.
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault();
                // A message box that no step expects: the failure is recorded, the remaining steps
                // are dropped, and every form but main is closed newest first, so the nested modal
                // loops unwind and PerformClick can return.
                if (top != null && top.GetType().Name == "MessageBoxForm" && (steps.Count == 0 || steps.Peek().Item1 != "MessageBoxForm"))
                {
                    failure = failure ?? new Exception("Unexpected message: " + top.Text);
                    steps.Clear();
                    Application.OpenForms.Cast<Form>().Where(f => f != main).Reverse().ToList().ForEach(f => f.Close());
                }
                // Otherwise wait and tick again in 100 ms until the top form is visible and
                // matches the head step; a map must also have drawn its image, and lblMarking's
                // visibility must agree with bQuickZoneMode.
                if (steps.Count == 0 || top == null || !top.Visible || top.GetType().Name != steps.Peek().Item1
                    || top is ZonesAuthor.map.frmMap && (F<PictureBox>(top, "picMap").Image == null || F<Label>(top, "lblMarking").Visible != F<bool>(top, "bQuickZoneMode")))
                    return;
                // Stopped and replaced before the step runs, because a step that opens a modal
                // dialog stays inside this Tick, and only a new timer can serve that dialog.
                timer.Stop();
                pump();
                try { steps.Dequeue().Item2(top); }
                catch (Exception ex) { failure = failure ?? ex; steps.Clear(); top.Close(); }
            };
            timer.Start();
        };
        pump();
        try
        {
            // Searches only the second-level items, matching on text with '&' removed as a prefix,
            // so "1 " + path picks the recent-file entry; PerformClick returns only after the
            // forms it opened have closed.
            main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ToolStripMenuItem>())
                .First(i => i.Text.Replace("&", "").StartsWith(text)).PerformClick();
        }
        finally { timers.ForEach(t => t.Dispose()); }
        if (failure != null)
            ExceptionDispatchInfo.Capture(failure).Throw();
        // Every queued step must have run; a form that never appeared leaves its step here.
        Assert.Empty(steps);
    }

    /// <summary>Cartridge, Objects: the names under each category of the object list.</summary>
    string[] ObjectList()
    {
        string[] names = null;
        // Nodes[0] is the root, its children are categories, and their children are the object
        // names, flattened in tree order.
        On("frmZObjectList", l => { names = F<TreeView>(l, "tvList").Nodes[0].Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Select(n => n.Text).ToArray(); l.Close(); });
        Menu("Objects");
        return names;
    }

    /// <summary>
    /// Fills uLatLonDec1 or uLatLonDmm1 through its properties: Dec takes latitude and longitude;
    /// Dmm takes degrees and minutes for each, so "47","36","122","18" is 47°36' N 122°18' W.
    /// </summary>
    static void Point(Form p, string style, params string[] fields)
    {
        Control entry = F<Control>(p, "uLatLon" + style + "1");
        string[] names = style == "Dec" ? new[] { "Latitude", "Longitude" } : new[] { "Latitude", "LatMinM", "Longitude", "LonMinM" };
        for (int i = 0; i < names.Length; i++)
            entry.GetType().GetProperty(names[i]).SetValue(entry, fields[i]);
        // Always West, so a longitude typed as 122.3 is stored as -122.3, as the simple wizard
        // test asserts.
        entry.GetType().GetProperty("LonDir").SetValue(entry, "West");
    }

    static void MapClick(Form map, int x, int y)
    {
        // A left-button mouse-up at picture coordinates, raised directly on picMap.
        Call(F<PictureBox>(map, "picMap"), "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
    }

    /// <summary>Drags one list row onto another with the pointer, as a user does (xdotool), while the program runs.</summary>
    static void Drag(ListViewItem from, ListViewItem to)
    {
        // Points 8 px right and 4 px down inside each row, converted to screen coordinates for
        // xdotool.
        Point a = from.ListView.PointToScreen(from.Bounds.Location + new Size(8, 4)), b = to.ListView.PointToScreen(to.Bounds.Location + new Size(8, 4));
        // Presses, moves 9 px so the motion begins a drag, moves to the target, then nudges 2 px
        // before release; the sleeps let the program see each move.
        Process xdotool = Process.Start("xdotool", $"mousemove {a.X} {a.Y} mousedown 1 mousemove {a.X + 9} {a.Y} sleep 0.3 mousemove {b.X} {b.Y} sleep 0.3 mousemove {b.X + 2} {b.Y} sleep 0.3 mouseup 1");
        // A drag that does not end holds the test inside its loop: Escape ends it, and the drop is missing.
        var timeout = new Timer { Interval = 10000 };
        timeout.Tick += delegate { Process.Start("xdotool", "key Escape"); };
        timeout.Start();
        // The drag loop and the drop handlers run on this thread, so messages must be pumped while
        // xdotool runs.
        while (!xdotool.HasExited)
            Application.DoEvents();
        // Half a second more of pumping so the drop's work finishes before the next drag or step.
        for (DateTime end = DateTime.Now.AddSeconds(0.5); DateTime.Now < end; )
            Application.DoEvents();
        timeout.Dispose();
    }

    static Zone Square(string name, double lat, double lon)
    {
        var zone = new Zone(name);
        // Corners at ±0.0004 latitude and ±0.0006 longitude around the centre, starting north-west
        // and going clockwise.
        zone.ZonePointCollection.AddRange(new[] { new ZonePoint(lat + .0004, lon - .0006, 0), new ZonePoint(lat + .0004, lon + .0006, 0), new ZonePoint(lat - .0004, lon + .0006, 0), new ZonePoint(lat - .0004, lon - .0006, 0) });
        return zone;
    }

    /// <summary>A walk at 47.6 N 122.3 W: two zones, an item and a character placed beside them.</summary>
    static void OpenWalk()
    {
        var cart = new Cartridge("Walk") { StartingLocation = new ZonePoint(47.6, -122.3, 0) };
        cart.Zones.Add(Square("Park", 47.6, -122.3));
        // 0.003 degrees east of Park, far enough that the two squares do not overlap.
        cart.Zones.Add(Square("Pier", 47.6, -122.297));
        // Lamp lies north-west of Park and Guard south-west; the map test looks for their blue
        // icons at these positions.
        cart.Items.Add(new Item("Lamp") { ObjectLocation = new ZonePoint(47.6015, -122.302, 0) });
        cart.Characters.Add(new Character("Guard") { ObjectLocation = new ZonePoint(47.5985, -122.302, 0) });
        // The singleton is cleared, the new cartridge's objects loaded into its table, and only
        // then is the cartridge made current.
        CartridgeData.Instance.Clear();
        cart.LoadObjectTable(cart);
        CartridgeData.Instance.Cartridge = cart;
    }

    static Point At(Form map, double lat, double lon)
    {
        // Uses the map's current north-west corner and scale, so the result follows pans and scale
        // changes.
        return Utils.CalcXYFromLatLon(lat, lon, F<double>(map, "nwlon"), F<double>(map, "nwlat"), F<decimal>(map, "pixelsPerLon"), F<decimal>(map, "pixelsPerLat"));
    }

    /// <summary>
    /// True when any pixel in the w by h box starting at pt has blue above 150 and red and green
    /// below 150.
    /// </summary>
    static bool Blue(Bitmap bmp, Point pt, int w, int h)
    {
        for (int x = pt.X; x < pt.X + w; x++)
            for (int y = pt.Y; y < pt.Y + h; y++)
            {
                Color c = bmp.GetPixel(x, y);
                if (c.B > 150 && c.R < 150 && c.G < 150)
                    return true;
            }
        return false;
    }

    [Fact]
    public void MapShowsZonesItemsAndCharactersOverTilesAtEachThemeAndScaleAndPans()
    {
        OpenWalk();
        var seen = new List<Tuple<int, object, Color, int, double>>();
        On("frmMap", m =>
        {
            Bitmap map = (Bitmap)F<PictureBox>(m, "picMap").Image;
            Point park = At(m, 47.6, -122.3);
            // The pixel at Park's centre is much bluer than red, showing that the zone is filled.
            Assert.True(map.GetPixel(park.X, park.Y).B > map.GetPixel(park.X, park.Y).R + 50);
            Assert.True(Blue(map, At(m, 47.6015, -122.302), 30, 12) && Blue(map, At(m, 47.5985, -122.302), 30, 12));
            double west = F<double>(m, "nwlon");
            Click(m, "btnRight");
            // One press of the right button moves the west edge 450 to 550 feet east.
            Assert.InRange((F<double>(m, "nwlon") - west) * FeetPerDegree, 450, 550);
            ComboBox theme = F<ComboBox>(m, "cboTheme"), scale = F<ComboBox>(m, "cboTerraScale");
            for (int t = 0; t < 3; t++)
                for (int s = 0; s < 7; s++)
                {
                    theme.SelectedIndex = t;
                    scale.SelectedIndex = s;
                    var bmp = (Bitmap)F<PictureBox>(m, "picMap").Image;
                    // The most frequent colour among 400 pixels sampled in steps of 7 and 13 px,
                    // wrapping at the edges, is taken as the tile colour.
                    Color tile = Enumerable.Range(0, 400).Select(i => bmp.GetPixel(i * 7 % bmp.Width, i * 13 % bmp.Height)).GroupBy(c => c).OrderByDescending(g => g.Count()).First().Key;
                    // Index t*7+s, so seen[7] is the second theme at the first scale.
                    seen.Add(Tuple.Create(t, scale.SelectedItem, tile, F<ArrayList>(m, "zoneShapes").Count, (double)F<decimal>(m, "pixelsPerLon")));
                }
            Click(m, "btnOk");
        });
        Menu("Map");

        Color[] themes = { Color.FromArgb(225, 235, 220), Color.FromArgb(245, 240, 225), Color.FromArgb(220, 220, 220) };
        // Both zones stay drawn at every combination, and each tile colour is within 12 in summed
        // RGB difference of its theme's colour.
        Assert.All(seen, v => Assert.True(v.Item4 == 2 && Math.Abs(v.Item3.R - themes[v.Item1].R) + Math.Abs(v.Item3.G - themes[v.Item1].G) + Math.Abs(v.Item3.B - themes[v.Item1].B) < 12));
        Assert.Equal("Scale2m", seen[7].Item2.ToString());
        // Under the first theme each scale step halves pixelsPerLon: the first scale's value
        // divided by each gives 1, 2, 4 through 64.
        Assert.Equal(new[] { 1.0, 2, 4, 8, 16, 32, 64 }, seen.Take(7).Select(v => Math.Round(seen[0].Item5 / v.Item5, 2)));
    }

    [Fact]
    public void MarksBecomeAZoneNamedByTheUserWithTheZonesRanges()
    {
        OpenWalk();
        // The new zone's ranges are read from these registry values.
        ZIReg.SetZonesInfo("DistanceRange", "30");
        ZIReg.SetZonesInfo("DistanceRangeUom", "feet");
        ZIReg.SetZonesInfo("ProximityRange", "12");
        string[] marks = null;
        On("frmMap", m =>
        {
            // Three clicks in mark mode mark a triangle with corners at (100,100), (200,100) and
            // (150,200).
            Click(m, "btnMarkMode");
            MapClick(m, 100, 100);
            MapClick(m, 200, 100);
            MapClick(m, 150, 200);
            marks = F<ListBox>(m, "lstMarks").Items.Cast<object>().Select(o => o.ToString()).ToArray();
            // Queued in the order btnMakeZone opens them: a question answered Yes, the name
            // dialog, then a box answered OK.
            Answer(DialogResult.Yes);
            On("frmGetNameDialog", n => { F<TextBox>(n, "txtName").Text = "Lawn"; Click(n, "btnOk"); });
            Answer(DialogResult.OK);
            Click(m, "btnMakeZone");
            Assert.Empty(F<ListBox>(m, "lstMarks").Items);
            Assert.Contains(F<ArrayList>(m, "zoneShapes").Cast<object>(), s => F<Zone>(s, "zone").Name == "Lawn");
            Click(m, "btnOk");
        });
        Menu("Map");

        Zone lawn = Cart.Zones.Cast<Zone>().Single(z => z.Name == "Lawn");
        Assert.Equal(marks, lawn.ZonePointCollection.Cast<ZonePoint>().Select(p => new Utils.LatLonPosition { Latitude = p.Latitude, Longitude = p.Longitude }.ToString()));
        // The original point is the first mark, and the proximity range, whose unit was not set,
        // comes out in meters.
        Assert.Equal(new object[] { lawn.ZonePointCollection[0].Latitude, lawn.ZonePointCollection[0].Longitude, 30.0, DistanceUom.Feet, 12.0, DistanceUom.Meters },
            new object[] { lawn.OriginalPoint.Latitude, lawn.OriginalPoint.Longitude, lawn.DistanceRange, lawn.DistanceRangeUom, lawn.OnProximityRange, lawn.OnProximityRangeUom });
        Assert.Contains("Lawn", ObjectList());
    }

    [Fact]
    public void ZonesHideAndShowAndTheDeviceGridSavesItsPictures()
    {
        OpenWalk();
        string[] toHide = null, toShow = null;
        On("frmMap", m =>
        {
            // The list holds every zone; checking index 1 hides Pier.
            On("frmHideShowZone", h => { CheckedListBox l = F<CheckedListBox>(h, "lstZones"); toHide = l.Items.Cast<Zone>().Select(z => z.Name).ToArray(); l.SetItemChecked(1, true); Click(h, "btnOk"); });
            Click(m, "btnHideZone");
            Assert.Equal(new[] { "Park" }, F<ArrayList>(m, "zoneShapes").Cast<object>().Select(s => F<Zone>(s, "zone").Name));
            // Only the hidden zone is offered for showing, so index 0 is Pier.
            On("frmHideShowZone", h => { CheckedListBox l = F<CheckedListBox>(h, "lstZones"); toShow = l.Items.Cast<Zone>().Select(z => z.Name).ToArray(); l.SetItemChecked(0, true); Click(h, "btnOk"); });
            Click(m, "btnShow");
            Assert.Equal(2, F<ArrayList>(m, "zoneShapes").Count);
            // With the pointer over Pier's centre, the context menu's Hide Zone hides the zone
            // under the pointer.
            Cursor.Position = F<PictureBox>(m, "picMap").PointToScreen(At(m, 47.6, -122.297));
            Call(F<ContextMenu>(m, "contextMenu1"), "OnPopup", EventArgs.Empty);
            F<MenuItem>(m, "menuHideZone").PerformClick();
            Assert.Equal(new[] { "Park" }, F<ArrayList>(m, "zoneShapes").Cast<object>().Select(s => F<Zone>(s, "zone").Name));

            F<CheckBox>(m, "chkDeviceGrid").Checked = true;
            // With the device grid on, a click at (10,10) picks the cell whose picture is saved;
            // the file name carries the 10~10.
            MapClick(m, 10, 10);
            // The folder is preset, so the folder dialog only needs its accept button pressed.
            F<FolderBrowserDialog>(m, "folderBrowserDialog1").SelectedPath = dir;
            On("DialogForm", d => ((Button)d.AcceptButton).PerformClick());
            Answer(DialogResult.OK);
            Click(m, "btnSavePicture");
            Click(m, "btnOk");
        });
        Menu("Map");

        Assert.Equal(new[] { "Park", "Pier" }, toHide);
        Assert.Equal(new[] { "Pier" }, toShow);
        string picture = Directory.GetFiles(dir).Single();
        Assert.Matches(@"^tile~10~10T \d+E \d+N~\.jpg$", Path.GetFileName(picture));
        using (var image = Image.FromFile(picture))
            Assert.Equal(new Size(240, 240), image.Size);
    }

    [Fact]
    public void ZoneEditorTakesItsPointsFromTheMapMarks()
    {
        OpenWalk();
        string[] points = null;
        On("frmZObjectList", l =>
        {
            TreeView tv = F<TreeView>(l, "tvList");
            // Adding with the Zones category selected opens the zone editor for a new zone.
            tv.SelectedNode = tv.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == "Zones");
            F<MenuItem>(l, "menuAdd").PerformClick();
            l.Close();
        });
        On("frmZone", z =>
        {
            F<ZonesAuthor.usercontrols.uBaseAttributes>(z, "uBaseAttributes1").ObjName = "Bench";
            // Opens the map; the map step below runs before lstPoints is read.
            Click(z, "btnMapPoints");
            points = F<ListBox>(z, "lstPoints").Items.Cast<string>().ToArray();
            Click(z, "btnOk");
        });
        On("frmMap", m =>
        {
            MapClick(m, 100, 100);
            MapClick(m, 200, 100);
            // Closing the map after two marks brings a box answered OK, then the map again for a
            // third mark, so three points come back.
            Answer(DialogResult.OK);
            On("frmMap", again => { MapClick(again, 150, 200); Click(again, "btnOk"); });
            Click(m, "btnOk");
        });
        Menu("Objects");

        Assert.Equal(3, points.Length);
        Assert.Equal(3, Cart.Zones.Cast<Zone>().Single(z => z.Name == "Bench").ZonePointCollection.Count);
    }

    [Fact]
    public void SimpleWizardMakesACartridgeWithAZoneItemCharacterAndMessage()
    {
        On("frmBuildCartridge_Simple", w =>
        {
            F<TextBox>(w, "txtCartridgeName").Text = "Park Walk";
            F<TextBox>(w, "txtZoneName").Text = "Fountain";
            F<TextBox>(w, "txtItemName").Text = "Coin";
            F<TextBox>(w, "txtCharacterName").Text = "Guide";
            // Sets the cartridge location; the zone location is left unset for the first build.
            On("frmPointDialogEx", p => { Point(p, "Dec", "47.6", "122.3"); Click(p, "btnOk"); });
            Click(w, "btnCartridgeLatLon");
            // The first build, with no zone location, is answered Yes and OK before the wizard is
            // on top again.
            Answer(DialogResult.Yes);
            Answer(DialogResult.OK);
            On("frmBuildCartridge_Simple", zoneless =>
            {
                On("frmPointDialogEx", p => { Point(p, "Dec", "47.601", "122.301"); Click(p, "btnOk"); });
                Click(zoneless, "btnZoneLatLon");
                // With the zone location set, the build asks a question answered No, and the
                // wizard returns for a build answered Yes.
                Answer(DialogResult.No);
                On("frmBuildCartridge_Simple", again => { Answer(DialogResult.Yes); Click(again, "btnBuild"); });
                Click(zoneless, "btnBuild");
            });
            Click(w, "btnBuild");
        });
        Menu("Simple Cartridge");

        Zone zone = (Zone)Cart.Zones[0];
        ActionItem message = ((Condition)zone.Conditions[0]).ActionList.Cast<ActionItem>().First();
        // The wizard's zone has four points, and its first condition shows an entry message; the
        // window title carries the cartridge name.
        Assert.Equal(new object[] { "Park Walk", 47.6, -122.3, 4, "MessageBox", "You've entered the Fountain zone!", "Zones Author - Park Walk" },
            new object[] { Cart.Name, Cart.StartingLocation.Latitude, Cart.StartingLocation.Longitude, zone.ZonePointCollection.Count, message.EventName, message.Parameter, main.Text });
        // The zone holds the character, then the item.
        Assert.Equal(new[] { Cart.Characters[0].Id, Cart.Items[0].Id }, zone.Inventory.Cast<Guid>());
        Assert.Equal(new[] { "Fountain", "Coin", "Go To Fountain", "Guide" }, ObjectList());
    }

    [Fact]
    public void MoreComplexWizardBuildsZonesCharactersItemsAndInventoryAndSavesThem()
    {
        ZIReg.SetGeneralInfo("Coordinates", "dmm");
        string file = Path.Combine(dir, "town.lua"), picture = Path.Combine(Directory.CreateDirectory(Path.Combine(dir, "pictures")).FullName, "coin.png");
        // An 8 by 8 image given to the Coin item as its picture.
        using (var bmp = new Bitmap(8, 8))
            bmp.Save(picture);
        Form wizard = null;
        On("frmBuildCartridge_MoreComplex", w =>
        {
            wizard = w;
            F<TextBox>(w, "txtCartridgeName").Text = "Town Tour";
            On("frmPointDialogEx", p => { Point(p, "Dmm", "47", "36", "122", "18"); Click(p, "btnOk"); });
            Click(w, "btnCartridgeLatLon");
            foreach (string zone in new[] { "Square", "Market" })
            {
                // With a buffer of 200, the first two points of Square lie 137 to 146 feet apart
                // in longitude.
                On("frmZoneDialog", z => { F<TextBox>(z, "txtZoneName").Text = zone; F<TextBox>(z, "txtBuffer").Text = "200"; Point(z, "Dmm", "47", zone == "Square" ? "36" : "37", "122", "18"); Click(z, "btnOk"); });
                Click(w, "btnAddZone");
            }
            On("frmCharacterDialog", c => { F<TextBox>(c, "txtCharName").Text = "Keeper"; F<CheckBox>(c, "cboTakeable").Checked = true; Click(c, "btnOk"); });
            Click(w, "btnAddCharacter");
            On("frmItemDialog", i => { F<TextBox>(i, "txtItemName").Text = "Coin"; F<ZonesAuthor.usercontrols.ZImageSelect>(i, "zImageSelect1").FileName = picture; Click(i, "btnOk"); });
            Click(w, "btnAddItem");
            On("frmItemDialog", i => { F<TextBox>(i, "txtItemName").Text = "Map"; Click(i, "btnOk"); });
            Click(w, "btnAddItem");
            // Drags Keeper into Square, Coin into Market and Map onto Keeper, which the inventory
            // assertions and Container=zoneMarket check.
            foreach (var drop in new[] { Tuple.Create("lvCharacters", 0, "lvZones", 0), Tuple.Create("lvItems", 0, "lvZones", 1), Tuple.Create("lvItems", 1, "lvCharacters", 0) })
                Drag(F<ListView>(w, drop.Item1).Items[drop.Item2], F<ListView>(w, drop.Item3).Items[drop.Item4]);
            // The build asks a question answered Yes, then opens a save dialog for the lua file.
            Answer(DialogResult.Yes);
            FileDialog(file);
            Click(w, "btnBuild");
        });
        Menu("More Complex Cartridge");
        // Mono's drag keeps its source: disposed now, the wizard is not finalized after the fonts when the tests unload.
        wizard.Dispose();

        Zone square = (Zone)Cart.Zones[0];
        Assert.InRange((square.ZonePointCollection[1].Longitude - square.ZonePointCollection[0].Longitude) * FeetPerDegree, 137, 146);
        Assert.Equal(new[] { Cart.Characters[0].Id }, square.Inventory.Cast<Guid>());
        Assert.Equal(new[] { Cart.Items[1].Id }, Cart.Characters[0].Inventory.Cast<Guid>());
        // The item's picture is copied beside the saved lua file.
        Assert.True(File.Exists(Path.Combine(dir, "coin.png")));
        // Reopens the saved file through the first recent-file entry.
        Menu("1 " + file);
        // "Coin image" is the media object made for the Coin item's picture.
        Assert.Equal(new[] { "Square", "Market", "Coin", "Map", "Keeper", "Coin image" }, ObjectList());
        Assert.Contains("Container=zoneMarket", File.ReadAllText(file));
    }

    [Fact]
    public void GeocachingWizardMakesAZoneContainerAndTaskPerCacheAndSavesThem()
    {
        string gpx = Path.Combine(dir, "caches.gpx"), file = Path.Combine(dir, "hunt.lua");
        File.WriteAllText(gpx, Gpx);
        string[] listed = null;
        On("frmGeoCartridge", g =>
        {
            On("frmImportGpx", i =>
            {
                FileDialog(gpx);
                Click(i, "btnBrowse");
                listed = F<CheckedListBox>(i, "lstWpts").CheckedItems.Cast<object>().Select(o => o.ToString()).ToArray();
                Click(i, "btnOk");
            });
            Click(g, "btnImportCache");
            F<TextBox>(g, "txtCartridgeName").Text = "Cache Hunt";
            // A second Create while the build runs is not taken.
            bool again = false;
            // On the first progress change, while the build runs, Create is clicked again; the
            // assertions below still show one zone, container and task per cache.
            F<Label>(g, "lblProgress").TextChanged += (s, e) => { if (!again) { again = true; Click(g, "btnCreateCartridge"); } };
            Click(g, "btnCreateCartridge");
            FileDialog(file);
            Click(g, "btnSave");
        });
        Menu("Geocaching Cartridge");

        Assert.Equal(new[] { "Needle Cache (Traditional Cache)", "Market Multi (Multi-cache)" }, listed);
        // The build writes its pictures and the lua file into the lua file's directory.
        Assert.Equal(new[] { "cartridge_banner.png", "chochki.png", "hunt.lua", "lackeycoin.png", "multi.png", "signal.png", "task.png", "traditional.png" },
            Directory.GetFiles(dir).Select(Path.GetFileName).Where(f => f != "caches.gpx").OrderBy(f => f));
        // After saving, the title carries the cartridge name and the file path.
        Assert.Equal("Zones Author - Cache Hunt - " + file, main.Text);
        Menu("1 " + file);
        string[] objects = ObjectList();
        foreach (string cache in new[] { "Needle Cache", "Market Multi" })
            Assert.Subset(new HashSet<string>(objects), new HashSet<string> { cache, cache + " - Container", "Find Cache: " + cache });
    }

    /// <summary>
    /// {0} receives the logs; the first waypoint carries a full cache element, the second only a
    /// name, a desc and a type.
    /// </summary>
    const string GpxText = @"<gpx xmlns='http://www.topografix.com/GPX/1/0' xmlns:g='http://www.groundspeak.com/cache/1/0'>
  <wpt lat='47.6205' lon='-122.3493'><name>GC1</name><type>Geocache|Traditional Cache</type>
    <g:cache><g:name>Needle Cache</g:name><g:type>Traditional Cache</g:type><g:country>United States</g:country>
      <g:long_description>A box under the tree.</g:long_description>
      <g:logs>{0}</g:logs></g:cache></wpt>
  <wpt lat='47.61' lon='-122.342'><name>Market Multi</name><desc>Start at the clock.</desc><type>Geocache|Multi-cache</type></wpt>
</gpx>";

    static string Gpx
    {
        // Six logs numbered 1 to 6; the reader keeps the first five, so logs[4] is Log 5.
        get { return string.Format(GpxText, string.Concat(Enumerable.Range(1, 6).Select(i => "<g:log><g:date>2007-05-0" + i + "T08:00:00</g:date><g:type>Found it</g:type><g:text>Log " + i + "</g:text></g:log>"))); }
    }

    [Fact]
    public void GpxWaypointsReadTheirCacheDetailsAndFirstFiveLogs()
    {
        string gpx = Path.Combine(dir, "caches.gpx");
        File.WriteAllText(gpx, Gpx);

        List<frmImportGpx.wpt> wpts = frmImportGpx.ReadGpx(gpx);

        Assert.Equal(new object[] { "Needle Cache", "A box under the tree.", "Traditional Cache", "United States", 47.6205, -122.3493, 5, "Log 5", new DateTime(2007, 5, 5, 8, 0, 0) },
            new object[] { wpts[0].name, wpts[0].longdesc, wpts[0].cachetype, wpts[0].country, wpts[0].lat, wpts[0].lon, wpts[0].logs.Count, wpts[0].logs[4].text, wpts[0].logs[4].date });
        // With no cache element, the name comes from name, the long description from desc, and the
        // cache type from the part of type after the bar; the country is null and there are no
        // logs.
        Assert.Equal(new object[] { "Market Multi", "Start at the clock.", "Multi-cache", null, 0 },
            new object[] { wpts[1].name, wpts[1].longdesc, wpts[1].cachetype, wpts[1].country, wpts[1].logs.Count });
    }
}
