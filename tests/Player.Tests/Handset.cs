using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Player;
using Player.Controls;

/// <summary>
/// Test helper: the Player's main form (or another window playing cartridges) over a folder of cartridges, on a
/// GUI thread of its own, with its parts reached by name and its modal boxes answered.
/// </summary>
public class Handset
{
    public const string Demo = @"require ""Wherigo""
ZonePoint = Wherigo.ZonePoint
Distance = Wherigo.Distance
Player = Wherigo.Player
cartDemo = Wherigo.ZCartridge()
cartDemo.Name = ""Demo""
cartDemo.MsgBoxCBFuncs = {}
zmediaPic = Wherigo.ZMedia(cartDemo)
function MakeZone(name, lat, lon)
  local z = Wherigo.Zone(cartDemo)
  z.Name, z.Description = name, ""The "" .. name
  z.ProximityRange, z.DistanceRange = Distance(100, ""meters""), Distance(-1, ""meters"")
  z.Points = {ZonePoint(lat, lon, 0), ZonePoint(lat, lon + 0.001, 0), ZonePoint(lat + 0.001, lon + 0.001, 0), ZonePoint(lat + 0.001, lon, 0)}
  return z
end
zonePark = MakeZone(""Park"", 51.5, -0.1)
MakeZone(""Museum"", 51.502, -0.1) MakeZone(""Lake"", 51.5, -0.097) MakeZone(""Garden"", 51.498, -0.1) MakeZone(""Bridge"", 51.5, -0.103)
zoneStation = MakeZone(""Station"", 51.504, -0.104)
function Cmd(text, with) return Wherigo.ZCommand{Text = text, CmdWith = with or false, Enabled = true} end
zitemCoin = Wherigo.ZItem{Cartridge = cartDemo, Container = zonePark}
zitemCoin.Name, zitemCoin.Media, zitemCoin.ObjectLocation = ""Coin"", zmediaPic, ZonePoint(51.5005, -0.0995, 0)
zitemCoin.Commands = {Take = Cmd(""Take"")}
function zitemCoin:OnTake() zitemCoin:MoveTo(Player) Wherigo.ShowStatusText(""Took the coin"") end
zcharGuide = Wherigo.ZCharacter{Cartridge = cartDemo, Container = zonePark}
zcharGuide.Name, zcharGuide.ObjectLocation = ""Guide"", ZonePoint(51.5002, -0.0998, 0)
zcharGuide.Commands = {Ask = Cmd(""Ask name""), Age = Cmd(""Ask age""), Quiz = Cmd(""Quiz""), Show = Cmd(""Show"", true)}
function MakeInput(kind, text, choices) local i = Wherigo.ZInput(cartDemo) i.InputType, i.Text, i.Choices = kind, text, choices return i end
zinputName, zinputAge, zinputColour = MakeInput(""Text"", ""Name?""), MakeInput(""Number"", ""Age?""), MakeInput(""MultipleChoice"", ""Colour?"", {""Red"", ""Green""})
function zcharGuide:OnAsk() Wherigo.GetInput(zinputName) end
function zcharGuide:OnAge() Wherigo.GetInput(zinputAge) end
function zcharGuide:OnQuiz() Wherigo.GetInput(zinputColour) end
function zcharGuide:OnShow(target) Wherigo.MessageBox{Text = ""Shown the "" .. target.Name} end
function zinputName:OnGetInput(input) Wherigo.MessageBox{Text = ""Hello "" .. tostring(input)} end
function zinputAge:OnGetInput(input) Wherigo.ShowStatusText(""Age "" .. tostring(input)) end
function zinputColour:OnGetInput(input) Wherigo.ShowStatusText(""Colour "" .. tostring(input)) end
zitemMap = Wherigo.ZItem{Cartridge = cartDemo, Container = Player}
zitemMap.Name, zitemMap.Description, zitemMap.Media = ""Map"", ""A map"", zmediaPic
zitemMap.Commands = {Read = Cmd(""Read""), Sound = Cmd(""Sound""), Alert = Cmd(""Alert""), Break = Cmd(""Break""), Save = Cmd(""Save"")}
function zitemMap:OnRead() Wherigo.MessageBox{Text = ""Read it?"", Buttons = {""Yes"", ""No""}, Callback = cartDemo.MsgBoxCBFuncs.Answered} end
cartDemo.MsgBoxCBFuncs.Answered = function(action) Wherigo.ShowStatusText(""Answered "" .. tostring(action)) end
function zitemMap:OnSound() Wherigo.PlayAudio(zmediaPic) end
function zitemMap:OnAlert() Wherigo.Command(""Alert"") end
function zitemMap:OnBreak() error(""the map tore"") end
function zitemMap:OnSave() cartDemo:RequestSync() end
for i = 1, 6 do local t = Wherigo.ZTask(cartDemo) t.Name, t.Complete = ""Task "" .. i, i == 2 end
function cartDemo:OnStart() Wherigo.ShowStatusText(""Welcome"") end
function zonePark:OnEnter() Wherigo.ShowStatusText(""In the park"") end
return cartDemo
";
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

