/*
 * Builds one sample cartridge with one object of each kind and puts its scripted events,
 * directives and author scripts in the shared CartridgeData singleton. It writes the cartridge to
 * Lua with LuaOutput and reads it back with LuaFunctions.ReadLuaCartridge. Events are compared
 * through a flattened text form taken before the save, and objects through a fixed list of
 * properties read by reflection. The reopened cartridge is then written again over the same file
 * and must give the same text. Sample replaces the singleton's content, and RuleTests calls it
 * too.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using Xunit;
using ZonesAuthor;
using ZonesAuthor.template20;
using ZonesFramework;
using static ZonesFramework.Enums;

/// <summary>Save and open through LuaOutput and LuaFunctions: what the builder writes comes back.</summary>
public class RoundTripTests : IDisposable
{
    /// <summary>
    /// A fresh folder named by a new Guid for each test instance, so runs do not share files;
    /// Dispose removes it with everything written in it.
    /// </summary>
    readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
    public void Dispose() { Directory.Delete(dir, true); }

    /// <summary>
    /// Loads the builder's templates once for the class, before any test builds wigCondition or
    /// wigAction lines by name.
    /// </summary>
    static RoundTripTests() { wigTemplates.LoadData(); }

    /// <summary>
    /// Each string becomes one wigParm in order, so Cond("Compare", null, "Score", "Equal", "0")
    /// gives three parms; Join is kept as given, null in every call here.
    /// </summary>
    static wigCondition Cond(string name, string join, params string[] parms)
    {
        var c = new wigCondition { Name = name, Join = join };
        foreach (string p in parms) c.Parms.Add(new wigParm { Value = p });
        return c;
    }

    static wigAction Act(string name, params string[] parms)
    {
        var a = new wigAction { Name = name };
        foreach (string p in parms) a.Parms.Add(new wigParm { Value = p });
        return a;
    }

    /// <summary>
    /// Wraps the lines in a single condition group whose Description and Comment are made from the
    /// event name, so the round trip checks those texts too. Lines may mix conditions, actions and
    /// plain strings such as "else" and "end".
    /// </summary>
    static wigEvent Event(string name, string objectName, params object[] lines)
    {
        var e = new wigEvent { Name = name, ObjectName = objectName };
        var group = new wigConditions { Description = "Group of " + name, Comment = "Said when " + name };
        group.ScriptLines.AddRange(lines);
        e.WigConditions.Add(group);
        return e;
    }

    /// <summary>A cartridge with one object of every kind and events on them, made the builder's open cartridge.</summary>
    internal static Cartridge Sample(string fileName)
    {
        // The coordinates, ids and date are arbitrary values that only have to survive the trip
        // unchanged.
        var cart = new Cartridge("Town Walk", "A walk through town") { Activity = Activities.Puzzle, Author = "Ann", Company = "Walkers",
            Version = "1.2", StartingLocation = new ZonePoint(47.6, -122.3, 10), StartingLocationDescription = "At the fountain",
            StateId = 3, CountryId = 1, CreateDate = new DateTime(2020, 5, 1, 10, 30, 0), FileName = fileName };
        var photo = new ZMedia("Photo", "The square") { AltText = "square" };
        photo.ZMediaObjects.Add(new ZMediaObject { MediaType = MediaTypes.jpg, Filename = "square.jpg" });
        var zone = new Zone("Home", "The start") { ShowContainedObjects = ShowObjectTypes.OnProximity, DistanceRange = 500,
            DistanceRangeUom = DistanceUom.Meters, OnProximityRange = 60, OnProximityRangeUom = DistanceUom.Feet, Active = true,
            OriginalPoint = new ZonePoint(47.6, -122.3, 0), MediaId = photo.Id };
        // The corners are compared after reopening as latitude,longitude pairs in this order.
        zone.ZonePointCollection.AddRange(new[] { new ZonePoint(47.601, -122.301, 0), new ZonePoint(47.601, -122.299, 0), new ZonePoint(47.599, -122.3, 0) });
        var key = new Item("Key", "Opens the gate") { Locked = true, ObjectLocation = new ZonePoint(47.6, -122.3, 0), IconId = photo.Id };
        key.ZCommands.Add(new ZCommand("Unlock") { Enabled = true, Custom = true, WorksWithAll = true });
        var guide = new Character("Guide", "Shows the way") { Gender = Gender.Female, Type = CharacterTypes.NPC };
        // Inventory holds ids, not objects, so the reopened zone is checked by its sorted Guids.
        zone.Inventory.Add(key.Id); zone.Inventory.Add(guide.Id);
        var task = new Task("Find the key", "Look around") { Active = true, CorrectState = CorrectStates.Correct };
        var clock = new ZTimer("Clock", "Counts down") { TimerType = TimerTypes.Countdown, Duration = 30000 };
        var score = new ZVariable("Score", "Points") { Type = VariableTypes.Number, Data = "0" };
        var answer = new ZVariable("Answer", "The name") { Type = VariableTypes.String, Data = "none" };
        // InputVariableId links the input to Answer by id, a cross-reference that the read has to
        // restore.
        var question = new ZInput("Question", "Asks the name") { InputType = InputTypes.Text, Text = "Your name?", InputVariableId = answer.Id };
        cart.Media.Add(photo); cart.Zones.Add(zone); cart.Items.Add(key); cart.Characters.Add(guide); cart.Tasks.Add(task);
        cart.Timers.Add(clock); cart.Variables.Add(score); cart.Variables.Add(answer); cart.ZInputs.Add(question);
        // Builds the id table from the lists filled above, so it runs after every Add; the test's
        // object count and LookupZObject rely on it.
        cart.LoadObjectTable(cart);

        // Clear empties the singleton so the events added next are not appended to those of an
        // earlier Sample call.
        CartridgeData.Instance.Clear();
        CartridgeData.Instance.Cartridge = cart;
        CartridgeData.Instance.AuthorDirectives = "-- a directive";
        CartridgeData.Instance.AuthorScripts = "function Greet()\n  return 1\nend";
        // Object names take a type prefix before the object name with spaces dropped, as in
        // zitemKey and ztaskFindthekey. The first event has an else branch, so its Compare on
        // Score chooses between three actions and one Increment.
        CartridgeData.Instance.WigCartEvents.WigEvents.AddRange(new[] {
            Event("OnEnter", "zoneHome", Cond("Compare", null, "Score", "Equal", "0"), Act("ShowStatusText", "Welcome home"),
                Act("MoveTo", "zitemKey", "Player"), Act("TimerStart", "ztimerClock"), "else", Act("Increment", "Score", "1"), "end"),
            Event("OnGetInput", "zinputQuestion", Act("TaskComplete", "ztaskFindthekey", "true")),
            Event("OnUnlock", "zitemKey", Act("Visible", "zcharacterGuide", "false"), Act("ZoneState", "zoneHome", "Inactive")),
            Event("OnClick", "zcharacterGuide", Act("MessageBox", "Hello", null)),
            Event("OnMessageCallback", null, Cond("ButtonClicked", null, "Button1"), Act("ShowStatusText", "Yes"), "end") });
        // WigEvents[3] is the OnClick event, and its first line is the MessageBox action. Its two
        // parms get OptionalData, which Describe prints, so the options have to round-trip as
        // well.
        var box = (wigAction)CartridgeData.Instance.WigCartEvents.WigEvents[3].WigConditions[0].ScriptLines[0];
        box.Parms[0].OptionalData = "zmedia=zmediaPhoto,callbackeventkey=1";
        box.Parms[1].OptionalData = "button=button1,text=Yes";
        // The last event becomes a callback with key 1, matching callbackeventkey=1 above;
        // Describe prints the type and key together as CallbackEvent1.
        CartridgeData.Instance.WigCartEvents.WigEvents[4].EventType = wigCartEvents.EventTypes.CallbackEvent;
        CartridgeData.Instance.WigCartEvents.WigEvents[4].Callbackkey = 1;
        return cart;
    }

    /// <summary>
    /// Flattens every event into one line: type with callback key, object:name, then each group's
    /// description/comment and its lines joined by "; ". Conditions print as join name(parms),
    /// actions as name(value/optional,...), and other lines through ToString. For example,
    /// Act("TimerStart", "ztimerClock") prints TimerStart(ztimerClock/), because a null
    /// OptionalData concatenates as empty.
    /// </summary>
    static string Describe(wigCartEvents events)
    {
        return string.Join("\n", events.WigEvents.Select(e => e.EventType + e.Callbackkey + " " + e.ObjectName + ":" + e.Name + " " + string.Join(" | ",
            e.WigConditions.Select(g => g.Description + "/" + g.Comment + ": " + string.Join("; ", g.ScriptLines.Cast<object>().Select(l =>
                l is wigCondition c ? c.Join + " " + c.Name + "(" + string.Join(",", c.Parms.Select(p => p.Value)) + ")"
                : l is wigAction a ? a.Name + "(" + string.Join(",", a.Parms.Select(p => p.Value + "/" + p.OptionalData)) + ")" : l.ToString()))))));
    }

    [Fact]
    public void SavedCartridgeOpensWithTheSameObjectsPropertiesAndEvents()
    {
        string file = Path.Combine(dir, "walk.lua");
        Cartridge saved = Sample(file);
        saved.IntroData = new IntroCreditData { objDescription = "Welcome to the walk" };
        // Taken before the save, because reading the file refills the singleton's events.
        string events = Describe(CartridgeData.Instance.WigCartEvents);
        new LuaOutput(saved).WriteData();
        // The first output is kept to compare with the output written from the reopened cartridge.
        string text = File.ReadAllText(file);

        Cartridge opened = LuaFunctions.ReadLuaCartridge(file);

        // ErrorObjects is static and must hold nothing after the read.
        Assert.Empty(wigCartEvents.ErrorObjects);
        Assert.Equal(events, Describe(CartridgeData.Instance.WigCartEvents));
        Assert.Equal("-- a directive", CartridgeData.Instance.AuthorDirectives);
        Assert.Equal("function Greet()\n  return 1\nend", CartridgeData.Instance.AuthorScripts);
        Assert.Equal(saved.ZObjectTable.Count, opened.ZObjectTable.Count);
        foreach (ZObject o in saved.ZObjectTable.Values)
        {
            ZObject back = opened.LookupZObject(o.Id);
            Assert.Equal(o.GetType(), back.GetType());
            // Each name is looked up on the runtime type, so a name the type lacks, such as Gender
            // on a Zone, is skipped. The types already match, so each property present is compared
            // with Equals on both values.
            foreach (var p in new[] { "Name", "Description", "Visible", "MediaId", "IconId", "Active", "Complete", "CorrectState", "Locked", "Opened",
                "Gender", "Type", "TimerType", "Duration", "Data", "InputType", "Text", "InputVariableId", "AltText", "Activity", "Author", "Company",
                "Version", "StartingLocationDescription", "StateId", "CountryId", "CreateDate", "ShowContainedObjects", "DistanceRange",
                "DistanceRangeUom", "OnProximityRange", "OnProximityRangeUom", "SetPositionTo" })
            {
                var info = o.GetType().GetProperty(p);
                if (info != null)
                    Assert.True(Equals(info.GetValue(o), info.GetValue(back)), o.Name + "." + p + ": " + info.GetValue(o) + " / " + info.GetValue(back));
            }
            // Sorting makes the comparison independent of the order in which the file stores
            // inventory ids.
            Assert.Equal(o.Inventory.Cast<Guid>().OrderBy(g => g), back.Inventory.Cast<Guid>().OrderBy(g => g));
        }
        // Altitude is left out; only latitude and longitude are compared, in their stored order.
        Assert.Equal(saved.Zones[0].ZonePointCollection.Select(p => p.Latitude + "," + p.Longitude), opened.Zones[0].ZonePointCollection.Select(p => p.Latitude + "," + p.Longitude));
        Assert.Equal("square.jpg", opened.Media[0].ZMediaObjects[0].Filename);
        Assert.Equal("Unlock", ((ZCommand)opened.Items[0].ZCommands[0]).Text);
        Assert.Equal(47.6, opened.StartingLocation.Latitude);
        Assert.Equal("Welcome to the walk", opened.IntroData.objDescription);

        // Points the writer at the same file, so the text read next is the reopened cartridge's
        // output.
        opened.FileName = file;
        new LuaOutput(opened).WriteData();
        // Writing what was read must give back the first file exactly, so a read-write cycle loses
        // and reorders nothing.
        Assert.Equal(text, File.ReadAllText(file));
    }
}
