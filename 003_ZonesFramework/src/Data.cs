/*
 * Provides static helpers for a zone-based cartridge framework. It saves a Cartridge to a binary
 * .bz file beside its source file and reads one back, restricting which types the stream may
 * create. It parses enums through reflection and reads their Description attributes, and maps
 * type-name strings to framework types and their nested Actions types. It finds a cartridge object
 * by Guid and type name, and builds a ZoneCollection from an XML document, using EnumParse to read
 * each zone's distance unit.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;
using System.IO;

using ZonesFramework;
using static ZonesFramework.Enums;

namespace ZonesFramework
{
	public class Data 
	{
		public static string pw = "PASSWORD_PLACEHOLDER";

		//===================================================================================
        private static string GetZObjectCartridgeType(Object obj)
        {
            // Returns the runtime class name, so a Zone passed in yields "Zone" rather than the
            // base name; anything that is not a ZObject, including null, yields an empty string.
            if (obj is ZObject)
                return obj.GetType().Name;
            return "";
        }

		//===================================================================================
        public static void SaveSerial(Cartridge cart)
        {
            // The output path keeps the cartridge's folder and base name and swaps the extension,
            // so "C:\carts\tour.gwz" becomes "C:\carts\tour.bz".
            string filename = Path.Combine(Path.GetDirectoryName(cart.FileName),
                Path.GetFileNameWithoutExtension(cart.FileName)) + ".bz";

            // FileMode.Create truncates an existing .bz of the same name, so each save replaces
            // the previous one.
            FileStream FS = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.Write);

            BinaryFormatter BF = new BinaryFormatter();
            // Writes the whole object graph reachable from the cartridge, so every object it
            // references must be serializable or this call throws.
            BF.Serialize(FS, cart);
            FS.Close();
        }
		//===================================================================================

		//===================================================================================
        public static Cartridge OpenSerial(string fname)
        {
            FileStream FS = new System.IO.FileStream(fname,
                System.IO.FileMode.Open,
                System.IO.FileAccess.Read,
                System.IO.FileShare.Read);

            BinaryFormatter BF = new BinaryFormatter();
            // The binder must be set before Deserialize, so that every type name read from the
            // stream passes through CartridgeBinder.BindToType before an instance is made.
            BF.Binder = new CartridgeBinder();
            // The root object must be a Cartridge; any other permitted root type makes this cast
            // throw InvalidCastException.
            Cartridge cart = (Cartridge)BF.Deserialize(FS);
            FS.Close();
            return cart;
        }

        /// <summary>
        /// Lets a .bz file make only the types a saved cartridge holds: the framework's own, the
        /// plain values, ArrayList, Hashtable, and lists and arrays of these.
        /// </summary>
        private sealed class CartridgeBinder : System.Runtime.Serialization.SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Resolves the name the stream recorded; a type that cannot be resolved comes back
                // null and is rejected just like a disallowed one.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsCartridgeType(type))
                    throw new System.Runtime.Serialization.SerializationException("A cartridge does not hold " + typeName);
                return type;
            }

            private static bool IsCartridgeType(Type type)
            {
                // Arrays are judged by their element type, recursively, so int[] and Zone[][] pass
                // only because int and Zone do.
                if (type.IsArray)
                    return IsCartridgeType(type.GetElementType());
                // Only List<T> is unwrapped; any other generic type, such as a Dictionary, falls
                // through to the final test and passes only if it is declared in this assembly.
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>))
                    return IsCartridgeType(type.GetGenericArguments()[0]);
                // Any type declared in the same assembly as Data passes, as do primitives, enums,
                // strings, decimal, DateTime, Guid and the two non-generic collections.
                return type.Assembly == typeof(Data).Assembly || type.IsPrimitive || type.IsEnum || type == typeof(string)
                    || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(Guid)
                    || type == typeof(System.Collections.ArrayList) || type == typeof(System.Collections.Hashtable);
            }
        }
		//===================================================================================

		//===================================================================================
        public static object EnumParse(Type enumType, string value, bool ignoreCase)
        {
            long result = 0;

            // Enum members are public static fields, so looking up a field by name and reading its
            // value gives the member's value, which is then widened to long to fit any underlying
            // type.
            try
            {
                if (ignoreCase)
                {
                    // With ignoreCase, "feet" finds a member named Feet; if GetField finds nothing
                    // it returns null, and the resulting exception sends control to the numeric
                    // fallback below.
                    result = (long)Convert.ChangeType(enumType.GetField(value, BindingFlags.Static | BindingFlags.Public | BindingFlags.IgnoreCase).GetValue(null), result.GetType());
                }
                else
                {
                    result = (long)Convert.ChangeType(enumType.GetField(value, BindingFlags.Static | BindingFlags.Public).GetValue(null), result.GetType());
                }
            }
            catch
            {
                // If passed a string that is not an enum name, try to convert it to the underlying enum it 
                // hopefully represents and then convert it back to long
                try
                {
                    // Treats the string as a number of the enum's underlying type, so "2" for an
                    // int-based enum yields the member whose value is 2; no check is made that the
                    // number is a named member.
                    result = (long)Convert.ChangeType(Enum.ToObject(enumType, Convert.ChangeType(value, Enum.GetUnderlyingType(enumType))), typeof(long));
                }
                //If not, throw an exception.
                catch
                {
                    // Reached when the string is neither a member name nor a number convertible to
                    // the underlying type, such as "abc" for an int-based enum.
                    throw new ArgumentException("value is a name, but not one of the named constants defined for the enumeration.");
                }
            }
            // Boxes the long back into the requested enum type, so callers cast the result, as
            // ImportZoneWalkerFile does with DistanceUom.
            return Enum.ToObject(enumType, result);
        }
		//===================================================================================

		//===================================================================================
        public static string[] GetNames(Type enumType)
        {
            // Only a type whose direct base is System.Enum is accepted; any other type throws.
            if (enumType.BaseType == typeof(Enum))
            {
                // The public static fields of an enum are exactly its named members, returned in
                // the order reflection lists them.
                FieldInfo[] fields = enumType.GetFields(BindingFlags.Static | BindingFlags.Public);
                string[] names = new string[fields.Length];
                for (int i = 0; i < fields.Length; i++)
                    names[i] = fields[i].Name;
                return names;
            }
            throw new ArgumentException("enumType parameter is not a System.Enum");
        }
		//===================================================================================

		//===================================================================================
        public static string GetEnumDescription(Enum value)
        {
            // Get the Description attribute value for the enum value
            FieldInfo fi = value.GetType().GetField(value.ToString());
            // Only an attribute placed directly on the field is read, since inherit is false.
            System.ComponentModel.DescriptionAttribute[] attributes =
                (System.ComponentModel.DescriptionAttribute[])fi.GetCustomAttributes
                (typeof(System.ComponentModel.DescriptionAttribute), false);
            // Falls back to the member name when no Description attribute is present.
            if (attributes.Length > 0)
                return attributes[0].Description;
            else
                return value.ToString();
        }
		//===================================================================================

		//==============================================================
		public static Type GetObjectType(string name)
		{
			Type type = null;
			// Matching is exact and case-sensitive, and there is no entry for ZGps; any unmatched
			// name returns null.
			switch(name)
			{
				case "Cartridge":
					type = typeof(Cartridge);
					break;

				case "Zone":
					type = typeof(Zone);
					break;

				case "Item":
					type = typeof(Item);
					break;

				case "Task":
					type = typeof(Task);
					break;

				case "Character":
					type = typeof(Character);
					break;

				case "ZTimer":
					type = typeof(ZTimer);
					break;

				case "ZVariable":
					type = typeof(ZVariable);
					break;

				case "SystemVariable":
					type = typeof(SystemVariable);
					break;

				case "ZMedia":
					type = typeof(ZMedia);
					break;

				case "ZInput":
					type = typeof(ZInput);
					break;
			}

			return type;
		}
		//==============================================================
		
		//==============================================================
		public static Type GetObjectTypeActions(string name)
		{
			Type type = null;
			// Besides the class names, this accepts short aliases such as "Timer" and "Media"; an
			// unmatched name returns null.
			switch(name)
			{
				case "Cartridge":
					type = typeof(Cartridge.Actions);
					break;

				case "Zone":
					type = typeof(Zone.Actions);
					break;

				case "Item":
					type = typeof(Item.Actions);
					break;

				case "Task":
					type = typeof(Task.Actions);
					break;

				case "Character":
					type = typeof(Character.Actions);
					break;

				case "ZTimer":
				case "Timer":
					type = typeof(ZTimer.Actions);
					break;

				case "ZVariable":
				case "Variable":
				// SystemVariable has no Actions type of its own here and shares the one for
				// ZVariable.
				case "SystemVariable":
					type = typeof(ZVariable.Actions);
					break;

				case "ZMedia":
				case "Media":
					type = typeof(ZMedia.Actions);
					break;

				case "ZGps":
				case "Gps":
					type = typeof(ZGps.Actions);
					break;
                case "ZInput":
                case "Input":
                    type = typeof(ZInput.Actions);
                    break;
			}

			return type;
		}
		//==============================================================

		//==============================================================
		// Find Object of Specific Type described by an id
		private static ZObject FindCartridgeObject(Guid id, string type, Cartridge cartridge)
		{
			ZObject obj = null;
			// The type name is lowercased first, so "Zone", "zone" and "ZONE" all match; a null
			// type throws before any lookup, and an unknown type returns null.
			switch(type.ToLower())
			{
				case "cartridge":
					obj = cartridge;
					break;

				case "zone":
					obj = cartridge.Zones[ id ];
					break;

				case "item":
					obj = cartridge.Items[ id ];
					break;

				case "task":
					obj = cartridge.Tasks[ id ];
					break;

				case "character":
					obj = cartridge.Characters[ id ];
					break;

				case "ztimer":
					obj = cartridge.Timers[ id ];
					break;

				case "zvariable":
					obj = cartridge.Variables[ id ];
					break;

				case "systemvariable":
					// System variables are found by a linear scan for the first matching Id, and
					// the result stays null if none matches.
					foreach(SystemVariable systemVariable in cartridge.SystemVariables)
					{
						if(id == systemVariable.Id)
						{
							obj = systemVariable;
							break;
						}
					}
					break;

				case "zmedia":
					obj = cartridge.Media[ id ];
					break;

				case "zinput":
					obj = cartridge.ZInputs[id];
					break;

				case "zgps":
					// The Guid is ignored for GPS; each call builds a fresh ZGps rather than
					// looking one up in the cartridge.
					obj = new ZGps();
					break;
			}

			return obj;
		}
		//==============================================================

		//=========================================================================
        public static ZoneCollection ImportZoneWalkerFile(XmlDocument doc)
        {
            // Create a zone collection
            ZoneCollection zc = new ZoneCollection();
            int iZoneCounter = 0;

            string sName = "";
            string sDescription = "";
            Zone newZone = null;

            // Create an enumeration of all zones
            XmlNodeList mapZones = doc.GetElementsByTagName("zone");
            if (mapZones == null)
                throw new Exception("No Zones in the import file");

            // Step through each zone in the zone collection and add each one
            foreach (XmlNode zone in mapZones)
            {
                ZoneShape zs = new ZoneShape();
                // The name attribute is required; if it is missing, Attributes returns null and
                // the exception leaves the whole import.
                sName = zone.Attributes["name"].Value;
                try
                {
                    // When both attributes exist, a description "Park" with timestamp "12:00"
                    // becomes "12:00 UTC" then a line break then "Park"; if either is missing the
                    // description is empty.
                    sDescription = zone.Attributes["timestamp"].Value + " UTC\r\n" + zone.Attributes["description"].Value;
                }
                catch
                {
                    sDescription = "";
                }
                try
                {
                    // A missing Type attribute throws here and is handled by the outer catch,
                    // which builds the same Vector zone as the default branch.
                    switch (zone.Attributes["Type"].Value)
                    {
                        case "Vector":
                            {
                                zs.Type = ZoneTypes.Vector;
                                try
                                {
                                    zs.DistanceUom = (DistanceUom)EnumParse(typeof(DistanceUom), zone.Attributes["DistanceUOM"].Value, true);
                                }
                                catch
                                {
                                    zs.DistanceUom = DistanceUom.Feet;
                                }
                                newZone = new Zone(sName, sDescription, zs);
                                newZone.DistanceRange = 1500;
                                newZone.OnProximityRange = 500;
                                break;
                            }
                        // Radial zones keep the Zone constructor's range values; only Vector zones
                        // get the fixed 1500 and 500.
                        case "Radial":
                            {
                                zs.Type = ZoneTypes.Radial;
                                try
                                {
                                    zs.DistanceUom = (DistanceUom)EnumParse(typeof(DistanceUom), zone.Attributes["DistanceUOM"].Value, true);
                                }
                                catch
                                {
                                    zs.DistanceUom = DistanceUom.Feet;
                                }
                                newZone = new Zone(sName, sDescription, zs);
                                break;
                            }
                        // Any unrecognised Type value is treated as Vector.
                        default:
                            {
                                zs.Type = ZoneTypes.Vector;
                                try
                                {
                                    zs.DistanceUom = (DistanceUom)EnumParse(typeof(DistanceUom), zone.Attributes["DistanceUOM"].Value, true);
                                }
                                catch
                                {
                                    zs.DistanceUom = DistanceUom.Feet;
                                }
                                newZone = new Zone(sName, sDescription, zs);

                                //Vector Type zones for ZoneWalker do not have properties for these:
                                newZone.DistanceRange = 1500;
                                newZone.OnProximityRange = 500;
                                break;
                            }
                    }
                }
                catch
                {
                    // This catch also runs if anything inside the switch throws, including the
                    // Zone constructor, so the zone is rebuilt as a Vector.
                    zs.Type = ZoneTypes.Vector;
                    try
                    {
                        zs.DistanceUom = (DistanceUom)EnumParse(typeof(DistanceUom), zone.Attributes["DistanceUOM"].Value, true);
                    }
                    catch
                    {
                        zs.DistanceUom = DistanceUom.Feet;
                    }
                    newZone = new Zone(sName, sDescription, zs);
                    newZone.DistanceRange = 1500;
                    newZone.OnProximityRange = 500;
                }
                // The invariant culture makes "47.6" parse with a dot as the decimal separator
                // whatever the machine's locale; a missing or non-numeric lat or lon throws and
                // ends the import.
                newZone.OriginalPoint.Latitude = Convert.ToDouble(zone.Attributes["lat"].Value, CultureInfo.InvariantCulture);
                newZone.OriginalPoint.Longitude = Convert.ToDouble(zone.Attributes["lon"].Value, CultureInfo.InvariantCulture);

                //============ Get all ZonePoints for this zone ==============
                foreach (XmlNode ow in zone.ChildNodes)
                {
                    // Every grandchild of the zone element is read as one point, so points from
                    // all child groups are appended to a single collection in document order.
                    foreach (XmlNode t in ow.ChildNodes)
                    {
                        ZonePoint zp = new ZonePoint();
                        zp.Latitude = Convert.ToDouble(t.Attributes["lat"].Value, CultureInfo.InvariantCulture);
                        zp.Longitude = Convert.ToDouble(t.Attributes["lon"].Value, CultureInfo.InvariantCulture);
                        // The import always records altitude as 0.
                        zp.Altitude = 0;
                        newZone.ZonePointCollection.Add(zp);
                    }
                }
                newZone.Visible = true;
                zc.Add(newZone);
                iZoneCounter++;
            }
            return zc;
        }
        //=========================================================================
	}
}
