using System;
using System.IO;
using System.Linq;
using Xunit;
using E = Jalletra.Wherigo.ZonesEngine.ZonesEngineDll;

/// <summary>The engine stand-in's jobs, through ZonesEngineDll as the Player, the emulator and the builder's Open call it.</summary>
public class EngineTests : IDisposable
{
    const string Lua = @"require ""Wherigo""
ZonePoint = Wherigo.ZonePoint
Distance = Wherigo.Distance
Player = Wherigo.Player
cartTest = Wherigo.ZCartridge()
cartTest.MsgBoxCBFuncs = {}
zmediaPic = Wherigo.ZMedia(cartTest)
cartTest.Name = ""Test""
zonePark = Wherigo.Zone(cartTest)
zonePark.Name = ""Park""
zonePark.ProximityRange = Distance(50, ""meters"")
zonePark.DistanceRange = Distance(-1, ""meters"")
zonePark.Points = {ZonePoint(51.5,-0.1,0), ZonePoint(51.5,-0.099,0), ZonePoint(51.501,-0.099,0), ZonePoint(51.501,-0.1,0)}
zitemCoin = Wherigo.ZItem{Cartridge=cartTest, Container=zonePark}
zitemCoin.Name = ""Coin""
zitemNote = Wherigo.ZItem{Cartridge=cartTest, Container=Player}
zitemNote.Name = ""Note""
zitemNote.Media = zmediaPic
zitemNote.Commands = {Read = Wherigo.ZCommand{Text=""Read"", CmdWith=false, Enabled=true}}
ztaskFind = Wherigo.ZTask(cartTest)
ztaskFind.Name = ""Find the coin""
ztimerClock = Wherigo.ZTimer(cartTest)
ztimerClock.Duration = 0
zinputAge = Wherigo.ZInput(cartTest)
zinputAge.InputType = ""MultipleChoice""
zinputAge.Text = ""How old?""
zinputAge.Choices = {""1"", ""42""}
answer = """"
cartTest.ZVariables = {answer = """"}
function cartTest:OnStart() ztimerClock:Start() end
function ztimerClock:OnTick() Wherigo.ShowStatusText(""tick"") end
function zonePark:OnEnter() Wherigo.ShowStatusText(""in the park"") end
function zitemNote:OnRead() Wherigo.MessageBox{Text=""Read it?"", Buttons={""Yes"",""No""}, Callback=cartTest.MsgBoxCBFuncs.MsgBoxCB1} end
cartTest.MsgBoxCBFuncs.MsgBoxCB1 = function(action) answer = action end
function zinputAge:OnGetInput(input) answer = input end
return cartTest
";
    static readonly byte[] Picture = { 0x89, (byte)'P', (byte)'N', (byte)'G', 1, 2, 3 };
    readonly string dir = Path.Combine(Path.GetTempPath(), "engine" + Guid.NewGuid().ToString("N"));
    readonly string gwc;
    string output;

    public EngineTests()
    {
        Directory.CreateDirectory(dir);
        gwc = Path.Combine(dir, "Test.gwc");
        GwcWriter.Write(gwc, "Test", Lua, Picture);
        E.InitializeEngine("Tester", null);
        On<E.DebugLuaOutputParam>(E.CallbackEvent.DebugLuaOutput, p => output = p.Output);
    }

    public void Dispose()
    {
        foreach (E.CallbackEvent e in Enum.GetValues(typeof(E.CallbackEvent)))
            E.DeregisterCallback(e);
        E.FinalizeEngine();
        Directory.Delete(dir, true);
    }

    static void On<T>(E.CallbackEvent e, Action<T> handler) =>
        E.RegisterCallback(e, (ev, p) => { handler(E.Utility.PtrToParamStruct<T>(p)); return E.TRUE; });
    static void Open(string path, string syncFolder = "") => Assert.True(E.OpenCartridgeFile(path, syncFolder, true), E.GetLastZonesError());
    static string[] Names(short[] idx) => idx.Select(E.GetZObjectName).ToArray();
    string Print(string expression)
    {
        E.DebugLuaCommand("print(" + expression + ")");
        return output;
    }

