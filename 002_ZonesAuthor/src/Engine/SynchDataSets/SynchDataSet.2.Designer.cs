namespace ZonesAuthor.Engine.SynchDataSets {
    using System;
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class SynchDataSet : global::System.Data.DataSet {
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class SelectedObjectsRow : global::System.Data.DataRow {

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Guid InventoryId {
                get {
                    try {
                        return ((global::System.Guid)(this[this.tableSelectedObjects.InventoryIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'InventoryId\' in table \'SelectedObjects\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSelectedObjects.InventoryIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Guid YouSeeObjectId {
                get {
                    try {
                        return ((global::System.Guid)(this[this.tableSelectedObjects.YouSeeObjectIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'YouSeeObjectId\' in table \'SelectedObjects\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSelectedObjects.YouSeeObjectIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Guid TaskId {
                get {
                    try {
                        return ((global::System.Guid)(this[this.tableSelectedObjects.TaskIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TaskId\' in table \'SelectedObjects\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSelectedObjects.TaskIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsZoneIdNull() {
                return this.IsNull(this.tableSelectedObjects.ZoneIdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetZoneIdNull() {
                this[this.tableSelectedObjects.ZoneIdColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsInventoryIdNull() {
                return this.IsNull(this.tableSelectedObjects.InventoryIdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetInventoryIdNull() {
                this[this.tableSelectedObjects.InventoryIdColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsYouSeeObjectIdNull() {
                return this.IsNull(this.tableSelectedObjects.YouSeeObjectIdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetYouSeeObjectIdNull() {
                this[this.tableSelectedObjects.YouSeeObjectIdColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTaskIdNull() {
                return this.IsNull(this.tableSelectedObjects.TaskIdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTaskIdNull() {
                this[this.tableSelectedObjects.TaskIdColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class ZTimersRow : global::System.Data.DataRow {
            
            private ZTimersDataTable tableZTimers;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ZTimersRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableZTimers = ((ZTimersDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Guid TimerId {
                get {
                    try {
                        return ((global::System.Guid)(this[this.tableZTimers.TimerIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TimerId\' in table \'ZTimers\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableZTimers.TimerIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Enabled {
                get {
                    try {
                        return ((bool)(this[this.tableZTimers.EnabledColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Enabled\' in table \'ZTimers\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableZTimers.EnabledColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTimerIdNull() {
                return this.IsNull(this.tableZTimers.TimerIdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTimerIdNull() {
                this[this.tableZTimers.TimerIdColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEnabledNull() {
                return this.IsNull(this.tableZTimers.EnabledColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEnabledNull() {
                this[this.tableZTimers.EnabledColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class ZoneInventoryRow : global::System.Data.DataRow {
            
            private ZoneInventoryDataTable tableZoneInventory;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ZoneInventoryRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableZoneInventory = ((ZoneInventoryDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Guid ZoneId {
                get {
                    try {
                        return ((global::System.Guid)(this[this.tableZoneInventory.ZoneIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ZoneId\' in table \'ZoneInventory\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableZoneInventory.ZoneIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Guid InventoryId {
                get {
                    try {
                        return ((global::System.Guid)(this[this.tableZoneInventory.InventoryIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'InventoryId\' in table \'ZoneInventory\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableZoneInventory.InventoryIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ZoneName {
                get {
                    try {
                        return ((string)(this[this.tableZoneInventory.ZoneNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ZoneName\' in table \'ZoneInventory\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableZoneInventory.ZoneNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string InventoryName {
                get {
                    try {
                        return ((string)(this[this.tableZoneInventory.InventoryNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'InventoryName\' in table \'ZoneInventory\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableZoneInventory.InventoryNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string InventoryType {
                get {
                    try {
                        return ((string)(this[this.tableZoneInventory.InventoryTypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'InventoryType\' in table \'ZoneInventory\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableZoneInventory.InventoryTypeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsZoneIdNull() {
                return this.IsNull(this.tableZoneInventory.ZoneIdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetZoneIdNull() {
                this[this.tableZoneInventory.ZoneIdColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsInventoryIdNull() {
                return this.IsNull(this.tableZoneInventory.InventoryIdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetInventoryIdNull() {
                this[this.tableZoneInventory.InventoryIdColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsZoneNameNull() {
                return this.IsNull(this.tableZoneInventory.ZoneNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetZoneNameNull() {
                this[this.tableZoneInventory.ZoneNameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsInventoryNameNull() {
                return this.IsNull(this.tableZoneInventory.InventoryNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetInventoryNameNull() {
                this[this.tableZoneInventory.InventoryNameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsInventoryTypeNull() {
                return this.IsNull(this.tableZoneInventory.InventoryTypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetInventoryTypeNull() {
                this[this.tableZoneInventory.InventoryTypeColumn] = global::System.Convert.DBNull;
            }
        }

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class CharacterInventoryRow : global::System.Data.DataRow {
            
            private CharacterInventoryDataTable tableCharacterInventory;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal CharacterInventoryRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableCharacterInventory = ((CharacterInventoryDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Guid CharacterId {
                get {
                    try {
                        return ((global::System.Guid)(this[this.tableCharacterInventory.CharacterIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CharacterId\' in table \'CharacterInventory\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCharacterInventory.CharacterIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Guid ObjectId {
                get {
                    try {
                        return ((global::System.Guid)(this[this.tableCharacterInventory.ObjectIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ObjectId\' in table \'CharacterInventory\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCharacterInventory.ObjectIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string CharacterName {
                get {
                    try {
                        return ((string)(this[this.tableCharacterInventory.CharacterNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CharacterName\' in table \'CharacterInventory\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCharacterInventory.CharacterNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ObjectName {
                get {
                    try {
                        return ((string)(this[this.tableCharacterInventory.ObjectNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ObjectName\' in table \'CharacterInventory\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCharacterInventory.ObjectNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ObjectType {
                get {
                    try {
                        return ((string)(this[this.tableCharacterInventory.ObjectTypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ObjectType\' in table \'CharacterInventory\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCharacterInventory.ObjectTypeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCharacterIdNull() {
                return this.IsNull(this.tableCharacterInventory.CharacterIdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCharacterIdNull() {
                this[this.tableCharacterInventory.CharacterIdColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsObjectIdNull() {
                return this.IsNull(this.tableCharacterInventory.ObjectIdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetObjectIdNull() {
                this[this.tableCharacterInventory.ObjectIdColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCharacterNameNull() {
                return this.IsNull(this.tableCharacterInventory.CharacterNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCharacterNameNull() {
                this[this.tableCharacterInventory.CharacterNameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsObjectNameNull() {
                return this.IsNull(this.tableCharacterInventory.ObjectNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetObjectNameNull() {
                this[this.tableCharacterInventory.ObjectNameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsObjectTypeNull() {
                return this.IsNull(this.tableCharacterInventory.ObjectTypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetObjectTypeNull() {
                this[this.tableCharacterInventory.ObjectTypeColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class ItemInventoryRow : global::System.Data.DataRow {
            
            private ItemInventoryDataTable tableItemInventory;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ItemInventoryRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableItemInventory = ((ItemInventoryDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Guid ItemId {
                get {
                    try {
                        return ((global::System.Guid)(this[this.tableItemInventory.ItemIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ItemId\' in table \'ItemInventory\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableItemInventory.ItemIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Guid ObjectId {
                get {
                    try {
                        return ((global::System.Guid)(this[this.tableItemInventory.ObjectIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ObjectId\' in table \'ItemInventory\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableItemInventory.ObjectIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ItemName {
                get {
                    try {
                        return ((string)(this[this.tableItemInventory.ItemNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ItemName\' in table \'ItemInventory\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableItemInventory.ItemNameColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ObjectName {
                get {
                    try {
                        return ((string)(this[this.tableItemInventory.ObjectNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ObjectName\' in table \'ItemInventory\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableItemInventory.ObjectNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ObjectType {
                get {
                    try {
                        return ((string)(this[this.tableItemInventory.ObjectTypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ObjectType\' in table \'ItemInventory\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableItemInventory.ObjectTypeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsItemIdNull() {
                return this.IsNull(this.tableItemInventory.ItemIdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetItemIdNull() {
                this[this.tableItemInventory.ItemIdColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsObjectIdNull() {
                return this.IsNull(this.tableItemInventory.ObjectIdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetObjectIdNull() {
                this[this.tableItemInventory.ObjectIdColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsItemNameNull() {
                return this.IsNull(this.tableItemInventory.ItemNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetItemNameNull() {
                this[this.tableItemInventory.ItemNameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsObjectNameNull() {
                return this.IsNull(this.tableItemInventory.ObjectNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetObjectNameNull() {
                this[this.tableItemInventory.ObjectNameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsObjectTypeNull() {
                return this.IsNull(this.tableItemInventory.ObjectTypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetObjectTypeNull() {
                this[this.tableItemInventory.ObjectTypeColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class EmptyZoneInventoryRow : global::System.Data.DataRow {
            
            private EmptyZoneInventoryDataTable tableEmptyZoneInventory;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal EmptyZoneInventoryRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableEmptyZoneInventory = ((EmptyZoneInventoryDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Guid ZoneId {
                get {
                    try {
                        return ((global::System.Guid)(this[this.tableEmptyZoneInventory.ZoneIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ZoneId\' in table \'EmptyZoneInventory\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableEmptyZoneInventory.ZoneIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ZoneName {
                get {
                    try {
                        return ((string)(this[this.tableEmptyZoneInventory.ZoneNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ZoneName\' in table \'EmptyZoneInventory\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableEmptyZoneInventory.ZoneNameColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsZoneIdNull() {
                return this.IsNull(this.tableEmptyZoneInventory.ZoneIdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetZoneIdNull() {
                this[this.tableEmptyZoneInventory.ZoneIdColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsZoneNameNull() {
                return this.IsNull(this.tableEmptyZoneInventory.ZoneNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetZoneNameNull() {
                this[this.tableEmptyZoneInventory.ZoneNameColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class EmptyItemInventoryRow : global::System.Data.DataRow {
            
            private EmptyItemInventoryDataTable tableEmptyItemInventory;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal EmptyItemInventoryRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableEmptyItemInventory = ((EmptyItemInventoryDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Guid ItemId {
                get {
                    try {
                        return ((global::System.Guid)(this[this.tableEmptyItemInventory.ItemIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ItemId\' in table \'EmptyItemInventory\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableEmptyItemInventory.ItemIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ItemName {
                get {
                    try {
                        return ((string)(this[this.tableEmptyItemInventory.ItemNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ItemName\' in table \'EmptyItemInventory\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableEmptyItemInventory.ItemNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsItemIdNull() {
                return this.IsNull(this.tableEmptyItemInventory.ItemIdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetItemIdNull() {
                this[this.tableEmptyItemInventory.ItemIdColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsItemNameNull() {
                return this.IsNull(this.tableEmptyItemInventory.ItemNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetItemNameNull() {
                this[this.tableEmptyItemInventory.ItemNameColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class EmptyCharacterInventoryRow : global::System.Data.DataRow {
            
            private EmptyCharacterInventoryDataTable tableEmptyCharacterInventory;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal EmptyCharacterInventoryRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableEmptyCharacterInventory = ((EmptyCharacterInventoryDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Guid CharacterId {
                get {
                    try {
                        return ((global::System.Guid)(this[this.tableEmptyCharacterInventory.CharacterIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CharacterId\' in table \'EmptyCharacterInventory\' is DB" +
                                "Null.", e);
                    }
                }
                set {
                    this[this.tableEmptyCharacterInventory.CharacterIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string CharacterName {
                get {
                    try {
                        return ((string)(this[this.tableEmptyCharacterInventory.CharacterNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CharacterName\' in table \'EmptyCharacterInventory\' is" +
                                " DBNull.", e);
                    }
                }
                set {
                    this[this.tableEmptyCharacterInventory.CharacterNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCharacterIdNull() {
                return this.IsNull(this.tableEmptyCharacterInventory.CharacterIdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCharacterIdNull() {
                this[this.tableEmptyCharacterInventory.CharacterIdColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCharacterNameNull() {
                return this.IsNull(this.tableEmptyCharacterInventory.CharacterNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCharacterNameNull() {
                this[this.tableEmptyCharacterInventory.CharacterNameColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class NotifyMessagesRow : global::System.Data.DataRow {
            
            private NotifyMessagesDataTable tableNotifyMessages;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal NotifyMessagesRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableNotifyMessages = ((NotifyMessagesDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime TimeStamp {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableNotifyMessages.TimeStampColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TimeStamp\' in table \'NotifyMessages\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableNotifyMessages.TimeStampColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int TimeZoneOffset {
                get {
                    try {
                        return ((int)(this[this.tableNotifyMessages.TimeZoneOffsetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TimeZoneOffset\' in table \'NotifyMessages\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableNotifyMessages.TimeZoneOffsetColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string EventName {
                get {
                    try {
                        return ((string)(this[this.tableNotifyMessages.EventNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'EventName\' in table \'NotifyMessages\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableNotifyMessages.EventNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Guid SourceId {
                get {
                    try {
                        return ((global::System.Guid)(this[this.tableNotifyMessages.SourceIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SourceId\' in table \'NotifyMessages\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableNotifyMessages.SourceIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Message {
                get {
                    try {
                        return ((string)(this[this.tableNotifyMessages.MessageColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Message\' in table \'NotifyMessages\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableNotifyMessages.MessageColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string MessageType {
                get {
                    try {
                        return ((string)(this[this.tableNotifyMessages.MessageTypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'MessageType\' in table \'NotifyMessages\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableNotifyMessages.MessageTypeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Guid TargetId {
                get {
                    try {
                        return ((global::System.Guid)(this[this.tableNotifyMessages.TargetIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TargetId\' in table \'NotifyMessages\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableNotifyMessages.TargetIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string SourceName {
                get {
                    try {
                        return ((string)(this[this.tableNotifyMessages.SourceNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SourceName\' in table \'NotifyMessages\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableNotifyMessages.SourceNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string TargetName {
                get {
                    try {
                        return ((string)(this[this.tableNotifyMessages.TargetNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TargetName\' in table \'NotifyMessages\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableNotifyMessages.TargetNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTimeStampNull() {
                return this.IsNull(this.tableNotifyMessages.TimeStampColumn);
            }
        }
    }
}

#pragma warning restore 1591
