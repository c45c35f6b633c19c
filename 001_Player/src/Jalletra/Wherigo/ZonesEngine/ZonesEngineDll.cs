using System;
using System.Text;
using System.Collections;
using System.Runtime.InteropServices;
using Jalletra.Wherigo.ZonesEngine;

namespace Jalletra.Wherigo.ZonesEngine
{
    public class ZonesEngineDll
    {
        #region Constants
        // Use these structures for NULL parameters
        //
        public static readonly ZonePoint INVALID_ZONEPOINT = new ZonePoint(360.0, 360.0, 360.0);

        // Boolean
        public static readonly int TRUE = 1;
        /// <summary>
        /// The engine's booleans are C ints. Results are compared against these values, not against
        /// bool.
        /// </summary>
        public static readonly int FALSE = 0;
        #endregion

        #region Private Variables
        /// <summary>
        /// This holds a reference to every delegate passed to the engine, keyed by event. It keeps
        /// the garbage collector from freeing a delegate while native code can still call it. An
        /// entry is removed only after the engine confirms deregistration.
        /// </summary>
        private static Hashtable _registeredDelegates = new Hashtable();
        #endregion

        #region Utility Definition
        public class Utility
        {
            ///
            /// Converts a null terminated UTF8 C-string to a string
            ///
            /// Pointer pointing to the beginning of the C-string
            /// A .NET framework compliant string
            public static string PtrToStringAnsi(IntPtr ptr)
            {
                // A null pointer maps to a null string rather than an empty one. Every string
                // property built on this method can therefore return null.
                if (ptr == IntPtr.Zero)
                    return null;

                StringBuilder sb = new StringBuilder();
                int index = 0;
                ArrayList bytes = new ArrayList();

                // This reads one byte at a time until the first zero byte. The pointer must
                // therefore reference a zero-terminated buffer, or the read runs past its end.
                byte c = Marshal.ReadByte(ptr, index++);
                while (c != 0)
                {
                    bytes.Add(c);
                    c = Marshal.ReadByte(ptr, index++);
                }

                byte[] chars = (byte[])bytes.ToArray(typeof(byte));

                // The collected bytes are decoded as UTF-8, despite the Ansi in the method name.
                return Encoding.UTF8.GetString(chars);
            }

            ///
            /// Converts .NET framework string to a byte array that can be passed
            /// to the Zones Engine library.
            ///
            /// The .NET framework compliant string
            /// Byte array that represents the string
            public static byte[] StringToByteArray(string str)
            {
                // A null string becomes an empty array with no terminator. The engine receives an
                // empty array in that case, not a zero-length C string, and OpenCartridgeFile
                // relies on this for an absent sync folder.
                if (str == null)
                    return new byte[0];
                // A zero character is appended before encoding, so the native side receives a
                // terminated C string. For example, "ab" becomes the 3 bytes 'a', 'b', 0.
                return System.Text.Encoding.UTF8.GetBytes(str + '\0');
            }

            ///
            /// Converts an unmanaged pointer to a specified structure type
            ///
            /// The type of structure to convert to
            /// The pointer to convert
            /// The structure that represents the data pointed to by the pointer
            public static T PtrToParamStruct<T>(IntPtr ptr)
            {
                T obj = (T)Marshal.PtrToStructure(ptr, typeof(T));
                return obj;
            }




            ///
            /// Converts a tm structure (returned by engine) to a Date Time Object
            ///
            /// The tm structure to convert
            /// The DateTime object that reprents the tm object
            public static DateTime TmToDateTime(tm date)
            {
                // C tm fields are offset from DateTime's: years count from 1900 and months start
                // at 0. For example, tm_year 108 with tm_mon 0 gives year 2008, month 1.
                // Out-of-range fields make the DateTime constructor throw.
                return new DateTime( date.tm_year + 1900, date.tm_mon + 1, date.tm_mday,
                    date.tm_hour, date.tm_min, date.tm_sec);
            }
        }
        #endregion

        #region Enumerations
        ///
        /// Log Message Level
        ///
        public enum LogMessageLevel
        {
            Debug = 0,
            Cartridge = 1,
            Info = 2,
            Warning = 3,
            Error = 4
        }

        ///
        /// BZCObjectType
        ///
        public enum BZCObjectType
        {
            Unknown = 0,
            ZObject = 1,
            ZCartridge = 2,
            Zone = 3,
            ZItem = 4,
            ZTask = 5,
            ZCharacter = 6,
            ZTimer = 7,
            ZMedia = 8,
            ZInput = 9
        }

        ///
        /// MediaType
        ///
        public enum MediaType
        {
            Unknown = 0,
            // Images
            BMP = 1,
            PNG = 2,
            JPG = 3,
            GIF = 4,
            // Sounds
            WAV = 17,
            MP3 = 18,
            FDL = 19,
            SND = 20,
            // Flash (Not Yet Supported)
            SWF = 33,
            // ASCCI Text
            TXT = 49,
            OGG = 21
        }

        ///
        /// InputType
        ///
        public enum InputType
        {
            Unknown = 0,
            Text = 1,
            Number = 2,
            MultipleChoice = 3
        }

        ///
        /// ShowScreenType
        ///
        public enum ShowScreenType
        {
            MainScreen = 0,
            LocationsScreen = 1,
            ItemsScreen = 2,
            InventoryScreen = 3,
            TasksScreen = 4,
            DetailsScreen = 5
        }

        ///
        /// CallbackEvent
        ///
        public enum CallbackEvent
        {
            RegisterAll = 0,
            MessageBox = 1,
            PlayAudio = 2,
            ShowStatusText = 3,
            GetInput = 4,
            ZoneStateChanged = 5,
            InventoryChanged = 6,
            AttributeChanged = 7,
            CommandChanged = 8,
            CartridgeEvent = 9,
            ShowScreenEvent = 10,
            EngineErrorEvent = 11,
            DebugLuaOutput = 12,
            LogMessageEvent = 13,
            Notify = 14
        }

        ///
        /// CharacterGender
        ///
        public enum CharacterGender
        {
            Unknown = 0,
            It = 1,
            Male = 2,
            Female = 3
        }

        ///
        /// CharacterType
        ///
        public enum CharacterType
        {
            Unknown = 0,
            NonPC = 1,
            PC = 2
        }

        ///
        /// ZoneStateType
        ///
        public enum ZoneStateType
        {
            Unknown = 0,
            Inside = 1,
            InProximity = 2,
            Distant = 3,
            NotInRange = 4
        }

        ///
        /// ShowObjectsType
        ///
        public enum ShowObjectsType
        {
            Unknown = 0,
            Never = 1,
            OnEnter = 2,
            OnProximity = 3,
            Always = 4
        }

        ///
        /// CartridgeCommand
        ///
        public enum CartridgeCommandType
        {
            Unknown = 0,
            Start = 1,
            Sync = 2,
            Complete = 3
        }

        ///
        /// CartridgeActivity
        ///
        public enum CartridgeActivity
        {
            Unknown = 0,
            TourGuide = 1,
            Puzzle = 2,
            Fiction = 3,
            Geocache = 4
        }

        ///
        /// TaskCorrectStates
        ///
        public enum TaskCorrectStates
        {
            Unknown = 0,
            None = 1,
            Correct = 2,
            NotCorrect = 3
        }

        ///
        /// Error Type
        ///
        public enum EngineErrorType
        {
            eeetOther = 0,
            eeetEngine = 1,
            eeetLua = 2
        }

        ///
        /// AttributeChangedType
        ///
        public enum AttributeChangedType
        {
            Unknown = 0,
            Name = 1,
            Description = 2,
            Visible = 3,
            Media = 4,
            Icon = 5,
            Active = 6,
            CharGender = 7,
            CharType = 8,
            TaskComplete = 9,
            TaskCorrect = 10
        }

        ///
        /// MessageBox InputType
        ///
        public enum MessageBoxInputType
        {
            Cancelled = 0,
            Button1 = 1,
            Button2 = 2
        }

        ///
        /// Lua Var Type, Not a C# type, but used for Lua Functions
        ///
        public enum LuaVarType
        {
            Nil			= 0,
            Boolean		= 1,
            LightUserData = 2,
            Number		= 3,
            String		= 4,
            Table		= 5,
            Function	= 6,
            UserData	= 7,
            Thread		= 8,
        };
        #endregion

        #region Structures
        ///
        /// Zone Point Structure
        ///
        [StructLayout(LayoutKind.Sequential)]
            public struct ZonePoint
        {
            // z_double
            public double Latitude;
            // z_double
            public double Longitude;
            // z_double
            public double Altitude;

