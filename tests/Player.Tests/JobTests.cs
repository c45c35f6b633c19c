/*
 * Drives the Player's main form through Handset. Each test writes one or more cartridges, mostly
 * the Demo script, into a temp folder and runs the form on its own GUI thread. It then steps
 * through the screens by calling handlers and pressing handset buttons by their text, and checks
 * labels, lists, files and the modal boxes answered. Demo and InPark build on each other: InPark
 * starts the demo game and puts the player inside the Park zone, where the Coin and Guide are.
 * Modal boxes take the answers queued with Answer, in order, and their texts collect in Boxes.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Jalletra.Wherigo.ZonesEngine;
using Player;
using Player.Controls;
using Xunit;

/// <summary>The Player's jobs, from its main form as the program joins them.</summary>
public class JobTests
{
    /// <summary>
    /// Writes one cartridge named Demo, running the Demo script with its start point at 51.5, -0.1,
    /// so the Player opens with a single row in its list.
    /// </summary>
    static void Demo(Action<Handset> body) { Handset.Run(h => h.Cart("Demo"), body); }

    static void InPark(Action<Handset> body)
    {
        // StartDemo opens the only cartridge and starts it. The point 51.5005, -0.0995 lies inside
        // Park's square (51.5 to 51.501 by -0.1 to -0.099) and is where the Coin lies, so after
        // the GPS tick Park is entered and both the Coin and the Guide are in view.
        Demo(h => { h.StartDemo(); h.MoveTo(51.5005, -0.0995); body(h); });
    }

    [Fact]
    public void ListsCartridgesNearestFirstAndReloads()
    {
        // Far starts at latitude 52.5 and Near at the default 51.5, both at longitude -0.1.
        Handset.Run(h => { h.Cart("Far", lat: 52.5); h.Cart("Near"); }, h =>
        {
            // From 51.0, Near is 0.5 degrees of latitude north, shown as 34.6 miles, and Far is
            // 1.5 degrees north, so Near heads the list.
            h.MoveTo(51.0, -0.1);
            uCartridgeList list = h.Get<uCartridgeList>("uCartridgeList1");
            Panel rows = h.Get<Panel>(list, "pnlCartridgeList");
            Control top = rows.Controls.Cast<Control>().OrderBy(c => c.Top).First();
            // The row keeps its labels in the reverse of the order asserted: the name, then the
            // distance, the direction and the text after the bar.
            Assert.Equal(new[] { "Near", "34.6 mi. N | TourGuide" }, top.Controls.OfType<Label>().Select(l => l.Text).Reverse());
            list.idx = 0;
            Assert.Equal("Near", list.SelectedCartHeader.cartName);
            // From 53.0 both cartridges lie south and Far is now the nearer, so the rows reorder.
            // The check is that the highlight and SelectedCartHeader stay on Near rather than
            // moving to the new top row.
            h.MoveTo(53.0, -0.1);
            Control lit = rows.Controls.Cast<Control>().Single(c => c.BackColor == System.Drawing.Color.DodgerBlue);
            Assert.Equal(new[] { "Near", "Near" }, new[] { lit.Controls.OfType<Label>().Last().Text, list.SelectedCartHeader.cartName });

            // A cartridge written after start appears only once the list is reloaded, which makes
            // three rows.
            h.Cart("Third", lat: 60);
            h.Call("menuReloadCartList_Click", null, null);
            Assert.Equal(3, rows.Controls.Count);

            // Resizing the window leaves the tab pane its width.
            TabControl tabs = h.Get<TabControl>("tabControl1");
            int width = tabs.Width;
            h.Window.Width += 20; h.Pump();
            h.Window.Width -= 20; h.Pump();
            Assert.Equal(width, tabs.Width);
        });
    }

    [Fact]
    public void ShowsCartridgeDetails()
    {
        Demo(h =>
        {
            // Enter on the list opens the detail screen of the selected cartridge, here the only
            // one. Its picture is the PNG media record that Cart writes by default.
            h.Enter();
            uCartridgeDetail detail = h.Get<uCartridgeDetail>("uCartridgeDetail1");
            Assert.True(detail.Visible);
            Assert.Equal("Demo", h.Text(detail, "lblLine1"));
            Assert.Contains("A test cartridge", h.Text(detail, "lblSummary"));
            Assert.NotNull(h.Get<PictureBox>(detail, "pbContent").Image);
        });
    }

    [Fact]
    public void StartsNewGameOnMainScreenAndFollowsThePlayer()
    {
        Demo(h =>
        {
            h.StartDemo();
            uWigGame game = h.Get<uWigGame>("uWigGame1");
            Assert.True(game.Visible);
            Assert.Equal("Demo", h.Main.Text);
            // Welcome is the text that cartDemo:OnStart puts in the status bar.
            Assert.Equal("Welcome", Status(h, "uWigGame1"));
            h.MoveTo(51.5005, -0.0995);
            Assert.Equal("My Location: Park", h.Text(game, "lblMyLocation"));
            // The label names don't follow screen order: lblCat4 holds Locations. The counts are
            // the six zones, Coin and Guide in Park, the Map the player starts with, and the six
            // tasks less Task 2, which the script marks complete.
            Assert.Equal(new[] { "Locations(6)", "You See(2)", "Inventory(1)", "Tasks(5)" },
                new[] { "lblCat4", "lblCat1", "lblCat3", "lblCat2" }.Select(l => h.Text(game, l)));
            Assert.Equal("Coin\r\nGuide\r\n", h.Text(game, "lblYouSeeItems"));
            // Park's OnEnter replaces Welcome once the player is inside.
            Assert.Equal("In the park", Status(h, "uWigGame1"));
        });
    }

    [Fact]
    public void SavesClosesAndResumesShowingTheSavesHeader()
    {
        InPark(h =>
        {
            // Category 1 is You See. The test takes the Coin, then opens the Map from the
            // inventory and runs its Save command, whose RequestSync writes Demo.gws beside the
            // cartridge.
            h.Category(1);
            h.Row("Coin");
            h.Press("Take");
            h.Home();
            h.Category(2);
            h.Row("Map");
            h.Press("Actions");
            h.Press("Save");
            string save = Path.Combine(h.Folder, "Demo.gws");
            Assert.True(File.Exists(save));

            // The box raised by menuClose takes the queued No and becomes Boxes[0], so the resume
            // prompt of the next start is Boxes[1].
            h.Answer("No");
            h.Call("menuClose_Click", null, null);
            Assert.True(h.Get<uCartridgeList>("uCartridgeList1").Visible);

            // Yes resumes the save, and Inventory(2) shows that the taken Coin came back with it.
            h.Answer("Yes");
            h.StartDemo();
            Assert.StartsWith("Resume the saved game?\r\nDemo\r\n", h.Boxes[1]);
            Assert.Contains("Cartridge Sync File: Demo", h.Boxes[1]);
            Assert.Equal("Inventory(2)", h.Text(h.Get<uWigGame>("uWigGame1"), "lblCat3"));
        });
    }

    [Fact]
    public void ListsPageThroughEachCategory()
    {
        InPark(h =>
        {
            uObjectList list = h.Get<uObjectList>("uObjectList1");
            // Back leaves the list before each category is chosen. The loop ends on category 0,
            // the locations.
            foreach (int category in new[] { 1, 2, 3, 0 })
            {
                h.Back();
                h.Category(category);
            }
            Assert.True(list.Visible);
            Assert.Equal("Locations(6)", h.Text(list, "lblHeading"));
            // Zones are listed in the order the script makes them, so row 5 of the six is Station.
            list.idx = 5;
            Assert.Equal("Station", ((WigUtils.YouSeeItem)list.SelectedPanel.Tag).name);
            Assert.True(h.Get<PictureBox>(list, "pbDown").Visible);
        });
    }

    [Fact]
    public void ObjectDetailShowsMediaDistanceAndFinderArrow()
    {
        InPark(h =>
        {
            h.Category(1);
            h.Row("Guide");
            uObjectDetail detail = h.Get<uObjectDetail>("uObjectDetail1");
            uFinderArrow arrow = h.Get<uFinderArrow>(detail, "uFinderArrow1");
            Assert.True(detail.Visible);
            Assert.Equal("Guide", h.Text(detail, "lblHeading"));
            // The player is at 51.5005, -0.0995 and the Guide at 51.5002, -0.0998, which is 0.0003
            // degrees south (about 33 m) and 0.0003 west (about 21 m at this latitude). That puts
            // the Guide some 39 m away to the south-west, inside the 30 to 50 m and 180 to 270
            // degree ranges.
            Assert.InRange(arrow.DistanceInMeters, 30, 50);
            Assert.InRange(arrow.Bearing, 180, 270);
            Assert.True(arrow.Visible);
            h.Back();
            h.Row("Coin");
            // The Coin has the picture media, so its detail shows an image.
            Assert.NotNull(h.Get<PictureBox>(detail, "pbContent").Image);
        });
    }

    [Fact]
    public void RunsCommandsWithAndWithoutATarget()
    {
        InPark(h =>
        {
            h.Category(1);
            h.Row("Coin");
            // Take runs OnTake, which moves the Coin to the player, giving two inventory items
            // with the Map.
            h.Press("Take");
            Assert.Equal(2, h.Get<uWigGame>("uWigGame1").Inventory.Count);
            h.Back();
            h.Row("Guide");
            // Show is made with CmdWith true, so pressing it asks for a target. Pressing Map picks
            // the target, and OnShow reports its name.
            h.Press("Actions");
            h.Press("Show");
            h.Press("Map");
            Assert.Equal("Shown the Map", ShowsMessage(h));
        });
    }

    static string Status(Handset h, string screen)
    {
        // Trailing NUL characters are trimmed from the status bar text before comparing.
        return h.Text(h.Get<Control>(screen), "lblStatusBar").TrimEnd('\0');
    }

    static string ShowsMessage(Handset h)
    {
        // Cartridge message boxes are read from the uMessageBox screen of the main form.
        uMessageBox box = h.Get<uMessageBox>("uMessageBox1");
        Assert.True(box.Visible);
        return h.Text(box, "lblContent");
    }

    [Fact]
    public void AnswersTextNumberAndChoiceInputs()
    {
        InPark(h =>
        {
            h.Category(1);
            h.Row("Guide");
            uGetInput input = h.Get<uGetInput>("uGetInput1");
            // Each step is a command and its answer. A null answer marks the choice input, which
            // is answered by pressing the Green choice button instead of typing.
            foreach (string[] step in new[] { new[] { "Ask name", "Alice" }, new[] { "Ask age", "42" }, new[] { "Quiz", null } })
            {
                h.Press("Actions");
                h.Press(step[0]);
                Assert.True(input.Visible);
                if (step[1] == null)
                    h.Press("Green");
                else
                {
                    h.Get<TextBox>(input, "txtInput").Text = step[1];
                    h.Press("Ok");
                }
                // Only the name input answers with a message box, which must be dismissed with OK.
                // Age and colour only set the status text, and the last of these is Colour Green.
                if (step[0] == "Ask name")
                {
                    Assert.Equal("Hello Alice", ShowsMessage(h));
                    h.Press("OK");
                }
            }
            h.Back();
            Assert.Equal("Colour Green", Status(h, "uObjectList1"));
        });
    }

    [Fact]
    public void MessageBoxButtonsReachTheCartridge()
    {
        Demo(h =>
        {
            // Category 2 is the inventory, where the Map is. Read shows a box with Yes and No
            // buttons wired to the Answered callback.
            h.StartDemo();
            h.Category(2);
            h.Press("Actions");
            h.Press("Read");
            Assert.Equal("Read it?", ShowsMessage(h));
            // No is the second button, so the callback gets Button2.
            h.Press("No");
            Assert.Equal("Answered Button2", Status(h, "uWigGame1"));
            h.Press("Actions");
            h.Press("Read");
            // Leaving the box with Back presses no button, so the callback gets nil.
            h.Back();
            Assert.Equal("Answered nil", Status(h, "uWigGame1"));
        });
    }

    [Fact]
    public void PlaysTheCartridgesSoundAndTheAlert()
    {
        // Here the cartridge's one media record is the alert sound itself, typed 17. The assertion
        // expects the same line on standard error twice, once for Sound (PlayAudio of that record)
        // and once for Alert.
        Handset.Run(h => h.Cart("Demo", media: WigUtils.AlertSound, mediaType: 17), h =>
        {
            h.StartDemo();
            h.Category(2);
            string[] played = Handset.StandardError(() =>
            {
                foreach (string command in new[] { "Sound", "Alert" })
                {
                    h.Press("Actions");
                    h.Press(command);
                }
            });
            Assert.Equal(2, played.Count(l => l == "sound: play 1644 bytes of WAVE data"));
        });
    }

    [Fact]
    public void ShowsTheEngineErrorScreenAndExitsFromIt()
    {
        Demo(h =>
        {
            // Break raises a Lua error in OnBreak, and the engine error panel shows it. Its close
            // button ends the main form.
            h.StartDemo();
            h.Category(2);
            h.Press("Actions");
            h.Press("Break");
            Assert.True(h.Get<Panel>("pnlEngineError").Visible);
            Assert.Contains("Lua Error\r\n", h.Text(h.Main, "lblError"));
            Assert.Contains("the map tore", h.Text(h.Main, "lblError"));
            h.Click(h.Get<Button>("btnCloseError"));
            Assert.True(h.Main.IsDisposed);
        });
    }

    [Fact]
    public void ExitsAfterAskingToSave()
    {
        Demo(h =>
        {
            h.StartDemo();
            // The exit question is answered Yes, which leaves Demo.gws saved before the form
            // closes.
            h.Answer("Yes");
            h.Call("menuExit_Click", null, null);
            Assert.StartsWith("Exiting Wherigo Player", h.Boxes[0]);
            Assert.True(File.Exists(Path.Combine(h.Folder, "Demo.gws")));
            Assert.True(h.Main.IsDisposed);
        });
    }

    [Fact]
    public void RadarMapZoomsAndDrawsZonesAndCompass()
    {
        InPark(h =>
        {
            Assert.True(h.Get<MenuItem>("menuMap").Enabled);
            h.Call("menuMap_Click", null, null);
            uMap map = h.Get<uMap>("uMap1");
            Assert.True(map.Visible);
            h.MoveTo(51.5005, -0.0995);
            Assert.Equal(6, map.ObjectList.Count);
            // pbZoomOut is passed as the sender, as a click on it would be. Zooming out is
            // expected to leave rangeIdx at 4.
            h.CallOn(map, "pbZoom_Click", h.Get<PictureBox>(map, "pbZoomOut"), null);
            Assert.Equal(4, h.Get<int>(map, "rangeIdx"));
            System.Drawing.Bitmap drawn = (System.Drawing.Bitmap)h.Get<PictureBox>(map, "pbMap").Image;
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), drawn.GetPixel(21, 15).ToArgb());
            h.Back();
            Assert.True(h.Get<uWigGame>("uWigGame1").Visible);
        });
    }

    [Fact]
    public void GoToMovesThePlayerOnlyWhileGpsIsPaused()
    {
        InPark(h =>
        {
            // Category 0 lists the locations. Row 5 is Station, and Enter opens its detail.
            h.Category(0);
            h.Get<uObjectList>("uObjectList1").idx = 5;
            h.Enter();
            // Go To while the GPS runs leaves the player in Park. Once GPS is paused, the Go To
            // button moves the player to Station.
            h.Call("uObjectDetail1_OnGoToEvent", null, null);
            Assert.Equal("My Location: Park", h.Text(h.Get<uWigGame>("uWigGame1"), "lblMyLocation"));
            h.Call("menuPauseGps_Click", null, null);
            h.Press("Go To");
            Assert.Equal("My Location: Station", h.Text(h.Get<uWigGame>("uWigGame1"), "lblMyLocation"));
        });
    }

    [Fact]
    public void UnitsAreKeptInTheConfigFile()
    {
        // The units choice is written to wigconfig.config next to the Player assembly. It is
        // deleted in finally so that other tests start without it.
        string config = Path.Combine(Path.GetDirectoryName(typeof(frmMain).Assembly.Location), "wigconfig.config");
        try
        {
            Demo(h =>
            {
                ToolStripDropDownButton units = h.Get<ToolStripDropDownButton>("tdMenuUnits");
                // Dropdown item 1 is Metric, as the check on the file shows.
                h.Call("tdMenuUnits_DropDownItemClicked", units, new ToolStripItemClickedEventArgs(units.DropDownItems[1]));
                Assert.Contains("value=\"Metric\"", File.ReadAllText(config));
            });
            // A second Player run reads the file back and has Metric units. From 51.49, the
            // cartridge 0.01 degrees north is about 1.11 km away, shown as 1.1 km N.
            Demo(h =>
            {
                Assert.Equal(WigUtils.emUnits.Metric, h.Main.units);
                h.MoveTo(51.49, -0.1);
                Panel rows = h.Get<Panel>(h.Get<uCartridgeList>("uCartridgeList1"), "pnlCartridgeList");
                Assert.Equal("1.1 km N | TourGuide", rows.Controls[0].Controls.OfType<Label>().First().Text);
            });
        }
        finally { File.Delete(config); }
    }

    [Fact]
    public void AboutShowsTheEngineVersion()
    {
        Demo(h =>
        {
            // The About box is modal. The queued OK closes it, and its text lands in Boxes[0].
            h.Answer("OK");
            h.Call("menuAbout_Click", null, null);
            Assert.Contains("Engine Version: 1.0", h.Boxes[0]);
        });
    }

    [Fact]
    public void LuaConsoleAndMessageLogInBuilderMode()
    {
        // A player id of -1 written into the cartridge puts the Player in builder mode, which the
        // test expects to add a third tab holding the Lua console.
        Handset.Run(h => h.Cart("Demo", playerId: -1), h =>
        {
            h.StartDemo();
            Assert.Equal(3, h.Get<TabControl>("tabControl1").TabPages.Count);
            // Whole-line and trailing Lua comments must not stop execution, so 41 + 1 prints 42.
            h.Get<TextBox>("txtLuaCommands").Text = "answer = 41 -- set\r\n-- a whole line\r\nprint(answer + 1)";
            h.Call("btnExecuteLua_Click", null, null);
            Assert.Equal("42", h.Text(h.Main, "txtResults"));
            // A syntax error appends the Lua error text, starting with [string, after the earlier
            // result.
            h.Get<TextBox>("txtLuaCommands").Text = "x = = 1";
            h.Call("btnExecuteLua_Click", null, null);
            Assert.StartsWith("42\r\n[string", h.Text(h.Main, "txtResults"));

            // The message log shows in a modal box holding both the engine's start message and the
            // cartridge's print output.
            h.Call("btnViewMessages_Click", null, null);
            Assert.Contains("Engine: Starting cartridge Demo\r\n", h.Boxes[0]);
            Assert.Contains("Cartridge: 42\r\n", h.Boxes[0]);
        });
    }

    [Fact]
    public void BackStepsOutOneScreenAtATime()
    {
        InPark(h =>
        {
            h.Category(1);
            h.Row("Guide");
            h.Press("Actions");
            // Back from the Actions menu goes to the object detail, then to the list, then to the
            // main game screen.
            foreach (string screen in new[] { "uObjectDetail1", "uObjectList1", "uWigGame1" })
            {
                h.Back();
                Assert.True(h.Get<Control>(screen).Visible, screen);
            }
        });
    }
}
