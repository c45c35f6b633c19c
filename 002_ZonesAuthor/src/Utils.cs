/*
 * Static helpers for the authoring tool. They format coordinates, numbers and dates with a period
 * as the decimal mark, and turn decimal degrees into degree-minute-second or degree-decimal-minute
 * text structs. They map between map pixels and latitude/longitude using a north-west corner and
 * pixel-per-degree scales, and test whether a point lies in a polygon by counting edge crossings.
 * Others offset a position by a distance in feet and a bearing, take a bounding-box centre,
 * measure spherical distance, strip tags, shorten paths and build random key codes. The only
 * shared state is the random number generator behind GetKeyCode. CalcXYFromLatLon and
 * CalculateLatLonFromXY undo each other for the same corner and scales, apart from integer
 * truncation of pixels.
 */
using System;
using System.Text;

namespace ZonesAuthor
{
    public class Utils
    {
        /// <summary>
        /// Result of CalculateLatLonFromXY, in decimal degrees.
        /// </summary>
        public struct LatLonPosition
        {
            public double Latitude;
            public double Longitude;

            public override string ToString()
            {
                // The # placeholders print up to five decimals and no leading zero, so 0.5 prints
                // as .5; the decimal separator follows the current culture.
                return Latitude.ToString("##.#####") + " " + Longitude.ToString("###.#####");
            }
        }

        /// <summary>
        /// Degree-minute-second text for one position, filled by GetLatLonSolrifen; the degree
        /// parts carry no sign, which survives only in latDir and lonDir.
        /// </summary>
        public struct LatLonSolrifen
        {
            public string latitude;
            public string latitudeMin;
            public string latitudeSec;
            public string longitude;
            public string longitudeMin;
            public string longitudeSec;
            public string latDir;
            public string lonDir;
            /// <summary>
            /// Joins the parts as degrees°minutes'seconds" plus the first letter of latDir, e.g.
            /// 45°30'15.5"N; latDir must already be set, as it is in an instance from
            /// GetLatLonSolrifen.
            /// </summary>
            public string GetLatitude()
            {
                string lat = latitude + "°" + latitudeMin + "'" + latitudeSec + "\"" + latDir.Substring(0, 1);
                return lat;
            }
            public string GetLongitude()
            {
                string lon = longitude + "°" + longitudeMin + "'" + longitudeSec + "\"" + lonDir.Substring(0, 1);
                return lon;

            }
        }

        /// <summary>
        /// Degree-decimal-minute text for one position, filled by GetLatLonDmm; as in
        /// LatLonSolrifen the sign lives only in the direction words.
        /// </summary>
        public struct LatLonDmm
        {
            public string latitude;
            public string latitudeMinM;
            public string longitude;
            public string longitudeMinM;
            public string latDir;
            public string lonDir;
            /// <summary>
            /// Gives e.g. 45°30.25'N from degrees, decimal minutes and the first letter of latDir,
            /// which must already be set.
            /// </summary>
            public string GetLatitude()
            {
                string lat = latitude + "°" + latitudeMinM + "'" + latDir.Substring(0, 1);
                return lat;
            }
            public string GetLongitude()
            {
                string lon = longitude + "°" + longitudeMinM + "'" + lonDir.Substring(0, 1);
                return lon;
            }
        }

        public enum DefaultUOM
        {
            Standard = 0,
            Nautical = 1,
            Metric = 2,
        }

        #region Static Utility Items
        /// <summary>
        /// Unless the culture is en-US, replaces the current culture's decimal separator with a
        /// period, so 45,5 under a comma culture becomes 45.5; a culture that already uses a period
        /// leaves the text unchanged.
        /// </summary>
        public static string FormatLat(string lat)
        {
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentCulture.LCID);
            if (ci.Name != "en-US")
            {
                lat = lat.Replace(ci.NumberFormat.NumberDecimalSeparator, ".");
            }
            return String.Format("{0:##.#####}", lat);
        }

