/*
 * Describes a GPS device as a ZObject with a heading, a direction and satellite counts. Its nested
 * enums name the actions, events and properties that scripts can refer to. PropertyValues lists
 * the base ZObject property names followed by these GPS ones.
 */
using System;

namespace ZonesFramework
{
    [Serializable]
    public class ZGps : ZObject
    {
        #region Properties

        public Int32 Heading { get; set; }
        public Enums.Directions Direction { get; set; }
        public Int32 ActiveSatellites { get; set; }
        public Int32 FixedSatellites { get; set; }

        #endregion

        #region Constructors

        public ZGps()
        {
            Name = "ZGps";
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Builds one array from both name sets, base names first. If Data.GetNames returns each
        /// enum's member names, the result is Name, Visible, Description, then Heading through
        /// FixedSatellites: seven entries.
        /// </summary>
        public static global::System.Array PropertyValues()
        {
            String[] zoa = Data.GetNames(typeof(ZProperties));
            String[] mza = Data.GetNames(typeof(Properties));
            string[] na = new string[zoa.Length + mza.Length];
            global::System.Array.Copy(zoa, 0, na, 0, zoa.Length);
            global::System.Array.Copy(mza, 0, na, zoa.Length, mza.Length);
            return (na);
        }

        #endregion

        #region  Actions & Events

        public enum Actions
        {
            [global::System.ComponentModel.Description("Start the Gps device.")] StartGps,
            [global::System.ComponentModel.Description("Stop the Gps device.")] StopGps
        }

        #endregion

        #region Events

        public enum Events
        {
            OnAcquiring,
            OnAcquired,
            OnSignalLost,
            OnConnecting,
            OnConnected,
            OnPositionChanged
        }

        #endregion

        #region Properties

        /// <summary>
        /// These names must match the properties above, because SetPropertyValue finds a property
        /// by its exact name.
        /// </summary>
        public enum Properties
        {
            Heading, Direction, ActiveSatellites, FixedSatellites
        }

        #endregion
    }
}
