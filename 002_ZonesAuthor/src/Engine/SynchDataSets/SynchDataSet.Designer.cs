namespace ZonesAuthor.Engine.SynchDataSets {
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class SynchDataSet : global::System.Data.DataSet {
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public partial class GameLogDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnTimeStamp = base.Columns["TimeStamp"];
                this.columnTimeZoneOffset = base.Columns["TimeZoneOffset"];
                this.columnEventName = base.Columns["EventName"];
                this.columnSourceId = base.Columns["SourceId"];
                this.columnMessage = base.Columns["Message"];
                this.columnMessageType = base.Columns["MessageType"];
                this.columnTargetId = base.Columns["TargetId"];
                this.columnSourceName = base.Columns["SourceName"];
                this.columnTargetName = base.Columns["TargetName"];
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnTimeStamp = new global::System.Data.DataColumn("TimeStamp", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTimeStamp);
                this.columnTimeZoneOffset = new global::System.Data.DataColumn("TimeZoneOffset", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTimeZoneOffset);
                this.columnEventName = new global::System.Data.DataColumn("EventName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEventName);
                this.columnSourceId = new global::System.Data.DataColumn("SourceId", typeof(global::System.Guid), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSourceId);
                this.columnMessage = new global::System.Data.DataColumn("Message", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMessage);
                this.columnMessageType = new global::System.Data.DataColumn("MessageType", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMessageType);
                this.columnTargetId = new global::System.Data.DataColumn("TargetId", typeof(global::System.Guid), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTargetId);
                this.columnSourceName = new global::System.Data.DataColumn("SourceName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSourceName);
                this.columnTargetName = new global::System.Data.DataColumn("TargetName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTargetName);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public GameLogRow NewGameLogRow() {
                return ((GameLogRow)(this.NewRow()));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new GameLogRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(GameLogRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.eg != null)) {
                    this.eg(this, new GameLogRowChangeEvent(((GameLogRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.ef != null)) {
                    this.ef(this, new GameLogRowChangeEvent(((GameLogRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.ei != null)) {
                    this.ei(this, new GameLogRowChangeEvent(((GameLogRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.eh != null)) {
                    this.eh(this, new GameLogRowChangeEvent(((GameLogRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveGameLogRow(GameLogRow row) {
                this.Rows.Remove(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                SynchDataSet ds = new SynchDataSet();
                xs.Add(ds.GetSchemaSerializable());
                global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
                any.Namespace = "http://www.w3.org/2001/XMLSchema";
                any.MinOccurs = new decimal(0);
                any.MaxOccurs = decimal.MaxValue;
                any.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any);
                global::System.Xml.Schema.XmlSchemaAny any1 = new global::System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any1.MinOccurs = new decimal(1);
                any1.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                global::System.Xml.Schema.XmlSchemaAttribute attribute1 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                global::System.Xml.Schema.XmlSchemaAttribute attribute2 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "GameLogDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                return type;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class GeneralInfoRow : global::System.Data.DataRow {
            private GeneralInfoDataTable tableGeneralInfo;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GeneralInfoRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableGeneralInfo = ((GeneralInfoDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.Guid CartridgeId {
                get {
                    try {
                        return ((global::System.Guid)(this[this.tableGeneralInfo.CartridgeIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CartridgeId\' in table \'GeneralInfo\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeneralInfo.CartridgeIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime TimeStamp {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableGeneralInfo.TimeStampColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TimeStamp\' in table \'GeneralInfo\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeneralInfo.TimeStampColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime StartTime {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableGeneralInfo.StartTimeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'StartTime\' in table \'GeneralInfo\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeneralInfo.StartTimeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime EndTime {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableGeneralInfo.EndTimeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'EndTime\' in table \'GeneralInfo\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeneralInfo.EndTimeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double PlayerLat {
                get {
                    try {
                        return ((double)(this[this.tableGeneralInfo.PlayerLatColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'PlayerLat\' in table \'GeneralInfo\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeneralInfo.PlayerLatColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double PlayerLon {
                get {
                    try {
                        return ((double)(this[this.tableGeneralInfo.PlayerLonColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'PlayerLon\' in table \'GeneralInfo\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeneralInfo.PlayerLonColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string PlayerVersion {
                get {
                    try {
                        return ((string)(this[this.tableGeneralInfo.PlayerVersionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'PlayerVersion\' in table \'GeneralInfo\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeneralInfo.PlayerVersionColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string CFVersion {
                get {
                    try {
                        return ((string)(this[this.tableGeneralInfo.CFVersionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CFVersion\' in table \'GeneralInfo\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeneralInfo.CFVersionColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string OSVersion {
                get {
                    try {
                        return ((string)(this[this.tableGeneralInfo.OSVersionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'OSVersion\' in table \'GeneralInfo\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeneralInfo.OSVersionColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string DeviceId {
                get {
                    try {
                        return ((string)(this[this.tableGeneralInfo.DeviceIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'DeviceId\' in table \'GeneralInfo\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeneralInfo.DeviceIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string CartridgeState {
                get {
                    try {
                        return ((string)(this[this.tableGeneralInfo.CartridgeStateColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CartridgeState\' in table \'GeneralInfo\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeneralInfo.CartridgeStateColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int TimeZoneOffset {
                get {
                    try {
                        return ((int)(this[this.tableGeneralInfo.TimeZoneOffsetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TimeZoneOffset\' in table \'GeneralInfo\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeneralInfo.TimeZoneOffsetColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string GpsStatus {
                get {
                    try {
                        return ((string)(this[this.tableGeneralInfo.GpsStatusColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'GpsStatus\' in table \'GeneralInfo\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeneralInfo.GpsStatusColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool GpsStarted {
                get {
                    try {
                        return ((bool)(this[this.tableGeneralInfo.GpsStartedColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'GpsStarted\' in table \'GeneralInfo\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeneralInfo.GpsStartedColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string CartridgeName {
                get {
                    try {
                        return ((string)(this[this.tableGeneralInfo.CartridgeNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CartridgeName\' in table \'GeneralInfo\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeneralInfo.CartridgeNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool CartridgeComplete {
                get {
                    try {
                        return ((bool)(this[this.tableGeneralInfo.CartridgeCompleteColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CartridgeComplete\' in table \'GeneralInfo\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeneralInfo.CartridgeCompleteColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime CartridgeCompleteTimeStamp {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableGeneralInfo.CartridgeCompleteTimeStampColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CartridgeCompleteTimeStamp\' in table \'GeneralInfo\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeneralInfo.CartridgeCompleteTimeStampColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int CartridgeCompleteTimeStampOffset {
                get {
                    try {
                        return ((int)(this[this.tableGeneralInfo.CartridgeCompleteTimeStampOffsetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CartridgeCompleteTimeStampOffset\' in table \'GeneralInfo\' is" +
                                " DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeneralInfo.CartridgeCompleteTimeStampOffsetColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCartridgeIdNull() {
                return this.IsNull(this.tableGeneralInfo.CartridgeIdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCartridgeIdNull() {
                this[this.tableGeneralInfo.CartridgeIdColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTimeStampNull() {
                return this.IsNull(this.tableGeneralInfo.TimeStampColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTimeStampNull() {
                this[this.tableGeneralInfo.TimeStampColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsStartTimeNull() {
                return this.IsNull(this.tableGeneralInfo.StartTimeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetStartTimeNull() {
                this[this.tableGeneralInfo.StartTimeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEndTimeNull() {
                return this.IsNull(this.tableGeneralInfo.EndTimeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEndTimeNull() {
                this[this.tableGeneralInfo.EndTimeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPlayerLatNull() {
                return this.IsNull(this.tableGeneralInfo.PlayerLatColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPlayerLatNull() {
                this[this.tableGeneralInfo.PlayerLatColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPlayerLonNull() {
                return this.IsNull(this.tableGeneralInfo.PlayerLonColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPlayerLonNull() {
                this[this.tableGeneralInfo.PlayerLonColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPlayerVersionNull() {
                return this.IsNull(this.tableGeneralInfo.PlayerVersionColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPlayerVersionNull() {
                this[this.tableGeneralInfo.PlayerVersionColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCFVersionNull() {
                return this.IsNull(this.tableGeneralInfo.CFVersionColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCFVersionNull() {
                this[this.tableGeneralInfo.CFVersionColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsOSVersionNull() {
                return this.IsNull(this.tableGeneralInfo.OSVersionColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetOSVersionNull() {
                this[this.tableGeneralInfo.OSVersionColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDeviceIdNull() {
                return this.IsNull(this.tableGeneralInfo.DeviceIdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDeviceIdNull() {
                this[this.tableGeneralInfo.DeviceIdColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCartridgeStateNull() {
                return this.IsNull(this.tableGeneralInfo.CartridgeStateColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCartridgeStateNull() {
                this[this.tableGeneralInfo.CartridgeStateColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTimeZoneOffsetNull() {
                return this.IsNull(this.tableGeneralInfo.TimeZoneOffsetColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTimeZoneOffsetNull() {
                this[this.tableGeneralInfo.TimeZoneOffsetColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGpsStatusNull() {
                return this.IsNull(this.tableGeneralInfo.GpsStatusColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetGpsStatusNull() {
                this[this.tableGeneralInfo.GpsStatusColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGpsStartedNull() {
                return this.IsNull(this.tableGeneralInfo.GpsStartedColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetGpsStartedNull() {
                this[this.tableGeneralInfo.GpsStartedColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCartridgeNameNull() {
                return this.IsNull(this.tableGeneralInfo.CartridgeNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCartridgeNameNull() {
                this[this.tableGeneralInfo.CartridgeNameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCartridgeCompleteNull() {
                return this.IsNull(this.tableGeneralInfo.CartridgeCompleteColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCartridgeCompleteNull() {
                this[this.tableGeneralInfo.CartridgeCompleteColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCartridgeCompleteTimeStampNull() {
                return this.IsNull(this.tableGeneralInfo.CartridgeCompleteTimeStampColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCartridgeCompleteTimeStampNull() {
                this[this.tableGeneralInfo.CartridgeCompleteTimeStampColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCartridgeCompleteTimeStampOffsetNull() {
                return this.IsNull(this.tableGeneralInfo.CartridgeCompleteTimeStampOffsetColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCartridgeCompleteTimeStampOffsetNull() {
                this[this.tableGeneralInfo.CartridgeCompleteTimeStampOffsetColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class ZonesRow : global::System.Data.DataRow {
            private ZonesDataTable tableZones;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ZonesRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableZones = ((ZonesDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.Guid ZoneId {
                get {
                    try {
                        return ((global::System.Guid)(this[this.tableZones.ZoneIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ZoneId\' in table \'Zones\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableZones.ZoneIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ZoneName {
                get {
                    try {
                        return ((string)(this[this.tableZones.ZoneNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ZoneName\' in table \'Zones\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableZones.ZoneNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsZoneIdNull() {
                return this.IsNull(this.tableZones.ZoneIdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetZoneIdNull() {
                this[this.tableZones.ZoneIdColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsZoneNameNull() {
                return this.IsNull(this.tableZones.ZoneNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetZoneNameNull() {
                this[this.tableZones.ZoneNameColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class InventoryRow : global::System.Data.DataRow {
            private InventoryDataTable tableInventory;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal InventoryRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableInventory = ((InventoryDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.Guid ObjectId {
                get {
                    try {
                        return ((global::System.Guid)(this[this.tableInventory.ObjectIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ObjectId\' in table \'Inventory\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInventory.ObjectIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ObjectName {
                get {
                    try {
                        return ((string)(this[this.tableInventory.ObjectNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ObjectName\' in table \'Inventory\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInventory.ObjectNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ObjectType {
                get {
                    try {
                        return ((string)(this[this.tableInventory.ObjectTypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ObjectType\' in table \'Inventory\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInventory.ObjectTypeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsObjectIdNull() {
                return this.IsNull(this.tableInventory.ObjectIdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetObjectIdNull() {
                this[this.tableInventory.ObjectIdColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsObjectNameNull() {
                return this.IsNull(this.tableInventory.ObjectNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetObjectNameNull() {
                this[this.tableInventory.ObjectNameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsObjectTypeNull() {
                return this.IsNull(this.tableInventory.ObjectTypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetObjectTypeNull() {
                this[this.tableInventory.ObjectTypeColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class TasksRow : global::System.Data.DataRow {
            private TasksDataTable tableTasks;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal TasksRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableTasks = ((TasksDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.Guid TaskId {
                get {
                    try {
                        return ((global::System.Guid)(this[this.tableTasks.TaskIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TaskId\' in table \'Tasks\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTasks.TaskIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string TaskName {
                get {
                    try {
                        return ((string)(this[this.tableTasks.TaskNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TaskName\' in table \'Tasks\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTasks.TaskNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTaskIdNull() {
                return this.IsNull(this.tableTasks.TaskIdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTaskIdNull() {
                this[this.tableTasks.TaskIdColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTaskNameNull() {
                return this.IsNull(this.tableTasks.TaskNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTaskNameNull() {
                this[this.tableTasks.TaskNameColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class SelectedObjectsRow : global::System.Data.DataRow {
            private SelectedObjectsDataTable tableSelectedObjects;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal SelectedObjectsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableSelectedObjects = ((SelectedObjectsDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.Guid ZoneId {
                get {
                    try {
                        return ((global::System.Guid)(this[this.tableSelectedObjects.ZoneIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ZoneId\' in table \'SelectedObjects\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSelectedObjects.ZoneIdColumn] = value;
                }
            }
        }
    }
}