    public readonly string Folder = Path.Combine(Path.GetTempPath(), "player" + Guid.NewGuid().ToString("N"));
    /// <summary>The window under test; for the Player its main form, Main.</summary>
    public Form Window;
    public frmMain Main { get { return (frmMain)Window; } }
    /// <summary>The texts of the modal boxes answered so far.</summary>
    public readonly List<string> Boxes = new List<string>();
    readonly Queue<string> answers = new Queue<string>();

    /// <summary>
    /// Writes the cartridges, starts the Player on their folder and runs body, all on a new GUI thread; closes
    /// the Player after and rethrows what failed.
    /// </summary>
    public static void Run(Action<Handset> write, Action<Handset> body)
    {
        Run(write, h => new frmMain(h.Folder), body);
    }

    /// <summary>As Run, with the window open makes; every window open after is closed.</summary>
    public static void Run(Action<Handset> write, Func<Handset, Form> open, Action<Handset> body)
    {
        Exception error = null;
        Thread thread = new Thread(() =>
        {
            Handset h = new Handset();
            try
            {
                Directory.CreateDirectory(h.Folder);
                write(h);
                h.Window = open(h);
                h.Window.Show();
                System.Windows.Forms.Timer answerer = new System.Windows.Forms.Timer { Interval = 100 };
                answerer.Tick += delegate { h.AnswerOpenBox(); };
                answerer.Start();
                h.Pump();
                body(h);
            }
            catch (Exception e) { error = e; }
            finally
            {
                // Newest first: Mono closes the windows a closing owner owns without their events.
                foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().ToList())
                    if (!f.IsDisposed)
                        f.Close();
                Directory.Delete(h.Folder, true);
            }
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        thread.Join();
        if (error != null)
            ExceptionDispatchInfo.Capture(error).Throw();
    }

    /// <summary>Writes a cartridge; its start point is at lat, -0.1 and its one media record is media.</summary>
    public string Cart(string name, string lua = Demo, double lat = 51.5, byte[] media = null, int mediaType = 2, long playerId = 0)
    {
        string path = Path.Combine(Folder, name + ".gwc");
        media = media ?? Png();
        GwcWriter.Write(path, name, lua, media);
        byte[] b = File.ReadAllBytes(path);
        int header = 7 + 2 + 6 * 2 + 4;
        BitConverter.GetBytes(lat).CopyTo(b, header);
        int id = Array.IndexOf(b, (byte)0, Array.IndexOf(b, (byte)0, header + 36) + 1) + 1;
        BitConverter.GetBytes(playerId).CopyTo(b, id);
        BitConverter.GetBytes(mediaType).CopyTo(b, b.Length - media.Length - 8);
        File.WriteAllBytes(path, b);
        return path;
    }

    public static byte[] Png()
    {
        MemoryStream m = new MemoryStream();
        new Bitmap(40, 30).Save(m, ImageFormat.Png);
        return m.ToArray();
    }

    public T Get<T>(string name) { return Get<T>(Window, name); }
    /// <summary>A field of o, also one its base classes keep private.</summary>
    public T Get<T>(object o, string name)
    {
        Type t = o.GetType();
        while (t.GetField(name, Any) == null)
            t = t.BaseType;
        return (T)t.GetField(name, Any).GetValue(o);
    }

    public object Call(string name, params object[] args) { return CallOn(Window, name, args); }
    public object CallOn(object o, string name, params object[] args)
    {
        return o.GetType().GetMethods(Any).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(o, args);
    }

    public void Pump(int ms = 200)
    {
        DateTime end = DateTime.Now.AddMilliseconds(ms);
        do { Application.DoEvents(); Thread.Sleep(10); } while (DateTime.Now < end);
    }

    public void Click(Control c)
    {
        typeof(Control).GetMethod("OnClick", Any).Invoke(c, new object[] { EventArgs.Empty });
        Pump();
    }

    /// <summary>Clicks the visible handset button of that text.</summary>
    public void Press(string text)
    {
        Click(Buttons(Get<Control>("tabPage1")).First(b => b.Text == text && b.Visible));
    }

    public static IEnumerable<uButton> Buttons(Control c)
    {
        return c.Controls.Cast<Control>().SelectMany(x => x is uButton ? new[] { (uButton)x } : Buttons(x));
    }

    /// <summary>Enter (a click) on the screen showing.</summary>
    public void Enter() { Call("ProcessEnterKey"); Pump(); }
    public void Back() { Call("btnMainBack_Click", null, null); Pump(); }
    public void Home() { Call("pbHome_Click", null, null); Pump(); }

    /// <summary>Where a map click puts the player; the engine gets it on the next GPS tick.</summary>
    public void MoveTo(double lat, double lon)
    {
        Get<Jalletra.GoogleMaps>("googleMaps1").js_PositionReceived(lat, lon);
        Call("gpsTimer_Tick", null, null);
        Pump();
    }

    /// <summary>Chooses a category on the main game screen: 0 locations, 1 you see, 2 inventory, 3 tasks.</summary>
    public void Category(int idx) { Get<uWigGame>("uWigGame1").idx = idx; Enter(); }

    /// <summary>Opens the row of that name in the object list.</summary>
    public void Row(string name)
    {
        uObjectList list = Get<uObjectList>("uObjectList1");
        List<uObjectListLine> lines = Get<List<uObjectListLine>>(list, "Lines");
        list.idx = lines.FindIndex(l => l.Tag != null && Get<string>(l.Tag, "name") == name);
        Enter();
    }

    public void StartDemo()
    {
        Enter();
        Call("uCartridgeDetail1_OnButtonEvent", null, null);
        Pump();
    }

    /// <summary>The answer the next modal box gets, by the text of its button.</summary>
    public void Answer(string button) { answers.Enqueue(button); }

    void AnswerOpenBox()
    {
        foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
        {
            if (f is frmMessageView)
            {
                Boxes.Add(Get<RichTextBox>(f, "richTextBox1").Text);
                f.Close();
            }
            else if (f.GetType().Name == "MessageBoxForm" && answers.Count > 0)
            {
                Boxes.Add(Get<string>(f, "msgbox_text"));
                string answer = answers.Dequeue();
                f.Controls.OfType<Button>().First(b => b.Text == answer).PerformClick();
            }
        }
    }

    public string Text(object control, string label) { return Get<Control>(control, label).Text; }

    [DllImport("libc")] static extern int dup(int fd);
    [DllImport("libc")] static extern int dup2(int from, int to);

    /// <summary>The lines written to standard error while act runs (the sound stand-in's).</summary>
    public static string[] StandardError(Action act)
    {
        string log = Path.GetTempFileName();
        int stderr = dup(2);
        using (FileStream f = File.OpenWrite(log))
        {
            dup2((int)f.SafeFileHandle.DangerousGetHandle(), 2);
            try { act(); }
            finally { dup2(stderr, 2); }
        }
        string[] lines = File.ReadAllLines(log);
        File.Delete(log);
        return lines;
    }
}
