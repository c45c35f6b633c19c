/*
 * Drives the editor's main window through its menus, answering each modal dialog from a Windows
 * Forms timer that fires inside that dialog's own message loop. A test first queues handlers with
 * When, or with Answer for message boxes. It then calls Menu or InList, which block until every
 * dialog they open has closed. Run rethrows the first exception a handler caught, so an assertion
 * inside a dialog fails the test. The current cartridge is a shared singleton. The constructor
 * saves the registry's Coordinates setting and recent-file list, and Dispose restores them and
 * deletes the test's temporary directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Xunit;
using ZonesAuthor;
using ZonesAuthor.admin;
using ZonesAuthor.CEObjects;
using ZonesAuthor.commandbuilder;
using ZonesAuthor.conditionbuilder;
using ZonesAuthor.template20;
using ZonesAuthor.usercontrols;
using ZonesAuthor.usercontrols.RichTextBoxLinks;
using ZonesAuthor.ZObjects;
using ZonesFramework;
using static ZonesFramework.Enums;
using Timer = System.Windows.Forms.Timer;

/// <summary>The cartridge properties, object list, object editors and cross reference, driven from the main window's menus.</summary>
public class EditorTests : IDisposable
{
    readonly frmMain main;
    /// <summary>
    /// A fresh directory for each test instance; Dispose deletes it with everything inside.
    /// </summary>
    readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
    readonly string coordinates;
    readonly MRUFile[] recentFiles;
    /// <summary>
    /// Every timer When creates, so Dispose can stop those whose dialog never appeared; such timers
    /// keep ticking, because only a match stops them.
    /// </summary>
    readonly List<Timer> timers = new List<Timer>();
    /// <summary>
    /// Holds only the first exception from any handler; later ones are dropped by the
    /// null-coalescing assignment in When.
    /// </summary>
    Exception failure;

    /// <summary>What Program.Main does before it runs the main window.</summary>
    public EditorTests()
    {
        ZIReg.WriteDefaults();
        wigTemplates.LoadData();
        // Read before any test changes the setting, so Dispose can put the user's own value back.
        coordinates = ZIReg.GetRegValue("General", "Coordinates").data;
        recentFiles = ZIReg.GetMRUFiles();
        main = new frmMain();
        main.Show();
        // Lets the newly shown window handle its pending messages before a test clicks anything.
        Application.DoEvents();
    }

    public void Dispose()
    {
        // Timers go first, so no queued handler ticks while the main window is closing.
        timers.ForEach(t => t.Dispose());
        main.Close();
        ZIReg.SetGeneralInfo("Coordinates", coordinates);
        RuleTests.RestoreRecentFiles(recentFiles);
        Directory.Delete(dir, true);
    }

    /// <summary>
    /// Looks the field up by exact name on the form's runtime type, public or not; a wrong name
    /// gives a NullReferenceException and a wrong type an InvalidCastException. A private field
    /// declared on a base class is not found this way.
    /// </summary>
    static T F<T>(object o, string field) { return (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o); }
    static void Click(object form, string button) { F<Button>(form, button).PerformClick(); }
    /// <summary>
    /// Sets Text directly, which raises TextChanged but no key events.
    /// </summary>
    static void Type(object form, string field, string text) { F<Control>(form, field).Text = text; }
    static uBaseAttributes Base(object form) { return F<uBaseAttributes>(form, "uBaseAttributes1"); }
    /// <summary>
    /// Read again on every use, so after a file is reopened it is the new instance.
    /// </summary>
    static Cartridge Cart { get { return CartridgeData.Instance.Cartridge; } }

    /// <summary>Runs act on the dialog T as soon as it is the newest open form (from inside its modal loop).</summary>
    void When<T>(Action<T> act, string typeName = null) where T : Form
    {
        // Polls every 100 ms; a Windows Forms timer ticks in whatever message loop is running,
        // including a modal dialog's, so the handler runs while ShowDialog still blocks the
        // caller.
        var timer = new Timer { Interval = 100 };
        timers.Add(timer);
        timer.Tick += (s, e) =>
        {
            // Only the newest open form is checked, so a handler for an outer dialog waits while a
            // nested one is on top; handlers waiting for different types can therefore be queued
            // in any order.
            T form = Application.OpenForms.Cast<Form>().LastOrDefault() as T;
            // With T as Form every form matches, so message boxes are told apart by the runtime
            // type name.
            if (form == null || !form.Visible || typeName != null && form.GetType().Name != typeName)
                return;
            // Stopped before act runs, so each handler runs once even if act opens further modal
            // dialogs that keep the loop pumping.
            timer.Stop();
            try { act(form); }
            catch (Exception ex) { failure = failure ?? ex; form.Close(); }
        };
        timer.Start();
    }

    /// <summary>Answers the next message box with result; its caption lands in the list.</summary>
    List<string> Answer(DialogResult result)
    {
        // Empty when returned; it fills only when the box appears, so read it after the blocking
        // call. Setting DialogResult on a modal form closes it.
        var texts = new List<string>();
        When<Form>(box => { texts.Add(box.Text); box.DialogResult = result; }, "MessageBoxForm");
        return texts;
    }

    void Run(Action blocking)
    {
        // Returns only after every dialog opened from this call has closed.
        blocking();
        if (failure != null)
            ExceptionDispatchInfo.Capture(failure).Throw();
    }

    void Menu(string text)
    {
        // Searches the second-level items of each top menu in order and clicks the first whose
        // text, without its "&" accelerator marks, starts with text; no match throws
        // InvalidOperationException.
        Run(() => main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ToolStripMenuItem>())
            .First(i => i.Text.Replace("&", "").StartsWith(text)).PerformClick());
    }

    /// <summary>Cartridge, Objects: picks the node (a category or an object) and runs the list's "add", "delete" or "open" on it.</summary>
    void InList(string node, string action)
    {
        // The handler stays blocked inside the add, delete or open action while that action's
        // editor is modal, so an editor handler must already be queued before InList is called.
        When<frmZObjectList>(list =>
        {
            TreeView tv = F<TreeView>(list, "tvList");
            // Flattens each category under the first root together with its direct children,
            // categories first, so a category such as "Zones" is found before any object with the
            // same name.
            tv.SelectedNode = tv.Nodes[0].Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())).First(n => n.Text == node);
            if (action == "open")
                list.GetType().GetMethod("tvList_DoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { null, EventArgs.Empty });
            else
                F<MenuItem>(list, action == "add" ? "menuAdd" : "menuDelete").PerformClick();
            // Closing the list lets Menu's blocking call return.
            list.Close();
        });
        Menu("Objects");
    }

    void OpenCartridge(Cartridge cart)
    {
        // Installs an in-memory cartridge as the current one without reading a file, so tests can
        // seed objects directly.
        CartridgeData.Instance.Clear();
        cart.LoadObjectTable(cart);
        CartridgeData.Instance.Cartridge = cart;
    }

    /// <summary>Fills the point dialog's entry of that style (degrees, minutes, seconds of latitude, then of longitude, west) and clicks Ok.</summary>
    static void FillPoint(frmPointDialogEx p, string style, params string[] fields)
    {
        // The entry control's field name comes from the style, so "Dmm" gives uLatLonDmm1.
        Control entry = F<Control>(p, "uLatLon" + style + "1");
        // Field values map to these properties by position; with "Dmm", "47", "36.5", "122" and
        // "18.25" set Latitude, LatMinM, Longitude and LonMinM. fields needs at least as many
        // entries as names.
        string[] names = style == "Dec" ? new[] { "Latitude", "Longitude" } : style == "Dmm" ? new[] { "Latitude", "LatMinM", "Longitude", "LonMinM" }
            : new[] { "Latitude", "LatMin", "LatSec", "Longitude", "LonMin", "LonSec" };
        for (int i = 0; i < names.Length; i++)
            entry.GetType().GetProperty(names[i]).SetValue(entry, fields[i]);
        // Longitude is always set to West, so callers enter it as a positive number and it comes
        // back negative; latitude keeps the control's own direction.
        entry.GetType().GetProperty("LonDir").SetValue(entry, "West");
        Click(p, "btnOk");
    }

    void AddPoint(Form owner, string button, string style, params string[] fields)
    {
        // Queued before the click, because the click blocks in the point dialog until it closes.
        When<frmPointDialogEx>(p => FillPoint(p, style, fields));
        Click(owner, button);
    }

    /// <summary>
    /// Fills every property of a new cartridge, including a nested point dialog and introduction
    /// builder, and checks what the cartridge and the window title hold afterwards.
    /// </summary>
    [Fact]
    public void NewCartridgeTakesItsPropertiesStartingPointAndIntroduction()
    {
        // Makes the properties dialog use the degrees and decimal minutes entry and label.
        ZIReg.SetGeneralInfo("Coordinates", "dmm");
        When<frmCartridge>(c =>
        {
            Base(c).ObjName = "Town Walk";
            Base(c).Description = "A walk";
            Type(c, "txtAuthor", "Ann");
            Type(c, "txtVersion", "2");
            F<uEnumList>(c, "uEnumListActivities").SetValue("Puzzle");
            F<ComboBox>(c, "cboStates").SelectedIndex = F<ComboBox>(c, "cboStates").FindStringExact("Alaska");
            F<ComboBox>(c, "cboCountries").SelectedIndex = F<ComboBox>(c, "cboCountries").FindStringExact("Canada");
            AddPoint(c, "btnSetStartingLocation", "Dmm", "47", "36.5", "122", "18.25");
            Assert.Equal("Starting Location: 47°36.5'N 122°18.25'W", F<Label>(c, "lblStartingLocation").Text);
            When<frmCEObjectBuilder>(b => { Type(b, "txtName", "Welcome"); Type(b, "txtDescription", "The start"); Type(b, "txtContent", "Hello"); Click(b, "btnOk"); });
            Click(c, "btnIntro");
            Click(c, "btnOk");
        });
        Menu("New");

        // Worked numbers: 47° 36.5' is 47 + 36.5/60 = 47.608333…, and 122° 18.25' West is -(122 +
        // 18.25/60) = -122.304166….
        Assert.Equal(new object[] { "Town Walk", "A walk", "Ann", "2", Activities.Puzzle, 3, 37, 47 + 36.5 / 60, -(122 + 18.25 / 60), "Hello", "Zones Author - Town Walk" },
            new object[] { Cart.Name, Cart.Description, Cart.Author, Cart.Version, Cart.Activity, Cart.StateId, Cart.CountryId,
                Cart.StartingLocation.Latitude, Cart.StartingLocation.Longitude, Cart.IntroData.objContent, main.Text });
    }

    /// <summary>
    /// Inserts a zone-name property link into the introduction text, clicks on it, and checks the
    /// text before saving, the clicked link and the stored introduction.
    /// </summary>
    [Fact]
    public void IntroductionLinksAPropertyThatAnswersAClick()
    {
        var park = new Zone("Park");
        var cart = new Cartridge("Walk");
        cart.Zones.Add(park);
        OpenCartridge(cart);
        string content = null, clicked = null;
        When<frmCartridge>(c =>
        {
            When<frmCEObjectBuilder>(b =>
            {
                Type(b, "txtName", "Welcome");
                RichTextBoxEx box = F<RichTextBoxEx>(b, "txtContent");
                box.Text = "You are at ";
                // The builder's private caret position is moved to the end of the text, so the
                // property is inserted after "You are at ".
                b.GetType().GetField("charPos", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(b, box.TextLength);
                // The picker is bound to the object type first and then to the zone object.
                When<frmPropertyPicker>(p => { F<uPropertyPicker>(p, "uPropertyPicker1").BindObjectType("Zone"); F<uPropertyPicker>(p, "uPropertyPicker1").BindObject(park); Click(p, "btnOk"); });
                F<ToolStripMenuItem>(b, "insertPropertyToolStripMenuItem").PerformClick();
                content = box.Text;
                // Subscribed after the insertion, so only the simulated click below reports a
                // link.
                box.LinkClicked += (s, e) => clicked = e.LinkText;
                System.Drawing.Point at = box.GetPositionFromCharIndex(box.Text.IndexOf("Park"));
                // Calls the protected OnMouseUp directly with a left click 2 pixels inside the
                // first character of "Park", so the click lands on the link.
                box.GetType().GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new MouseEventArgs(MouseButtons.Left, 1, at.X + 2, at.Y + 2, 0) });
                F<ContextMenuStrip>(b, "contextMenuStrip2").Close();
                Click(b, "btnOk");
            });
            Click(c, "btnIntro");
            Click(c, "btnOk");
        });
        Menu("Properties");

        // The same string must appear as the box text, as the clicked link text, and in the saved
        // introduction.
        string link = "%[Zone.Park] Name#Zone." + park.Id + ".Name%";
        Assert.Equal(new[] { "You are at " + link, link, "You are at " + link }, new[] { content, clicked, Cart.IntroData.objContent });
    }

    /// <summary>
    /// Opens the properties dialog once for each coordinate style and collects the
    /// starting-location label each time.
    /// </summary>
    [Fact]
    public void CartridgePropertiesShowTheStartingPointInTheChosenStyle()
    {
        OpenCartridge(new Cartridge("Walk") { StartingLocation = new ZonePoint(-33.8568, 151.2153, 0) });
        var labels = new List<string>();
        foreach (string style in new[] { "dec", "dmm", "solrifen" })
        {
            ZIReg.SetGeneralInfo("Coordinates", style);
            // Close shuts the dialog without Ok, so the cartridge is not changed between rounds.
            When<frmCartridge>(c => { labels.Add(F<Label>(c, "lblStartingLocation").Text); c.Close(); });
            Menu("Properties");
        }

        // Worked numbers: 0.8568° × 60 = 51.408' and 0.408' × 60 = 24.48"; 0.2153° × 60 = 12.918'
        // and 0.918' × 60 = 55.08". The negative latitude is shown as S.
        Assert.Equal(new[] { "Starting Location: -33.8568 151.2153", "Starting Location: 33°51.408'S 151°12.918'E",
            "Starting Location: 33°51'24.48\"S 151°12'55.08\"E" }, labels);
    }

    /// <summary>
    /// Adds a three-point zone with ranges and a shape preview, then reopens it from the list and
    /// deletes it, which must also drop it from the object lookup.
    /// </summary>
    [Fact]
    public void ZoneTakesPointsRangesAndShapeThenOpensAndDeletesFromTheList()
    {
        ZIReg.SetGeneralInfo("Coordinates", "dec");
        OpenCartridge(new Cartridge("Walk"));
        string shape = null;
        When<frmZone>(z =>
        {
            Base(z).ObjName = "Fountain";
            AddPoint(z, "btnAddPoint", "Dec", "47.601", "122.301");
            AddPoint(z, "btnAddPoint", "Dec", "47.601", "122.299");
            AddPoint(z, "btnAddPoint", "Dec", "47.599", "122.3");
            Type(z, "txtDistance", "100");
            F<uEnumList>(z, "uEnumDistanceUom").SetValue("Feet");
            Type(z, "txtProximity", "20");
            When<frmViewShape>(v => { shape = F<Label>(v, "lblMsg").Text; v.Close(); });
            Click(z, "btnViewShape");
            Click(z, "btnOk");
        });
        InList("Zones", "add");

        Zone zone = (Zone)Cart.Zones[0];
        Assert.Equal("Shape of Zone Fountain", shape);
        // The expected origin 47.6 is the midpoint of the extreme latitudes 47.599 and 47.601, not
        // their mean of 47.600333.
        Assert.Equal(new object[] { "Fountain", 100.0, DistanceUom.Feet, 20.0, true, 47.6, -122.3 },
            new object[] { zone.Name, zone.DistanceRange, zone.DistanceRangeUom, zone.OnProximityRange, zone.Active, zone.OriginalPoint.Latitude, zone.OriginalPoint.Longitude });
        Assert.Equal(new[] { "47.601,-122.301", "47.601,-122.299", "47.599,-122.3" }, zone.ZonePointCollection.Select(p => p.Latitude + "," + p.Longitude));

        string[] points = null;
        When<frmZone>(z => { points = F<ListBox>(z, "lstPoints").Items.Cast<string>().ToArray(); z.Close(); });
        InList("Fountain", "open");
        // The editor's list shows each point as latitude and longitude separated by a space, while
        // the stored values above are checked separately.
        Assert.Equal(new[] { "47.601 -122.301", "47.601 -122.299", "47.599 -122.3" }, points);

        // Confirms the delete question that the list's delete action raises.
        Answer(DialogResult.OK);
        InList("Fountain", "delete");
        Assert.Empty(Cart.Zones);
        Assert.Null(Cart.LookupZObject(zone.Id));
    }

    /// <summary>
    /// Places a new character in a zone by picking its center and adds a custom command that works
    /// with a chosen item.
    /// </summary>
    [Fact]
    public void CharacterTakesACommandAndAPlaceInAZone()
    {
        var zone = new Zone("Park");
        zone.ZonePointCollection.AddRange(new[] { new ZonePoint(47.601, -122.301, 0), new ZonePoint(47.601, -122.299, 0), new ZonePoint(47.599, -122.3, 0) });
        var cart = new Cartridge("Walk");
        cart.Zones.Add(zone);
        cart.Items.Add(new Item("Key"));
        OpenCartridge(cart);
        ZIReg.SetGeneralInfo("Coordinates", "solrifen");
        string[] events = null;
        string location = null;
        When<frmCharacter>(c =>
        {
            // These three handlers each wait for their own dialog on top, so they can be queued
            // together before the one click that opens them in turn.
            When<frmPickZoneDialog>(p => { F<ListBox>(p, "lstZones").SelectedIndex = 0; Click(p, "btnOk"); });
            When<frmZoneObjectRef>(r => Click(r, "btnOk"));
            Answer(DialogResult.Yes);
            Click(c, "btnZoneCenter");
            // Checks the first target in the list, which the assertion below expects to be the
            // cartridge's only item.
            When<frmCommandBuilder>(b => { Type(b, "txtText", "Talk to"); F<CheckBox>(b, "chkCommandWith").Checked = true; F<RadioButton>(b, "rbList").Checked = true; F<CheckedListBox>(b, "clbTargets").SetItemChecked(0, true); Click(b, "btnOk"); });
            Click(c, "btnNewCommand");
            Base(c).ObjName = "Guide";
            F<uEnumList>(c, "uEnumGender").SetValue("Female");
            events = F<ListView>(Base(c), "lvEvents").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
            location = F<Label>(c, "lblZObjectLocation").Text;
            Click(c, "btnOk");
        });
        InList("Characters", "add");

        Character guide = (Character)Cart.Characters[0];
        ZCommand talk = guide.ZCommands.Cast<ZCommand>().Last();
        Assert.Equal(new object[] { "Guide", Gender.Female, "Talk to", true, true, false, Cart.Items[0].Id, "Give Take Use Talk to" },
            new object[] { guide.Name, guide.Gender, talk.Text, talk.Custom, talk.CmdWith, talk.WorksWithAll, talk.WorksWithList.Single(),
                string.Join(" ", guide.ZCommands.Cast<ZCommand>().Select(z => z.Text)) });
        // The event list gains OnTalkto from the command text "Talk to", with the space removed.
        Assert.Equal(new[] { "OnClick", "OnGive", "OnTake", "OnUse", "OnTalkto" }, events);
        // The zone's latitudes 47.599 to 47.601 run from 35.94 to 36.06 minutes, so either 35 or
        // 36 may appear.
        Assert.Matches("^47°3[56]'[0-9.]+\"N 122°18'[0-9.]+\"W$", location);
        Assert.Contains(guide.Id, zone.Inventory.Cast<Guid>());
        Assert.InRange(guide.ObjectLocation.Latitude, 47.599, 47.601);
        Assert.InRange(guide.ObjectLocation.Longitude, -122.301, -122.299);
        // The picked place is kept as shown, to five decimals, after Yes put the guide in the zone.
        Assert.Equal(Math.Round(guide.ObjectLocation.Latitude, 5), guide.ObjectLocation.Latitude);
    }

    /// <summary>
    /// Adds one of each simple object type through the list, in an order the input needs: its
    /// variable picker binds to the variable created just before it.
    /// </summary>
    [Fact]
    public void ItemTaskTimerVariableAndInputAreAddedThroughTheList()
    {
        OpenCartridge(new Cartridge("Walk"));
        When<frmItem>(f => { Base(f).ObjName = "Key"; F<CheckBox>(f, "chkLocked").Checked = true; Click(f, "btnOk"); });
        InList("Items", "add");
        When<frmTask>(f => { Base(f).ObjName = "Find it"; F<uEnumList>(f, "uEnumCorrect").SetValue("NotCorrect"); Click(f, "btnOk"); });
        InList("Tasks", "add");
        When<frmTimer>(f => { Base(f).ObjName = "Clock"; F<RadioButton>(f, "rbDuration").Checked = true; Type(f, "txtSeconds", "30"); Click(f, "btnOk"); });
        InList("Timers", "add");
        When<frmVariable>(f => { Base(f).ObjName = "Score"; F<uEnumList>(f, "uEnumList1").SetValue("Number"); F<NumericUpDown>(f, "numData").Value = 5; Click(f, "btnOk"); });
        InList("Variables", "add");
        When<frmGetInputBuilder>(f =>
        {
            Base(f).ObjName = "Question";
            Type(f, "txtText", "Your name?");
            F<uEnumList>(f, "uEnumList1").SetValue("MultipleChoice");
            foreach (string choice in new[] { "Ann", "Bob" }) { Type(f, "txtChoiceValue", choice); Click(f, "btnAddChoice"); }
            F<uObjectIdPicker>(f, "uObjectIdPicker1").BindObjectData(Cart.Variables[0]);
            Click(f, "btnOk");
        });
        InList("Inputs", "add");

        var question = (ZInput)Cart.ZInputs[0];
        // The timer's 30 seconds are expected as a Duration of 30000, and the numeric box's 5 as
        // the decimal 5m.
        Assert.Equal(new object[] { true, CorrectStates.NotCorrect, TimerTypes.Countdown, 30000, VariableTypes.Number, 5m, "Your name?", InputTypes.MultipleChoice, "Ann Bob", Cart.Variables[0].Id },
            new object[] { ((Item)Cart.Items[0]).Locked, ((Task)Cart.Tasks[0]).CorrectState, ((ZTimer)Cart.Timers[0]).TimerType, ((ZTimer)Cart.Timers[0]).Duration,
                ((ZVariable)Cart.Variables[0]).Type, ((ZVariable)Cart.Variables[0]).Data, question.Text, question.InputType, string.Join(" ", question.Choices.Cast<string>()), question.InputVariableId });
        Assert.Equal(new[] { "Key", "Find it", "Clock", "Score", "Question" }, new System.Collections.ArrayList[] { Cart.Items, Cart.Tasks, Cart.Timers, Cart.Variables, Cart.ZInputs }.Select(l => ((ZObject)l[0]).Name));
    }

    /// <summary>
    /// Adds a media object from a real image file and uses it as a task's icon.
    /// </summary>
    [Fact]
    public void MediaTakesItsFilesAndShowsAsAnObjectsIcon()
    {
        string photo = Path.Combine(dir, "square.png");
        // A 4×4 PNG is written into the test directory, so the media editor gets a file that
        // exists.
        new System.Drawing.Bitmap(4, 4).Save(photo, System.Drawing.Imaging.ImageFormat.Png);
        OpenCartridge(new Cartridge("Walk"));
        When<frmMedia>(m =>
        {
            Base(m).ObjName = "Square";
            F<ZImageSelect>(m, "zImageSelect1").FileName = photo;
            Click(m, "btnAddFile");
            Click(m, "btnOk");
        });
        InList("Media", "add");
        When<frmTask>(t => { Base(t).ObjName = "Look"; Base(t).IconId = Cart.Media[0].Id; Click(t, "btnOk"); });
        InList("Tasks", "add");

        ZMediaObject file = Cart.Media[0].ZMediaObjects[0] as ZMediaObject;
        Assert.Equal(new object[] { "Square", photo, MediaTypes.png, Cart.Media[0].Id }, new object[] { Cart.Media[0].Name, file.Filename, file.MediaType, ((Task)Cart.Tasks[0]).IconId });
    }

    /// <summary>
    /// Tries names that clash with an item and with a zone, then deletes the item and reuses its
    /// name.
    /// </summary>
    [Fact]
    public void ANameTakenByAnObjectOfTheSameTypeIsRefusedUntilThatObjectIsDeleted()
    {
        var cart = new Cartridge("Walk");
        cart.Items.Add(new Item("Key"));
        cart.Zones.Add(new Zone("Lamp"));
        OpenCartridge(cart);
        List<string> refused = null;
        When<frmItem>(f =>
        {
            Base(f).ObjName = "Key";
            // The duplicate "Key" raises a message box answered OK; the item dialog stays open and
            // the next handler renames it.
            refused = Answer(DialogResult.OK);
            Click(f, "btnOk");
            // "Lamp" is accepted while a zone already has that name, because only objects of the
            // same type clash.
            When<frmItem>(g => { Base(g).ObjName = "Lamp"; Click(g, "btnOk"); });
        });
        InList("Items", "add");
        Answer(DialogResult.OK);
        InList("Key", "delete");
        When<frmItem>(f => { Base(f).ObjName = "Key"; Click(f, "btnOk"); });
        InList("Items", "add");
        List<string> renamed = null;
        // Renaming the reopened "Key" to "Lamp" is refused, and Close then abandons the edit, so
        // the new "Key" keeps its name.
        When<frmItem>(f => { Base(f).ObjName = "Lamp"; renamed = Answer(DialogResult.OK); Click(f, "btnOk"); f.Close(); });
        InList("Key", "open");

        Assert.Equal(new[] { "Duplicate Name" }, refused);
        Assert.Equal(new[] { "Duplicate Name" }, renamed);
        Assert.Equal(new[] { "Lamp", "Key" }, Cart.Items.Cast<ZObject>().Select(i => i.Name));
    }

    /// <summary>
    /// Seeds a click event whose script names the item, then checks that adding another item leaves
    /// the script alone and that renaming the item rewrites it.
    /// </summary>
    [Fact]
    public void ARenameRewritesTheScriptOnceAndAnAddedObjectLeavesItAlone()
    {
        var cart = new Cartridge("Walk");
        cart.Items.Add(new Item("Key"));
        foreach (string name in new[] { "Give", "Take", "Use" })
            ((Item)cart.Items[0]).ZCommands.Add(new ZCommand(name));
        OpenCartridge(cart);
        var move = new wigAction { Name = "MoveTo" };
        move.Parms.Add(new wigParm { Value = "zitemKey" });
        var show = new wigAction { Name = "Visible" };
        // "zitemKeyRing" begins with the item's script name, to show that only whole names are
        // rewritten.
        show.Parms.Add(new wigParm { Value = "zitemKeyRing" });
        var group = new wigConditions();
        group.ScriptLines.Add(move);
        group.ScriptLines.Add(show);
        var enter = new wigEvent { Name = "OnClick", ObjectName = "zitemKey" };
        enter.WigConditions.Add(group);
        CartridgeData.Instance.WigCartEvents.WigEvents.Add(enter);

        When<frmItem>(f => { Base(f).ObjName = "Lamp"; Click(f, "btnOk"); });
        InList("Items", "add");
        // Adding "Lamp" must not have touched the existing script reference.
        Assert.Equal("zitemKey", move.Parms[0].Value);
        When<frmItem>(f => { Base(f).ObjName = "Key2"; Click(f, "btnOk"); });
        InList("Key", "open");

        // The rename rewrites the parameter and the event's object name, but not the longer name
        // that merely starts with the same text.
        Assert.Equal(new[] { "zitemKey2", "zitemKey2", "zitemKeyRing" }, new[] { move.Parms[0].Value, enter.ObjectName, show.Parms[0].Value });
    }

    /// <summary>
    /// Edits a zone and an item, saves to the test directory, and reopens the file.
    /// </summary>
    [Fact]
    public void EditsAreSavedAndReopened()
    {
        var cart = new Cartridge("Walk") { FileName = Path.Combine(dir, "walk.lua"), StartingLocation = new ZonePoint(47.6, -122.3, 0) };
        var zone = new Zone("Park");
        zone.ZonePointCollection.AddRange(new[] { new ZonePoint(47.601, -122.301, 0), new ZonePoint(47.601, -122.299, 0), new ZonePoint(47.599, -122.3, 0) });
        cart.Zones.Add(zone);
        cart.Items.Add(new Item("Key"));
        OpenCartridge(cart);
        When<frmZone>(z => { Base(z).ObjName = "Garden"; Type(z, "txtProximity", "25"); F<uEnumList>(z, "uEnumProximityUom").SetValue("Feet"); Click(z, "btnOk"); });
        InList("Park", "open");
        When<frmItem>(f => { Base(f).Description = "Opens the gate"; F<CheckBox>(f, "chkOpen").Checked = true; Click(f, "btnOk"); });
        InList("Key", "open");
        Menu("Save");
        // Reopening replaces the current cartridge, so the assertions below read values that went
        // through the file.
        main.OpenCartridge(cart.FileName);

        Zone garden = (Zone)Cart.Zones[0];
        Item key = (Item)Cart.Items[0];
        Assert.NotSame(cart, Cart);
        Assert.Equal(new object[] { "Garden", 25.0, DistanceUom.Feet, 3, "Opens the gate", true },
            new object[] { garden.Name, garden.OnProximityRange, garden.OnProximityRangeUom, garden.ZonePointCollection.Count, key.Description, key.Opened });
    }

    /// <summary>
    /// Finds each place that uses a media object, opens one referencing object, and deletes the
    /// reference from two others.
    /// </summary>
    [Fact]
    public void CrossReferenceShowsWhereAnObjectIsUsedAndEditsOrDeletesThere()
    {
        var cart = new Cartridge("Walk");
        var photo = new ZMedia("Photo");
        photo.ZMediaObjects.Add(new ZMediaObject { Filename = "p.png", MediaType = MediaTypes.png });
        var key = new Item("Key") { MediaId = photo.Id };
        var clock = new ZTimer("Clock") { IconId = photo.Id };
        var zone = new Zone("Park");
        zone.Inventory.Add(key.Id);
        // The script names the media object twice: once in an assignment and once in a comparison.
        var enter = new Condition("OnEnter") { LuaScript = "if zonePark.Active then\nzitemGift.Media = zmediaPhoto\nelseif zmediaPhoto ~= nil then\nzitemGift.Visible = true\nend\n" };
        zone.Conditions.Add(enter);
        cart.Media.Add(photo); cart.Items.Add(key); cart.Timers.Add(clock); cart.Zones.Add(zone);
        OpenCartridge(cart);
        string[] rows = null;
        bool timerOpened = false;
        When<frmXRef>(x =>
        {
            F<uObjectIdPicker>(x, "uObjectIdPicker1").BindObjectType("ZMedia");
            F<uObjectIdPicker>(x, "uObjectIdPicker1").BindObjectData(photo);
            Click(x, "btnGo");
            ListView lv = F<ListView>(x, "listView1");
            // Rows are sorted, so the check does not depend on the order in which the list fills
            // them.
            rows = lv.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text).OrderBy(r => r).ToArray();
            lv.Items.Cast<ListViewItem>().First(i => i.Text.Contains("Clock")).Selected = true;
            When<frmTimer>(t => { timerOpened = true; t.Close(); });
            Click(x, "btnEdit");
            // Selection is cleared first, so only the key row is selected for the delete.
            lv.SelectedItems.Clear();
            lv.Items.Cast<ListViewItem>().First(i => i.Text.Contains("Key")).Selected = true;
            Answer(DialogResult.Yes);
            Click(x, "btnDelete");
            lv.Items.Cast<ListViewItem>().First(i => i.Text.Contains("Park")).Selected = true;
            Answer(DialogResult.Yes);
            Click(x, "btnDelete");
            x.Close();
        });
        Menu("Cross Reference");

        Assert.Equal(new[] { "[Item] Key media", "[Zone] Park event.OnEnter", "[ZTimer] Clock media" }, rows);
        Assert.True(timerOpened);
        Assert.Equal(Guid.Empty, key.MediaId);
        Assert.Equal(photo.Id, clock.IconId);
        // The zone's script loses the assignment line that names the media, and its comparison
        // becomes (true), while the other lines stay.
        Assert.Equal("if zonePark.Active then\nelseif (true) then\nzitemGift.Visible = true\nend\n", enter.LuaScript);
    }

    /// <summary>
    /// Reads one point in each coordinate style; the last row is 90° 30', beyond the latitude
    /// limit, and its zero expectations only mark it as the refused case.
    /// </summary>
    [Theory]
    [InlineData("dec", new[] { "47.5", "122.25" }, 47.5, -122.25)]
    [InlineData("dmm", new[] { "47", "30.6", "122", "15" }, 47.51, -122.25)]
    [InlineData("solrifen", new[] { "47", "30", "36", "122", "15", "0" }, 47.51, -122.25)]
    [InlineData("dmm", new[] { "90", "30", "122", "15" }, 0, 0)]
    public void APointIsReadInEachCoordinateStyleWithinTheEarthsLimits(string style, string[] fields, double latitude, double longitude)
    {
        ZIReg.SetGeneralInfo("Coordinates", style);
        var dialog = new frmPointDialogEx();
        // Only the out-of-range row expects a message box; its caption is expected to be empty.
        List<string> refused = latitude == 0 ? Answer(DialogResult.OK) : null;
        // After a refused Ok the dialog stays open, so a second handler closes it and ends the
        // modal loop.
        When<frmPointDialogEx>(p => { FillPoint(p, style == "dec" ? "Dec" : style == "dmm" ? "Dmm" : "Solrifen", fields); if (refused != null) When<frmPointDialogEx>(q => q.Close()); });
        // The dialog is created directly and shown modally over the main window, so the test can
        // read its zonePoint afterwards.
        Run(() => dialog.ShowDialog(main));

        if (refused != null)
            Assert.Equal(new[] { "" }, refused);
        else
            Assert.Equal(new[] { latitude, longitude }, new[] { Math.Round(dialog.zonePoint.Latitude, 9), Math.Round(dialog.zonePoint.Longitude, 9) });
    }
}
