/*
 * Drives the emulator window end to end. Each test builds a handset around the Demo cartridge with
 * two extra commands, opens the builder's main window, clicks its Emulator menu and hands the
 * resulting frmEmulator to the test body. Helpers press the handset's keys by sending mouse-ups at
 * points on the screen picture, feed GPS positions through the map control, and read labels, list
 * rows and the message log. Modal windows are answered by When, which polls the open forms on a
 * Forms timer. When must be armed before the click that opens the window, because that click does
 * not return until the window closes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZonesAuthor;
using ZonesAuthor.emulator;

/// <summary>
/// The emulator's jobs, opened from the builder's main window as the builder joins it, on the Player tests' Demo
/// cartridge (in the folder of the builder's open cartridge); then the rules they rest on.
/// </summary>
public class EmulatorTests
{
    /// <summary>
    /// Spliced in place of Demo's final return. It adds Home and Show coin commands to zitemMap,
    /// whose handlers ask for the main screen and the coin's detail screen, then ends with the same
    /// return so the chunk still yields the cartridge.
    /// </summary>
    const string Lua = @"zitemMap.Commands.Home, zitemMap.Commands.ShowCoin = Cmd(""Home""), Cmd(""Show coin"")
function zitemMap:OnHome() Wherigo.ShowScreen(Wherigo.MAINSCREEN) end
function zitemMap:OnShowCoin() Wherigo.ShowScreen(Wherigo.DETAILSCREEN, zitemCoin) end
return cartDemo";
    // Points on the handset picture's keys (frmEmulator's UpButton, DnButton, EnButton).
    const int Up = 425, Down = 480, Enter = 450;

    /// <summary>
    /// Runs one emulator session through Handset.Run. The first lambda writes the cartridge with
    /// the optional media bytes and type, the second builds the builder and returns its emulator
    /// form, and body then drives it. mediaType is passed through unchanged; the song test uses 19.
    /// </summary>
    static void Emulate(Action<Handset> body, byte[] media = null, int mediaType = 2)
    {
        Handset.Run(h => h.Cart("Demo", Handset.Demo.Replace("return cartDemo", Lua), media: media, mediaType: mediaType), h =>
        {
            // Settings and event templates are reset before the main window is created, so each
            // session starts from the defaults.
            ZIReg.WriteDefaults();
            ZonesAuthor.template20.wigTemplates.LoadData();
            frmMain main = new frmMain();
            // Pointing the open cartridge's file name into the handset folder lets the emulator
            // find Demo there, as the class summary describes.
            CartridgeData.Instance.Cartridge.FileName = Path.Combine(h.Folder, "Demo.lua");
            main.Show();
            // The emulator opens through the same menu item a user clicks, and the form is then
            // read back from main's emulatorForm field.
            main.MainMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == "&Emulator").PerformClick();
            return h.Get<frmEmulator>(main, "emulatorForm");
        }, body);
    }

    /// <summary>
    /// Sends a left-button mouse-up at (160, y) to the screen picture's handler, then pumps
    /// messages so the screen change has happened before the caller reads any control.
    /// </summary>
    static void Key(Handset h, int y)
    {
        h.Call("pbScreen_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 160, y, 0));
        h.Pump();
    }

    /// <summary>Opens Demo from the handset's list and plays it.</summary>
    static void Play(Handset h)
    {
        Key(h, Enter);
        h.Press("Play");
    }

    static void MoveTo(Handset h, double lat, double lon)
    {
        // Calls the map control's position callback directly, as if the map page had reported a
        // fix; the pump lets the emulator handle the move before the test continues.
        h.Get<Jalletra.GoogleMaps>("googleMaps1").js_PositionReceived(lat, lon);
        h.Pump();
    }

    /// <summary>
    /// 51.5005, -0.0995 lies in the Park zone: GameMenuCountsTheCategoriesAndMovingEntersZones
    /// expects "My Location: Park" there.
    /// </summary>
    static void InPark(Action<Handset> body) { Emulate(h => { Play(h); MoveTo(h, 51.5005, -0.0995); body(h); }); }

    /// <summary>From the game menu (at Locations after Play) Down steps to You See.</summary>
    static void YouSee(Handset h) { Key(h, Down); Key(h, Enter); }

    /// <summary>
    /// Trailing NUL characters are trimmed from the status bar text so it compares equal to plain
    /// strings.
    /// </summary>
    static string Status(Handset h, string screen) { return h.Text(h.Get<Control>(screen), "lblStatusBar").TrimEnd('\0'); }

    static string Shows(Handset h, string screen, string label)
    {
        Control c = h.Get<Control>(screen);
        // Fails with the screen's name as the message if that screen is hidden, so a label is only
        // read from the screen actually shown.
        Assert.True(c.Visible, screen);
        return h.Text(c, label);
    }

    static string[] Rows(Handset h, string list) { return h.Get<ListView>(list).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray(); }

    /// <summary>
    /// Matches by substring because each log row carries a prefix before its text, such as the
    /// three-digit counter in the MessageBox row.
    /// </summary>
    static bool Logged(Handset h, string text) { return Rows(h, "lvMessages").Any(r => r.Contains(text)); }

    /// <summary>From the game menu (at Locations after Play) Up steps to Inventory; opens the Map's commands.</summary>
    static void MapCommands(Handset h)
    {
        // Up then Enter opens the Inventory list, the second Enter opens its first row, the Map,
        // and Actions lists that item's commands.
        Key(h, Up);
        Key(h, Enter);
        Key(h, Enter);
        h.Press("Actions");
    }

    /// <summary>On the Messages tab, selects the row of that text in a list and clicks an item of its menu.</summary>
    static void Menu(Handset h, string list, string row, string item)
    {
        Messages(h);
        ListView lv = h.Get<ListView>(list);
        lv.Items.Cast<ListViewItem>().First(i => i.Text.Contains(row)).Selected = true;
        // The list's MouseUp handler gets the list as sender and no event args. The context menu's
        // Opening handler then runs, so the menu's items are set for the selected row before one
        // is clicked.
        h.Call(list + "_MouseUp", lv, null);
        h.Call("contextMenuStrip2_Opening", null, new System.ComponentModel.CancelEventArgs());
        h.Get<ToolStripMenuItem>(item).PerformClick();
        h.Pump();
    }

    /// <summary>Runs act on the next dialog of that type (and class name) once it shows.</summary>
    static void When<T>(Action<T> act, string name = null) where T : Form
    {
        // A Windows Forms timer ticks on the UI message loop, so it keeps firing while a modal
        // window runs its own loop. This is why When has to be called before the action that opens
        // the window.
        Timer t = new Timer { Interval = 100 };
        t.Tick += delegate
        {
            // Only a visible form of type T counts. name narrows the match by exact runtime class
            // name, so When<Form> can pick out a window by class name alone, as the load test does
            // with DialogForm.
            T f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible && (name == null || x.GetType().Name == name));
            if (f == null) return;
            // The timer stops before act runs, so act happens once even if it pumps messages or
            // opens another window.
            t.Stop();
            act(f);
        };
        t.Start();
    }

    /// <summary>
    /// Index 1 is the Messages tab; the pump lets the switch take effect before its lists are read.
    /// </summary>
    static void Messages(Handset h) { h.Get<TabControl>("tabControl1").SelectedIndex = 1; h.Pump(); }

    [Fact]
    public void LoadsACartridgeFromTheHandsetListAndShowsItsDetails()
    {
        Emulate(h =>
        {
            Key(h, Enter);
            Assert.Equal("Demo", Shows(h, "uCartridgeDetails1", "lblLine1"));
            Assert.Contains("A test cartridge", h.Text(h.Get<Control>("uCartridgeDetails1"), "lblSummary"));
            Assert.Equal("Demo", h.Get<ToolStripStatusLabel>("toolStripStatusLabel2").Text);
            h.Press("Play");
            // Armed before btnLoadCart is clicked, this handler types the Demo.gwc path into the
            // window's active control and clicks its accept button.
            When<Form>(d => { d.ActiveControl.Text = Path.Combine(h.Folder, "Demo.gwc"); ((Button)d.AcceptButton).PerformClick(); }, "DialogForm");
            h.Get<Button>("btnLoadCart").PerformClick();
            // After a cartridge file is loaded, the details screen is expected to show and the
            // game screen to stay hidden.
            Assert.Equal(new[] { true, false }, new[] { h.Get<Control>("uCartridgeDetails1").Visible, h.Get<Control>("uWigGame1").Visible });
        });
    }

    [Fact]
    public void SyncSavesAndARestoredGameResumesWithoutStart()
    {
        InPark(h =>
        {
            // You See and Enter open the coin; the two Take presses and the OK answer put it in
            // the inventory before the sync, so the restored game can show Inventory(2).
            YouSee(h);
            Key(h, Enter);
            h.Press("Take");
            h.Press("Take");
            // Each h.Answer comes before the action that raises a message box, and h.Boxes keeps
            // the box texts in order: 0 is the sync notice, 1 the closing prompt and 2 the sync
            // information.
            h.Answer("OK");
            h.Get<ToolStripMenuItem>("menuSyncCartridge").PerformClick();
            Assert.True(File.Exists(Path.Combine(h.Folder, "Demo.gws")));
            Assert.Equal("Cartridge Sync File Created\r\nDemo", h.Boxes[0]);
            h.Press("Back");

            // The first Yes closes the game from Menu; the second, given before Play, accepts the
            // sync file, so the game resumes with the coin and the log ends in "restored".
            h.Answer("Yes");
            h.Press("Menu");
            h.Answer("Yes");
            Play(h);
            Assert.StartsWith("Sync File Information\r\nDemo\r\n", h.Boxes[2]);
            Assert.Equal("Inventory(2)", h.Text(h.Get<Control>("uWigGame1"), "lblCat3"));
            Assert.EndsWith(" restored", Rows(h, "lvMessages").Last());

            // Answering No to the sync prompt starts the game afresh: the log ends in "started"
            // and the cartridge's Welcome status shows again.
            h.Answer("Yes");
            h.Press("Menu");
            h.Answer("No");
            Play(h);
            Assert.EndsWith(" started", Rows(h, "lvMessages").Last());
            Assert.Equal("Welcome", Status(h, "uWigGame1"));
        });
    }

    [Fact]
    public void GameMenuCountsTheCategoriesAndMovingEntersZones()
    {
        Emulate(h =>
        {
            Play(h);
            Assert.Equal("Welcome", Status(h, "uWigGame1"));
            MoveTo(h, 51.5005, -0.0995);
            Control game = h.Get<Control>("uWigGame1");
            Assert.Equal("My Location: Park", h.Text(game, "lblMyLocation"));
            // The labels are listed in the order of the expected texts: lblCat4 holds Locations,
            // lblCat1 You See, lblCat3 Inventory and lblCat2 Tasks.
            Assert.Equal(new[] { "Locations(6)", "You See(2)", "Inventory(1)", "Tasks(5)" },
                new[] { "lblCat4", "lblCat1", "lblCat3", "lblCat2" }.Select(l => h.Text(game, l)));
            Assert.Equal("In the park", Status(h, "uWigGame1"));
            Assert.Equal("Lat: 51.5005, Lon: -0.0995", h.Get<ToolStripStatusLabel>("toolStripStatusLabel1").Text);
            Key(h, Enter);
            Assert.Equal("Locations(6)", Shows(h, "uObjectList1", "lblHeading"));
        });
    }

    [Fact]
    public void ListsShowObjectDetailsAndTheWayToAnObject()
    {
        InPark(h =>
        {
            YouSee(h);
            Assert.Equal("You See(2)", Shows(h, "uObjectList1", "lblHeading"));
            Key(h, Down);
            Key(h, Enter);
            Assert.Equal("Guide", Shows(h, "uObjectDetails1", "lblHeading"));
            h.Press("Back");
            h.Press("Go To");
            Assert.Equal("Guide", Shows(h, "uNavigation1", "lblHeading"));
            // From 51.5, -0.1 the Guide is expected 20 to 30 metres away at a bearing of 0 to 90
            // degrees, so the arrow has to update on a move while navigation is shown.
            MoveTo(h, 51.5, -0.1);
            Player.Controls.uFinderArrow arrow = h.Get<Player.Controls.uFinderArrow>(h.Get<Control>("uNavigation1"), "uFinderArrow1");
            Assert.InRange(arrow.DistanceInMeters, 20, 30);
            Assert.InRange(arrow.Bearing, 0, 90);
            // You See followed by Back has to land on the list screen rather than back on
            // navigation.
            h.Press("You See");
            h.Press("Back");
            Assert.True(h.Get<Control>("uObjectList1").Visible);
        });
    }

    [Fact]
    public void RunsCommandsOnTheHandsetWithAndWithoutATarget()
    {
        InPark(h =>
        {
            YouSee(h);
            Key(h, Enter);
            h.Press("Take");
            h.Press("Take");
            Assert.Equal("Inventory(2)", h.Text(h.Get<Control>("uWigGame1"), "lblCat3"));
            Assert.Contains("Coin", Rows(h, "lvInventory"));
            // The expected log row names the command Show, the Guide and the target Map, which is
            // picked on the handset after Show.
            Key(h, Enter);
            h.Press("Actions");
            h.Press("Show");
            h.Press("Map");
            Assert.Equal("Shown the Map", Shows(h, "uMessageBox1", "lblContent"));
            Assert.True(Logged(h, "Player Command: Show ==> Guide on==> Map"));
        });
    }

    [Fact]
    public void AnswersInputsOnTheHandsetAndInADialog()
    {
        InPark(h =>
        {
            YouSee(h);
            Key(h, Down);
            Key(h, Enter);
            h.Press("Actions");
            h.Press("Ask name");
            // The name is typed straight into the input screen's text box before Ok, and the
            // cartridge's reply greets it.
            h.Get<TextBox>(h.Get<Control>("uGetInput1"), "txtInput").Text = "Alice";
            h.Press("Ok");
            Assert.Equal("Hello Alice", Shows(h, "uMessageBox1", "lblContent"));
            h.Press("OK");
            h.Press("Action");
            h.Press("Quiz");
            // With Cancel the input gets no answer: the log records the cancellation, and the
            // cartridge then sets a status colour of nil.
            h.Press("Cancel");
            Assert.True(Logged(h, "GetInput: Cancelled"));
            Assert.True(Logged(h, "ShowStatusText: Colour nil"));

            // Both handlers are armed before the menu click. The first picks Quiz in the commands
            // window and the second answers the input window with Green; each fires only once its
            // form is visible.
            When<frmCommands>(f => h.Click(Handset.Buttons(f).First(b => b.Text == "Quiz")));
            When<frmGetInput>(f => h.Click(Handset.Buttons(f).First(b => b.Text == "Green")));
            Menu(h, "lvYouSee", "Guide", "actionsToolStripMenuItem");
            Assert.True(Logged(h, "ShowStatusText: Colour Green"));
        });
    }

    [Fact]
    public void MessageBoxesOnTheHandsetAndInAWindowOfTheirOwn()
    {
        Emulate(h =>
        {
            Play(h);
            MapCommands(h);
            h.Press("Read");
            Assert.Equal("Read it?", Shows(h, "uMessageBox1", "lblContent"));
            h.Press("No");
            // No is the second button, so the cartridge reports Button2 on the list screen that
            // follows the box.
            Assert.Equal("Answered Button2", Status(h, "uObjectList1"));

            When<frmCommands>(f => h.Click(Handset.Buttons(f).First(b => b.Text == "Read")));
            Menu(h, "lvInventory", "Map", "actionsToolStripMenuItem");
            // Opened from the Messages menu, the box runs as its own frmMessageBox window, and
            // Single also asserts that exactly one is open.
            frmMessageBox window = Application.OpenForms.OfType<frmMessageBox>().Single();
            Assert.Equal("Read it?", h.Text(window.Controls[0], "lblContent"));
            // Closing the window without pressing a button hands the callback nil, as the expected
            // log line shows.
            window.Close();
            h.Pump();
            Assert.False(window.Visible);
            Assert.True(Logged(h, "ShowStatusText: Answered nil"));
        });
    }

    [Fact]
    public void YouSeeInventoryAndTaskListsSortTheirRows()
    {
        InPark(h =>
        {
            MoveTo(h, 51.5003, -0.0997);
            // At 51.5003, -0.0997 the You See list starts with Park, Guide and Coin, and the
            // inventory holds only the Map.
            Assert.Equal(new[] { "Park", "Guide", "Coin" }, Rows(h, "lvYouSee").Take(3));
            Assert.Equal(new[] { "Map" }, Rows(h, "lvInventory"));
            ListView tasks = h.Get<ListView>("lvTasks");
            // The test clicks the first column twice and then the second column once. After the
            // first-column clicks it expects Task 6 on top; after the second-column click it
            // expects Task 2, with True in its second column.
            h.Call("lvTasks_ColumnClick", tasks, new ColumnClickEventArgs(0));
            h.Call("lvTasks_ColumnClick", tasks, new ColumnClickEventArgs(0));
            Assert.Equal("Task 6", Rows(h, "lvTasks")[0]);
            h.Call("lvTasks_ColumnClick", tasks, new ColumnClickEventArgs(1));
            Assert.Equal(new[] { "Task 2", "True" }, tasks.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Take(2).Select(s => s.Text));
        });
    }

    [Fact]
    public void MessageLogReplaysAMessageAndSendsItsCallbackResult()
    {
        Emulate(h =>
        {
            Play(h);
            MapCommands(h);
            h.Press("Read");
            // A log row is three digits, a colon, the message kind, -1 and the box text.
            Assert.Matches("^[0-9]{3}:MessageBox: -1 : Read it\\?$", Rows(h, "lvMessages")[0]);
            // Send Callback Result offers the box's buttons as menu items; clicking the first,
            // Yes, is expected to report Button1.
            Menu(h, "lvMessages", "Read it?", "menuSendCallbackResult");
            Assert.Equal("Yes", h.Get<ToolStripMenuItem>("callbackButton1").Text);
            h.Get<ToolStripMenuItem>("callbackButton1").PerformClick();
            h.Pump();
            Assert.True(Logged(h, "ShowStatusText: Answered Button1"));

            Menu(h, "lvMessages", "Read it?", "viewDetailsToolStripMenuItem");
            frmMessageBox window = Application.OpenForms.OfType<frmMessageBox>().Single();
            Assert.Equal("Read it?", h.Text(window.Controls[0], "lblContent"));
            window.Hide();
            Menu(h, "lvMessages", "Read it?", "exportMesssagesToolStripMenuItem");
            // The export is given 300 ms of pumping; its first box text starts with the header
            // naming the cartridge.
            h.Pump(300);
            Assert.StartsWith("====================== Messages for Demo", h.Boxes[0]);
        });
    }

    [Fact]
    public void ObjectDetailsDialogShowsTheSelectedObject()
    {
        InPark(h =>
        {
            string shown = null;
            // The details window is modal, so its content is read and the window closed inside the
            // handler, which lets the menu click return.
            When<frmObjectDetails>(f => { shown = h.Text(f, "lblContent"); f.Close(); });
            Menu(h, "lvYouSee", "Park", "viewDetailsToolStripMenuItem");
            Assert.StartsWith("The Park", shown);
        });
    }

    [Fact]
    public void CommandsFromTheListsMenuReachTheCartridge()
    {
        InPark(h =>
        {
            // The list's Actions menu opens frmCommands, and choosing Take there moves the Coin
            // into the inventory just as the handset does.
            When<frmCommands>(f => h.Click(Handset.Buttons(f).First(b => b.Text == "Take")));
            Menu(h, "lvYouSee", "Coin", "actionsToolStripMenuItem");
            Assert.Contains("Coin", Rows(h, "lvInventory"));
            Assert.True(Logged(h, "Player Command: Take ==> Coin"));
        });
    }

    [Fact]
    public void PlaysTheCartridgesSongToItsLastNote()
    {
        // BitConverter turns the nine 16-bit values into 18 bytes, which are passed as the
        // cartridge's media with type 19. The test expects only the two beep lines from this data.
        byte[] song = new short[] { 0, 440, 100, 1, 0, 50, 0, 880, 100 }.SelectMany(BitConverter.GetBytes).ToArray();
        Emulate(h =>
        {
            Play(h);
            When<frmCommands>(c => h.Click(Handset.Buttons(c).First(b => b.Text == "Sound")));
            // Lines written to standard error while the menu runs and 500 ms are pumped are
            // returned as the sounds played.
            string[] played = Handset.StandardError(() =>
            {
                Menu(h, "lvInventory", "Map", "actionsToolStripMenuItem");
                h.Pump(500);
            });
            Assert.Equal(new[] { "sound: beep 440 Hz for 100 ms", "sound: beep 880 Hz for 100 ms" }, played);
            Assert.True(Logged(h, "PlayAudio: 1"));
        }, song, 19);
    }

    [Fact]
    public void LuaConsoleRunsEachLineAndShowsErrors()
    {
        Emulate(h =>
        {
            Play(h);
            // Three lines are split by mixed \r\n and \n breaks, and one of them is only a
            // comment. Only print writes to the results, giving 42.
            h.Get<TextBox>("txtLuaCommands").Text = "answer = 41\r\n-- a whole line\nprint(answer + 1)";
            h.Call("btnExecuteLua_Click", null, null);
            Assert.Equal("42", h.Text(h.Window, "txtResults"));
            h.Get<TextBox>("txtLuaCommands").Text = "x = = 1";
            h.Call("btnExecuteLua_Click", null, null);
            // The syntax error is appended after the earlier 42 and starts with Lua's [string
            // chunk-name prefix.
            Assert.StartsWith("42\r\n[string", h.Text(h.Window, "txtResults"));
        });
    }

    [Fact]
    public void ClosingTellsTheBuilderWhichOpensAnotherEmulator()
    {
        Emulate(h =>
        {
            // The emulator's owner is the builder's main window. After closing, main's
            // emulatorForm field has to be cleared so the menu builds a fresh emulator, which then
            // replaces h.Window for the rest of the test.
            Form main = h.Window.Owner;
            h.Window.Close();
            h.Pump();
            Assert.Null(h.Get<frmEmulator>(main, "emulatorForm"));
            main.MainMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == "&Emulator").PerformClick();
            h.Window = h.Get<frmEmulator>(main, "emulatorForm");
            Play(h);
            Assert.Equal("Welcome", Status(h, "uWigGame1"));
        });
    }

    [Fact]
    public void GameMenuCloseStopsTheEngineClockAndPositions()
    {
        InPark(h =>
        {
            h.Answer("Yes");
            h.Press("Menu");
            Assert.StartsWith("Closing Demo cartridge.", h.Boxes[0]);
            Assert.True(h.Get<Control>("uCartridgeList1").Visible);
            // After Menu is answered Yes, the cartridge list returns and the engine timer stops. A
            // later position change must then add no log rows.
            Assert.False(h.Get<Timer>("EngineTimer").Enabled);
            int logged = Rows(h, "lvMessages").Length;
            MoveTo(h, 51.5, -0.1);
            Assert.Equal(logged, Rows(h, "lvMessages").Length);
        });
    }

    [Fact]
    public void ScreensTheCartridgeAsksForAndCommandsOnTheObjectShown()
    {
        InPark(h =>
        {
            MapCommands(h);
            // Home, added by the spliced Lua, asks for the main screen, so the game menu replaces
            // the list.
            h.Press("Home");
            Assert.True(h.Get<Control>("uWigGame1").Visible);
            Assert.False(h.Get<Control>("uObjectList1").Visible);
            Key(h, Enter);
            Key(h, Enter);
            h.Press("Actions");
            // Show coin asks for the coin's detail screen, where the coin's own Take command still
            // works.
            h.Press("Show coin");
            Assert.Equal("Coin", Shows(h, "uObjectDetails1", "lblHeading"));
            Assert.False(h.Get<Control>("uObjectList1").Visible);
            h.Press("Take");
            h.Press("Take");
            Assert.Contains("Coin", Rows(h, "lvInventory"));
        });
    }
}
