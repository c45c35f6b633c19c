/*
 * Drives the builder's main window the way a user would. Each test builds the window as the
 * program does at startup and clicks menu items found by their caption. Any modal dialog is
 * answered by a Windows Forms timer started before the click, because the click does not return
 * until that dialog closes. Assertions then read the shared CartridgeData singleton, the window
 * title and the recent-files list. Each test gets its own temporary folder and a snapshot of the
 * recent-files list, and Dispose cleans up both.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZonesAuthor;
using ZonesFramework;

/// <summary>One test per job of the builder's main window, through its menus.</summary>
public class JobTests : IDisposable
{
    readonly frmMain main;
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets a fresh folder and tests never
    /// share files.
    /// </summary>
    readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

    /// <summary>
    /// Saving and opening change the stored recent-files list, so the list read at construction is
    /// put back in Dispose.
    /// </summary>
    readonly MRUFile[] recentFiles;

    /// <summary>What Program.Main does before it runs the main window.</summary>
    public JobTests()
    {
        ZIReg.WriteDefaults();
        ZonesAuthor.template20.wigTemplates.LoadData();
        recentFiles = ZIReg.GetMRUFiles();
        main = new frmMain();
        main.Show();
        // Lets the window finish showing before a test clicks its menus.
        Application.DoEvents();
    }

    public void Dispose() { main.Close(); Directory.Delete(dir, true); RuleTests.RestoreRecentFiles(recentFiles); }

    /// <summary>
    /// Searches only the second level, which is the entries of each top-level drop-down. It strips
    /// the ampersand mnemonics and returns the first entry whose caption starts with text, so a
    /// prefix like "Save" picks whichever matching entry comes first. It throws if nothing matches.
    /// </summary>
    ToolStripMenuItem Menu(string text)
    {
        return main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ToolStripMenuItem>())
            .First(i => i.Text.Replace("&", "").StartsWith(text));
    }

    [Fact]
    public void BuilderStartsAndRenewsWithAnEmptyCartridge()
    {
        Assert.Equal(0, CartridgeData.Instance.Cartridge.Zones.Count);
        Assert.Null(CartridgeData.Instance.Cartridge.FileName);
        // The checks after New then test the state New leaves, not just the startup state.
        RoundTripTests.Sample(Path.Combine(dir, "walk.lua"));

        var closeCartridge = new Timer { Interval = 500 };
        // Stopping first makes the tick close one form only, the last one opened, which is the
        // form New has shown.
        closeCartridge.Tick += (s, e) => { closeCartridge.Stop(); Application.OpenForms.Cast<Form>().Last().Close(); };
        closeCartridge.Start();
        Menu("New").PerformClick();

        Cartridge cart = CartridgeData.Instance.Cartridge;
        Assert.True(cart.Zones.Count + cart.Items.Count + cart.Variables.Count == 0 && cart.FileName == null);
        Assert.Empty(CartridgeData.Instance.WigCartEvents.WigEvents);
        Assert.Null(CartridgeData.Instance.AuthorDirectives);
        Assert.Equal("Zones Author - (unnamed cartridge)", main.Text);
    }

    [Fact]
    public void SaveAsAsksForANewNameThenSaveWritesThereAgain()
    {
        string file = Path.Combine(dir, "renamed.lua");
        // The sample has no file name, so Save must ask for one, and the timer answers.
        Cartridge cart = RoundTripTests.Sample(null);
        var typeName = new Timer { Interval = 500 };
        typeName.Tick += (s, e) => {
            typeName.Stop();
            Form dialog = Application.OpenForms.Cast<Form>().Last();
            // Types the path into whichever control has focus, then presses the dialog's accept
            // button.
            dialog.ActiveControl.Text = file;
            ((Button)dialog.AcceptButton).PerformClick(); };
        typeName.Start();

        Menu("Save").PerformClick();

        Assert.Equal(file, cart.FileName);
        Assert.Contains("Town Walk", File.ReadAllText(file));
        Assert.Equal("Zones Author - Town Walk - " + file, main.Text);
        cart.Description = "Changed";
        // No timer is running now, so this Save returns only if it writes to the known name
        // without showing a dialog.
        Menu("Save").PerformClick();
        // The description is expected in the file as a double-bracket Lua string.
        Assert.Contains("[[Changed]]", File.ReadAllText(file));
        Assert.Equal(file, ZIReg.GetMRUFiles()[0].file);
    }

    [Fact]
    public void OpenOfAFileThatIsNoCartridgeSaysSoAndKeepsTheOpenOne()
    {
        string file = Path.Combine(dir, "notes.lua");
        File.WriteAllText(file, "this is no Lua");
        Cartridge open = CartridgeData.Instance.Cartridge;
        string message = null;
        var closeBox = new Timer { Interval = 500 };
        closeBox.Tick += (s, e) => { closeBox.Stop(); Form box = Application.OpenForms.Cast<Form>().Last(); message = box.Text; box.Close(); };
        closeBox.Start();

        // Called directly rather than through the menu, so no file dialog opens and only the error
        // box appears, which the timer catches.
        main.OpenCartridge(file);

        Assert.Equal("Open a Cartridge", message);
        // Same reference: the failed open left the current cartridge in place.
        Assert.Same(open, CartridgeData.Instance.Cartridge);
        Assert.Equal("Zones Author - (unnamed cartridge)", main.Text);
    }

    [Fact]
    public void RecentFileReopensTheSavedCartridge()
    {
        string file = Path.Combine(dir, "walk.lua");
        Cartridge saved = RoundTripTests.Sample(file);
        // The sample already has a file name, so Save needs no dialog.
        Menu("Save").PerformClick();

        // Saving put the file first in the recent list, which the menu shows as "1 " followed by
        // the path.
        Menu("1 " + file).PerformClick();

        Cartridge opened = CartridgeData.Instance.Cartridge;
        Assert.Equal(saved.Id, opened.Id);
        Assert.Equal(file, opened.FileName);
        Assert.Equal(saved.ZObjectTable.Count, opened.ZObjectTable.Count);
        Assert.Equal(5, CartridgeData.Instance.WigCartEvents.WigEvents.Count);
        Assert.Equal("Zones Author - Town Walk - " + file, main.Text);
    }
}
