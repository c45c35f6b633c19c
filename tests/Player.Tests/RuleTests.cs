/*
 * Checks the WigUtils distance, bearing, point translation and distance formatting rules, and that
 * ConfigSettings keeps one value per key after a reload from its file. The geometry tests check
 * each result against another call rather than a fixed point: a point moved with TranslatePoint is
 * measured back with CalcDistanceFeet and GetBearing.
 */
using System;
using System.IO;
using Player;
using Xunit;

/// <summary>The rules the Player's jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void DistanceAndBearingBetweenPoints()
    {
        Assert.Equal(0, WigUtils.CalcDistanceFeet(51.5, -0.1, 51.5, -0.1));
        // One degree of latitude is about 111.2 km, or about 364,800 ft, so the range leaves room
        // for the earth radius used.
        Assert.InRange(WigUtils.CalcDistanceFeet(51.0, -0.1, 52.0, -0.1), 364000, 366000);
        Assert.Equal(new double[] { 0, 90, 180, 270 }, new[] {
            WigUtils.GetBearing(51.5, -0.1, 51.6, -0.1), WigUtils.GetBearing(0, 0, 0, 1),
            WigUtils.GetBearing(51.5, -0.1, 51.4, -0.1), WigUtils.GetBearing(0, 0, 0, -1) }, new Near());
    }

    [Theory]
    [InlineData(51.5, -0.1, 135)]
    [InlineData(0, 0, 135)]
    [InlineData(-0.001, 0, 45)]
    [InlineData(51.5, -0.1, 315)]
    public void TranslatingAPointMovesItByTheVector(double lat, double lon, double bearing)
    {
        WigUtils.LatLonPoint from = new WigUtils.LatLonPoint { DegreesLatitude = lat, DegreesLongitude = lon };
        WigUtils.LatLonPoint to = WigUtils.TranslatePoint(from, new WigUtils.Vector { DistanceInMeters = 1000, AngleInDegrees = bearing });
        // 1000 m is 3280.8 ft; the range allows about 11 ft below and 14 ft above that.
        Assert.InRange(WigUtils.CalcDistanceFeet(lat, lon, to.DegreesLatitude, to.DegreesLongitude), 3270, 3295);
        Assert.Equal(bearing, WigUtils.GetBearing(lat, lon, to.DegreesLatitude, to.DegreesLongitude), new Near());
    }

    /// <summary>
    /// 400 ft stays in feet; 7920 / 5280 = 1.5 mi; 400 × 0.3048 = 121.9 m, written as 122 m; 5280
    /// ft = 1609.3 m, written as 1.6 km.
    /// </summary>
    [Theory]
    [InlineData(400, WigUtils.emUnits.Statute, "400 ft.")]
    [InlineData(7920, WigUtils.emUnits.Statute, "1.5 mi.")]
    [InlineData(400, WigUtils.emUnits.Metric, "122 m")]
    [InlineData(5280, WigUtils.emUnits.Metric, "1.6 km")]
    public void DistancesAreWrittenInTheChosenUnits(double feet, WigUtils.emUnits units, string text)
    {
        Assert.Equal(text, WigUtils.GetFormattedDistance(feet, units));
    }

    [Fact]
    public void ConfigFileKeepsOneValuePerKey()
    {
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");
        ConfigSettings cs = new ConfigSettings(path);
        Assert.False(cs.ConfigExists);
        Assert.Null(cs.GetString("Units"));
        cs.AutoWrite = true;
        cs.SetValue("Units", "Metric");
        cs.SetValue("Units", "Statute");
        // A new ConfigSettings on the same path sees only what was written to the file, so this
        // checks that the second SetValue replaced the first on disk.
        cs = new ConfigSettings(path);
        Assert.True(cs.ConfigExists);
        Assert.Equal("Statute", cs.GetString("Units"));
        Assert.Single(System.Xml.Linq.XDocument.Load(path).Root.Element("appSettings").Elements());
        File.Delete(path);
    }

    /// <summary>
    /// Two values count as equal when they are within half a degree. GetHashCode returns 0 for
    /// every value, so hashing never separates two values that Equals would match.
    /// </summary>
    class Near : System.Collections.Generic.IEqualityComparer<double>
    {
        public bool Equals(double a, double b) { return Math.Abs(a - b) < 0.5; }
        public int GetHashCode(double d) { return 0; }
    }
}