        /// <summary>
        /// Same separator swap as FormatLat, applied to a longitude string.
        /// </summary>
        public static string FormatLon(string lon)
        {
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentCulture.LCID);
            if (ci.Name != "en-US")
            {
                lon = lon.Replace(ci.NumberFormat.NumberDecimalSeparator, ".");
            }
            return String.Format("{0:##.#####}", lon);
        }

        /// <summary>
        /// Returns the text with the culture's decimal separator swapped for a period and no other
        /// formatting; under en-US it comes back untouched.
        /// </summary>
        public static string FormatNumber(string n)
        {
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentCulture.LCID);
            if (ci.Name != "en-US")
            {
                n = n.Replace(ci.NumberFormat.NumberDecimalSeparator, ".");
            }
            return n;
        }

        /// <summary>
        /// Under any culture other than en-US, parses the text with the current culture and writes
        /// it back in en-US date and time form; text the current culture cannot parse makes
        /// DateTime.Parse throw FormatException. Under en-US the input is returned unparsed.
        /// </summary>
        public static string FormatDate(string d)
        {
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentCulture.LCID);
            string date = d;
            if (ci.Name != "en-US")
            {
                System.Globalization.CultureInfo civ = new System.Globalization.CultureInfo("en-US");
                date = DateTime.Parse(d).ToString(civ);
            }
            return date;
        }



        /// <summary>
        /// Gets a latidude and longitude in easily readable form
        /// </summary>
        /// <param name="latitude"></param>
        /// <param name="longitude"></param>
        /// <returns></returns>
        public static LatLonSolrifen GetLatLonSolrifen(double latitude, double longitude)
        {
            LatLonSolrifen llSolrifen = new LatLonSolrifen();

            // Minutes and seconds below are read from this position; only its Minutes and Seconds
            // members are used.
            StormSource.Gps.Position p = new StormSource.Gps.Position(latitude, longitude);
            // Degrees are taken from the invariant decimal string before the period, whatever the
            // culture's separator.
            string degreeString = Convert.ToString(latitude, System.Globalization.CultureInfo.InvariantCulture);
            if (degreeString.IndexOf(".", 0) > -1)
            {
                llSolrifen.latitude = degreeString.Substring(0, degreeString.IndexOf(".", 0));
            }
            else
            {
                llSolrifen.latitude = degreeString;
            }
            // Strips the sign so the degrees are unsigned: for -122.5 the text -122.5 is cut to
            // -122 and then becomes 122, and the sign reappears as West below.
            llSolrifen.latitude = llSolrifen.latitude.Replace("-", "");

            // Longitude gets the same cut at the period and the same sign removal as latitude.
            degreeString = Convert.ToString(longitude, System.Globalization.CultureInfo.InvariantCulture);
            if (degreeString.IndexOf(".", 0) > -1)
            {
                llSolrifen.longitude = degreeString.Substring(0, degreeString.IndexOf(".", 0));
            }
            else
            {
                llSolrifen.longitude = degreeString;
            }
            llSolrifen.longitude = llSolrifen.longitude.Replace("-", "");

            int intLatMin = p.Latitude.Minutes;
            // #0 prints whole minutes with at least one digit and no zero padding, so 5 minutes
            // stays 5.
            llSolrifen.latitudeMin = intLatMin.ToString("#0");
            llSolrifen.longitudeMin = (p.Longitude.Minutes).ToString("#0");

            double intLatSec = p.Latitude.Seconds;
            // Seconds keep up to three decimals and drop trailing zeros, e.g. 15.5 rather than
            // 15.500.
            llSolrifen.latitudeSec = intLatSec.ToString("#0.###");
            llSolrifen.longitudeSec = (p.Longitude.Seconds).ToString("#0.###");
            // Zero longitude counts as East and zero latitude as North, because only values below
            // zero are treated as west or south.
            if (longitude < 0)
            {
                llSolrifen.lonDir = "West";
            }
            else
            {
                llSolrifen.lonDir = "East";
            }
            if (latitude < 0)
            {
                llSolrifen.latDir = "South";
            }
            else
            {
                llSolrifen.latDir = "North";
            }

            return llSolrifen;
        }

        /// <summary>
        /// Gets lat and lon in readable dmm format
        /// </summary>
        /// <param name="latitude"></param>
        /// <param name="longitude"></param>
        /// <returns></returns>
        public static LatLonDmm GetLatLonDmm(double latitude, double longitude)
        {
            // Builds the same unsigned degrees as GetLatLonSolrifen but pairs them with decimal
            // minutes instead of minutes and seconds.
            LatLonDmm llDmm = new LatLonDmm();

            StormSource.Gps.Position p = new StormSource.Gps.Position(latitude, longitude);
            // The invariant culture always writes a period as the separator, so the cut at the
            // period works under any current culture.
            string degreeString = Convert.ToString(latitude, System.Globalization.CultureInfo.InvariantCulture);

            if (degreeString.IndexOf(".", 0) > -1)
            {
                llDmm.latitude = degreeString.Substring(0, degreeString.IndexOf(".", 0));
            }
            else
            {
                llDmm.latitude = degreeString;
            }
            llDmm.latitude = llDmm.latitude.Replace("-", "");

            degreeString = Convert.ToString(longitude, System.Globalization.CultureInfo.InvariantCulture);
            if (degreeString.IndexOf(".", 0) > -1)
            {
                llDmm.longitude = degreeString.Substring(0, degreeString.IndexOf(".", 0));
            }
            else
            {
                llDmm.longitude = degreeString;
            }
            llDmm.longitude = llDmm.longitude.Replace("-", "");

            // Decimal minutes keep up to three decimals, e.g. 30.25.
            double intLatMinMinute = p.Latitude.DecimalMinutes;
            llDmm.latitudeMinM = intLatMinMinute.ToString("#0.###");
            llDmm.longitudeMinM = p.Longitude.DecimalMinutes.ToString("#0.###");

            // As in GetLatLonSolrifen, zero maps to East and North.
            if (longitude < 0)
            {
                llDmm.lonDir = "West";
            }
            else
            {
                llDmm.lonDir = "East";
            }
            if (latitude < 0)
            {
                llDmm.latDir = "South";
            }
            else
            {
                llDmm.latDir = "North";
            }

            return llDmm;
        }

        /// <summary>
        /// Does the point contain in the polygon
        /// </summary>
        /// <param name="point"></param>
        /// <param name="cornerPoints"></param>
        /// <returns></returns>
        public static bool Contains(System.Drawing.Point point, System.Drawing.Point[] cornerPoints)
        {
            // Counts the polygon edges that cross the vertical line through point where the edge's
            // y is greater than point.Y; an odd count means inside. Corners are taken in order,
            // and the closing edge from last to first is added after the loop, so the first point
            // need not be repeated. The array must hold at least one point, because an empty one
            // makes the closing-edge index -1.
            int intersectionsCount = 0;
            for (int i = 1; i < cornerPoints.Length; i++)
            {
                if (DoesIntersects(point, cornerPoints[i], cornerPoints[i - 1]))
                {
                    intersectionsCount++;
                }
            }
            if (DoesIntersects(point, cornerPoints[cornerPoints.Length - 1], cornerPoints[0]))
            {
                intersectionsCount++;
            }
            // Example: a point inside a convex polygon has exactly one edge on that side, a count
            // of 1, which is odd and so returns true.
            return (intersectionsCount % 2 != 0);
        }

        /// <summary>
        /// Do the points Intersect
        /// </summary>
        /// <param name="point"></param>
        /// <param name="point1"></param>
        /// <param name="point2"></param>
        /// <returns></returns>
        private static bool DoesIntersects(System.Drawing.Point point, System.Drawing.Point point1, System.Drawing.Point point2)
        {
            // Tests whether the edge from point2 to point1 spans point.X and, if it does, whether
            // the edge's y at that X is greater than point.Y.
            float x1, x2, y1, y2;
            x1 = point2.X;
            y1 = point2.Y;
            x2 = point1.X;
            y2 = point1.Y;
            // One endpoint must lie strictly left of point.X and the other at or right of it. This
            // half-open rule counts a vertex shared by two edges only once and guarantees x1
            // differs from x2, so the slope below never divides by zero.
            if ((x1 < point.X) && (x2 >= point.X) || (x1 >= point.X) && (x2 < point.X))
            {
                // Linear interpolation along the edge: for point2 (0,0), point1 (10,10) and point
                // (5,2), y is 1 * (5 - 10) + 10 = 5, and 5 > 2 returns true.
                float y = ((y1 - y2) / (x1 - x2)) * (point.X - x2) + y2;
                return y > point.Y;
            }
            return false;
        }


        /// <summary>
        /// Calculate a Lat Lon from a X, Y
        /// </summary>
        /// <param name="pc"></param>
        /// <param name="NwLon"></param>
        /// <param name="NwLat"></param>
        /// <param name="pixelsPerLon"></param>
        /// <param name="pixelsPerLat"></param>
        /// <returns></returns>
        public static LatLonPosition CalculateLatLonFromXY(System.Drawing.Point pc, double NwLon, double NwLat, decimal pixelsPerLon, decimal pixelsPerLat)
        {
            // A zero corner coordinate is treated as unset, and the default position (0, 0) is
            // returned.
            if (NwLon == 0 || NwLat == 0)
            {
                return new LatLonPosition();
            }
            LatLonPosition pos = new LatLonPosition();

            try
            {
                // Pixels are offsets from the north-west corner: with NwLat 45 and pixelsPerLat
                // 1000, Y 500 gives 45 - 0.5 = 44.5. Longitude works out as NwLon - X /
                // pixelsPerLon, so a larger X gives a smaller longitude value.
                pos.Latitude = NwLat - (double)(pc.Y / pixelsPerLat);
                pos.Longitude = ((double)(pc.X / pixelsPerLon) - NwLon) * -1;
            }
            catch
            {
                // A zero scale makes the decimal division throw DivideByZeroException, and the
                // corner itself is returned instead.
                pos.Latitude = NwLat;
                pos.Longitude = NwLon;
            }
            return pos;
        }

        public static System.Drawing.Point CalcXYFromLatLon(double Lat, double Lon, double NwLon, double NwLat, decimal pixelsPerLon, decimal pixelsPerLat)
        {
            System.Drawing.Point pc = new System.Drawing.Point();
            // X = (NwLon - Lon) * pixelsPerLon and Y = (NwLat - Lat) * pixelsPerLat, each
            // truncated toward zero by the int cast; Lat 44.5 with NwLat 45 and 1000 pixels per
            // degree gives Y 500. The double-to-decimal and decimal-to-int conversions throw
            // OverflowException for values out of range.
            pc.X = (int)((decimal)(Lon - NwLon) * pixelsPerLon) * -1;
            pc.Y = (int)((decimal)(NwLat - Lat) * pixelsPerLat);

            return pc;
        }

        /// <summary>
        /// Calculates a new Lat / Lon from a dist & bearing & Lat / Lon
        /// </summary>
        /// <param name="dist"></param>
        /// <param name="bearing"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="pt"></param>
        /// <returns></returns>
        public static bool CalculateOffset(double dist, double bearing, double x, double y, ref OffsetPoint pt)
        {
            // get lon / lat degree lengths.

            double latitudeDegreeLengthFeet = Utils.CalculateLatitudeDegreeLength(y);
            double longitudeDegreeLengthFeet = Utils.CalculateLongitudeDegreeLength(y);

            // x is longitude and y latitude in degrees, and dist is in feet, since it is divided
            // by degree lengths given in feet; both lengths depend on the starting latitude only.
            double latDist, lonDist, tBearing, lonChange, latChange;
            // Due north (0 or 360), east, south and west move along one axis only, e.g. north adds
            // dist divided by the latitude degree length to y.
            if (bearing == 0 || bearing == 360)
            {
                latDist = dist / latitudeDegreeLengthFeet;
                pt.lon = x;
                pt.lat = y + latDist;
            }
            else if (bearing == 90)
            {
                lonDist = dist / longitudeDegreeLengthFeet;
                pt.lon = x + lonDist;
                pt.lat = y;
            }
            else if (bearing == 180)
            {
                latDist = dist / latitudeDegreeLengthFeet;
                pt.lon = x;
                pt.lat = y - latDist;
            }
            else if (bearing == 270)
            {
                lonDist = dist / longitudeDegreeLengthFeet;
                pt.lon = x - lonDist;
                pt.lat = y;
            }
            else
            {
                //get 90 based 'bearing
                if (bearing > 0 && bearing < 90)
                {
                    // Bearings run clockwise from north, so 90 - bearing is the angle up from the
                    // east axis; bearing 30 gives 60 degrees, so cos 60 = 0.5 of dist goes east
                    // and sin 60 ≈ 0.866 of dist goes north.
                    tBearing = (90 - bearing) * (Math.PI / 180);
                    lonDist = Math.Cos(tBearing) * dist;
                    latDist = Math.Sin(tBearing) * dist;

                    lonChange = lonDist / longitudeDegreeLengthFeet;
                    latChange = latDist / latitudeDegreeLengthFeet;

                    pt.lon = x + lonChange;
                    pt.lat = y + latChange;
                }
                else if (bearing > 90 && bearing < 180)
                {
                    // South-east: the angle is measured from east toward south, so bearing 120
                    // gives 30 degrees, 0.866 of dist east and 0.5 of dist south.
                    tBearing = (bearing - 90) * (Math.PI / 180);
                    lonDist = Math.Cos(tBearing) * dist;
                    latDist = Math.Sin(tBearing) * dist;

                    lonChange = lonDist / longitudeDegreeLengthFeet;
                    latChange = latDist / latitudeDegreeLengthFeet;

                    pt.lon = x + lonChange;
                    pt.lat = y - latChange;
                }
                else if (bearing > 180 && bearing < 270)
                {
                    // South-west: the angle is measured from west toward south, so both changes
                    // are subtracted.
                    tBearing = (270 - bearing) * (Math.PI / 180);
                    lonDist = Math.Cos(tBearing) * dist;
                    latDist = Math.Sin(tBearing) * dist;

                    lonChange = lonDist / longitudeDegreeLengthFeet;
                    latChange = latDist / latitudeDegreeLengthFeet;

                    pt.lon = x - lonChange;
                    pt.lat = y - latChange;
                }
                else if (bearing > 270 && bearing < 360)
                {
                    // North-west: the angle is measured from west toward north, so longitude falls
                    // and latitude rises.
                    tBearing = (bearing - 270) * (Math.PI / 180);
                    lonDist = Math.Cos(tBearing) * dist;
                    latDist = Math.Sin(tBearing) * dist;

                    lonChange = lonDist / longitudeDegreeLengthFeet;
                    latChange = latDist / latitudeDegreeLengthFeet;

                    pt.lon = x - lonChange;
                    pt.lat = y + latChange;
                }
                else
                {
                    // Bearings below 0 or above 360, and NaN, end here: the method returns false
                    // and leaves pt as it was.
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Evaluates a sixth-degree polynomial in the absolute latitude that gives kilometres per
        /// degree of latitude, then converts to metres and then feet; at the equator that is
        /// 110.5701294 km, about 362,759 ft. Latitudes beyond ±90 give -1 instead of a length.
        /// </summary>
        private static double CalculateLatitudeDegreeLength(double y)
        {
            y = Math.Abs(y);
            if (y > 90)
            {
                return -1;
            }
            double latlength = (-0.00000000001319444444 * Math.Pow(y, 6) + 0.000000003793269231 * Math.Pow(y, 5) + -0.0000004129540598 * Math.Pow(y, 4) + 0.00001758879662 * Math.Pow(y, 3) + -0.00003117754468 * Math.Pow(y, 2) + 0.002856742424 * y + 110.5701294) * 1000;
            latlength = latlength * 3.2808; // to feet
            return latlength;
        }

        /// <summary>
        /// Feet per degree of longitude, taken as 111,325 m times the cosine of the latitude: at 60
        /// degrees that is 55,662.5 m, about 182,617 ft, and near the poles it approaches zero.
        /// Latitudes beyond ±90 give -1.
        /// </summary>
        private static double CalculateLongitudeDegreeLength(double y)
        {
            y = Math.Abs(y);
            if (y > 90)
            {
                return -1;
            }
            double latlength = 111325 * Math.Cos(y * (Math.PI / 180));
            latlength = latlength * 3.2808; // to feet
            return latlength;
        }

        /// <summary>
        /// Calculate the geographic center from an array of Lat / Lon points
        /// </summary>
        /// <param name="pts"></param>
        /// <returns></returns>
        public static LatLonPoint GetGeographicCenter(LatLonPoint[] pts)
        {
            // Returns the middle of the points' bounding box, not their average, so only the
            // extreme points affect the result.
            double maxLat, minLat, maxLon, minLon;
            // The extremes start at the opposite limits so the first in-range point replaces all
            // four; an empty array leaves them there and yields a centre of (0, 0).
            maxLat = -90;
            minLat = 90; ;
            maxLon = -180;
            minLon = 180;
            for (int i = 0; i < pts.Length; i++)
            {
                LatLonPoint p = pts[i];
                if (p.lat > maxLat)
                {
                    maxLat = p.lat;
                }
                if (p.lat < minLat)
                {
                    minLat = p.lat;
                }
                if (p.lon > maxLon)
                {
                    maxLon = p.lon;
                }
                if (p.lon < minLon)
                {
                    minLon = p.lon;
                }
            }

            LatLonPoint c = new LatLonPoint();
            //Get center lat & Lon and round it off to the 5th decimal place
            c.lat = (maxLat + minLat) / 2;
            c.lon = (maxLon + minLon) / 2;
            // Rounds to five decimals by formatting and parsing back; both steps use the current
            // culture, so the separator survives the round trip. Latitudes 44 and 45.000003 give
            // 44.5000015, which is stored as 44.5.
            c.lat = Convert.ToDouble((c.lat).ToString("#0.#####"));
            c.lon = Convert.ToDouble((c.lon).ToString("##0.#####"));

            return (c);
        }

        /// <summary>
        /// Named point in decimal degrees; GetGeographicCenter reads only lat and lon and leaves
        /// name null in its result.
        /// </summary>
        public struct LatLonPoint
        {
            public string name;
            public double lat;
            public double lon;

        }

        /// <summary>
        /// Output of CalculateOffset, passed by ref and overwritten with the new position.
        /// </summary>
        public struct OffsetPoint
        {
            public double lat;
            public double lon;
        }

        /// <summary>
        /// Distance in Nautical Miles
        /// </summary>
        /// <param name="lat1"></param>
        /// <param name="lon1"></param>
        /// <param name="lat2"></param>
        /// <param name="lon2"></param>
        /// <returns></returns>
        public static double DistanceNm(double lat1, double lon1, double lat2, double lon2)
        {
            double Radlat1 = Math.PI * lat1 / 180;
            double Radlat2 = Math.PI * lat2 / 180;
            double theta = lon1 - lon2;
            double Radtheta = Math.PI * theta / 180;
            // Spherical law of cosines; rounding can push this just past 1, so it is held at 1.
            double dist = Math.Sin(Radlat1) * Math.Sin(Radlat2) + Math.Cos(Radlat1) * Math.Cos(Radlat2) * Math.Cos(Radtheta);
            dist = Math.Acos(Math.Min(dist, 1));
            // The central angle, now in degrees, times 60 * 1.1515 gives statute miles; for two
            // points one degree of latitude apart on a meridian that is 69.09 miles, and after the
            // step below about 60.0 nautical miles.
            dist = dist * 180 / Math.PI;
            dist = dist * 60 * 1.1515;
            // miles * .8684
            dist = dist * .8684;
            return dist;
        }

        /// <summary>
        /// Drops every character from a &lt; through the next &gt; and keeps the rest in order, so
        /// &lt;p&gt;Hi&lt;/p&gt; becomes Hi. A &gt; outside a tag is dropped too, and all text
        /// after an unclosed &lt; is lost.
        /// </summary>
        public static string ParseHtml(string sHtml)
        {
            string sCleansedHtml = "";
            bool bInTag = false;

            for (int ii = 0; ii < sHtml.Length; ii++)
            {
                if (sHtml[ii].ToString() == "<")
                {
                    bInTag = true;
                }
                else if (sHtml[ii].ToString() == ">")
                {
                    if (bInTag == true)
                    {
                        bInTag = false;
                    }
                }
                else
                {
                    if (bInTag == false)
                    {
                        sCleansedHtml = sCleansedHtml + sHtml[ii];
                    }
                }
            }
            // Only the &nbsp; entity is removed; other entities stay as they are.
            sCleansedHtml = sCleansedHtml.Replace("&nbsp;", "");
            return sCleansedHtml;
        }

        /// <summary>
        /// Formats the pathname to a short version of it if it's longer than maxLength (ex. c;\Application data\myapp\... etc)
        /// </summary>
        /// <param name="pathname"></param>
        /// <param name="maxLength"></param>
        /// <returns></returns>
        static public string ShortenPathname(string pathname, int maxLength)
        {
            if (pathname.Length <= maxLength)
                return pathname;

            // A root longer than three characters, such as a UNC share, gets a trailing separator
            // so the Substring below starts at the first folder.
            string root = System.IO.Path.GetPathRoot(pathname);
            if (root.Length > 3)
                root += System.IO.Path.DirectorySeparatorChar;

            // Splits on both separator characters; the last element is the filename.
            string[] elements = pathname.Substring(root.Length)
                .Split(
                    System.IO.Path.DirectorySeparatorChar,
                    System.IO.Path.AltDirectorySeparatorChar);

            int filenameIndex = elements.GetLength(0) - 1;

            // With only a filename after the root, a name over five characters is cut. When the
            // root leaves no room it becomes its first three characters plus ..., otherwise the
            // whole path is cut to maxLength - 3 characters plus ....
            if (elements.GetLength(0) == 1) // pathname is just a root and filename
            {
                if (elements[0].Length > 5) // long filename
                {
                    if (root.Length + 6 >= maxLength) // long root
                    {
                        return root + elements[0].Substring(0, 3) + "...";
                    }
                    return pathname.Substring(0, maxLength - 3) + "...";
                }
                return pathname;
            }
            else if (root.Length + 4 + elements[filenameIndex].Length > maxLength)
            {
                // When even the root, ...\ and the full filename do not fit, all folders become
                // ...\ and the filename is cut to fit, keeping at least three characters; names
                // under six characters are kept whole.
                root += "...\\";

                int len = elements[filenameIndex].Length;
                if (len < 6)
                    return root + elements[filenameIndex];

                if (root.Length + 6 >= maxLength)
                {
                    len = 3;
                }
                else
                {
                    len = maxLength - root.Length - 3;
                }
                return root + elements[filenameIndex].Substring(0, len) + "...";
            }
            else if (elements.GetLength(0) == 2)
            {
                // With exactly one folder, that folder is replaced by ... and the filename is
                // kept.
                return root + "...\\" + elements[1];
            }

            // remove middle folders until root + "...\" + middle + "..." + filename <= maxLength
            int firstIndex = 0;
            // The longest folder is removed first, then the removed run grows by one folder to the
            // left and one to the right until the estimate fits or nothing is left to remove. With
            // maxLength 25, C:\a\bbbbbbbbbbbbbbb\c\file.txt (31 characters) loses the 15-character
            // folder; the estimate 31 - 15 + 3 = 19 fits, so the result is C:\a\...\c\file.txt.
            int firstLength = 0;

            // find the largest dir (not 1st or last)
            for (int i = 0; i < filenameIndex; i++)
            {
                if (elements[i].Length > firstLength)
                {
                    firstIndex = i;
                    firstLength = elements[i].Length;
                }
            }

            // Estimate: the removed folder's characters are replaced by the three dots, and each
            // further folder removed in the loop lowers the estimate by its length minus one.
            int length = pathname.Length - firstLength + 3;
            int lastIndex = firstIndex + 1;

            while (length > maxLength)
            {
                if (firstIndex > 0)
                    length -= (elements[--firstIndex].Length - 1);
                if (length <= maxLength)
                    break;
                if (lastIndex < filenameIndex)
                    length -= (elements[++lastIndex].Length - 1);
                if (firstIndex == 0 && lastIndex == filenameIndex)
                    // won't be able to shorten any more, so break to prevent inf. loop
                    break;
            }

            // Rebuilds the path from the kept folders before firstIndex, the ...\ marker, the kept
            // folders from lastIndex on and the filename, joined with backslashes whatever the
            // platform separator.
            for (int i = 0; i < firstIndex; i++)
                root += elements[i] + '\\';
            root += "...\\";

            for (int i = lastIndex; i < filenameIndex; i++)
                root += elements[i] + '\\';
            root += elements[filenameIndex];

            return root;
        }

        /// <summary>
        /// Concatenates keycodeLength characters from GetCharacter; zero or a negative length gives
        /// an empty string.
        /// </summary>
        static public string GetKeyCode(int keycodeLength)
        {
            string key = "";
            for (int i = 0; i < keycodeLength; i++)
            {
                key += GetCharacter();
            }
            return key;
        }
        #endregion

        #region Utility Methods

        /// <summary>
        /// One shared cryptographic generator serves every NextRandom call.
        /// </summary>
        private static readonly System.Security.Cryptography.RandomNumberGenerator randomGenerator = System.Security.Cryptography.RandomNumberGenerator.Create();

        static private int NextRandom(int maxValue)
        {
            byte[] bytes = new byte[4];
            randomGenerator.GetBytes(bytes);
            // Four random bytes read as an unsigned 32-bit number, modulo maxValue, give 0 to
            // maxValue - 1; maxValue must be at least 1, since 0 makes the modulo throw
            // DivideByZeroException.
            return (int)(BitConverter.ToUInt32(bytes, 0) % (uint)maxValue);
        }

        static private string GetCharacter()
        {
            string[] lowerCaseChars = new string[] { 
            "a","b","c","d","e","f","g","h","i","j",
            "k","l","m","n","o","p","q","r","s","t",
            "u","v","w","x","y","z"};

            string[] upperCaseChars = new string[] { 
            "A","B","C","D","E","F","G","H","I","J",
            "K","L","M","N","O","P","Q","R","S","T",
            "U","V","W","X","Y","Z"};

            string[] numericalChars = new string[] {
            "1","2","3","4","5","6","7","8","9","0"};

            string[] symbolChars = new string[] {
            "!","@","#","$","%","&","*","?"};

            // Draws one of the four arrays and redraws until IsChecked accepts it. IsChecked
            // accepts only 0, 1 and 2, so the result is a lowercase letter, an uppercase letter or
            // a digit, and the symbol branch is not taken.
            int selectedAray = NextRandom(4);
            while (!IsChecked(selectedAray))
            {
                selectedAray = NextRandom(4);
            }
            int letter = 0;
            switch (selectedAray)
            {
                case 0:
                    letter = NextRandom(lowerCaseChars.Length);
                    return lowerCaseChars[letter];
                case 1:
                    letter = NextRandom(upperCaseChars.Length);
                    return upperCaseChars[letter];
                case 2:
                    letter = NextRandom(numericalChars.Length);
                    return numericalChars[letter];
                case 3:
                    letter = NextRandom(symbolChars.Length);
                    return symbolChars[letter];
                default:
                    return "";
            }
        }

        static private bool IsChecked(int r)
        {
            if (r == 0 || r == 1 || r == 2)
                return true;
            return false;
        }
        #endregion
    }
}