    [Fact]
    public void ReadsHeaderAndMediaRecords()
    {
        E.CartridgeHeader h = E.QuickCartridgeRead(gwc);
        Assert.Equal(new[] { "Test", "TourGuide", "Windows PPC", "Tester" }, new[] { h.CartridgeName, h.ActivityName, h.TargetDevice, h.PlayerName });
        Assert.Equal(E.CartridgeActivity.TourGuide, h.Activity);
        Assert.Equal(51.5, h.StartingLocation.Latitude);
        Assert.Equal(new DateTime(2020, 5, 4, 3, 2, 1), h.CreationDate);
        Open(gwc);
        Assert.Equal(h.MediaRecordIdx, E.GetZObjectDetails(E.GetPlayerInventoryObjects()[0]).MediaObjectIdx);
        Assert.Equal(Picture, E.GetZMediaData(h.MediaRecordIdx, 0, out E.MediaType type));
        Assert.Equal(E.MediaType.PNG, type);
    }

    [Fact]
    public void ListsZonesItemsAndTasks()
    {
        Open(gwc);
        short park = E.GetZonesIdxArray().Single();
        Assert.Equal("Park", E.GetZObjectName(park));
        Assert.Equal(E.BZCObjectType.Zone, E.GetZonesObjectType(park));
        Assert.Equal(4, E.GetZonePointsArray(park).Length);
        Assert.Equal(new[] { "Note" }, Names(E.GetPlayerInventoryObjects()));
        Assert.Equal(new[] { "Find the coin" }, Names(E.GetActiveVisibleTasks()));
        Assert.Empty(E.GetVisibleObjects());
        Assert.Equal("Test", E.GetZObjectName(E.GetCartridgeIndex()));
    }

    [Fact]
    public void CommandShowsMessageBoxAndTheButtonReachesItsCallback()
    {
        Open(gwc);
        string message = null;
        On<E.MessageBoxParam>(E.CallbackEvent.MessageBox, p => message = p.Message + "/" + p.Button1);
        short note = E.GetPlayerInventoryObjects()[0];
        Assert.True(E.ObjectCommand(note, E.GetEnabledCommands(note).Single(), -1));
        Assert.Equal("Read it?/Yes", message);
        E.MessageBoxCommand(E.MessageBoxInputType.Button2);
        Assert.Equal("Button2", Print("answer"));
        Assert.Equal("no error", E.GetLastZonesError());
    }

    [Fact]
    public void ProcessLocationEntersTheZone()
    {
        Open(gwc);
        E.ZoneInfo zone = new E.ZoneInfo();
        string name = null, status = null;
        On<E.ZoneStateChangedParam>(E.CallbackEvent.ZoneStateChanged, p => { zone = p.GetZoneInfo(0); name = zone.ZoneName; });
        On<E.ShowStatusTextParam>(E.CallbackEvent.ShowStatusText, p => status = p.StatusText.TrimEnd('\0'));
        E.ProcessLocation(51.5005, -0.0995, 0, 1);
        Assert.Equal("Park", name);
        Assert.Equal(E.ZoneStateType.Inside, zone.ZoneState);
        Assert.Equal("in the park", status);
        Assert.Equal(new[] { "Coin" }, Names(E.GetVisibleObjects()));
        E.ProcessLocation(51.5005, -0.1005, 0, 1);
        Assert.Equal(E.ZoneStateType.InProximity, zone.ZoneState);
        Assert.InRange(zone.DistanceInMeters, 30, 40);
        Assert.Empty(E.GetVisibleObjects());
    }

    [Fact]
    public void InputAnswerReachesOnGetInput()
    {
        Open(gwc);
        E.GetInputParam input = new E.GetInputParam();
        string text = null;
        On<E.GetInputParam>(E.CallbackEvent.GetInput, p => { input = p; text = p.Text; });
        E.DebugLuaCommand("Wherigo.GetInput(zinputAge)");
        Assert.Equal("How old?", text);
        Assert.Equal(E.InputType.MultipleChoice, input.Type);
        Assert.Equal(new[] { "1", "42" }, E.GetZInputChoiceStrings(input.InputObjectIdx));
        Assert.True(E.UserInputCommand(input.InputObjectIdx, "42"));
        Assert.Equal("42", Print("answer"));
    }