            public ZonePoint(double latitude, double longitude, double altitude)
            {
                Latitude = latitude;
                Longitude = longitude;
                Altitude = altitude;
            }
        };

        ///
        /// UTC Time Structure
        ///
        [StructLayout(LayoutKind.Sequential)]
            public struct tm
        {
            /*seconds,  range 0 to 59*/
            public int tm_sec;
            /*minutes, range 0 to 59*/
            public int tm_min;
            /*hours, range 0 to 23*/
            public int tm_hour;
            /*day of the month, range 1 to 31*/
            public int tm_mday;
            /*month, range 0 to 11*/
            public int tm_mon;
            /*years since 1900*/
            public int tm_year;
            /*days since Sunday, range 0 to 6*/
            public int tm_wday;
            /*days since January 1, range 0 to 365*/
            public int tm_yday;
            /*Daylight Savings Time flag*/
            public int tm_isdst;
        };

        ///
        /// CartridgeHeader Structure
        ///
        [StructLayout(LayoutKind.Sequential)]
            public struct CartridgeHeader
        {
            /*z_longType*/
            public long PlayerId;

            /*ZonesPoint*/
            public ZonePoint StartingLocation;

            /* tm structure*/
            public tm tmCreated;

            /* short*/
            public short MediaRecordIdx;
            /* short*/
            public short IconRecordIdx;

            /* eAppTypes*/
            public CartridgeActivity Activity;

            /*Pointer To String*/
            public IntPtr szPlayerName;
            /*Pointer To String*/
            public IntPtr szCartridgeName;
            /*Pointer To String*/
            public IntPtr szCartridgeId;
            /*Pointer To String*/
            public IntPtr szCartridgeDescription;
            /*Pointer To String*/
            public IntPtr szStartingLocationDescription;
            /*Pointer To String*/
            public IntPtr szVersion;
            /*Pointer To String*/
            public IntPtr szAuthor;
            /*Pointer To String*/
            public IntPtr szCompany;
            /*Pointer To String*/
            public IntPtr szTargetDevice;
            /*Pointer To String*/
            public IntPtr szActivityName;

            ///
            /// Synthesized String Property
            ///
            public string PlayerName
            {
                get { return Utility.PtrToStringAnsi(szPlayerName); }
            }

            ///
            /// Synthesized String Property
            ///
            public string CartridgeName
            {
                get { return Utility.PtrToStringAnsi(szCartridgeName); }
            }

            ///
            /// Synthesized String Property
            ///
            public string CartridgeId
            {
                get { return Utility.PtrToStringAnsi(szCartridgeId); }
            }

            ///
            /// Synthesized String Property
            ///
            public string CartridgeDescription
            {
                get { return Utility.PtrToStringAnsi(szCartridgeDescription); }
            }

            ///
            /// Synthesized String Property
            ///
            public string StartingLocationDescription
            {
                get { return Utility.PtrToStringAnsi(szStartingLocationDescription); }
            }

            ///
            /// Synthesized String Property
            ///
            public string Version
            {
                get { return Utility.PtrToStringAnsi(szVersion); }
            }

            ///
            /// Synthesized String Property
            ///
            public string Author
            {
                get { return Utility.PtrToStringAnsi(szAuthor); }
            }

            ///
            /// Synthesized String Property
            ///
            public string Company
            {
                get { return Utility.PtrToStringAnsi(szCompany); }
            }

            ///
            /// Synthesized String Property
            ///
            public string TargetDevice
            {
                get { return Utility.PtrToStringAnsi(szTargetDevice); }
            }

            ///
            /// Synthesized DateTime Property
            ///
            public DateTime CreationDate
            {
                get { return Utility.TmToDateTime(tmCreated); }
            }

            ///
            /// Synthesized String Property
            ///
            public string ActivityName
            {
                get { return Utility.PtrToStringAnsi(szActivityName); }
            }
        }

        ///
        /// Synchronization File Structure
        ///
        [StructLayout(LayoutKind.Sequential)]
            public struct SyncFileHeader
        {
            public ZonePoint SyncLocation;

            public tm tmCartDate;

            public tm tmSyncDate;

            public IntPtr szCartName;
            public IntPtr szPlayerName;
            public IntPtr szTargetDevice;
            public IntPtr szDeviceId;
            public IntPtr szSyncDescription;

            ///
            /// Synthesized DateTime Property
            ///
            public DateTime CartDate
            {
                get { return Utility.TmToDateTime(tmCartDate); }
            }

            ///
            /// Synthesized DateTime Property
            ///
            public DateTime SyncDate
            {
                get { return Utility.TmToDateTime(tmSyncDate); }
            }

            ///
            /// Synthesized String Property
            ///
            public string CartName
            {
                get { return Utility.PtrToStringAnsi(szCartName); }
            }

            ///
            /// Synthesized String Property
            ///
            public string PlayerName
            {
                get { return Utility.PtrToStringAnsi(szPlayerName); }
            }

            ///
            /// Synthesized String Property
            ///
            public string TargetDevice
            {
                get { return Utility.PtrToStringAnsi(szTargetDevice); }
            }

            ///
            /// Synthesized String Property
            ///
            public string DeviceId
            {
                get { return Utility.PtrToStringAnsi(szDeviceId); }
            }

            ///
            /// Synthesized String Property
            ///
            public string SyncDescription
            {
                get { return Utility.PtrToStringAnsi(szSyncDescription); }
            }
        }

        ///
        /// Object Details Structure
        ///
        [StructLayout(LayoutKind.Sequential)]
            public struct ZObjectDetails
        {
            /* ZonePoint*/
            public ZonePoint Location;
            /* z_double*/
            public double CurrentDistanceInMeters;
            /* z_double*/
            public double CurrentBearingInDegrees;
            /* z_Boolean*/
            public int bIsVisible;

            /* short*/
            public short MediaObjectIdx;

            /* short*/
            public short IconObjectIdx;

            ///
            /// Synthesized Boolean Property
            ///
            public bool IsVisible
            {
                // Any nonzero engine value counts as true.
                get { return bIsVisible != FALSE; }
            }
        }


        ///
        /// Zone Details Structure
        ///
        [StructLayout(LayoutKind.Sequential)]
            public struct ZoneDetails
        {
            /* ZonePoint */
            public ZonePoint ClosestPoint;

            /* z_double */
            public double DistanceRangeInMeters;
            /* z_double */
            public double ProximityRangeInMeters;
            /* z_double */
            public double CurrentDistanceInMeters;
            /* z_double */
            public double CurrentBearingInDegrees;

            /* z_Boolean */
            public int bAllowSetPositionTo;
            /* z_Boolean */
            public int bIsActive;
            /* z_Boolean */
            public int bIsVisible;
            /* z_Boolean */
            public int bShowObjects;


            /* eShowObjectTypes*/
            public ShowObjectsType ShowObjectsWhen;

            /* eZoneStateTypes*/
            public ZoneStateType ZoneState;

            ///
            /// Synthesized Boolean Property
            ///
            public bool AllowSetPositionTo
            {
                get { return bAllowSetPositionTo != FALSE; }
            }

            ///
            /// Synthesized Boolean Property
            ///
            public bool IsActive
            {
                get { return bIsActive != FALSE; }
            }

            ///
            /// Synthesized Boolean Property
            ///
            public bool IsVisible
            {
                get { return bIsVisible != FALSE; }
            }

            ///
            /// Synthesized Boolean Property
            ///
            public bool ShowObjects
            {
                get { return bShowObjects != FALSE; }
            }
        }

        ///
        /// Command Details Structure
        ///
        [StructLayout(LayoutKind.Sequential)]
            public struct ZCommandDetails
        {
            /* z_Boolean*/
            public int bIsEnabled;

            /* z_Boolean*/
            public int bIsCommandWith;

            ///
            /// Synthesized Boolean Property
            ///
            public bool IsEnabled
            {
                get { return bIsEnabled != FALSE; }
            }

            ///
            /// Synthesized Boolean Property
            ///
            public bool IsCommandWith
            {
                get { return bIsCommandWith != FALSE; }
            }
        }

        ///
        /// Task Details Structure
        ///
        [StructLayout(LayoutKind.Sequential)]
            public struct ZTaskDetails
        {
            /* z_Boolean*/
            public int bIsActive;
            /* z_Boolean*/
            public int bIsComplete;
            /* z_Boolean*/
            public int bIsVisible;

            /* eTaskCorrectState*/
            public TaskCorrectStates CorrectState;

