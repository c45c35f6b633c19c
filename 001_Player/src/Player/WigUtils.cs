/*
 * Static helpers for the player, with state shared through static fields. Field initializers load
 * the embedded icons and the alert WAVE from the assembly's manifest resources when the class is
 * first used, and the tone arrays hold frequency and duration steps. Sounds go through winmm
 * PlaySound, whose asynchronous buffer stays pinned in playingSound between PlaySound and
 * StopFMODSound; byte-encoded songs are parsed into Song records and handed to SongPlayer on a new
 * thread. GetMedia asks ZonesEngineDll for object images and falls back to the shared icons. The
 * geographic methods work in degrees, converted by ToRadians, and in feet, kilometres and nautical
 * miles, and the formatting and wrapping methods turn their results and cartridge text into
 * display strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Jalletra.Wherigo.ZonesEngine;
using System.Threading;
using System.Resources;
using System.Reflection;
namespace Player
{
	public class WigUtils
	{
		#region PlaySound code
		/// <summary>
		/// Declared with a byte-array parameter so a WAVE image in memory can be passed; a null
		/// array with flags 0 stops whatever is playing, which is how StopFMODSound uses it.
		/// </summary>
		[DllImport("winmm.dll", EntryPoint = "PlaySoundA")]
		private static extern bool PlaySound(byte[] data, IntPtr hMod, uint dwFlags);

		private const int SND_FILENAME = 0x00020000;
		/// <summary>
		/// SND_MEMORY makes PlaySound read the WAVE image from data instead of a file name, and
		/// SND_ASYNC makes it return while the sound is still playing.
		/// </summary>
		private const int SND_MEMORY = 0x0004;
		private const int SND_ASYNC = 0x00000001;

		/// <summary>
		/// Keeps the sound playing asynchronously pinned until the next sound or stop replaces it.
		/// </summary>
		private static GCHandle playingSound;
		#endregion

		/// <summary>
		/// Kernel32 Beep sounds the tone and blocks the calling thread until the duration has
		/// passed.
		/// </summary>
		[DllImport("Kernel32.dll", EntryPoint = "Beep", SetLastError = true)]
		public static extern bool Beep(UInt32 frequency, UInt32 duration);

		/// <summary>
		/// One step of a tone sequence; the two fields match Beep's two parameters.
		/// </summary>
		public struct ToneDataType
		{
			public UInt32 freq;
			public UInt32 dur;

			public ToneDataType(UInt32 freq, UInt32 dur)
			{
				this.freq = freq;
				this.dur = dur;
			}
		}
		/// <summary>
		/// Each array lists its steps in play order; arrays with equal values are still separate
		/// instances.
		/// </summary>
		public static ToneDataType[] OnBeep				= new ToneDataType[] { new ToneDataType(440, 100), new ToneDataType(880, 100), new ToneDataType(1760, 100) };
		public static ToneDataType[] PowerOffBeep		= new ToneDataType[] { new ToneDataType(1760, 100), new ToneDataType(880, 100), new ToneDataType(440, 100) };
		public static ToneDataType[] EnuncBeep			= new ToneDataType[] { new ToneDataType(880, 70) };
		public static ToneDataType[] MsgBeep			= new ToneDataType[] { new ToneDataType(698, 70), new ToneDataType(1600, 70) };
		public static ToneDataType[] VolumeBeep			= new ToneDataType[] { new ToneDataType(660, 60) };
		public static ToneDataType[] Tone1Beep			= new ToneDataType[] { new ToneDataType(440, 100), new ToneDataType(880, 100), new ToneDataType(0, 100), new ToneDataType(440, 100), new ToneDataType(880, 100) };
		public static ToneDataType[] Tone2Beep			= new ToneDataType[] { new ToneDataType(520, 75), new ToneDataType(880, 75), new ToneDataType(520, 75), new ToneDataType(1760, 75) };
		public static ToneDataType[] Tone3Beep			= new ToneDataType[] { new ToneDataType(1760, 25), new ToneDataType(1320, 50), new ToneDataType(880, 50), new ToneDataType(520, 50), new ToneDataType(520, 50), new ToneDataType(880, 50), new ToneDataType(1320, 50), new ToneDataType(1760, 25), new ToneDataType(1320, 50), new ToneDataType(880, 50), new ToneDataType(520, 50) };
		public static ToneDataType[] Tone4Beep			= new ToneDataType[] { new ToneDataType(1760, 100), new ToneDataType(0, 100), new ToneDataType(1760, 100), new ToneDataType(520, 100), new ToneDataType(1760, 100), new ToneDataType(520, 100) };
		public static ToneDataType[] Tone7Beep			= new ToneDataType[] { new ToneDataType(1760, 10), new ToneDataType(880, 10), new ToneDataType(440, 10) };
		public static ToneDataType[] Tone8Beep			= new ToneDataType[] { new ToneDataType(1760, 20), new ToneDataType(880, 10) };
		public static ToneDataType[] Tone9Beep			= new ToneDataType[] { new ToneDataType(2730, 10), new ToneDataType(2640, 8), new ToneDataType(1760, 12) };
		public static ToneDataType[] Tone10Beep			= new ToneDataType[] { new ToneDataType(1760, 6), new ToneDataType(880, 6), new ToneDataType(0, 18) };
		public static ToneDataType[] ToneAlarmBeep		= new ToneDataType[] { new ToneDataType(2730, 10), new ToneDataType(2640, 8), new ToneDataType(1760, 12) };
		public static ToneDataType[] Roger2Beep			= new ToneDataType[] { new ToneDataType(440, 100), new ToneDataType(880, 100), new ToneDataType(0, 100), new ToneDataType(440, 100), new ToneDataType(880, 100) };
		public static ToneDataType[] Roger3Beep			= new ToneDataType[] { new ToneDataType(440, 100), new ToneDataType(880, 100), new ToneDataType(1760, 100) };
		public static ToneDataType[] Roger4Beep			= new ToneDataType[] { new ToneDataType(1760, 100), new ToneDataType(880, 100), new ToneDataType(440, 100) };
		public static ToneDataType[] NewContactBeep		= new ToneDataType[] { new ToneDataType(330, 100), new ToneDataType(780, 100), new ToneDataType(0, 100), new ToneDataType(330, 100), new ToneDataType(780, 100) };
		public static ToneDataType[] BeastWarnBeep		= new ToneDataType[] { new ToneDataType(660, 60), new ToneDataType(300, 40), new ToneDataType(190, 100) };
		public static ToneDataType[] PitWarnBeep		= new ToneDataType[] { new ToneDataType(660, 60), new ToneDataType(450, 100), new ToneDataType(660, 60) };
		public static ToneDataType[] FallingSplatBeep	= new ToneDataType[] { new ToneDataType(270, 80), new ToneDataType(500, 10), new ToneDataType(240, 190) };
		public static ToneDataType[] ArrowShootBeep		= new ToneDataType[] { new ToneDataType(200, 20), new ToneDataType(750, 30) };
		public static ToneDataType[] ArrowHitBeep		= new ToneDataType[] { new ToneDataType(300, 200), new ToneDataType(200, 30), new ToneDataType(170, 70) };
		public static ToneDataType[] ErrorBeep			= new ToneDataType[] { new ToneDataType(440, 50) };
		public static ToneDataType[] TestBeep			= new ToneDataType[] { new ToneDataType(2730, 250) };
		/// <summary>
		/// The divisions are integer, so the steps are 682, 1365 and 2730.
		/// </summary>
		public static ToneDataType[] ArteLeftBeep		= new ToneDataType[] { new ToneDataType(2730 / 4, 100), new ToneDataType(2730 / 2, 100), new ToneDataType(2730, 100) };
		public static ToneDataType[] ArteRightBeep		= new ToneDataType[] { new ToneDataType(2730, 100), new ToneDataType(2730 / 2, 100), new ToneDataType(2730 / 4, 100) };
		/// <summary>
		/// 440 * 2 and 440 / 2 give 880 and 220, and the 0-frequency steps of 25 sit between the
		/// repeats.
		/// </summary>
		public static ToneDataType[] GekoSmakHitBeep	= new ToneDataType[] { new ToneDataType(440, 100), new ToneDataType(0, 25), new ToneDataType(440, 100), new ToneDataType(0, 25), new ToneDataType(440 * 2, 100) };
		public static ToneDataType[] GekoSmakMissBeep	= new ToneDataType[] { new ToneDataType(440, 100), new ToneDataType(0, 25), new ToneDataType(440, 100), new ToneDataType(0, 25), new ToneDataType(440 / 2, 100) };

		// Graphics
		public static Bitmap bmpZoneIcon = GetResourceBitmap("zones_16.png");
		public static Bitmap bmpCartridgeIcon = GetResourceBitmap("cartridge_16.png");
		public static Bitmap bmpCharacterIcon = GetResourceBitmap("characters_16.png");
		public static Bitmap bmpItemIcon = GetResourceBitmap("items_16.png");
		public static Bitmap bmpTaskIcon = GetResourceBitmap("tasks_16.png");
		public static Bitmap bmpCheckMark = GetResourceBitmap("checkmark.png");
		// GPS signal (32x16), weakest to strongest, then no fix.
		public static Bitmap bmpsat1 = GetResourceBitmap("sat1.png");
		public static Bitmap bmpsat2 = GetResourceBitmap("sat2.png");
		public static Bitmap bmpsat3 = GetResourceBitmap("sat3.png");
		public static Bitmap bmpsat4 = GetResourceBitmap("sat4.png");
		public static Bitmap bmpsatoff = GetResourceBitmap("satoff.png");
		// Categories of the main game screen (32x32), plain and selected.
		public static Bitmap bmpYouSee = GetResourceBitmap("yousee.png");
		public static Bitmap bmpYouSee_sel = GetResourceBitmap("yousee_sel.png");
		public static Bitmap bmpInventory = GetResourceBitmap("inventory.png");
		public static Bitmap bmpInventory_sel = GetResourceBitmap("inventory_sel.png");
		public static Bitmap bmpLocations = GetResourceBitmap("locations.png");
		public static Bitmap bmpLocations_sel = GetResourceBitmap("locations_sel.png");
		public static Bitmap bmpTasks = GetResourceBitmap("tasks.png");
		public static Bitmap bmpTasks_sel = GetResourceBitmap("tasks_sel.png");
		public static Bitmap bmpTaskCompleteIcon = GetResourceBitmap("taskcomplete_16.png");
		public static Bitmap bmpTaskIncompleteIcon = GetResourceBitmap("taskincomplete_16.png");
		/// <summary>
		/// A WAVE image for PlaySound, played when the cartridge asks for an alert.
		/// </summary>
		public static byte[] AlertSound = GetResourceBytes("alert.wav");

		/// <summary>
		/// The pictures and sounds are embedded in this assembly under Player.resources.
		/// </summary>
		private static Stream GetResourceStream(string name)
		{
			// The name after the prefix must match the embedded name exactly, since
			// GetManifestResourceStream is case-sensitive; an unknown name gives null.
			return System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Player.resources." + name);
		}

		private static Bitmap GetResourceBitmap(string name)
		{
			// A null stream from a missing resource makes the Bitmap constructor throw; most
			// callers are static field initializers, so that fails the initialization of the whole
			// class.
			return new Bitmap(GetResourceStream(name));
		}

		private static byte[] GetResourceBytes(string name)
		{
			MemoryStream data = new MemoryStream();
			// CopyTo reads from the stream's current position to its end, which is the whole
			// resource for a freshly opened stream.
			GetResourceStream(name).CopyTo(data);
			return data.ToArray();
		}

		/// <summary>
		/// The icon of a cartridge that has none of its own, one per activity, e.g. activity_puzzle.png.
		/// </summary>
		public static Bitmap GetCartImageDefault(ZonesEngineDll.CartridgeActivity activity)
		{
			return GetResourceBitmap("activity_" + activity.ToString().ToLower() + ".png");
		}

		/// <summary>
		/// Identifies this device to the engine; the same on every run on one machine.
		/// </summary>
		public static string GetDeviceID()
		{
			return Environment.MachineName;
		}

		public static Bitmap GetMedia(short mediaIdx)
		{
			// Indexes -1 and 0 both return null without asking the engine.
			if (mediaIdx == -1)
				return null;

			if (mediaIdx == 0)
				return null;

			try
			{
				ZonesEngineDll.MediaType type = ZonesEngineDll.MediaType.Unknown;
				byte[] data = ZonesEngineDll.GetZMediaData(mediaIdx, 0, out type);
				// The engine fills type; only the four raster kinds are decoded, and every other
				// kind gives null.
				if (type == ZonesEngineDll.MediaType.BMP || type == ZonesEngineDll.MediaType.GIF || type == ZonesEngineDll.MediaType.JPG || type == ZonesEngineDll.MediaType.PNG)
				{
					if (data == null) return null;
					if (data.Length == 0) return null;
					// If we get here, data must contain bitmap data
					Bitmap bmp = (Bitmap)Image.FromStream(new MemoryStream(data));
					return bmp;
				}
				else
					return null;
			}
			catch { }

			return null;

		}

		public static Bitmap GetMedia(short mediaIdx, string type)
		{
			// Falls back only when the engine gives no picture; the fallbacks are shared static
			// icons, so a caller must not dispose a returned bitmap without knowing which one it
			// is.
			Bitmap bmp = GetMedia(mediaIdx);

			if (bmp == null)
			{
				// Matching is case-insensitive through ToLower; tasks get null rather than
				// bmpTaskIcon, and unknown types also give null. A null type throws here, but only
				// when no media bitmap was found.
				switch (type.ToLower())
				{
					case "zcartridge":
						return bmpCartridgeIcon;
					case "zcharacter":
						return bmpCharacterIcon;
					case "zitem":
						return bmpItemIcon;
					case "ztask":
						return null;
					case "zone":
						return bmpZoneIcon;
					default:
						bmp = null;
						break;
				}
			}

			return bmp;
		}

		public static string GetFormattedBearingName(double bearing)
		{
			string distAway = string.Empty;

			// Eight 45-degree sectors centred on the compass points, with north split across
			// 337.5–360 and 0–22.5; e.g. 100 falls in 67.5–112.5 and gives E. Values outside
			// 0–360, such as the -1 GetBearing returns for coincident points, and NaN give an
			// empty string.
			if (bearing <= 360.0 && bearing >= 0.0)
			{
				if (bearing >= 0.0 && bearing < 22.5) distAway = "N";
				else if (bearing >= 22.5 && bearing < 67.5) distAway = "NE";
				else if (bearing >= 67.5 && bearing < 112.5) distAway = "E";
				else if (bearing >= 112.5 && bearing < 157.5) distAway = "SE";
				else if (bearing >= 157.5 && bearing < 202.5) distAway = "S";
				else if (bearing >= 202.5 && bearing < 247.5) distAway = "SW";
				else if (bearing >= 247.5 && bearing < 292.5) distAway = "W";
				else if (bearing >= 292.5 && bearing < 337.5) distAway = "NW";
				else if (bearing >= 337.5 && bearing < 360.0) distAway = "N";
			}

			return distAway;
		}

		public static string GetFormattedDistance(double distFeet)
		{
			string dist = "";
			double tenth_mile = 0.1;

			// 0.000189393939 is 1/5280, miles per foot. Below a tenth of a mile whole feet are
			// shown: 528 ft scales to 0.09999999979 and still shows "528 ft.", while 1000 ft gives
			// 0.189 mi, which "#.0" formats as ".2 mi." with no leading zero.
			if (distFeet*0.000189393939 < tenth_mile)
				dist = distFeet.ToString("0") + " ft.";
			else
				dist = (distFeet*0.000189393939).ToString("#.0") + " mi.";

			return dist;
		}

		public enum emUnits { Statute, Metric }

		/// <summary>
		/// Input is in feet. Statute is as above; Metric gives whole metres below 1 km, e.g. 400 -&gt;
		/// "122 m", otherwise one decimal of kilometres, e.g. 5280 -&gt; "1.6 km".
		/// </summary>
		public static string GetFormattedDistance(double distFeet, emUnits units)
		{
			if (units == emUnits.Statute)
				return GetFormattedDistance(distFeet);

			// 0.3048 metres per foot. The test uses the unrounded value, so 3280 ft = 999.744 m
			// stays in metres and rounds to "1000 m".
			double distMeters = distFeet * 0.3048;
			if (distMeters < 1000)
				return distMeters.ToString("0") + " m";
			return (distMeters / 1000).ToString("0.0") + " km";
		}

		public enum DirBitmapSize { emSize16, emSize32 }
		public enum DirBitmapBackground { emBgWhite, emBgBlue }

		/// <summary>
		/// A square arrow picture pointing at bearing as seen facing heading (both in degrees
		/// clockwise from north), on the background of a plain or a selected list row.
		/// </summary>
		public static Bitmap GetDirBitmap(double bearing, double heading, DirBitmapSize size, DirBitmapBackground background)
		{
			// A new bitmap is made on every call and belongs to the caller, who disposes it.
			int side = (size == DirBitmapSize.emSize16 ? 16 : 32);
			Bitmap bmp = new Bitmap(side, side);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(background == DirBitmapBackground.emBgWhite ? Color.White : Color.DodgerBlue);
				// Moving the origin to the centre makes the rotation turn the arrow about the
				// middle of the picture.
				g.TranslateTransform(side / 2f, side / 2f);
				// Positive angles turn clockwise on screen, so the arrow shows the bearing
				// relative to the way the user faces; bearing 90 with heading 0 points right, and
				// bearing 90 with heading 90 points straight up.
				g.RotateTransform((float)(bearing - heading));
				// r leaves a one-pixel margin; the tip at (0, -r) points up before rotation, with
				// a notch at (0, r/2) between the two rear corners.
				float r = side / 2f - 1;
				g.FillPolygon(Brushes.Red, new PointF[] { new PointF(0, -r), new PointF(r * 0.6f, r), new PointF(0, r * 0.5f), new PointF(-r * 0.6f, r) });
			}
			return bmp;
		}

		public struct LatLonPoint
		{
			public double DegreesLatitude;
			public double DegreesLongitude;
		}

		/// <summary>
		/// A move of DistanceInMeters along the compass bearing AngleInDegrees.
		/// </summary>
		public struct Vector
		{
			public double DistanceInMeters;
			public double AngleInDegrees;
		}

		public static LatLonPoint TranslatePoint(LatLonPoint point, Vector vector)
		{
			if (vector.DistanceInMeters == 0)
				return point;
			// GetNewLat and GetNewLon take nautical miles of 1852 m.
			double distance = vector.DistanceInMeters / 1852;
			LatLonPoint moved = new LatLonPoint();
			// Both coordinates are computed from the original point, so the latitude step does not
			// feed into the longitude; 111120 m at angle 0 is 60 nautical miles and raises
			// latitude by exactly 1 degree through GetNewLat's meridian case.
			moved.DegreesLatitude = GetNewLat(point.DegreesLatitude, point.DegreesLongitude, vector.AngleInDegrees, distance);
			moved.DegreesLongitude = GetNewLon(point.DegreesLatitude, point.DegreesLongitude, vector.AngleInDegrees, distance);
			return moved;
		}

		/// <summary>
		/// The centre of the box that bounds the points.
		/// </summary>
		public static LatLonPoint GeographicCenter(List<LatLonPoint> points)
		{
			// The extremes start inverted so the first point sets all four; an empty list leaves
			// them as they are and gives (0, 0).
			double maxLat = -90, minLat = 90, maxLon = -180, minLon = 180;
			foreach (LatLonPoint p in points)
			{
				maxLat = Math.Max(maxLat, p.DegreesLatitude);
				minLat = Math.Min(minLat, p.DegreesLatitude);
				maxLon = Math.Max(maxLon, p.DegreesLongitude);
				minLon = Math.Min(minLon, p.DegreesLongitude);
			}
			LatLonPoint center = new LatLonPoint();
			center.DegreesLatitude = (maxLat + minLat) / 2;
			center.DegreesLongitude = (maxLon + minLon) / 2;
			return center;
		}

		/// <summary>
		/// Plain data records copied by value; idx and mediaIdx are shorts, the same width as the
		/// media index GetMedia takes.
		/// </summary>
		public struct ZInventoryItem
		{
			public short idx;
			public string name;
			public string desc;
			public short mediaIdx;
			public short iconIdx;
		}

        public struct GetInputData
        {
            public short objIdx;
            public short mediaIdx;
            public ZonesEngineDll.InputType inputType;
            public string text;
        }

		public struct YouSeeItem
		{
			public short idx;
			public string name;
			public double distmeters;
			public double bearingdegrees;
			public string zonestate;
			public string type;
			public short iconObjIdx;
			public short mediaIdx;
			public string desc;

			/// <summary>
			/// Linear search by idx that returns true at the first match; a null list throws.
			/// </summary>
			public static bool IsYouSeeContains(short idx, List<YouSeeItem> items)
			{
				foreach (YouSeeItem item in items)
				{
					if (item.idx == idx)
						return true;
				}
				return false;
			}
		}

		public struct ZTask
		{
			public short idx;
			public string name;
			public bool iscomplete;
			public bool isactive;
			public bool isvisible;
			public string desc;
			public short mediaIdx;
			public short iconIdx;
		}

		/// <summary>
		/// Greedy word wrap: words split on single spaces are packed into lines of at most maxChars
		/// characters, joined by separator, and a word longer than maxChars stays whole on its own
		/// line.
		/// </summary>
		public static string WrapText(string textToWrap, int maxChars, string separator)
        {
            if (textToWrap == null) return (""); ;
            // Text exactly maxChars long still goes through the loop, which leaves it on one line
            // because everything fits.
            if (textToWrap.Length < maxChars) return textToWrap;

		    string[] words = textToWrap.Split(new char[] { ' ' });
            var wrappedText = new StringBuilder("");
            var line = new StringBuilder("");

		    foreach (string currentWord in words)
		    {
				// The first word always lands here because line starts empty, and wrappedText is
				// still empty then, so no separator is added and appending the empty line changes
				// nothing. Example: "aa bb cc" with maxChars 5 and "|" gives "aa bb|cc", since "aa
				// bb" is exactly 5 and adding " cc" would make 8.
				if ((line.Length == 0) || (line.Length + currentWord.Length + 1) > maxChars)
		        {
					if (wrappedText.Length > 0) wrappedText.Append(separator);

					wrappedText.Append(line);
					line = new StringBuilder(currentWord);
				}
				else
				{
					line.Append(" ");
					line.Append(currentWord);
				}
			}

			// The last line is still pending after the loop and is flushed the same way.
			if (wrappedText.Length > 0) wrappedText.Append(separator);
			wrappedText.Append(line);
			
			return wrappedText.ToString();
		}

		public static void PlaySound(byte[] data)
		{
			// The previous handle is freed only after the new sound has started, since winmm may
			// still read the old buffer until a new PlaySound call stops it.
			GCHandle previous = playingSound;
			// Marshalling pins a byte array only for the length of the call, but with SND_ASYNC
			// winmm keeps reading it afterwards, so a pinned GCHandle holds it in place until it
			// is replaced or stopped.
			playingSound = GCHandle.Alloc(data, GCHandleType.Pinned);
			PlaySound(data, IntPtr.Zero, SND_MEMORY | SND_ASYNC);
			if (previous.IsAllocated) previous.Free();
		}

		/// <summary>
		/// Stops the sound PlaySound started; there is one channel.
		/// </summary>
		public static void StopFMODSound(int channel)
		{
			// Stopping comes before the pin is released, so the buffer is not freed while winmm is
			// still reading it.
			PlaySound(null, IntPtr.Zero, 0);
			if (playingSound.IsAllocated) playingSound.Free();
		}

		public static void PlayBeep(uint freq, uint dur)
		{
			Beep(freq, dur);
		}

		/// <summary>
		/// A parsed song record: command 0 sounds freq for dur, command 1 pauses for dur, and
		/// SongPlayer skips any other command.
		/// </summary>
		internal struct Song
		{
			internal short command;
			internal short freq;
			internal short dur;
		}

		/// <summary>
		/// Reads the data as 16-bit values in machine byte order, in 6-byte records: command, freq,
		/// dur. A record is added to the list when the next record starts, the last one after the
		/// loop. An odd byte count makes the last ToInt16 throw.
		/// </summary>
		public static void PlayFDLSong(byte[] data)
		{
			List<Song> songList = new List<Song>();
			Song song = new Song();

			int cnt = 0;
			// Example: 12 bytes give values at n = 0, 2, 4 for the first record and n = 6, 8, 10
			// for the second; cnt chooses freq, then dur, for the two values after each command.
			for (int n = 0; n < data.Length; n += 2)
			{
				short item = BitConverter.ToInt16(data, n);

				if ((n % 6) == 0)
				{
					// n > 4 skips the add at n = 0, where song is still the empty starting record.
					if (n > 4) songList.Add(song);
					song = new Song();
					song.command = item;
					cnt = 0;
				}
				else if (cnt == 0)
				{
					song.freq = item;
					cnt++;
				}
				else if (cnt == 1)
				{
					song.dur = item;
					cnt++;
				}
			}
			// A last record cut short keeps its missing fields at 0; empty data adds nothing and
			// starts no thread.
			if (data.Length > 0) songList.Add(song);

			if (songList.Count > 0)
			{
				SongPlayer songPlayer = new SongPlayer(songList);
				// The song plays on its own thread, so this call returns at once. A new thread is
				// a foreground thread by default, so the process stays alive until the song ends,
				// and each call starts another thread.
				Thread thr = new Thread(songPlayer.PlaySong);
				thr.Start();
			}
		}

		/// <summary>
		/// Encodes a decimal as printable characters in 5-bit groups: it scales by 100000, shifts
		/// left so the lowest bit carries the sign (an even value is positive, an odd value
		/// negative), splits the value into groups with the least significant first, and offsets
		/// each group by 63.
		/// </summary>
		public static string EncodeSignedNumber(decimal num)
		{
			// The cast truncates toward zero, dropping digits past the fifth decimal, and throws
			// OverflowException when the scaled value leaves the int range (beyond about
			// ±21474.83). Example: 0.001 becomes 100, then 200 after the shift; -0.00001 becomes
			// -1, then -2, then inverts to the odd value 1.
			var num10 = (int)(num * 100000.0M);

			// Shift 1
			num10 <<= 1; // Bitshift left 1

			// If the number was negative, invert bits
			if (num10 < 0) num10 = ~num10;

			// Container for 5 bit chunks
			int n;
			// Groups are queued in the order they are written out, least significant first; 200 =
			// 6 * 32 + 8 gives 8, then 6.
			var chunks = new Queue();

			// For each 5 bit chunk
			while (num10 > 0)
			{
				// Shift right to get next 5 bits
				n = num10 >> 5;
				// Get the 5 bits we need
				var chunk = num10 - (n << 5);
				// Enqueue chunk
				chunks.Enqueue(chunk);
				num10 = n;
			}

			// Zero produces no groups in the loop, so one 0 group is queued and the result is the
			// single character with code 63.
			if (chunks.Count == 0) chunks.Enqueue(0);

			// Process chunks
			char asciiChunk;
			var sb = new StringBuilder();
			while (chunks.Count > 1)
			{
				// Every group but the last gets 0x20 set, so the end of a number is the first
				// character whose code minus 63 is below 0x20; all codes fall between 63 and 126.
				// For 0.001, (8 | 0x20) + 63 = 103 ('g') and 6 + 63 = 69 ('E') give "gE".
				asciiChunk = Convert.ToChar(((int)chunks.Dequeue() | 0x20) + 63);
				sb.Append(asciiChunk);
			}
			sb.Append(Convert.ToChar((int)chunks.Dequeue() + 63));

			return sb.ToString();
		}

        /// <summary>
        /// ERAD is in kilometres, since CalcDistanceFeet turns its result into feet by multiplying
        /// by 3280.
        /// </summary>
        private static double FLATTENING = 0.0033528106647474805;
        private static double ERAD = 6378.137;

        /// <summary>
        /// Get the distance in feet between two Lat / Lons
        /// </summary>
        /// <param name="lat1"></param>
        /// <param name="lon1"></param>
        /// <param name="lat2"></param>
        /// <param name="lon2"></param>
        /// <returns></returns>
        public static double CalcDistanceFeet(double lat1, double lon1, double lat2, double lon2)
        {

            double radLat1, radLon1, radLat2, radLon2;
            double avlat, ainv, hx, sinAinv, cosAinv, sinHx, cosHx, sinAvlat, cosAvlat;
            double s, c, g, r, a1, a1a2, d1;

            radLat1 = ToRadians(lat1);
            radLon1 = ToRadians(lon1);
            radLat2 = ToRadians(lat2);
            radLon2 = ToRadians(lon2);

            // Works on an ellipsoid: g is half the central angle, 2 * g * ERAD is the spherical
            // distance in km, and the FLATTENING terms correct it using the mean latitude avlat
            // and the half differences ainv and hx.
            avlat = (radLat1 + radLat2) / 2;

            ainv = (radLat1 - radLat2) / 2;
            hx = (radLon1 - radLon2) / 2;
            sinAinv = Math.Sin(ainv);
            cosHx = Math.Cos(hx);
            cosAvlat = Math.Cos(avlat);
            sinHx = Math.Sin(hx);
            sinAvlat = Math.Sin(avlat);
            cosAinv = Math.Cos(ainv);
            s = sinAinv * sinAinv * cosHx * cosHx + cosAvlat * cosAvlat * sinHx * sinHx;
            c = cosAinv * cosAinv * cosHx * cosHx + sinAvlat * sinAvlat * sinHx * sinHx;
            g = Math.Atan2(Math.Sqrt(s), Math.Sqrt(c));
            // When both points coincide, s and g are 0 and r below would be NaN.
            if (g == 0) return 0;
            r = Math.Sqrt(s * c) / g;
            a1 = (3 * r - 1) / (2 * c);
            a1a2 = (3 * r + 1) / (2 * s);
            // Example: (0, 0) to (0, 1) gives hx = -0.5 degrees, s = sin²(hx) and c = cos²(hx), so
            // g = 0.0087266 rad and d1 = 111.32 km; sinAvlat and sinAinv are 0, so both
            // corrections vanish and the result is about 365,100 ft.
            d1 = 2 * g * ERAD;

            d1 = d1 * (1 + FLATTENING * a1 * sinAvlat * sinAvlat * cosAinv * cosAinv - FLATTENING * a1a2 * cosAvlat * cosAvlat * sinAinv * sinAinv);

            return d1 * 3280; //convert to feet
        }

        public static double GetBearing(double latitude1, double longitude1, double latitude2, double longitude2)
        {
            /* Course Between 2 Points
                LAT1 ,LON1
                LAT2 ,LON2

                CD = 2*ASIN(SQRT((SIN((LAT1-LAT2)/2))**2 +COS(LAT1)*COS(LAT2)*(SIN(DLON/2))**2))

                TC1=ACOS((SIN(LAT2)-SIN(LAT1)*COS(CD))/(SIN(CD)*COS(LAT1)))
                IF SIN(LON2-LON1)<0
                TC1=2*PI-TC1
                ENDIF
                CONVERT COURSE TO DEGREES AND ALL LON NEG TO THE WEST
          */

            double a, c, c2, d;
            // convert to radians
            double lat1 = ToRadians(latitude1);
            double lon1 = ToRadians(longitude1);
            double lat2 = ToRadians(latitude2);
            double lon2 = ToRadians(longitude2);


            // c2 is the sine of half the central angle (haversine form); zero means the points
            // coincide.
            c2 =
                Math.Sqrt(Math.Pow(Math.Sin((lat1 - lat2) / 2), 2.0)
                + Math.Cos(lat1) * Math.Cos(lat2) * Math.Pow(Math.Sin((lon1 - lon2) / 2), 2.0)
                );
            if (c2 == 0)
            {
                return -1; // invalid
            }
            else
            {
                d = 2 * Math.Asin(c2);
                // c is the cosine of the initial course by the spherical law of cosines; rounding
                // can push it just past ±1, which the clamps undo so that Asin stays defined.
                c = (Math.Sin(lat2) - Math.Sin(lat1) * Math.Cos(d)) / (Math.Sin(d) * Math.Cos(lat1));

                if (c > 1)
                    c = 1;
                if (c < -1)
                    c = -1;
                // angle2 is the sine of the course, sqrt(1 - c²); zero means the course runs due
                // north or south.
                double angle2 = c * -c + 1;

                angle2 = Math.Sqrt(angle2);
                if (angle2 == 0)
                {
                    // Uses the degree inputs: equal longitudes give 0 going north and 180
                    // otherwise, and any other case gives -1.
                    double dLon = longitude2 - longitude1;
                    if (dLon == 0)
                    {
                        if (latitude1 < latitude2)
                        {
                            return 0;
                        }
                        else
                        {
                            return 180;
                        }
                    }
                    return -1; // invalid..

                }
                // Asin(-c) + pi/2 (2 * Atan(1) is pi/2) equals Acos(c), the course from 0 to pi on
                // the east side; a negative Sin(lon2 - lon1) puts the target west, so the course
                // is mirrored to 2pi - a. Example: (0, 0) to (0, 1) gives c = 0, a = pi/2 and 90.
                a = Math.Asin(-c) + 2 * Math.Atan(1);
                if (Math.Sin(lon2 - lon1) < 0)
                {
                    a = 2 * Math.PI - a;
                }


                // The result runs from 0 to 360 degrees, or is -1 from the early returns.
                return 180 / Math.PI * a;
            }
        }

        /// <summary>
        /// Calculate a new lat from a bearing and distance
        /// </summary>
        /// <param name="lat1"></param>
        /// <param name="lon1"></param>
        /// <param name="bearing"></param>
        /// <param name="distance"></param>
        /// <returns></returns>
        public static double GetNewLat(double lat1, double lon1, double bearing, double distance)
        {
            double newLat;
            // Bearings 0, 180 and 360 move along the meridian at 60 nautical miles per degree, so
            // 30 nm at 180 subtracts 0.5 degrees. They skip the formula below, whose Tan(T / 2) is
            // zero or close to it at 0 and 360 and very large at 180.
            if (bearing == 0 | bearing == 180 | bearing == 360)
            {
                if (bearing == 180)
                {
                    newLat = lat1 - (distance / 60);
                }
                else
                {
                    newLat = lat1 + (distance / 60);
                }
            }
            else
            {
                // x12 is the start's colatitude, d the distance as an arc in radians (10800
                // arc-minutes make pi), and T the bearing.
                double x12 = ToRadians(90.0 - lat1);
                double d = (Math.PI * distance) / 10800.0;
                double T = ToRadians(bearing);
                // By Napier's analogies a12 is the sum and a11 the difference of the two unknown
                // angles of the pole–start–end triangle, so A, half of a12 - a11, is the angle at
                // the pole.
                double a12 = 2 * Math.Atan(Math.Cos((x12 - d) / 2) / (Math.Cos((x12 + d) / 2) * Math.Tan(T / 2)));
                double a11 = 2 * Math.Atan(Math.Sin((x12 - d) / 2) / (Math.Sin((x12 + d) / 2) * Math.Tan(T / 2)));
                double A = (a12 - a11) / 2;
                // The new point is south of the equator when the cosine of its colatitude is negative.
                if (Math.Cos(x12) * Math.Cos(d) + Math.Sin(x12) * Math.Sin(d) * Math.Cos(T) < 0)
                {
                    // The sine rule gives the sine of the new colatitude, and Asin returns at most
                    // 90 degrees. Subtracting 90 yields minus the latitude for a northern end,
                    // which Abs makes positive, and the latitude itself for a southern end.
                    newLat = 180 * Math.Asin(Math.Sin(d) * Math.Sin(T) / Math.Sin(A)) / Math.PI - 90;
                }
                else
                {
                    newLat = Math.Abs(180 * Math.Asin(Math.Sin(d) * Math.Sin(T) / Math.Sin(A)) / Math.PI - 90);
                }
            }

            if (newLat > 90)
            {
                newLat -= 90;
            }
            else if (newLat < -90)
            {
                newLat = -1 * (newLat + 180);
            }

            return newLat;
        }

        /// <summary>
        /// Calculate a New Lon from a bearing and Distance
        /// </summary>
        /// <param name="lat1"></param>
        /// <param name="lon1"></param>
        /// <param name="bearing"></param>
        /// <param name="distance"></param>
        /// <returns></returns>
        public static double GetNewLon(double lat1, double lon1, double bearing, double distance)
        {
            double newLon;

            // Repeats GetNewLat's x12, d, T and A; A, the angle at the pole, is the change in
            // longitude, and bearings past 180 make Tan(T / 2) and so A negative, moving west.
            double x12 = ToRadians(90.0 - lat1);
            double d = (Math.PI * distance) / 10800.0;
            double T = ToRadians(bearing);
            double a12 = 2 * Math.Atan(Math.Cos((x12 - d) / 2) / (Math.Cos((x12 + d) / 2) * Math.Tan(T / 2)));
            double a11 = 2 * Math.Atan(Math.Sin((x12 - d) / 2) / (Math.Sin((x12 + d) / 2) * Math.Tan(T / 2)));
            double A = (a12 - a11) / 2;

            newLon = lon1 + (A * 180) / Math.PI;

            // Wraps once into -180 to 180; e.g. 179 + 2 = 181 becomes -179.
            if (newLon > 180)
            {
                newLon -= 360;
            }
            else if (newLon < -180)
            {
                newLon += 360;
            }

            return newLon;
        }

        /// <summary>
        /// Convert to Radians
        /// </summary>
        /// <param name="degrees"></param>
        /// <returns></returns>
        public static double ToRadians(double degrees)
        {
            double result = 0;
            result = degrees * Math.PI / 180;
            return result;
        }

		/// <summary>
		/// Converts some escaped codes back into their equalivalents
		/// </summary>
		/// <param name="input">The string to decode</param>
		/// <returns>The decoded string</returns>
		public static string GMLDecode(string input)
		{
			// Replacements run in order on the previous result, so "&amp;lt;" ends as "<"; the
			// "<BR>" match is case-sensitive, and a null input throws.
			string retVal = input.Replace("&amp;", @"&");
			retVal = retVal.Replace("&lt;", "<");
			retVal = retVal.Replace("&gt;", ">");
			retVal = retVal.Replace("&nbsp;", " ");
			retVal = retVal.Replace("<BR>", "\r\n");
			return retVal;
		}


		public static int GetTextHeight(Label lbl, string text, Graphics g)
		{
			// The height of text as it would wrap at the label's width in its font, including the
			// 12 pixels MeasureStringExtended adds.
			return (int)MeasureStringExtended(g, text, lbl.Font, lbl.Width).Height;
		}

		/// <summary>
		/// Rebuilds text with a line break wherever the growing line first measures wider than
		/// desWidth, then measures the rebuilt string once more and adds 12 to its height.
		/// </summary>
		private static SizeF MeasureStringExtended(Graphics g, string text, Font font, int desWidth)
		{
			var strTotal = String.Empty;
			var strLine = String.Empty;
			var charsAdded = 1;
			var numLines = 0;
			var spaceIndex = 0;
			var longerIndex = 0;
			var semiColonIndex = 0;
			var enterIndex = 0;
			var extendedBeyondBounds = false;
			//*******************
			// Measure first....
			//*******************
			var szOrig = g.MeasureString(text, font);
			if (szOrig.Width <= desWidth)
			{
				strTotal = text;
			}
			else
			{
				var textLength = text; 
				// Each pass grows the candidate line by one character and measures it, so long
				// text costs one MeasureString call per character.
				while (textLength.Length > 0)
				{
					// Once the candidate would pass the end of the remaining text, the rest fits
					// and is appended whole.
					if (charsAdded > textLength.Length)
					{
						strTotal += textLength;
						numLines++;
						break;
					}
					strLine = textLength.Substring(0, charsAdded);
					var szLine = (int)g.MeasureString(strLine, font).Width;
					if (szLine > desWidth)
					{
						// The break goes at the first existing CRLF, else at the last semicolon if
						// it comes after the last space, else at the last space; a break point at
						// position 0 fails the > 0 tests. Breaking at an existing CRLF adds no
						// extra line break.
						spaceIndex = strLine.LastIndexOf(" ");
						semiColonIndex = strLine.LastIndexOf(";");
						enterIndex = strLine.IndexOf("\r\n");
						if (enterIndex > 0)
						{ 
							longerIndex = enterIndex;
							extendedBeyondBounds = false;
						}
						else if (semiColonIndex > 0 && semiColonIndex > spaceIndex)
						{ 
							longerIndex = semiColonIndex;
							extendedBeyondBounds = true;
						}
						else if (spaceIndex > 0)
						{ 
							longerIndex = spaceIndex;
							extendedBeyondBounds = true;
						}
						else
						{ 
							longerIndex = 0;
							extendedBeyondBounds = true;
						}

						if (longerIndex > 0)
						{
							strTotal += textLength.Substring(0, longerIndex + 1);
							if (extendedBeyondBounds) strTotal += "\r\n";
							textLength = textLength.Substring(longerIndex + 1, (textLength.Length) - (longerIndex + 1));
							numLines++;
							charsAdded = 0;
						}
						else
						{
							// With no usable break point, the line is cut after the character that
							// overflowed, which stays on this line.
							strTotal += textLength.Substring(0, charsAdded);
							if (extendedBeyondBounds) strTotal += "\r\n";
							textLength = textLength.Substring(charsAdded, (textLength.Length) - charsAdded);
							numLines++;
							charsAdded = 0;
						}
					}
					// After a break charsAdded was reset to 0, so this makes the next candidate
					// one character long.
					charsAdded++;
				}
			}
			var strLabel = g.MeasureString(strTotal, font);
			strLabel.Height += 12;
			return strLabel;
		}

    }
}