    [Fact]
    public void StartedTimerTicks()
    {
        Open(gwc);
        string status = null;
        On<E.ShowStatusTextParam>(E.CallbackEvent.ShowStatusText, p => status = p.StatusText.TrimEnd('\0'));
        Assert.True(E.CartridgeCommand(E.CartridgeCommandType.Start));
        Assert.Null(status);
        E.ProcessTime();
        Assert.Equal("tick", status);
    }

    [Fact]
    public void SavesAndRestoresTheGame()
    {
        Open(gwc, dir);
        E.DebugLuaCommand("ztaskFind.Complete = true zitemCoin:MoveTo(Player) answer = 'saved'");
        Assert.True(E.CreateSyncFile("before lunch"));
        E.CloseCartridgeFile();
        Open(gwc, dir);
        E.QuickSyncFileRead(null);
        E.SyncFileHeader h = E.QuickSyncFileRead(Path.Combine(dir, "Test.gws"));
        Assert.Equal(new[] { "Test", "before lunch", "Tester" }, new[] { h.CartName, h.SyncDescription, h.DeviceId });
        Assert.Equal(DateTime.Today, h.SyncDate.Date);
        Assert.True(E.RestoreSyncFile(Path.Combine(dir, "Test.gws")));
        Assert.True(E.GetTaskDetails(E.GetActiveVisibleTasks()[0]).IsComplete);
        Assert.Equal(new[] { "Coin", "Note" }, Names(E.GetPlayerInventoryObjects()));
        Assert.Equal("saved", Print("answer"));
    }

    [Fact]
    public void BuilderReadsALuaFile()
    {
        string lua = Path.Combine(dir, "Test.lua");
        File.WriteAllText(lua, Lua);
        E.InitializeEngine("Builder", "");
        E.LuaNewEnvironment();
        E.LuaDoFile(lua);
        E.LuaDoString("cart = LuaResult[1]");
        Assert.Equal(7, E.LuaGetTableKeys("cart.AllZObjects").Length);
        E.LuaDoString("allZones = cart:GetAllOfType(\"Zone\")");
        Assert.Equal(new[] { "1" }, E.LuaGetTableKeys("allZones"));
        E.LuaDoString("zone = allZones[1]");
        Assert.Equal(new[] { "Park", "50" }, new[] { E.LuaGetString("zone.Name"), E.LuaGetString("zone.ProximityRange.value") });
        Assert.Equal(-0.099, E.LuaGetNumber("zone.Points[2].longitude"));
        Assert.Equal(0, E.LuaGetNumber("zone.Points[2].altitude.value"));
        Assert.True(E.LuaGetBoolean("zone.Visible"));
        Assert.Equal(new[] { "1" }, E.LuaGetTableKeys("zone.Inventory"));
        Assert.Empty(E.LuaGetTableKeys("zitemCoin.Inventory"));
        Assert.Equal(E.LuaVarType.Table, E.LuaGetType("zone"));
        Assert.Throws<ApplicationException>(() => E.LuaGetString("cart.AltText"));
        Assert.Throws<ApplicationException>(() => E.LuaGetNumber("cart.Nothing.latitude"));
    }

    [Fact]
    public void RefusesABadCartridgeWithItsReason()
    {
        string bad = Path.Combine(dir, "Bad.gwc");
        File.WriteAllText(bad, "not a cartridge");
        Assert.Throws<ApplicationException>(() => E.QuickCartridgeRead(bad));
        Assert.False(E.OpenCartridgeFile(bad, "", false));
        Assert.Contains("not a cartridge file", E.GetLastZonesError());
        Assert.False(E.OpenCartridgeFile(Path.Combine(dir, "Missing.gwc"), "", false));
        Assert.Contains("Missing.gwc", E.GetLastZonesError());
        GwcWriter.Write(bad, "Bad", "error('broken cartridge')", null);
        Assert.False(E.OpenCartridgeFile(bad, "", false));
        Assert.Contains("broken cartridge", E.GetLastZonesError());
    }
}