            ///
            /// Synthesized Boolean Property
            ///
            public bool IsActive
            {
                get { return bIsActive != FALSE; }
            }

            ///
            /// Synthesized Boolean Property
            ///
            public bool IsComplete
            {
                get { return bIsComplete != FALSE; }
            }

            ///
            /// Synthesized Boolean Property
            ///
            public bool IsVisible
            {
                get { return bIsVisible != FALSE; }
            }
        }

        ///
        /// Character Details
        ///
        [StructLayout(LayoutKind.Sequential)]
            public struct ZCharacterDetails
        {
            /* z_Boolean*/
            public int bIsVisible;

            /* eCharacterGender*/
            public CharacterGender Gender;
            /* eCharacterType*/
            public CharacterType Type;

            ///
            /// Synthesized Boolean Property
            ///
            public bool IsVisible
            {
                get { return bIsVisible != FALSE; }
            }
        }

        ///
        /// Zone Information
        ///
        [StructLayout(LayoutKind.Sequential)]
            public struct ZoneInfo
        {
            /* ZonePoint*/
            public ZonePoint ClosestPoint;
            /* z_double*/
            public double DistanceInMeters;
            /* z_double*/
            public double BearingInDegrees;

            /* z_Boolean*/
            public int bIsVisible;
            /* z_Boolean*/
            public int bShowObjects;
            /* z_char* */
            public IntPtr szZoneName;
            /* eZoneStateType*/
            public ZoneStateType ZoneState;
            /* short*/
            public short ZoneId;

            ///
            /// Synthesized Boolean Property
            ///
            public bool IsVisible
            {
                get { return bIsVisible != FALSE; }
            }

            ///
            /// Synthesized Boolean Property
            ///
            public bool ShowObjects
            {
                get { return bShowObjects != FALSE; }
            }

            ///
            /// Synthesized String Property
            ///
            public string ZoneName
            {
                get { return Utility.PtrToStringAnsi(szZoneName); }
            }
        }

        ///
        /// ZoneStateChangedParam Callback Structure
        ///
        [StructLayout(LayoutKind.Sequential)]
            public struct ZoneStateChangedParam
        {
            public int cZones;
            public IntPtr aZonesPtr;
            public ZoneInfo GetZoneInfo(int index)
            {
                // Only the upper bound is checked. A negative index is not rejected here and would
                // read memory before the start of the array.
                if (index >= cZones)
                {
                    throw new ArgumentOutOfRangeException();
                }
                // Elements are taken to be packed at Marshal.SizeOf(ZoneInfo) intervals. For
                // example, index 2 reads at aZonesPtr + 2 * size.
                IntPtr ptr = (IntPtr) ((long) aZonesPtr + index * (Marshal.SizeOf(typeof(ZoneInfo))));
                return (ZoneInfo) Marshal.PtrToStructure(ptr, typeof(ZoneInfo));
            }
        }

        ///
        /// MessageBoxParam Callback Structure
        ///
        [StructLayout(LayoutKind.Sequential)]
            public struct MessageBoxParam
        {
            /* z_char* */
            public IntPtr szMessage;
            /* z_char* */
            public IntPtr szButton1;
            /* z_char* */
            public IntPtr szButton2;
            /* short*/
            public short MediaObjectIdx;

            ///
            /// Synthesized String Property
            ///
            public string Message
            {
                get { return Utility.PtrToStringAnsi(szMessage); }
            }

            ///
            /// Synthesized String Property
            ///
            public string Button1
            {
                get { return Utility.PtrToStringAnsi(szButton1); }
            }

            ///
            /// Synthesized String Property
            ///
            public string Button2
            {
                get { return Utility.PtrToStringAnsi(szButton2); }
            }
        }

        ///
        /// MediaParam Callback Structure
        ///
        [StructLayout(LayoutKind.Sequential)]
            public struct MediaParam
        {
            /* z_char* */
            public IntPtr szAltText;
            /* short*/
            public short MediaObjectIdx;

            ///
            /// Synthesized String Property
            ///
            public string AltText
            {
                get { return Utility.PtrToStringAnsi(szAltText); }
            }
        }

        ///
        /// ShowStatusTextParam Callback Structure
        ///
        [StructLayout(LayoutKind.Sequential)]
            public struct ShowStatusTextParam
        {
            /* z_char[41]*/
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=41)]
            public byte[] szStatusText;

