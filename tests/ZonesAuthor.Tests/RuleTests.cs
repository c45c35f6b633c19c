/*
 * Tests the rules under the builder's jobs against the real current-user registry and temp files.
 * It covers ZIReg defaults, the recent-file list, how opening a file resets the shared
 * CartridgeData, and reading and formatting numbers under a culture with a decimal comma. Registry
 * tests save the user's values and restore them in finally blocks, and culture tests restore the
 * thread culture. Cartridge files are built with RoundTripTests.Sample and LuaOutput.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Win32;
using Xunit;
using ZonesAuthor;
using ZonesFramework;
using static ZonesFramework.Enums;

/// <summary>The rules the jobs rest on: registry defaults, recent-file order, what Open keeps of the last cartridge.</summary>
public class RuleTests
{
    [Fact]
    public void StartWritesTheMissingRegistryDefaultsAndKeepsTheUsersValues()
    {
        // The first call makes sure Coordinates exists so that its value can be saved and
        // restored.
        ZIReg.WriteDefaults();
        string coordinates = ZIReg.GetRegValue("General", "Coordinates").data;
        ZIReg.SetGeneralInfo("Coordinates", "dec");
        // Deleting the Zones subkey leaves its defaults missing, so the second WriteDefaults has
        // to recreate them and still keep the dec set just above.
        Registry.CurrentUser.DeleteSubKeyTree(@"Software\Jalletra\Zones Of Influence\ZonesAuthor\Zones");
        try
        {
            ZIReg.WriteDefaults();

            Assert.Equal("dec", ZIReg.GetRegValue("General", "Coordinates").data);
            Assert.NotNull(ZIReg.GetRegValue("General", "Image Folder").data);
            // Parse throws if a default is stored in a form the current culture cannot read, which
            // fails the test without an Assert.
            double.Parse(ZIReg.GetRegValue("General", "ZoneDistanceToCorner").data);
            decimal.Parse(ZIReg.GetRegValue("General", "ZoneProximity").data);
            Assert.Matches("^(Standard|Nautical|Metric)", ZIReg.GetRegValue("General", "DefaultUOM").data);
            foreach (string range in new[] { "DistanceRange", "ProximityRange" })
            {
                double.Parse(ZIReg.GetRegValue("Zones", range).data);
                // The unit is parsed ignoring case, so meters and Meters both match DistanceUom.
                Enum.Parse(typeof(DistanceUom), ZIReg.GetRegValue("Zones", range + "Uom").data, true);
            }
            // Both calls only have to run without throwing on the recreated keys.
            ZIReg.SetCartridgeInfo("Checked", "yes");
            ZIReg.GetMRUFiles();
        }
        finally
        {
            ZIReg.SetGeneralInfo("Coordinates", coordinates);
        }
    }

    [Fact]
    public void RecentFilesAreNewestFirstWithoutRepeatsAndAtMostFour()
    {
        MRUFile[] before = ZIReg.GetMRUFiles();
        try
        {
            ZIReg.DeleteMRUFiles();
            // Six writes, with c.lua twice: after e.lua the list is e, d, c, b, and a.lua is
            // dropped. The repeated c.lua moves to the front instead of being added again, giving
            // c, e, d, b.
            foreach (string file in new[] { "a.lua", "b.lua", "c.lua", "d.lua", "e.lua", "c.lua" })
                ZIReg.WriteMRUFile(file);

            Assert.Equal(new[] { "c.lua", "e.lua", "d.lua", "b.lua" }, ZIReg.GetMRUFiles().Select(m => m.file));
            // Keys are numbered 1 to 4 by position, newest first.
            Assert.Equal(new[] { "1", "2", "3", "4" }, ZIReg.GetMRUFiles().Select(m => m.key));
        }
        finally
        {
            RestoreRecentFiles(before);
        }
    }

    /// <summary>
    /// Writes the saved files oldest first, because each write puts its file at the front; a null
    /// list counts as empty.
    /// </summary>
    internal static void RestoreRecentFiles(MRUFile[] before)
    {
        ZIReg.DeleteMRUFiles();
        foreach (MRUFile file in (before ?? new MRUFile[0]).Reverse())
            ZIReg.WriteMRUFile(file.file);
    }

    [Fact]
    public void OpenOfAFileWithoutDirectivesDropsThoseOfTheCartridgeOpenBefore()
    {
        string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        try
        {
            Cartridge first = RoundTripTests.Sample(Path.Combine(dir, "first.lua"));
            new LuaOutput(first).WriteData();
            Cartridge second = RoundTripTests.Sample(Path.Combine(dir, "second.lua"));
            new LuaOutput(second).WriteData();
            // Removes every line containing irective, matching both Directive and directive, so
            // the second file has no author directives.
            File.WriteAllLines(second.FileName, File.ReadAllLines(second.FileName).Where(line => !line.Contains("irective")));

            // The first open loads its directives into the singleton, and the second open has to
            // replace them with an empty string rather than keep them.
            LuaFunctions.ReadLuaCartridge(first.FileName);
            LuaFunctions.ReadLuaCartridge(second.FileName);

            Assert.Equal("", CartridgeData.Instance.AuthorDirectives);
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void OpenReadsAScriptWithoutTheAuthorFunctionsMarkerAndItsVersionUnderACommaCulture()
    {
        string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Cartridge cart = RoundTripTests.Sample(Path.Combine(dir, "walk.lua"));
            cart.TargetDeviceVersion = 2.5;
            new LuaOutput(cart).WriteData();
            // Without the marker lines the reader still has to find the version. de-DE uses a
            // decimal comma, so 2.5 comes back only if the write and the read agree on the
            // separator whatever the culture.
            File.WriteAllLines(cart.FileName, File.ReadAllLines(cart.FileName).Where(line => !line.Contains("Author Functions")));

            Assert.Equal(2.5, LuaFunctions.ReadLuaCartridge(cart.FileName).TargetDeviceVersion);
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = culture;
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void CoordinatesShowTheirDegreesUnderACommaCultureAndAZoneAcrossTheMeridianCentresOnIt()
    {
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Utils.LatLonDmm dmm = Utils.GetLatLonDmm(47.6017, -122.3);
            Utils.LatLonSolrifen dms = Utils.GetLatLonSolrifen(47.6017, -122.3);
            // Degrees come out as whole-number strings without the sign, 47 and 122, in both
            // formats under de-DE.
            Assert.Equal(new[] { "47", "122", "47", "122" }, new[] { dmm.latitude, dmm.longitude, dms.latitude, dms.longitude });
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = culture;
        }

        // Two points on either side of longitude 0 give a centre of 51.55, 0.0: (51.5 + 51.6) / 2
        // and (-0.001 + 0.001) / 2.
        Utils.LatLonPoint center = Utils.GetGeographicCenter(new[] { new Utils.LatLonPoint { lat = 51.5, lon = -0.001 }, new Utils.LatLonPoint { lat = 51.6, lon = 0.001 } });
        Assert.Equal(new[] { 51.55, 0.0 }, new[] { center.lat, center.lon });
    }
}
