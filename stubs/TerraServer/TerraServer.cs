// Stand-in for the map-tile web service the builder's map calls, whose client and server can't be had: the types and
// members the map uses, answered here with no server. The service's tiles are 200 px squares of the UTM grid of the
// point's zone (the scene) at the scale's meters per pixel (Scale1m is 1 m, each next scale doubles it); a tile's id
// is its easting and northing divided by its width in meters, Y growing northward. A bounding box gives, for each
// corner of a view of the given size centred on the point, its tile, its offset in that tile from the tile's top left
// and its latitude and longitude. Each tile is a blank placeholder image; the topographic theme has no tiles finer
// than 2 m, as the map's own theme and scale rule assumes.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using StormSource.Gps;

namespace ZonesAuthor.TerraServer
{
    public enum Theme { Photo = 1, Topo = 2, Urban = 4 }

    public enum Scale { Scale1mm = 0, Scale1m = 10, Scale2m, Scale4m, Scale8m, Scale16m, Scale32m, Scale64m }

    public class LonLatPt
    {
        public double Lon;
        public double Lat;
    }

    public struct TileId
    {
        public Theme Theme;
        public Scale Scale;
        public int Scene;
        public int X;
        public int Y;
    }

    public class TileMeta
    {
        public TileId Id;
        public bool TileExists;
    }

    public class LonLatPtOffset
    {
        public LonLatPt Point;
        public int XOffset;
        public int YOffset;
    }

    public class AreaCoordinate
    {
        public TileMeta TileMeta;
        public LonLatPtOffset Offset;
    }

    public class AreaBoundingBox
    {
        public AreaCoordinate NorthWest;
        public AreaCoordinate NorthEast;
        public AreaCoordinate SouthWest;
        public AreaCoordinate SouthEast;
    }

    public class TerraService
    {
        private const int TileSize = 200;

        /// <summary>Milliseconds a call may take; nothing here waits.</summary>
        public int Timeout { get; set; }

        public AreaBoundingBox GetAreaFromPt(LonLatPt center, int theme, Scale scale, int displayPixWidth, int displayPixHeight)
        {
            UtmPosition utm = new Position(center.Lat, center.Lon).ToUtmPosition(EllipsoidType.WGS_84);
            double metersPerPixel = Math.Pow(2, (int)scale - 10);
            double left = utm.Easting / metersPerPixel - displayPixWidth / 2, top = utm.Northing / metersPerPixel + displayPixHeight / 2;
            Func<double, double, AreaCoordinate> corner = (x, y) =>
            {
                TileId id = new TileId { Theme = (Theme)theme, Scale = scale, Scene = utm.Zone, X = (int)Math.Floor(x / TileSize), Y = (int)Math.Floor(y / TileSize) };
                return new AreaCoordinate
                {
                    TileMeta = new TileMeta { Id = id, TileExists = !(id.Theme == Theme.Topo && scale < Scale.Scale2m) },
                    Offset = new LonLatPtOffset { Point = ToLonLat(x * metersPerPixel, y * metersPerPixel, utm.Zone, center.Lat < 0),
                        XOffset = (int)(x - id.X * TileSize), YOffset = (int)((id.Y + 1) * TileSize - y) }
                };
            };
            return new AreaBoundingBox
            {
                NorthWest = corner(left, top),
                NorthEast = corner(left + displayPixWidth, top),
                SouthWest = corner(left, top - displayPixHeight),
                SouthEast = corner(left + displayPixWidth, top - displayPixHeight)
            };
        }

        /// <summary>The tile as PNG bytes: a blank square with a faint edge.</summary>
        public byte[] GetTile(TileId id)
        {
            using (Bitmap bmp = new Bitmap(TileSize, TileSize))
            using (Graphics g = Graphics.FromImage(bmp))
            using (MemoryStream stream = new MemoryStream())
            {
                g.Clear(id.Theme == Theme.Topo ? Color.FromArgb(245, 240, 225) : id.Theme == Theme.Urban ? Color.Gainsboro : Color.FromArgb(225, 235, 220));
                g.DrawRectangle(Pens.Silver, 0, 0, TileSize - 1, TileSize - 1);
                bmp.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        /// <summary>WGS-84 inverse transverse Mercator of the zone (footpoint latitude series).</summary>
        private static LonLatPt ToLonLat(double easting, double northing, int zone, bool south)
        {
            double a = 6378137, f = 1 / 298.257223563, k0 = 0.9996;
            double e2 = f * (2 - f), ep2 = e2 / (1 - e2), e1 = (1 - Math.Sqrt(1 - e2)) / (1 + Math.Sqrt(1 - e2));
            double mu = (northing - (south ? 10000000 : 0)) / k0 / (a * (1 - e2 / 4 - 3 * e2 * e2 / 64 - 5 * e2 * e2 * e2 / 256));
            double phi = mu + (3 * e1 / 2 - 27 * Math.Pow(e1, 3) / 32) * Math.Sin(2 * mu) + (21 * e1 * e1 / 16 - 55 * Math.Pow(e1, 4) / 32) * Math.Sin(4 * mu)
                + 151 * Math.Pow(e1, 3) / 96 * Math.Sin(6 * mu) + 1097 * Math.Pow(e1, 4) / 512 * Math.Sin(8 * mu);
            double sin = Math.Sin(phi), cos = Math.Cos(phi), t = Math.Tan(phi) * Math.Tan(phi), c = ep2 * cos * cos;
            double n = a / Math.Sqrt(1 - e2 * sin * sin), r = a * (1 - e2) / Math.Pow(1 - e2 * sin * sin, 1.5), d = (easting - 500000) / (n * k0);
            double lat = phi - n * Math.Tan(phi) / r * (d * d / 2 - (5 + 3 * t + 10 * c - 4 * c * c - 9 * ep2) * Math.Pow(d, 4) / 24
                + (61 + 90 * t + 298 * c + 45 * t * t - 252 * ep2 - 3 * c * c) * Math.Pow(d, 6) / 720);
            double lon = (d - (1 + 2 * t + c) * Math.Pow(d, 3) / 6 + (5 - 2 * c + 28 * t - 3 * c * c + 8 * ep2 + 24 * t * t) * Math.Pow(d, 5) / 120) / cos;
            return new LonLatPt { Lat = lat * 180 / Math.PI, Lon = (zone - 1) * 6 - 180 + 3 + lon * 180 / Math.PI };
        }
    }
}