            ///
            /// Synthesized String Property
            ///
            public string StatusText
            {
                // The whole fixed 41-byte field is decoded, so any zero padding after the text
                // stays in the returned string.
                get { return new ASCIIEncoding().GetString(szStatusText, 0, szStatusText.Length); }
            }
        }

        ///
        /// GetInputParam Callback Structure
        ///
        [StructLayout(LayoutKind.Sequential)]
            public struct GetInputParam
        {
            /* eInputType*/
            public InputType Type;
            /* z_char* */
            public IntPtr szText;
            /* short*/
            public short InputObjectIdx;
            /* short*/
            public short MediaObjectIdx;

            /// <SUMMARY>
            /// Synthesized String Property
            /// </SUMMARY>
            public string Text
            {
                get { return Utility.PtrToStringAnsi(szText); }
            }
        }


        ///
        /// CommandChangedParam Callback Structure
        ///
        [StructLayout(LayoutKind.Sequential)]
            public struct CommandChangedParam
        {
            /* z_Boolean */
            public int bIsEnabled;
            /* z_char* */
            public IntPtr szMenuText;
            /* z_short */
            public short CommandIdx;
            /* z_short */
            public short SourceObjIdx;

            ///
            /// Synthesized Boolean Property
            ///
            public bool IsEnabled
            {
                get { return bIsEnabled != FALSE; }
            }

            ///
            /// Synthesized String Property
            ///
            public string MenuText
            {
                get { return Utility.PtrToStringAnsi(szMenuText); }
            }
        }

        ///
        /// EngineErrorParam Callback Structure
        ///
        [StructLayout(LayoutKind.Sequential)]
            public struct EngineErrorParam
        {
            public EngineErrorType Source;

            /* z_char* */
            public IntPtr szMessage;

            ///
            /// Synthesized String Property
            ///
            public string Message
            {
                get { return Utility.PtrToStringAnsi(szMessage); }
            }
        }

        ///
        /// DebugLuaOutputParam Callback Structure
        ///
        [StructLayout(LayoutKind.Sequential)]
            public struct DebugLuaOutputParam
        {
            /* z_char* */
            public IntPtr szOutput;

            ///
            /// Synthesized String Property
            ///
            public string Output
            {
                get { return Utility.PtrToStringAnsi(szOutput); }
            }
        }

        ///
        /// LogMessageParam Callback Structure
        ///
        [StructLayout(LayoutKind.Sequential)]
            public struct LogMessageParam
        {
            /* eLogMessageLevel */
            public LogMessageLevel Level;

            /* tm */
            public tm tmDate;

            /* z_char* */
            public IntPtr szSource;
            /* z_char* */
            public IntPtr szMessageRaw;
            /* z_char* */
            public IntPtr szMessageFormatted;

            ///
            /// Synthesized DateTime Property
            ///
            public DateTime Date
            {
                get { return Utility.TmToDateTime(tmDate); }
            }

            ///
            /// Synthesized String Property
            ///
            public string Source
            {
                get { return Utility.PtrToStringAnsi(szSource); }
            }

            ///
            /// Synthesized String Property
            ///
            public string MessageRaw
            {
                get { return Utility.PtrToStringAnsi(szMessageRaw); }
            }

            ///
            /// Synthesized String Property
            ///
            public string MessageFormatted
            {
                get { return Utility.PtrToStringAnsi(szMessageFormatted); }
            }
        }

        ///
        /// NotifyParam Callback Structure
        ///
        [StructLayout(LayoutKind.Sequential)]
            public struct NotifyParm
        {
            /* z_uint */
            public uint TypeId;

            /* z_char* */
            public IntPtr szType;
            /* z_char* */
            public IntPtr szArguments;

            ///
            /// Synthesized String Property
            ///
            public string NotifyType
            {
                get { return Utility.PtrToStringAnsi(szType); }
            }

            ///
            /// Synthesized String Property
            ///
            public string NotifyArguments
            {
                get { return Utility.PtrToStringAnsi(szArguments); }
            }
        }

        ///
        /// AttributeChangedParam Callback Structure
        ///
        [StructLayout(LayoutKind.Sequential)]
            public struct AttributeChangedParam
        {
            /* eAttributeChangedType */
            public AttributeChangedType Attribute;
            /* z_short */
            public short ObjectIdx;
        }

        ///
        /// ShowScreenParam Callback Structure
        ///
        [StructLayout(LayoutKind.Sequential)]
            public struct ShowScreenParam
        {
            /* eShowScreenType */
            public ShowScreenType Screen;
            /* z_short */
            public short ObjectIdx;
        }

        ///
        /// InventoryParam Callback Structure
        ///
        [StructLayout(LayoutKind.Sequential)]
            public struct InventoryParam
        {
            /* z_short */
            public short ItemIdx;
            /* z_short */
            public short PreviousContainerIdx;
            /* z_short */
            public short NewContainerIdx;
        }

        ///
        /// CartridgeParam Callback Structure
        ///
        [StructLayout(LayoutKind.Sequential)]
            public struct CartridgeParam
        {
            /* eCartridgeCommand */
            public CartridgeCommandType Command;
        }
        #endregion

        #region Delegates
        /// <summary>
        /// The engine calls this delegate from native code. Each instance passed in must stay
        /// referenced for as long as it is registered.
        /// </summary>
        public delegate int CallbackFn(CallbackEvent eEvent, IntPtr param);
        #endregion

        #region Initialization Functions
        ///
        /// Retrieve the engine version information
        ///
        /// byte
        /// byte
        [DllImport("ZonesEngine.dll")]
        public static extern void GetEngineVersion([Out] out byte major, [Out] out byte minor);

        [DllImport("ZonesEngine.dll")]
        private static extern int InitializeEngine(
            [In] byte[] szDeviceId,
            [In] byte[] szLogFolder);

        ///
        /// Initialize the engine. Only a single thread can call this call.
        ///
        /// Unique device ID
        /// optional, Log Folder otherwise use null
        /// bool
        public static bool InitializeEngine(string strDeviceId, string strLogFolder)
        {
            // Both strings are sent as zero-terminated UTF-8. A null log folder becomes an empty
            // array.
            return InitializeEngine(
                Utility.StringToByteArray(strDeviceId),
                Utility.StringToByteArray(strLogFolder)) != FALSE;
        }

        [DllImport("ZonesEngine.dll")]
        public static extern void FinalizeEngine();


        [DllImport("ZonesEngine.dll", EntryPoint="GetLastZonesError")]
        private static extern IntPtr PrivateGetLastZonesError();

        ///
        /// Gets the zones error
        ///
        /// string
        public static string GetLastZonesError()
        {
            IntPtr ptr = PrivateGetLastZonesError();
            return Utility.PtrToStringAnsi(ptr);
        }
        #endregion

        #region Logging Functions
        [DllImport("ZonesEngine.dll")]
        public static extern LogMessageLevel GetLoggingLevel();

        [DllImport("ZonesEngine.dll")]
        public static extern void SetLoggingLevel(LogMessageLevel eLogLevel);

        [DllImport("ZonesEngine.dll")]
        private static extern void LogMessage(LogMessageLevel eLevel, [In]byte[] szText);

        ///
        /// Logs the message. The text will be logged as a C-string UTF8 encoded.
        ///
        /// the Log Level of this message
        /// any text
        public static void LogMessage(LogMessageLevel eLevel, string text)
        {
            LogMessage(eLevel, Utility.StringToByteArray(text));
        }
        #endregion

        #region Callback System Functions
        [DllImport("ZonesEngine.dll", EntryPoint="RegisterCallback")]
        private static extern int PrivateRegisterCallback(CallbackEvent eEvent, CallbackFn fn);

        ///
        /// Register a single callback. Only one callback can be registered per event.
        ///
        /// Event to associate with callback
        /// Delegate to invoke
        /// bool
        public static bool RegisterCallback(CallbackEvent eEvent, CallbackFn fn)
        {
            // The delegate is stored only when the engine accepts it, so the table mirrors what
            // the engine actually holds.
            if (PrivateRegisterCallback(eEvent, fn) != FALSE)
            {
                // Registering the same event a second time replaces the stored delegate, so the
                // table keeps the one the engine now holds.
                _registeredDelegates[eEvent] = fn;
                return true;
            }
            return false;
        }

        [DllImport("ZonesEngine.dll", EntryPoint="DeregisterCallback")]
        private static extern int PrivateDeregisterCallback(CallbackEvent eEvent);

        ///
        /// Deregisters the callback
        ///
        /// Event to remove
        /// bool
        public static bool DeregisterCallback(CallbackEvent eEvent)
        {
            if (PrivateDeregisterCallback(eEvent) != FALSE)
            {
                // The delegate is released only after the native side stops referencing it.
                // Removing it earlier could leave the engine calling a collected delegate.
                _registeredDelegates.Remove(eEvent);
                return true;
            }
            return false;
        }
        #endregion

        #region Cartridge Loading Functions
        [DllImport("ZonesEngine.dll", EntryPoint="QuickCartridgeRead")]
        private static extern int QuickCartridgeRead([In]byte[] szFilename, ref CartridgeHeader pHeader);

        ///
        /// Quickly read the cartridge header from a cartridge file. Cartridges Folders invalid for this function.
        ///
        /// Cartridge Filename
        /// Cartridge Header Information
        public static CartridgeHeader QuickCartridgeRead(string strFilename)

        {
            CartridgeHeader pHeader = new CartridgeHeader();
            int result = QuickCartridgeRead(Utility.StringToByteArray(strFilename), ref pHeader);

            // A zero result means the header could not be read. That is raised as an
            // ApplicationException with no message.
            if (result != FALSE)
                return pHeader;
            else
                throw new System.ApplicationException();
        }

        [DllImport("ZonesEngine.dll", EntryPoint="QuickSyncFileRead")]
        private static extern int QuickSyncFileRead([In]byte[] szFilename, ref SyncFileHeader pHeader);
        ///
        /// Quickly read the synchronization header information from a sync file.
        ///
        /// Synchronization Filename
        /// Synchronization Header Information
        public static SyncFileHeader QuickSyncFileRead(string strFilename)
        {
            SyncFileHeader pHeader = new SyncFileHeader();
            int result = QuickSyncFileRead(Utility.StringToByteArray(strFilename), ref pHeader);

            if (result != FALSE)
                return pHeader;
            else
                throw new System.ApplicationException();
        }

        [DllImport("ZonesEngine.dll")]
        private static extern int OpenCartridgeFile(
            [In]byte[] szFilename,
            [In]byte[] szSyncFolder,
            [In]bool bcheckHash);

        ///
        /// Opens a cartridge file.
        ///
        /// Cartridge Filename or Cartridge Folder
        /// Sync Folder Location, can be null, empty, empty implies no folder
        /// If the data in this cartridge should be verified
        /// bool
        public static bool OpenCartridgeFile(string strFilename, string strSyncFolder, bool bcheckHash)
        {
            // A null sync folder becomes an empty array, which the engine reads as "no folder".
            return 0 != OpenCartridgeFile(
                Utility.StringToByteArray(strFilename),
                Utility.StringToByteArray(strSyncFolder),
                bcheckHash);
        }

        [DllImport("ZonesEngine.dll")]
        private static extern int RestoreSyncFile([In]byte[] szFilename);
        ///
        /// Restores the sync file.
        ///
        /// Sync Filename
        /// bool
        public static bool RestoreSyncFile(string strFilename)
        {
            return RestoreSyncFile(Utility.StringToByteArray(strFilename)) != FALSE;
        }

        [DllImport("ZonesEngine.dll")]
        private static extern int CreateSyncFile([In] byte[] szDescription);
        ///
        /// Create a synchronization back up file
        ///
        /// description of this file and when/why it was created etc
        /// bool
        public static bool CreateSyncFile(string strDescription)
        {
            return CreateSyncFile(Utility.StringToByteArray(strDescription)) != FALSE;
        }

        [DllImport("ZonesEngine.dll")]
        public static extern void CloseCartridgeFile();

        #endregion

        #region Cartridge Object Functions
        [DllImport("ZonesEngine.dll")]
        public static extern short GetObjectCount();

        [DllImport("ZonesEngine.dll")]
        public static extern BZCObjectType GetZonesObjectType(short index);

        [DllImport("ZonesEngine.dll")]
        public static extern void ProcessLocation(double latitude, double longitude, double altitude, double accuracy);

        [DllImport("ZonesEngine.dll")]
        public static extern void ProcessTime();


        [DllImport("ZonesEngine.dll", EntryPoint="CartridgeCommand")]
        private static extern int PrivateCartridgeCommand(CartridgeCommandType eCommand);

        ///
        /// Send a command to the cartridge
        ///
        /// Cartridge Command
        /// bool
        public static bool CartridgeCommand(CartridgeCommandType eCommand)
        {
            return PrivateCartridgeCommand(eCommand) != FALSE;
        }

        [DllImport("ZonesEngine.dll", EntryPoint="ObjectCommand")]
        private static extern int PrivateObjectCommand(short idxObj, short idxCommand, short idxTargetObj);
        ///
        /// Executes a command on a given object index and command index
        ///
        /// Object Index
        /// Command Index
        /// optional
        /// bool
        public static bool ObjectCommand(short idxObj, short idxCommand, short idxTargetObj)
        {
            return PrivateObjectCommand(idxObj, idxCommand, idxTargetObj) != FALSE;
        }

        [DllImport("ZonesEngine.dll")]
        private static extern int UserInputCommand(short idxZInput, [In]byte[] szInput);
        ///
        /// Sends user input to the ZInput object at the given DisplayIndex.
        ///
        /// Input Object Index
        /// Input Text
        /// bool
        public static bool UserInputCommand(short idxZInput, string strInput)
        {
            return UserInputCommand(idxZInput, Utility.StringToByteArray(strInput)) != FALSE;
        }

        [DllImport("ZonesEngine.dll", EntryPoint="MessageBoxCommand")]
        private static extern int PrivateMessageBoxCommand(MessageBoxInputType eInput);
        ///
        /// Executes a MessageBox command
        ///
        /// Type of MessageBox Button was pressed
        /// bool
        public static bool MessageBoxCommand(MessageBoxInputType eInput)
        {
            return PrivateMessageBoxCommand(eInput) != FALSE;
        }

        [DllImport("ZonesEngine.dll")]
        private static extern int DebugLuaCommand([In]byte[] szInput);
        ///
        /// Executes a Debug Lua Output Command
        ///
        /// the Lua statement to execute
        /// bool
        public static bool DebugLuaCommand(string strInput)
        {
            return DebugLuaCommand(Utility.StringToByteArray(strInput)) != FALSE;
        }
        #endregion

        #region Object Retrieval Functions
        [DllImport("ZonesEngine.dll")]
        public static extern short GetPlayerIndex();

        [DllImport("ZonesEngine.dll", EntryPoint="GetPlayerInventoryObjects")]
        private static extern int GetPlayerInventoryObjects(short[] idxArray, int idxLen);
        ///
        /// Get the inventory of the player object.
        ///
        /// short[]
        public static short[] GetPlayerInventoryObjects()
        {
            // This is a two-pass size query. The first call, with a null buffer and length 0,
            // returns the required element count. The second call fills a buffer of exactly that
            // size. If the engine's data changes between the two calls, the second call sees a
            // different count. The same pattern repeats in the other index-array getters below.
            int bufferSize = GetPlayerInventoryObjects(null, 0);

            short[] idxArray = new short[bufferSize];
            GetPlayerInventoryObjects(idxArray, bufferSize);

            return idxArray;
        }

        [DllImport("ZonesEngine.dll", EntryPoint="GetPlayerEmptyInventoryText")]
        private static extern int GetPlayerEmptyInventoryText(byte[] buffer, int bufSize);
        ///
        /// Text to display in an inventory screen when there is nothing in the inventory.
        ///
        /// string
        public static string GetPlayerEmptyInventoryText()
        {
            // The size returned includes the terminating zero byte, so the decode below drops the
            // last byte with bufferSize - 1. A returned size of 0 would make that length -1 and
            // GetString would throw.
            int bufferSize = GetPlayerEmptyInventoryText(null, 0);

            byte[] sz = new byte[bufferSize];
            GetPlayerEmptyInventoryText(sz, bufferSize);

            // This text is decoded as ASCII, not UTF-8, so bytes above 127 do not come through as
            // the original characters.
            return new System.Text.ASCIIEncoding().GetString(sz, 0, bufferSize - 1);
        }

        [DllImport("ZonesEngine.dll", EntryPoint="GetZonesIdxArray")]
        private static extern int GetZonesIdxArray(short[] idxArray, int idxLen);

        ///
        /// Returns an array of indices representing all the Zone objects in the cartridge
        ///
        /// short[]
        public static short[] GetZonesIdxArray()
        {
            int bufferSize = GetZonesIdxArray(null, 0);

            short[] idxArray = new short[bufferSize];
            GetZonesIdxArray(idxArray, bufferSize);

            return idxArray;
        }

        [DllImport("ZonesEngine.dll", EntryPoint="GetItemsIdxArray")]
        private static extern int GetItemsIdxArray(short[] idxArray, int idxLen);
        ///
        /// Returns an array of indices representing all the Item objects in the cartridge
        ///
        /// short[]
        public static short[] GetItemsIdxArray()
        {
            int bufferSize = GetItemsIdxArray(null, 0);

            short[] idxArray = new short[bufferSize];
            GetItemsIdxArray(idxArray, bufferSize);

            return idxArray;
        }

        [DllImport("ZonesEngine.dll", EntryPoint="GetTasksIdxArray")]
        private static extern int GetTasksIdxArray(short[] idxArray, int idxLen);

        ///
        /// Returns an array of indices representing all the Task objects in the cartridge
        ///
        /// short[]
        public static short[] GetTasksIdxArray()
        {
            int bufferSize = GetTasksIdxArray(null, 0);

            short[] idxArray = new short[bufferSize];
            GetTasksIdxArray(idxArray, bufferSize);

            return idxArray;
        }

        [DllImport("ZonesEngine.dll", EntryPoint="GetCharactersIdxArray")]
        private static extern int GetCharactersIdxArray(short[] idxArray, int idxLen);

        ///
        /// Returns an array of indices representing all the Character objects in the cartridge
        ///
        /// short[]
        public static short[] GetCharactersIdxArray()
        {
            int bufferSize = GetCharactersIdxArray(null, 0);

            short[] idxArray = new short[bufferSize];
            GetCharactersIdxArray(idxArray, bufferSize);

            return idxArray;
        }

        [DllImport("ZonesEngine.dll", EntryPoint="GetZMediaIdxArray")]
        private static extern int GetZMediaIdxArray(short[] idxArray, int idxLen);

        ///
        /// Returns an array of indices representing all the ZMedia objects in the cartridge
        ///
        /// short[]
        public static short[] GetZMediaIdxArray()
        {
            int bufferSize = GetZMediaIdxArray(null, 0);

            short[] idxArray = new short[bufferSize];
            GetZMediaIdxArray(idxArray, bufferSize);

            return idxArray;
        }

        [DllImport("ZonesEngine.dll", EntryPoint="GetZInputIdxArray")]
        private static extern int GetZInputIdxArray(short[] idxArray, int idxLen);

        ///
        /// Returns an array of indices representing all the ZInput objects in the cartridge.
        ///
        /// short[]
        public static short[] GetZInputIdxArray()
        {
            int bufferSize = GetZInputIdxArray(null, 0);

            short[] idxArray = new short[bufferSize];
            GetZInputIdxArray(idxArray, bufferSize);

            return idxArray;
        }

        [DllImport("ZonesEngine.dll", EntryPoint="GetZObjectName")]
        private static extern int GetZObjectName(short index, byte[] buffer, int bufSize);

        ///
        /// Returns the name of the given object index.
        ///
        /// Object Index to return name of
        /// string
        public static string GetZObjectName(short index)
        {
            int bufferSize = GetZObjectName(index, null, 0);

            byte[] sz = new byte[bufferSize];
            GetZObjectName(index, sz, bufferSize);

            return new System.Text.ASCIIEncoding().GetString(sz, 0, bufferSize - 1);
        }

        [DllImport("ZonesEngine.dll", EntryPoint="GetZObjectDescription")]
        private static extern int GetZObjectDescription(short index, byte[] buffer, int bufSize);
        ///
        /// Returns the description of the given object index, interpreted as UTF8 text by Player.
        ///
        /// Object Index to return description
        /// string
        public static string GetZObjectDescription(short index)
        {
            int bufferSize = GetZObjectDescription(index, null, 0);

            byte[] sz = new byte[bufferSize];
            GetZObjectDescription(index, sz, bufferSize);

            // The description is decoded as UTF-8, unlike the name and the list texts, which use
            // ASCII. The length excludes the trailing zero byte.
            return Encoding.UTF8.GetString(sz, 0, bufferSize-1);
        }

        [DllImport("ZonesEngine.dll", EntryPoint="GetZObjectDetails")]
        private static extern int GetZObjectDetails(short index, ref ZObjectDetails pZObjectDetails);
        ///
        /// Returns a structure containing Location, Distance, Bearing and Visible information
        ///
        /// Object Index
        /// ZObjectDetails
        public static ZObjectDetails GetZObjectDetails(short index)
        {
            ZObjectDetails details = new ZObjectDetails();
            // The native result code is not checked, so on failure the returned struct keeps its
            // zeroed defaults.
            GetZObjectDetails(index, ref details);
            return details;
        }

        [DllImport("ZonesEngine.dll", EntryPoint="GetZObjectInventoryArray")]
        private static extern int GetZObjectInventoryArray(short index, short[] idxArray, int idxLen);
        ///
        /// Returns an array of Object indices that represent the inventory of this object
        ///
        /// Object Index of Object to get inventory from
        /// short[]
        public static short[] GetZObjectInventoryArray(short index)
        {
            int bufferSize = GetZObjectInventoryArray(index, null, 0);

            short[] idxArray = new short[bufferSize];
            GetZObjectInventoryArray(index, idxArray, bufferSize);

            return idxArray;
        }

        [DllImport("ZonesEngine.dll", EntryPoint="CheckZObjectVisible")]
        private static extern int PrivateCheckZObjectVisible(short index);
        ///
        /// Is the ZObject at the specified index Visible?
        /// (ZItems are not visible unless the player object contains it)
        ///
        /// Object Index
        /// bool
        public static bool CheckZObjectVisible(short index)
        {
            return PrivateCheckZObjectVisible(index) != FALSE;
        }
        ///
        /// Returns the given attribute of the given ZObject as a string.
        ///
        /// Object Index
        /// Attribute Name
        /// string
        [DllImport("ZonesEngine.dll", EntryPoint="GetZObjectAttributeString")]
        private static extern int GetZObjectAttributeString(short index, [In]byte[] szAttribute, byte[] buffer, int bufSize);

        public static string GetZObjectAttributeString(short index, string attribute)
        {
            int bufferSize = GetZObjectAttributeString(index, Utility.StringToByteArray(attribute), null, 0);

            byte[] sz = new byte[bufferSize];
            GetZObjectAttributeString(index, Utility.StringToByteArray(attribute), sz, bufferSize);

            // The attribute name is encoded once for the size query and again for the fill call.
            // Each call gets its own zero-terminated buffer.
            return Encoding.UTF8.GetString(sz, 0, bufferSize-1);
        }
        ///
        /// Returns the given attribute of the given ZObject as a boolean.
        ///
        /// Object Index
        /// Attribute Name
        /// bool
        [DllImport("ZonesEngine.dll", EntryPoint="GetZObjectAttributeBoolean")]
        private static extern int GetZObjectAttributeBoolean(short index, [In]byte[] szAttribute, out int value);
        public static bool GetZObjectAttributeBoolean(short index, string attribute)
        {
            int val;
            GetZObjectAttributeBoolean(index,  Utility.StringToByteArray( attribute ), out val);
            // The native return code is ignored. If the call fails, val carries whatever the
            // engine wrote, which may have been nothing.
            return val != FALSE;
        }

        /// <SUMMARY>
        /// Returns the given attribute of the given ZObject as a double.
        /// </SUMMARY>
        /// <PARAM name="index" />
        /// <PARAM name="attribute"/>
        /// <RETURNS>double</RETURNS>
        [DllImport("ZonesEngine.dll", EntryPoint="GetZObjectAttributeNumber")]
        private static extern int GetZObjectAttributeNumber(short index, [In]byte[] szAttribute, out double value);
        public static double GetZObjectAttributeNumber(short index, string attribute)
        {
            double val;
            // As with the boolean getter, failure is not detected here, and the caller receives
            // the value as written by the engine.
            GetZObjectAttributeNumber(index, Utility.StringToByteArray(attribute), out val);
            return val;
        }

        /// <SUMMARY>
        /// Return the object index of the cartridge
        /// </SUMMARY>
        /// <RETURNS> short </RETURNS>
        [DllImport("ZonesEngine.dll")]
        public static extern short GetCartridgeIndex();

        // Click Event
        [DllImport("ZonesEngine.dll", EntryPoint="ZObject_HandleClickEvent")]
        private static extern int ZObject_HandleClickEvent(short index);
        ///
        /// Invokes the click event on the specified Zone/Item Object (visible, active)
        ///
        /// Object Index
        /// bool
        public static bool ZObjectHandleClickEvent(short index)
        {
            return 	ZObject_HandleClickEvent( index ) != FALSE;
        }
        /// <SUMMARY>
        /// Returns the header information of the current cartridges
        /// </SUMMARY>
        /// <RETURNS> CartridgeHeader </RETURNS>
        [DllImport("ZonesEngine.dll", EntryPoint="GetCartridgeHeader")]
        private static extern int GetCartridgeHeader(ref CartridgeHeader pCartridgeHeader);

        public static CartridgeHeader GetCartridgeHeader()
        {
            CartridgeHeader pHeader = new CartridgeHeader();
            int result = GetCartridgeHeader(ref pHeader);
            // On failure the header is not returned, and an ApplicationException is thrown
            // instead.
            if (result != FALSE)
                return pHeader;
            else
                throw new System.ApplicationException();
        }

        ///ZMedia
        [DllImport("ZonesEngine.dll", EntryPoint="GetZMediaTypes")]
        private static extern short GetZMediaTypes(short index, [In, Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] MediaType[] aMediaTypes, short count);
        public static MediaType[] GetZMediaTypes(short index)
        {
            // The media type count is a short. SizeParamIndex = 2 tells the marshaller to take the
            // array length from the count argument.
            short count = GetZMediaTypes(index, null, 0);

            MediaType[] array = new MediaType[count];
            GetZMediaTypes(index, array, count);

            return array;
        }

        [DllImport("ZonesEngine.dll", EntryPoint="GetZMediaAltText")]
        private static extern int GetZMediaAltText(short index, byte[] buffer, int bufSize);
        ///
        /// Gets the alt text.
        ///
        /// The index.
        /// string
        public static string GetZMediaAltText(short index)
        {
            int bufferSize = GetZMediaAltText(index, null, 0);

            byte[] sz = new byte[bufferSize];
            GetZMediaAltText(index, sz, bufferSize);

            return new System.Text.ASCIIEncoding().GetString(sz, 0, bufferSize - 1);
        }

        [DllImport("ZonesEngine.dll", EntryPoint="GetZMediaData")]
        private static extern int GetZMediaData(short index, short number, ref MediaType pType, byte[] buffer, int bufSize);
        ///
        /// Gets the media data.
        ///
        /// The index.
        /// The number.
        /// Type of the media.
        /// byte[]
        public static byte[] GetZMediaData(short index, short number, out MediaType mediaType)
        {
            MediaType eType = MediaType.Unknown;
            // The media type is filled in by the engine during the size query and again during the
            // data fetch. The value from the second call is the one returned.
            int bufferSize = GetZMediaData(index, number, ref eType, null, 0);
            byte[] array = new byte[bufferSize];
            GetZMediaData(index, number, ref eType, array, bufferSize);

            mediaType = eType;
            return array;
        }
        ///Zone
        [DllImport("ZonesEngine.dll", EntryPoint="GetActiveVisibleZones")]
        private static extern int GetActiveVisibleZones(short[] idxArray, int idxLen);
        /// <SUMMARY>
        /// Returns an array of indices that represents the Active Visible Zones
        /// </SUMMARY>
        /// <RETURNS> short[] </RETURNS>
        public static short[] GetActiveVisibleZones()
        {
            int bufferSize = GetActiveVisibleZones(null, 0);

            short[] idxArray = new short[bufferSize];
            GetActiveVisibleZones(idxArray, bufferSize);

            return idxArray;
        }

        [DllImport("ZonesEngine.dll", EntryPoint="GetEmptyZonesListText")]
        private static extern int GetEmptyZonesListText(byte[] buffer, int bufSize);
        /// <SUMMARY>
        /// Text to display in a list of zones when there are no active visible zones
        /// </SUMMARY>
        /// <RETURNS> string </RETURNS>
        public static string GetEmptyZonesListText()
        {
            int bufferSize = GetEmptyZonesListText(null, 0);

            byte[] sz = new byte[bufferSize];
            GetEmptyZonesListText(sz, bufferSize);

            return new System.Text.ASCIIEncoding().GetString(sz, 0, bufferSize - 1);
        }

        [DllImport("ZonesEngine.dll", EntryPoint="GetZoneDetails")]
        private static extern int GetZoneDetails(short index, ref ZoneDetails pZoneDetails);
        /// <SUMMARY>
        /// Get useful information about a given Zone
        /// </SUMMARY>
        /// <PARAM name="index">Object Index>/PARAM>
        /// <RETURNS> ZoneDetails </RETURNS>
        public static ZoneDetails GetZoneDetails(short index)
        {
            ZoneDetails details = new ZoneDetails();
            GetZoneDetails(index, ref details);
            return details;
        }

        [DllImport("ZonesEngine.dll", EntryPoint="GetZonePointsArray")]
        private static extern int GetZonePointsArray(short index, [In, Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)]	ZonePoint[] pZonePoints, int count);
        /// <SUMMARY>
        /// Returns an array of ZonePoints
        /// </SUMMARY>
        /// <PARAM name="index">Object Index>/PARAM>
        /// <RETURNS> ZonePoint[] </RETURNS>
        public static ZonePoint[] GetZonePointsArray(short index)
        {
            int bufferSize = GetZonePointsArray(index, null, 0);

            ZonePoint[] array = new ZonePoint[bufferSize];
            GetZonePointsArray(index, array, bufferSize);

            return array;
        }

        //Tasks

        [DllImport("ZonesEngine.dll", EntryPoint="GetActiveVisibleTasks")]
        private static extern int GetActiveVisibleTasks(short[] idxArray, int idxLen);

        /// <SUMMARY>
        /// Returns an array of indices of active visible tasks
        /// </SUMMARY>
        /// <RETURNS> short[] </RETURNS>
        public static short[] GetActiveVisibleTasks()
        {
            int bufferSize = GetActiveVisibleTasks(null, 0);

            short[] idxArray = new short[bufferSize];
            GetActiveVisibleTasks(idxArray, bufferSize);

            return idxArray;
        }

        [DllImport("ZonesEngine.dll", EntryPoint="GetEmptyTasksListText")]
        private static extern int GetEmptyTasksListText(byte[] buffer, int bufSize);
        /// <SUMMARY>
        /// Text to display in a list of tasks when there are no active visible tasks
        /// </SUMMARY>
        /// <RETURNS> string </RETURNS>
        public static string GetEmptyTasksListText()
        {
            int bufferSize = GetEmptyTasksListText(null, 0);

            byte[] sz = new byte[bufferSize];
            GetEmptyTasksListText(sz, bufferSize);

            return new System.Text.ASCIIEncoding().GetString(sz, 0, bufferSize - 1);
        }

        // Details

        [DllImport("ZonesEngine.dll", EntryPoint="GetTaskDetails")]
        private static extern int GetTaskDetails(short index, ref ZTaskDetails pTaskDetails);
        /// <SUMMARY>
        /// Get useful information on a given Task
        /// </SUMMARY>
        /// <PARAM name="index">Object Index>/PARAM>
        /// <RETURNS> ZTaskDetails </RETURNS>
        public static ZTaskDetails GetTaskDetails(short index)
        {
            ZTaskDetails details = new ZTaskDetails();
            GetTaskDetails(index, ref details);
            return details;
        }

        //Items

        [DllImport("ZonesEngine.dll", EntryPoint="GetVisibleObjects")]
        private static extern int GetVisibleObjects(short[] idxArray, int idxLen);
        /// <SUMMARY>
        /// Returns an array of indices of player visible items foudn by player
        /// </SUMMARY>
        /// <RETURNS> short[] </RETURNS>
        public static short[] GetVisibleObjects()
        {
            int bufferSize = GetVisibleObjects(null, 0);

            short[] idxArray = new short[bufferSize];
            GetVisibleObjects(idxArray, bufferSize);

            return idxArray;
        }

        [DllImport("ZonesEngine.dll", EntryPoint="GetEmptyYouSeeListText")]
        private static extern int GetEmptyYouSeeListText(byte[] buffer, int bufSize);
        /// <SUMMARY>
        /// Text to display in a list of items that the Player can See when there are no visible items
        /// </SUMMARY>
        /// <RETURNS> string </RETURNS>
        public static string GetEmptyYouSeeListText()
        {
            int bufferSize = GetEmptyYouSeeListText(null, 0);

            byte[] sz = new byte[bufferSize];
            GetEmptyYouSeeListText(sz, bufferSize);

            return new System.Text.ASCIIEncoding().GetString(sz, 0, bufferSize - 1);
        }

        //Characters

        [DllImport("ZonesEngine.dll", EntryPoint="GetCharacterDetails")]
        private static extern int GetCharacterDetails(short index, ref ZCharacterDetails pCharacterDetails);
        /// <SUMMARY>
        /// Get useful information on a given Character
        /// </SUMMARY>
        /// <PARAM name="index">Object Index>/PARAM>
        /// <RETURNS> ZCharacterDetails </RETURNS>
        public static ZCharacterDetails GetCharacterDetails(short index)
        {
            ZCharacterDetails details = new ZCharacterDetails();
            GetCharacterDetails(index, ref details);
            return details;
        }

        //Commands
        //Click

        [DllImport("ZonesEngine.dll", EntryPoint="GetEnabledCommands")]
        private static extern int GetEnabledCommands(short index, short[] idxArray, int idxLen);
        /// <SUMMARY>
        /// Returns an array of ZObject Indices that are Enabled for this ZObject
        /// </SUMMARY>
        /// <PARAM name="index">Object Index</PARAM>
        /// <RETURNS> short[] </RETURNS>
        public static short[] GetEnabledCommands(short index)
        {
            int bufferSize = GetEnabledCommands(index, null, 0);

            short[] idxArray = new short[bufferSize];
            GetEnabledCommands(index, idxArray, bufferSize);

            return idxArray;
        }

        [DllImport("ZonesEngine.dll", EntryPoint="GetCommandMenuText")]
        private static extern int GetCommandMenuText(short idxObject, short idxCommand, byte[] buffer, int bufSize);
        /// <SUMMARY>
        /// Get Menu Text associated with the given Command Index or MenuText
        /// </SUMMARY>
        /// <PARAM name="idxObject"> Object Index</PARAM>
        /// <PARAM name="idxCommand"> Command Index>/PARAM>
        /// <RETURNS> string </RETURNS>
        public static string GetCommandMenuText(short idxObject, short idxCommand)
        {
            int bufferSize = GetCommandMenuText(idxObject, idxCommand, null, 0);

            byte[] sz = new byte[bufferSize];
            GetCommandMenuText(idxObject, idxCommand, sz, bufferSize);

            return new System.Text.ASCIIEncoding().GetString(sz, 0, bufferSize - 1);
        }

        [DllImport("ZonesEngine.dll", EntryPoint="GetCommandDetails")]
        private static extern int GetCommandDetails(short idxObject, short idxCommand, ref ZCommandDetails pDetails);
        /// <SUMMARY>
        /// Returns Details associated with a given command by Index or Menu Text.
        /// </SUMMARY>
        /// <PARAM name="idxObject"> Object Index</PARAM>
        /// <PARAM name="idxCommand"> Command Index/PARAM>
        /// <RETURNS> ZCommandDetails </RETURNS>
        public static ZCommandDetails GetCommandDetails(short idxObject, short idxCommand)
        {
            ZCommandDetails details = new ZCommandDetails();
            GetCommandDetails(idxObject, idxCommand, ref details);
            return details;
        }

        [DllImport("ZonesEngine.dll", EntryPoint="GetCommandTargetObjects")]
        private static extern int GetCommandTargetObjects(short idxObject, short idxCommand, short[] idxArray, int idxLen);
        /// <SUMMARY>
        /// Returns an array of ZObject indices that compromise the target objects of a
        /// given command. The object and command must be enabled to use this function.
        /// </SUMMARY>
        /// <PARAM name="idxObject"> Object Index</PARAM>
        /// <PARAM name="idxCommand"> Command Index/PARAM>
        /// <RETURNS> short[] </RETURNS>
        public static short[] GetCommandTargetObjects(short idxObject, short idxCommand)
        {
            int bufferSize = GetCommandTargetObjects(idxObject, idxCommand, null, 0);

            short[] idxArray = new short[bufferSize];
            GetCommandTargetObjects(idxObject, idxCommand, idxArray, bufferSize);

            return idxArray;
        }

        [DllImport("ZonesEngine.dll", EntryPoint="GetEmptyCommandTargetObjectsListText")]
        private static extern int GetEmptyCommandTargetObjectsListText(short idxObject, short idxCommand, byte[] buffer, int bufSize);
        /// <SUMMARY>
        ///Text to display in a list of target objects when there are no Objects available for this command.
        /// </SUMMARY>
        /// <PARAM name="idxObject"> Object Index</PARAM>
        /// <PARAM name="idxCommand"> Command Index/PARAM>
        /// <RETURNS> string </RETURNS>
        public static string GetEmptyCommandTargetObjectsListText(short idxObject, short idxCommand)
        {
            int bufferSize = GetEmptyCommandTargetObjectsListText(idxObject, idxCommand, null, 0);

            byte[] sz = new byte[bufferSize];
            GetEmptyCommandTargetObjectsListText(idxObject, idxCommand, sz, bufferSize);

            return new System.Text.ASCIIEncoding().GetString(sz, 0, bufferSize - 1);
        }

        //Input

        [DllImport("ZonesEngine.dll", EntryPoint="GetZInputText")]
        private static extern int GetZInputText(short index, byte[] buffer, int bufSize);
        /// <SUMMARY>
        /// Returns Text associated with the ZInput Object at the given index.
        /// </SUMMARY>
        /// <PARAM name="index">Object Index/PARAM>
        /// <RETURNS> string </RETURNS>
        public static string GetZInputText(short index)
        {
            int bufferSize = GetZInputText(index, null, 0);

            byte[] sz = new byte[bufferSize];
            GetZInputText(index, sz, bufferSize);

            return new System.Text.ASCIIEncoding().GetString(sz, 0, bufferSize - 1);
        }

        [DllImport("ZonesEngine.dll", EntryPoint="GetZInputType")]
        public static extern InputType GetZInputType(short index);

        [DllImport("ZonesEngine.dll", EntryPoint="GetZInputChoiceStrings")]
        private static extern int GetZInputChoiceStrings(short index, byte[] choiceStrings, int bufSize, ref short pCount);
        /// <SUMMARY>
        ///Returns an array of ZInput choice strings.
        /// </SUMMARY>
        /// <PARAM name="index"> Object Index</PARAM>
        /// <RETURNS> string[] </RETURNS>
        public static string[] GetZInputChoiceStrings(short index)
        {
            short count = 0;

            // The first call yields both the total byte size and the number of strings. The buffer
            // holds the strings back to back, each ending in a zero byte.
            int bufferSize = GetZInputChoiceStrings(index, null, 0, ref count);

            byte[] sz = new byte[bufferSize];

            GetZInputChoiceStrings(index, sz, bufferSize, ref count);

            string[] array = new string[count];

            int arrayIndex = 0;
            int start = 0;
            int pos = -1;
            foreach (byte c in sz)
            {
                pos++;
                // Each string is decoded as UTF-8 from the bytes between terminators.
                if(c == 0)
                {
                    // Zero bytes beyond count are ignored, so trailing padding never overruns the
                    // array. If there are fewer terminators than count, the remaining entries stay
                    // null.
                    if(arrayIndex < count)
                    {
                        array[arrayIndex++] = Encoding.UTF8.GetString(sz, start, pos - start);
                    }
                    start = pos + 1;
                }
            }

            return array;
        }

        #endregion

        #region LUA

        [DllImport("ZonesEngine.dll", EntryPoint="LuaNewEnvironment")]
        private static extern int PrivateLuaNewEnvironment();
        public static void LuaNewEnvironment()
        {
            int result = PrivateLuaNewEnvironment();
            // The Lua calls are checked against TRUE exactly, while most other calls treat any
            // nonzero value as success.
            if (result != TRUE)
            {
                throw new ApplicationException( GetLastZonesError() );
            }
        }

        [DllImport("ZonesEngine.dll", EntryPoint="LuaCloseEnvironment")]
        public static extern void LuaCloseEnvironment();

        [DllImport("ZonesEngine.dll", EntryPoint="LuaGetType")]
        private static extern int LuaGetType([In]byte[] szLuaVar, out LuaVarType result);
        public static LuaVarType LuaGetType(string LuaVar)
        {
            LuaVarType type;
            int result = LuaGetType(Utility.StringToByteArray(LuaVar), out type);
            if (result != TRUE)
            {
                throw new ApplicationException( GetLastZonesError() );
            }
            return type;
        }

        [DllImport("ZonesEngine.dll", EntryPoint="LuaGetBoolean")]
        private static extern int LuaGetBoolean([In]byte[] szLuaVar, out int result);
        ///
        /// Lua global var, does NOT have to exist
        public static bool LuaGetBoolean(string LuaVar)
        {
            int val = 0;
            int result = LuaGetBoolean(Utility.StringToByteArray(LuaVar), out val);
            if (result != TRUE)
            {
                throw new ApplicationException( GetLastZonesError() );
            }
            // Only a value equal to TRUE (1) counts as true. Any other nonzero value reads as
            // false, unlike the != FALSE checks used elsewhere.
            return val == TRUE;
        }

        [DllImport("ZonesEngine.dll", EntryPoint="LuaGetNumber")]
        private static extern int LuaGetNumber([In]byte[] szLuaVar, out double result);
        ///
        /// Lua global var, does NOT have to exist
        public static double LuaGetNumber(string LuaVar)
        {
            double result = 0;
            int success = LuaGetNumber(Utility.StringToByteArray(LuaVar), out result);
            if (success != TRUE)
            {
                throw new ApplicationException( GetLastZonesError() );
            }
            return result;
        }

        [DllImport("ZonesEngine.dll", EntryPoint="LuaGetString")]
        private static extern int LuaGetString([In]byte[] szLuaVar, byte[] buffer, int bufSize);
        ///
        /// Lua global var, does NOT have to exist
        public static string LuaGetString(string LuaVar)
        {
            int bufSize = LuaGetString(Utility.StringToByteArray(LuaVar), null, 0);
            // The Lua getters signal failure through their return value. The reason for the
            // failure is fetched from the engine's last error and carried in the exception.
            if (bufSize <= 0)
            {
                throw new ApplicationException( GetLastZonesError() );
            }
            byte[] buffer = new byte[bufSize];
            int result = LuaGetString(Utility.StringToByteArray(LuaVar), buffer, bufSize);
            if (result <= 0)
            {
                throw new ApplicationException( GetLastZonesError() );
            }
            else if (result != bufSize)
            {
                throw new ApplicationException( "Different string lengths in the same call" );
            }
            // The size counts the terminating zero byte, so it is excluded from the decoded
            // string. For example, "abc" gives bufSize 4 and a decode length of 3.
            return Encoding.UTF8.GetString( buffer, 0, bufSize-1 );
        }

        [DllImport("ZonesEngine.dll", EntryPoint="LuaGetTableKeys")]
        private static extern int LuaGetTableKeys([In]byte[] szLuaTable, byte[] buffer, int bufSize, out int pCount );
        ///
        /// Lua global must be a table
        public static string[] LuaGetTableKeys(string LuaTable)
        {
            int pCount;
            int size = LuaGetTableKeys(Utility.StringToByteArray(LuaTable), null, 0, out pCount);
            if (size <= 0)
            {
                throw new ApplicationException( GetLastZonesError() );
            }
            byte[] buffer = new byte[size];
            int result = LuaGetTableKeys(Utility.StringToByteArray(LuaTable), buffer, size, out pCount);
            if (result <= 0)
            {
                throw new ApplicationException( GetLastZonesError() );
            }
            else if (result != size)
            {
                throw new ApplicationException( "Different string lengths in the same call" );
            }

            string[] array = new string[pCount];

            int arrayIndex = 0;
            StringBuilder builder = new StringBuilder();
            foreach (byte c in buffer)
            {
                if(c != 0)
                {
                    builder.Append((char) c);
                }
                else
                {
                    // The same splitting rule applies as for the input choices: at most pCount
                    // keys are stored, and bytes are widened one at a time.
                    if(arrayIndex < pCount)
                    {
                        array[arrayIndex++] = builder.ToString();
                    }
                    builder = new StringBuilder();
                }
            }
            return array;
        }

        [DllImport("ZonesEngine.dll", EntryPoint="LuaDoString")]
        private static extern int LuaDoString([In] byte[] szLuaStatement);
        public static void LuaDoString(string LuaStatement)
        {
            int result = LuaDoString(Utility.StringToByteArray(LuaStatement));
            if (result != TRUE)
            {
                throw new ApplicationException( GetLastZonesError() );
            }
        }

        [DllImport("ZonesEngine.dll", EntryPoint="LuaDoFile")]
        private static extern int LuaDoFile([In] byte[] szFilename);
        public static void LuaDoFile(string filename)
        {
            int result = LuaDoFile(Utility.StringToByteArray(filename));
            if (result != TRUE)
            {
                throw new ApplicationException( GetLastZonesError() );
            }
        }
        #endregion
    }
}
