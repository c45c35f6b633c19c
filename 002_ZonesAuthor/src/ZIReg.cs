using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace ZonesAuthor {
	/// <summary>
	/// Every value lives under HKCU\Software\Jalletra\Zones Of Influence\ZonesAuthor and one named
	/// subkey.
	/// </summary>
	public class ZIReg {
		// Registry subkeys
		const string Subkey_Software = @"Software";
		const string Subkey_Jalletra = @"Jalletra";
		const string Subkey_Zones = @"Zones Of Influence";
		const string Subkey_ZIAuthor = @"ZonesAuthor";

		public static MRUFile[] GetMRUFiles() {
			MRUFile[] files = null;
			string keyName = "Recent File List";

			//Open the Recent File List subkey
			string subkey = Subkey_Software + @"\" + Subkey_Jalletra + @"\" +
				Subkey_Zones + @"\" + Subkey_ZIAuthor + @"\" + keyName;
			using(RegistryKey ks = Registry.CurrentUser.OpenSubKey(subkey)) {
				//Get the names of the values, "1" the newest
				string[] names = ks.GetValueNames();
				Array.Sort(names);
				// An empty key yields null instead of an empty array, so callers must check for
				// null.
				if(names.Length == 0)
					return null;
				files = new MRUFile[names.Length];
				int i = 0;
				foreach(string name in names) {
					// files[i] is written through the array element directly, which only works
					// because MRUFile is a struct; with a class every element would start null.
					files[i].file = ks.GetValue(name).ToString();
					files[i].key = name;
					i++;
				}
			}
			return files;
		}

		public static void DeleteMRUFiles() {
			string keyName = "Recent File List";

			//Open the Recent File List subkey
			string subkey = Subkey_Software + @"\" + Subkey_Jalletra + @"\" +
				Subkey_Zones + @"\" + Subkey_ZIAuthor + @"\" + keyName;
			using(RegistryKey ks = Registry.CurrentUser.OpenSubKey(subkey, true)) {
				//Get the names of the values
				string[] names = ks.GetValueNames();
				if(names.Length == 0)
					return;
				foreach(string name in names)
					ks.DeleteValue(name);
			}
		}

		public static void WriteMRUFile(string fileName) {
			// The old list is read before it is cleared, because the rewrite below needs those
			// names to rebuild the order.
			MRUFile[] files = GetMRUFiles();
			if(files != null)
				DeleteMRUFiles();

			string keyName = "Recent File List";

			//Open the Recent File List subkey
			string subkey = Subkey_Software + @"\" + Subkey_Jalletra + @"\" +
				Subkey_Zones + @"\" + Subkey_ZIAuthor + @"\" + keyName;
			using(RegistryKey ks = Registry.CurrentUser.OpenSubKey(subkey, true)) {
				// The new file always takes value "1", so the most recent entry is first in the
				// list that GetMRUFiles reads back.
				ks.SetValue("1", fileName);
				int i = 2;
				if(files != null)
					foreach(MRUFile file in files) {
						// A file already in the list is skipped, so reopening it moves it to the
						// top instead of adding a duplicate.
						if(file.file != fileName) {
							ks.SetValue(i.ToString(), file.file);
							i++;
							// Values "2" to "4" hold older files, so the list keeps four entries
							// at most, counting the new one.
							if(i > 4)
								break;
						}
					}
			}
		}
		public static void SetCartridgeInfo(string name, string data) {
			string keyName = "Cartridge Info";

			//Open the Cartridge Info subkey
			string subkey = Subkey_Software + @"\" + Subkey_Jalletra + @"\" +
				Subkey_Zones + @"\" + Subkey_ZIAuthor + @"\" + keyName;
			using(RegistryKey ks = Registry.CurrentUser.OpenSubKey(subkey, true)) {
				ks.SetValue(name, data);
			}
		}

		public static void SetGeneralInfo(string name, string data) {
			string keyName = "General";

			//Open the General subkey
			string subkey = Subkey_Software + @"\" + Subkey_Jalletra + @"\" +
				Subkey_Zones + @"\" + Subkey_ZIAuthor + @"\" + keyName;
			using(RegistryKey ks = Registry.CurrentUser.OpenSubKey(subkey, true)) {
				ks.SetValue(name, data);
			}
		}

		public static void SetZonesInfo(string name, string data) {
			string keyName = "Zones";

			//Open the Zones subkey
			string subkey = Subkey_Software + @"\" + Subkey_Jalletra + @"\" +
				Subkey_Zones + @"\" + Subkey_ZIAuthor + @"\" + keyName;
			using(RegistryKey ks = Registry.CurrentUser.OpenSubKey(subkey, true)) {
				ks.SetValue(name, data);
			}
		}

		public static RegValue[] GetRegValues(string key) {
			RegValue[] values = null;
			//Open the requested subkey
			string subkey = Subkey_Software + @"\" + Subkey_Jalletra + @"\" +
				Subkey_Zones + @"\" + Subkey_ZIAuthor + @"\" + key;
			using(RegistryKey ks = Registry.CurrentUser.OpenSubKey(subkey)) {
				//Get the names of the values
				string[] names = ks.GetValueNames();
				if(names.Length == 0)
					return null;
				values = new RegValue[names.Length];
				int i = 0;
				foreach(string name in names) {
					values[i].name = name;
					values[i].data = ks.GetValue(name).ToString();
					i++;
				}
			}
			return values;
		}

		/// <summary>
		/// An installer made the subkeys and their values; the start writes those that are missing.
		/// </summary>
		public static void WriteDefaults() {
			string[,] defaults = {
				{ "General", "Coordinates", "dmm" },
				{ "General", "Image Folder", Environment.GetFolderPath(Environment.SpecialFolder.MyPictures) },
				{ "General", "DefaultUOM", "Metric" },
				{ "General", "ZoneDistanceToCorner", "50" },
				{ "General", "ZoneProximity", "50" },
				{ "Zones", "DistanceRange", "-1" },
				{ "Zones", "DistanceRangeUom", "Meters" },
				{ "Zones", "ProximityRange", "50" },
				{ "Zones", "ProximityRangeUom", "Meters" },
				{ "Recent File List", null, null },
				{ "Cartridge Info", null, null } };
			for(int i = 0; i < defaults.GetLength(0); i++) {
				string subkey = Subkey_Software + @"\" + Subkey_Jalletra + @"\" +
					Subkey_Zones + @"\" + Subkey_ZIAuthor + @"\" + defaults[i, 0];
				using(RegistryKey ks = Registry.CurrentUser.CreateSubKey(subkey)) {
					if(defaults[i, 1] != null && ks.GetValue(defaults[i, 1]) == null)
						ks.SetValue(defaults[i, 1], defaults[i, 2]);
				}
			}
		}

		/// <summary>
		/// Returns a default RegValue when the key is empty or no value has the given name.
		/// </summary>
		public static RegValue GetRegValue(string key, string subkey) {
			RegValue result = new RegValue();
			RegValue[] values=GetRegValues(key);
			if(values == null)
				return result;
			foreach(RegValue value in values) {
				if(value.name==subkey) {
					result = value ;
					break;
				}
			}
			return result;
		}
	}

	/// <summary>
	/// A recent file: its path and the value name ("1" to "4") it is kept under.
	/// </summary>
	public struct MRUFile {
		public string file;
		public string key;
	}

	/// <summary>
	/// A value of a subkey: its name and its data as text.
	/// </summary>
	public struct RegValue {
		public string name;
		public string data;
	}
}
