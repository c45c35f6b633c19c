/*
 * Drives the builder's event designer through its real dialogs. The constructor writes a sample
 * cartridge to a temporary folder and opens it in frmMain, and most tests open item Key's editor
 * and double-click an event to reach the designer. Every dialog is modal, so a handler is queued
 * with Next before the click that opens it. Next records the first exception, and the watchdog
 * then closes every form but main, which unwinds the nested modal loops so that Run can rethrow.
 * Tests read the designer's tree, the events model or the written Lua, and one builds an event
 * directly to check every template sentence and its Lua round trip.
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
using ZonesAuthor.template20;
using ZonesAuthor.usercontrols;
using ZonesAuthor.ZObjects;
using ZonesFramework;
using static BuilderTests;

/// <summary>The event designer (template20), opened from an item's events list, its condition and action dialogs,
/// the message box and dialog wizards, the message box callbacks map and the Lua parse errors of the main window.</summary>
public class EventDesignerTests : IDisposable
{
    readonly frmMain main;
    /// <summary>
    /// A fresh GUID-named folder for each test instance, deleted with its contents in Dispose.
    /// </summary>
    readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
    readonly string file;
    /// <summary>
    /// The recent-files list as it was before this test opened any cartridge; Dispose puts it back
    /// through RuleTests.RestoreRecentFiles.
    /// </summary>
    readonly MRUFile[] recentFiles;
    readonly Timer watchdog = new Timer { Interval = 200 };
    /// <summary>
    /// Restored in Dispose, so a change of current directory made while the builder runs does not
    /// carry into later tests.
    /// </summary>
    readonly string workingDirectory = Environment.CurrentDirectory;
    /// <summary>
    /// The first exception thrown inside a Next handler. Later ones are dropped, so Run rethrows
    /// the root cause.
    /// </summary>
    Exception failure;

    /// <summary>The sample cartridge with a sound and without events, saved beside its photo and opened in the main window; once a step
    /// fails, every dialog closes so that the test ends.</summary>
    public EventDesignerTests()
    {
        // Once a failure is set, every open form except main is closed, newest first, so each
        // nested modal call returns and the test reaches Run's rethrow instead of hanging. ToList
        // copies the forms because closing them changes Application.OpenForms.
        watchdog.Tick += (s, e) => { if (failure != null) foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != main).Reverse().ToList()) f.Close(); };
        watchdog.Start();
        ZIReg.WriteDefaults();
        wigTemplates.LoadData();
        // Read before OpenCartridge can add this test's file to the recent list.
        recentFiles = ZIReg.GetMRUFiles();
        main = new frmMain();
        main.Show();
        file = Path.Combine(dir, "walk.lua");
        // RoundTripTests.Sample builds the shared sample for this path; its events are then
        // cleared so each test designs from an empty list.
        Cartridge sample = RoundTripTests.Sample(file);
        CartridgeData.Instance.WigCartEvents.WigEvents.Clear();
        new System.Drawing.Bitmap(240, 100).Save(Path.Combine(dir, "square.jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
        // Adds a Bell sound with one wav object, which gives Play a sound a media object to pick.
        var bell = new ZMedia("Bell");
        bell.ZMediaObjects.Add(new ZMediaObject { MediaType = Enums.MediaTypes.wav, Filename = "bell.wav" });
        sample.Media.Add(bell);
        sample.LoadObjectTable(sample);
        // The Lua is written to walk.lua and opened through the main window as a user would, then
        // pumped once.
        new LuaOutput(sample).WriteData();
        main.OpenCartridge(file);
        Application.DoEvents();
    }

    public void Dispose()
    {
        // The watchdog is disposed first so it cannot close forms during teardown. The folder is
        // deleted only after main has closed.
        watchdog.Dispose();
        main.Close();
        Environment.CurrentDirectory = workingDirectory;
        Directory.Delete(dir, true);
        RuleTests.RestoreRecentFiles(recentFiles);
    }

    static Cartridge Cart { get { return CartridgeData.Instance.Cartridge; } }

    /// <summary>Runs act on the next form the builder opens (a modal dialog), once it shows.</summary>
    void Next(Action<Form> act)
    {
        // Forms already open are remembered, so only a form opened after this call can be picked,
        // even while an older dialog is still showing.
        var before = Application.OpenForms.Cast<Form>().ToList();
        var timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            // LastOrDefault takes the newest visible new form, which is the modal dialog just
            // opened.
            Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !before.Contains(f));
            if (dialog == null) return;
            timer.Stop();
            try { act(dialog); }
            catch (Exception ex) { failure = failure ?? ex; dialog.Close(); }
        };
        timer.Start();
    }

    /// <summary>
    /// Runs a call that blocks in modal dialogs, then rethrows the recorded failure with its
    /// original stack trace. Without this, a failed handler would only surface as a later,
    /// unrelated assertion.
    /// </summary>
    void Run(Action blocking)
    {
        blocking();
        if (failure != null)
            ExceptionDispatchInfo.Capture(failure).Throw();
    }

    static void DoubleClick(Control control)
    {
        // OnDoubleClick is protected, so reflection raises the DoubleClick event as a user's
        // double-click would.
        typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
    }

    /// <summary>The item Key's editor with its events list double-clicked on the event: design drives what opens.</summary>
    string Designer(string eventName, Action<Form> design)
    {
        // Cart.Items[0] is the sample's item Key; the editor is shown with main as its owner.
        var editor = new frmItem(Cart.Items[0]);
        editor.Show(main);
        ListView events = F<ListView>(F<uBaseAttributes>(editor, "uBaseAttributes1"), "lvEvents");
        Select(events, eventName);
        // Queued before the double-click because the designer is modal, and DoubleClick only
        // returns after it closes.
        Next(design);
        Run(() => DoubleClick(events));
        // The event row's third column is read after the designer closes; the first test expects
        // it to be 1.
        string groups = events.Items.Cast<ListViewItem>().First(i => i.Text == eventName).SubItems[2].Text;
        editor.Close();
        return groups;
    }

    static string[] Lines(Form view)
    {
        // Flattens the script tree two levels deep, each group's text followed by its lines, so a
        // group heading or the description comes first.
        return F<TreeView>(view, "tvScript").Nodes.Cast<TreeNode>().SelectMany(g => new[] { g.Text }.Concat(g.Nodes.Cast<TreeNode>().Select(n => n.Text))).ToArray();
    }

    static void SelectLine(Form view, int line)
    {
        TreeView tv = F<TreeView>(view, "tvScript");
        // Selects a child of the first group; the index counts that group's nodes, not the
        // flattened Lines output, which also holds the heading.
        tv.SelectedNode = tv.Nodes[0].Nodes[line];
    }

    /// <summary>Add Condition or Add Action of the designer: the sentence chosen in the list, its links filled, Ok.</summary>
    void Add(Form view, string kind, string statement, Action<Form> fill)
    {
        // The sentence dialog is handled once it opens: its list picks the sentence, fill sets its
        // links, and button1 confirms.
        Next(d => { Select(F<ListView>(d, kind == "Condition" ? "lvConditions" : "lvActions"), statement); fill(d); Click(d, "button1"); });
        Click(view, "btnAdd" + kind);
    }

    /// <summary>A link that opens the object picker: the object of that type and name (or Player), then Ok.</summary>
    void Pick(Form d, string box, string link, string type, string name)
    {
        // The objects combo takes the type name; a null name selects no row, which is how Player
        // is picked.
        Next(p => { F<ComboBox>(p, "cboObjects").SelectedItem = type; if (name != null) Select(F<ListView>(p, "lvObjects"), name); Click(p, "btnOk"); });
        Link(d, box, link);
    }

    /// <summary>A link that opens a drop-down panel of the dialog: the value chosen, then the panel's Ok.</summary>
    static void Choose(Form d, string box, string link, string combo, string value, string ok)
    {
        // These panels belong to the same dialog rather than opening new forms, so no Next is
        // needed.
        Link(d, box, link);
        F<ComboBox>(d, combo).SelectedItem = value;
        Click(d, ok);
    }

    /// <summary>Picks the variable Score in a property panel (conditions and actions alike).</summary>
    void Variable(Form d, string box, string link)
    {
        Link(d, box, link);
        F<RadioButton>(d, "rbVariable").Checked = true;
        // The variable picker is modal, so its handler is queued before btnGetVariable;
        // btnObjectPropOk then closes the property panel.
        Next(p => { Select(F<ListView>(p, "lvObjects"), "Score"); Click(p, "btnOk"); });
        Click(d, "btnGetVariable");
        Click(d, "btnObjectPropOk");
    }

    [Fact]
    public void AnItemEventTakesEveryConditionJoinedByAndOrAnElseAndActionsWhichAreEditedDeletedSavedAndReopened()
    {
        string[] lines = null, reopened = null;
        string groups = Designer("OnClick", view =>
        {
            Add(view, "Condition", "Player is in proximity of a zone", d => { Choose(d, "rtCondition", "1,is,is not", "cboBlankNot", "is", "btnBlankNotOk");
                Pick(d, "rtCondition", "2,zone", "Zone", "Home"); });
            Add(view, "Condition", "Compare a variable or property with a value", d => { Variable(d, "rtCondition", "1,property,variable");
                Choose(d, "rtCondition", "2,operand", "cboOperands", "Greater Than", "btnOperandOk");
                Link(d, "rtCondition", "3,property,variable,value"); F<RadioButton>(d, "rbValue").Checked = true;
                F<NumericUpDown>(d, "numericUpDownValue").Value = 2; Click(d, "btnObjectPropOk"); });
            // radioButton2 joins this condition with "or", as does the button condition below; the
            // other conditions come out joined with "and" in the expected lines.
            Add(view, "Condition", "An object contains another", d => { F<RadioButton>(d, "radioButton2").Checked = true;
                Pick(d, "rtCondition", "1,zone,zitem,zcharacter,player", "Player", null);
                Choose(d, "rtCondition", "2,contains,does not contain", "cboBlankNot", "contains", "btnBlankNotOk");
                Pick(d, "rtCondition", "3,zitem,zcharacter,player", "Item", "Key"); });
            Add(view, "Condition", "Player is in the distance range of a zone", d => { Choose(d, "rtCondition", "1,is,is not", "cboBlankNot", "is not", "btnBlankNotOk");
                Pick(d, "rtCondition", "2,zone", "Zone", "Home"); });
            Add(view, "Condition", "The target of a command is an object", d => Pick(d, "rtCondition", "1,zitem,zcharacter,player", "Character", "Guide"));
            Add(view, "Condition", "A message box button was clicked", d => { F<RadioButton>(d, "radioButton2").Checked = true;
                Choose(d, "rtCondition", "1,button1,button2,cancel", "cboBlankNot", "Button2", "btnBlankNotOk"); });
            Add(view, "Action", "Show a status text", d => { Link(d, "rtAction", "1,textvalue"); F<TextBox>(d, "txtData").Text = "Welcome"; Click(d, "btnTextValueOk"); });
            // Else splits the group, so the action added after it lands under Else.
            Click(view, "btnAddElse");
            Add(view, "Action", "Stop playing sounds", d => { });
            // Child 0 is the proximity condition; editing it from "is" to "is not" is why the
            // expected first line reads "not".
            SelectLine(view, 0);
            Next(d => { Choose(d, "rtCondition", "1,is,is not", "cboBlankNot", "is not", "btnBlankNotOk"); Click(d, "button1"); });
            Click(view, "btnEdit");
            // Child 6 is the Show a status text action that follows the six conditions, so Welcome
            // is missing from the result.
            SelectLine(view, 6);
            Click(view, "btnDelete");
            F<TextBox>(view, "txtDescription").Text = "At the gate";
            lines = Lines(view);
            Click(view, "btnOk");
        });
        // Saves through the first menu's &Save item and reopens the file, so reopened is read back
        // from the written Lua.
        main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().First().DropDownItems.OfType<ToolStripMenuItem>().First(i => i.Text == "&Save").PerformClick();
        main.OpenCartridge(file);
        Designer("OnClick", view => { reopened = Lines(view); view.Close(); });

        Assert.Equal(new[] { "At the gate", "If Player is not in proximity of zoneHome", "and Score is Greater Than 2", "or Player contains zitemKey",
            "and Player is not in the distance range of zoneHome", "and The target is zcharacterGuide", "or Button2 was clicked", "Else",
            "    Stop all sounds", "End" }, lines);
        Assert.Equal("1", groups);
        // ErrorObjects, held statically on wigCartEvents, must stay empty after the reopen.
        Assert.Empty(wigCartEvents.ErrorObjects);
        Assert.Equal(lines, reopened);
    }

    [Fact]
    public void ActionsOfEachKindAreFilledThroughTheirPanelsAndADialogTakesPagesInOrder()
    {
        Item key = Cart.Items[0];
        string[] lines = null;
        List<string> refused = new List<string>();
        Designer("OnUnlock", view =>
        {
            // Set a property or variable is added twice: once with the variable Score and a value
            // of 5, once with Key's Visible property chosen through uPropertyPicker.
            Add(view, "Action", "Set a property or variable", d => { Variable(d, "rtAction", "1,variable,zobject.property");
                Link(d, "rtAction", "2,property,variable,value"); F<RadioButton>(d, "rbValue").Checked = true;
                F<NumericUpDown>(d, "numericUpDownValue").Value = 5; Click(d, "btnObjectPropOk"); });
            Add(view, "Action", "Set a property or variable", d => { Link(d, "rtAction", "1,variable,zobject.property");
                // The object cast selects BindProperty's object overload. The value panel is then
                // confirmed without a change, and the expected line shows true.
                var picker = F<uPropertyPicker>(d, "uPropertyPicker1"); picker.BindObjectType("Item"); picker.BindObject(key); picker.BindProperty((object)"Visible");
                Click(d, "btnObjectPropOk");
                Link(d, "rtAction", "2,property,variable,value"); F<RadioButton>(d, "rbValue").Checked = true; Click(d, "btnObjectPropOk"); });
            Add(view, "Action", "Move an object", d => { Pick(d, "rtAction", "1,zitem,zcharacter", "Item", "Key"); Pick(d, "rtAction", "2,zone,zitem,zcharacter,player,nil", "Player", null); });
            Add(view, "Action", "Show or hide an object", d => { Pick(d, "rtAction", "1,zone,zitem,zcharacter,ztask", "Character", "Guide");
                Choose(d, "rtAction", "2,true,false", "cboOptions", "false", "btnOptionOk"); });
            Add(view, "Action", "Enable or disable a command", d => { Link(d, "rtAction", "1,command"); F<uObjectIdPicker>(d, "uCommandObjectPicker").BindObjectData(key);
                F<ComboBox>(d, "cboCommands").SelectedItem = "Unlock"; Click(d, "btnCommandOk"); Choose(d, "rtAction", "2,true,false", "cboOptions", "true", "btnOptionOk"); });
            Add(view, "Action", "Show a screen", d => Choose(d, "rtAction", "1,screenname", "cboOptions", "Main Screen", "btnOptionOk"));
            Add(view, "Action", "Start a timer", d => Pick(d, "rtAction", "1,ztimer", "Timer", "Clock"));
            Add(view, "Action", "Mark a task complete", d => { Pick(d, "rtAction", "1,ztask", "Task", "Find the key"); Choose(d, "rtAction", "2,true,false", "cboOptions", "true", "btnOptionOk"); });
            // Here the amount is set before the variable; the result still reads "Increment Score
            // by 3".
            Add(view, "Action", "Add to a variable", d => { Link(d, "rtAction", "2,value"); F<NumericUpDown>(d, "numericUpDown1").Value = 3; Click(d, "btnNumericOk");
                Pick(d, "rtAction", "1,variable", "Variable", "Score"); });
            Add(view, "Action", "Play a sound", d => Pick(d, "rtAction", "1,zmedia", "Media", "Bell"));
            Add(view, "Action", "Ask the player for input", d => Pick(d, "rtAction", "1,zinput", "Input", "Question"));
            Add(view, "Action", "Show a dialog", d =>
            {
                // The dialog wizard opens from the link, so its handler is queued before Link.
                Next(w =>
                {
                    // Ok on an empty wizard raises a box whose title is recorded before it is
                    // closed, and the wizard stays open, so refused holds "Errors Exist" and then
                    // "True".
                    Next(box => { refused.Add(box.Text); box.Close(); });
                    Click(w, "btnOk");
                    foreach (string page in new[] { "Page one", "Page two" })
                    {
                        // Each page opens its own modal editor; the second page picks media index
                        // 1, which the final check shows as zmediaPhoto.
                        Next(m => { F<RichTextBox>(m, "txtMessage").Text = page; F<ComboBox>(m, "cboMedia").SelectedIndex = page == "Page two" ? 1 : 0; Click(m, "btnOk"); });
                        Click(w, "btnAddDialog");
                    }
                    refused.Add(w.Visible.ToString());
                    Click(w, "btnOk");
                });
                Link(d, "rtAction", "1,dialog");
            });
            lines = Lines(view);
            Click(view, "btnOk");
        });

        Assert.Equal(new[] { "Condition Group 1", "Set Score to 5", "Set zitemKey.Visible to true", "Move zitemKey to Player", "Make zcharacterGuide visible: false",
            "Enable zitemKey.Unlock: true", "Show the Main Screen", "Start ztimerClock", "Make ztaskFindthekey complete: true", "Increment Score by 3",
            "Play zmediaBell", "Ask zinputQuestion", "Show the dialog Page one" }, lines);
        Assert.Equal(new[] { "Errors Exist", "True" }, refused);
        // ScriptLines[11] is the twelfth action, the dialog. Each of its parms holds a page's
        // text, with that page's media in OptionalData.
        wigAction dialog = (wigAction)CartridgeData.Instance.WigCartEvents.GetEventForZObjectEventName(key, "OnUnlock").WigConditions[0].ScriptLines[11];
        Assert.Equal(new[] { "Page one/", "Page two/zmedia=zmediaPhoto" }, dialog.Parms.Select(p => p.Value + "/" + p.OptionalData));
    }

    [Fact]
    public void AMessageBoxTakesButtonsAndACallbackEventThatTheCallbacksMapShowsAndOpens()
    {
        string[] callbackLines = null, map = null, editing = null;
        Designer("OnClick", view =>
        {
            Add(view, "Action", "Show a message box", d =>
            {
                // The wizard takes the text, two buttons and a media, then btnCallback opens a
                // nested designer for the callback event, whose handler is queued first.
                Next(w =>
                {
                    F<TextBox>(w, "txtText").Text = "Open the gate?";
                    F<TextBox>(w, "txtButton1").Text = "Yes";
                    F<TextBox>(w, "txtButton2").Text = "No";
                    F<ComboBox>(w, "cboMedia").SelectedIndex = 1;
                    Next(cb =>
                    {
                        Add(cb, "Condition", "A message box button was clicked", c => Choose(c, "rtCondition", "1,button1,button2,cancel", "cboBlankNot", "Button1", "btnBlankNotOk"));
                        Add(cb, "Action", "Show a status text", a => { Link(a, "rtAction", "1,textvalue"); F<TextBox>(a, "txtData").Text = "Gate opened"; Click(a, "btnTextValueOk"); });
                        callbackLines = Lines(cb);
                        Click(cb, "btnOk");
                    });
                    Click(w, "btnCallback");
                    Click(w, "btnOk");
                });
                Link(d, "rtAction", "1,messagebox");
            });
            // Editing the message box line reopens the action dialog and, through its link, the
            // wizard, whose fields are read back before both are closed.
            SelectLine(view, 0);
            Next(a => { Next(w => { editing = new[] { "txtText", "txtButton1", "txtButton2", "cboMedia" }.Select(c => F<Control>(w, c).Text).ToArray(); w.Close(); });
                Link(a, "rtAction", "1,messagebox"); a.Close(); });
            Click(view, "btnEdit");
            Click(view, "btnOk");
        });
        // Exactly one callback event must exist after the designer closes.
        wigEvent callback = CartridgeData.Instance.WigCartEvents.GetEventsByType(wigCartEvents.EventTypes.CallbackEvent).Single();
        // The callbacks map selects the message box, reads its callback node and edits it, so the
        // callback designer's lines are collected a second time.
        Next(m =>
        {
            F<ListView>(m, "lvMessageBoxes").Items[0].Selected = true;
            TreeView tv = F<TreeView>(m, "tvCallbacks");
            map = new[] { tv.Nodes[0].Text, tv.Nodes[0].Nodes[0].Text };
            tv.SelectedNode = tv.Nodes[0].Nodes[0];
            Next(e => { callbackLines = callbackLines.Concat(Lines(e)).ToArray(); e.Close(); });
            Click(m, "btnEdit");
            m.Close();
        });
        Run(() => main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(i => i.DropDownItems.OfType<ToolStripMenuItem>())
            .First(i => i.Text == "&Message Box Callbacks...").PerformClick());
        // The Lua is written again after the map edit; the box call and the callback function must
        // both use the same Callbackkey.
        new LuaOutput(Cart).WriteData();
        string lua = File.ReadAllText(file);

        Assert.Equal(new[] { "Open the gate?", "Yes", "No", "Photo" }, editing);
        Assert.Equal(new[] { "Show the message Open the gate?", "OnMessageCallback:" + callback.Callbackkey }, map);
        string[] designed = { "Condition Group 1", "If Button1 was clicked", "    Show the status text Gate opened", "End" };
        Assert.Equal(designed.Concat(designed), callbackLines);
        Assert.Contains("Wherigo.MessageBox{Text=[[Open the gate?]],Media=zmediaPhoto,Buttons={\"Yes\",\"No\",},Callback=cartTownWalk.MsgBoxCBFuncs.MsgBoxCB" + callback.Callbackkey + "}", lua);
        Assert.Contains("cartTownWalk.MsgBoxCBFuncs.MsgBoxCB" + callback.Callbackkey + " = function(action)", lua);
    }

    [Fact]
    public void AnEventWhoseLuaDoesNotParseIsListedWhenTheCartridgeOpensAndOpensInTheScriptView()
    {
        string broken = Path.Combine(dir, "broken.lua");
        // An OnUnlock function for Key is inserted before the end marker of the generated
        // functions; the test expects the builder to list its if line as a parse error.
        File.WriteAllText(broken, File.ReadAllText(file).Replace("------End Builder Generated functions",
            "function zitemKey:OnUnlock()\r\nif (input == 1) then\r\nWherigo.ShowStatusText([[hi]])\r\nend\r\nend\r\n------End Builder Generated functions"));
        string[] rows = null;
        string script = null;
        // The errors list opens during OpenCartridge, so its handler is queued first.
        // Double-clicking the row opens the script view, whose text is replaced and confirmed with
        // Ok.
        Next(errors =>
        {
            ListView lv = F<ListView>(errors, "lvErrors");
            rows = lv.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
            lv.Items[0].Selected = true;
            Next(view => { script = F<TextBox>(view, "txtScript").Text; F<TextBox>(view, "txtScript").Text = "Wherigo.ShowStatusText([[hi]])"; Click(view, "btnOk"); });
            DoubleClick(lv);
            errors.Close();
        });
        Run(() => main.OpenCartridge(broken));
        Form opened = null;
        // An event kept as Lua text opens in frmLuaScriptView instead of the designer.
        Designer("OnUnlock", view => { opened = view; view.Close(); });

        Assert.Equal(new[] { "Parse Error: zitemKey:OnUnlock:if (input == 1) then" }, rows);
        Assert.Equal("if (input == 1) then\r\nWherigo.ShowStatusText([[hi]])\r\nend\r\n", script);
        Assert.IsType<frmLuaScriptView>(opened);
        Assert.Equal("Wherigo.ShowStatusText([[hi]])", CartridgeData.Instance.WigCartEvents.GetEventForZObjectEventName(Cart.Items[0], "OnUnlock").LuaScript);
    }

    /// <summary>One event with every condition and action template of the XML, with values as their dialogs give them.</summary>
    [Fact]
    public void EveryTemplateSentenceIsFilledWithItsParmsAndItsLuaIsReadBackTheSame()
    {
        // Condition rows are name, join, then parms; the first has a null join because it opens
        // the group.
        var conditions = new[] { new[] { "InProximity", null, "is", "zoneHome" }, new[] { "InDistance", "and", "is not", "zoneHome" },
            new[] { "Contains", "or", "Player", "contains", "zitemKey" }, new[] { "Compare", "and", "Score", "Less Than", "4" },
            new[] { "Target", "and", "zcharacterGuide" }, new[] { "ButtonClicked", "or", "Button1" } };
        // Action rows are name then parms: 28 actions, which with 6 conditions gives 34 script
        // lines before "end".
        var actions = new[] { new[] { "SetProperty", "Score", "5" }, new[] { "MoveTo", "zitemKey", "Player" }, new[] { "Visible", "zcharacterGuide", "false" },
            new[] { "Commands", "zitemKey.Unlock", "true" }, new[] { "CartridgeComplete", "cartTownWalk", "true" }, new[] { "ZoneActive", "zoneHome", "false" },
            new[] { "TaskActive", "ztaskFindthekey", "true" }, new[] { "TaskComplete", "ztaskFindthekey", "true" }, new[] { "TaskCorrect", "ztaskFindthekey", "correct" },
            new[] { "ShowScreen", "Main Screen" }, new[] { "ShowDetailScreen", "zitemKey" }, new[] { "Sync", "cartTownWalk" }, new[] { "TimerTick", "ztimerClock" },
            new[] { "TimerStart", "ztimerClock" }, new[] { "TimerStop", "ztimerClock" }, new[] { "Increment", "Score", "2" }, new[] { "Decrement", "Score", "1" },
            new[] { "Play", "zmediaPhoto" }, new[] { "ChangeMedia", "zitemKey", "zmediaPhoto" }, new[] { "ChangeIcon", "zitemKey", "zmediaPhoto" },
            new[] { "GetInput", "zinputQuestion" }, new[] { "ShowStatusText", "Welcome" }, new[] { "MessageBox", "Hello", null, null },
            new[] { "Dialog", "Page one", "Page two" }, new[] { "StopSound" }, new[] { "SaveClose" }, new[] { "Alert" }, new[] { "DriveTo" } };
        var group = new wigConditions { Description = "Every template", Comment = "" };
        foreach (string[] c in conditions)
        {
            var condition = new wigCondition { Name = c[0], Join = c[1] };
            condition.Parms.AddRange(c.Skip(2).Select(v => new wigParm { Value = v }));
            group.ScriptLines.Add(condition);
        }
        foreach (string[] a in actions)
        {
            var action = new wigAction { Name = a[0] };
            action.Parms.AddRange(a.Skip(1).Select(v => new wigParm { Value = v }));
            group.ScriptLines.Add(action);
        }
        group.ScriptLines.Add("end");
        // Index 28 is the 23rd action, MessageBox, and index 29 is Dialog; their OptionalData
        // carries media, callback key and button settings in the form the dialogs store.
        wigAction box = (wigAction)group.ScriptLines[28], pages = (wigAction)group.ScriptLines[29];
        box.Parms[0].OptionalData = "zmedia=zmediaPhoto,callbackeventkey=3";
        box.Parms[1].OptionalData = "button=button1,text=Yes";
        box.Parms[2].OptionalData = "button=button2,text=No";
        pages.Parms[1].OptionalData = "zmedia=zmediaPhoto";
        var ev = new wigEvent { Name = "OnClick", ObjectName = "zitemKey" };
        ev.WigConditions.Add(group);
        CartridgeData.Instance.WigCartEvents.WigEvents.Add(ev);
        // Conditions and actions are rendered through their templates, and the closing string is
        // kept as it is.
        string[] sentences = group.ScriptLines.Cast<object>().Select(l => l is wigCondition ? ((wigCondition)l).GetTemplateWithData() : l is wigAction ? ((wigAction)l).GetTemplateWithData() : (string)l).ToArray();
        // Renders the single event's lines as join, name and parms, with OptionalData on actions.
        // It is evaluated before writing and again after ReadLuaCartridge, so the second call sees
        // the Lua read back.
        Func<string> describe = () => string.Join("\n", CartridgeData.Instance.WigCartEvents.WigEvents.Single().WigConditions.Single().ScriptLines.Cast<object>().Select(l =>
            l is wigCondition ? ((wigCondition)l).Join + " " + ((wigCondition)l).Name + "(" + string.Join(",", ((wigCondition)l).Parms.Select(p => p.Value)) + ")"
            : l is wigAction ? ((wigAction)l).Name + "(" + string.Join(",", ((wigAction)l).Parms.Select(p => p.Value + "/" + p.OptionalData)) + ")" : l.ToString()));
        // Both sides are lower-cased, so only differences beyond letter case fail the round trip.
        string written = describe().ToLower();
        new LuaOutput(Cart).WriteData();
        LuaFunctions.ReadLuaCartridge(file);

        // The sorted template names must equal the sorted names used here, so every template
        // appears exactly once and none is missed.
        Assert.Equal(wigTemplates.WigTConditions.Select(t => t.Name).Concat(wigTemplates.WigTActions.Select(t => t.Name)).OrderBy(n => n),
            conditions.Concat(actions).Select(l => l[0]).OrderBy(n => n));
        Assert.Equal(new[] { "Player is in proximity of zoneHome", "and Player is not in the distance range of zoneHome", "or Player contains zitemKey",
            "and Score is Less Than 4", "and The target is zcharacterGuide", "or Button1 was clicked", "Set Score to 5", "Move zitemKey to Player",
            "Make zcharacterGuide visible: false", "Enable zitemKey.Unlock: true", "Make cartTownWalk complete: true", "Make zoneHome active: false",
            "Make ztaskFindthekey active: true", "Make ztaskFindthekey complete: true", "Set ztaskFindthekey to correct", "Show the Main Screen",
            "Show the details of zitemKey", "Synchronize cartTownWalk", "Make ztimerClock elapse", "Start ztimerClock", "Stop ztimerClock",
            "Increment Score by 2", "Decrement Score by 1", "Play zmediaPhoto", "Change the media of zitemKey to zmediaPhoto",
            "Change the icon of zitemKey to zmediaPhoto", "Ask zinputQuestion", "Show the status text Welcome", "Show the message Hello",
            "Show the dialog Page one", "Stop all sounds", "Save and close the cartridge", "Sound an alert", "Drive to the place", "end" }, sentences);
        Assert.Empty(wigCartEvents.ErrorObjects);
        Assert.Equal(written, describe().ToLower());
    }
}
